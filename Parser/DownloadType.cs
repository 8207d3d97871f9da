namespace Telvitor.Parser
{
	public enum DownloadType
	{
		MP4,
		FLV,
		WebM,
		ThreeGP,
		TS
	}

	public static class DownloadTypes
	{
		/// <summary>
		/// The file extension, without the dot.
		/// </summary>
		public static string ToString(DownloadType type)
		{
			switch (type)
			{
				case DownloadType.FLV: return "flv";
				case DownloadType.WebM: return "webm";
				case DownloadType.ThreeGP: return "3gp";
				case DownloadType.TS: return "ts";
				// MP4 and any value not listed give "mp4", so a new member needs its own case.
				default: return "mp4";
			}
		}
	}
}
