namespace Telvitor.Converter
{
	/// <summary>
	/// Stored in the settings as its number (ConversionFormat, default 6 = mp3).
	/// </summary>
	public enum ConversionType
	{
		mp4 = 1,
		ac3 = 2,
		eac3 = 3,
		ogg = 4,
		wav = 5,
		mp3 = 6,
		m4a = 7
	}

	public static class ConversionTypes
	{
		/// <summary>
		/// The file extension, without the dot. ac3 and eac3 are mp4 videos with that audio codec.
		/// </summary>
		public static string ToString(ConversionType type)
		{
			if (type == ConversionType.ac3 || type == ConversionType.eac3)
				return "mp4";
			return type.ToString();
		}
	}

	/// <summary>
	/// Stored in the settings as its number (AudioBitrate, default 7 = 256 kbit/s).
	/// </summary>
	public enum AudioBitrate
	{
		kbps64 = 1,
		kbps96 = 2,
		kbps128 = 3,
		kbps160 = 4,
		kbps192 = 5,
		kbps224 = 6,
		kbps256 = 7,
		kbps320 = 8
	}
}
