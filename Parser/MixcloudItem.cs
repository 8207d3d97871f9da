using System.Net;
using System.Text.RegularExpressions;

namespace Telvitor.Parser
{
	/// <summary>
	/// One show as its play button's data- attributes give it.
	/// </summary>
	public class MixcloudItem : MediaItem
	{
		public string Title { get; set; }
		public string Owner { get; set; }
		public string PictureURL { get; set; }
		public string StreamURL { get; set; }

		public MixcloudItem(string span)
		{
			ID = Attribute(span, "data-id");
			Link = "http://www.mixcloud.com" + Attribute(span, "data-url");
			Title = Attribute(span, "data-title");
			Owner = Attribute(span, "data-owner");
			PictureURL = Attribute(span, "data-picture");
			StreamURL = Attribute(span, "data-stream-url");
		}

		private static string Attribute(string span, string name)
		{
			// A missing attribute gives an empty string, not null. The leading \s keeps the name
			// from matching the tail of a longer attribute name.
			return WebUtility.HtmlDecode(Regex.Match(span, "\\s" + name + "=\"([^\"]*)\"").Groups[1].Value);
		}
	}
}
