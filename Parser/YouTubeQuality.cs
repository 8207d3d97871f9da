namespace Telvitor.Parser
{
	public enum YouTubeQualityType
	{
		Normal,
		Video,
		Audio
	}

	/// <summary>
	/// One downloadable variant. Those read from a live master playlist are always Normal and TS.
	/// </summary>
	public class YouTubeQuality
	{
		public int Height { get; set; }
		public int Width { get; set; }
		public int Fps { get; set; }
		public int AudioBitrate { get; set; }
		public long Size { get; set; }
		public YouTubeQualityType Type { get; set; }
		public DownloadType Container { get; set; }
		public string URL { get; set; }
	}
}
