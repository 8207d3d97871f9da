using System.Drawing;

namespace Telvitor.Converter
{
	/// <summary>
	/// The tags written into a finished file.
	/// </summary>
	public class MetaInfo
	{
		public string Title { get; set; }
		public string Artist { get; set; }
		public string Album { get; set; }
		public string Description { get; set; }
		public Bitmap Cover { get; set; }
		public string Comment { get; set; }
		public string Genre { get; set; }
		public int Disc { get; set; }
		public int DiscCount { get; set; }
		public int Track { get; set; }
		public int TrackCount { get; set; }
	}
}
