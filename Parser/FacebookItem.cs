using System.Net;
using System.Text.RegularExpressions;

namespace Telvitor.Parser
{
	/// <summary>
	/// One video as its page gives it: the og: meta tags, and the owner and sources in the video
	/// player's script (JSON strings, slashes escaped).
	/// </summary>
	public class FacebookItem : MediaItem
	{
		internal const string OwnerPattern = "\"ownerName\":\"((?:[^\"\\\\]|\\\\.)*)\"";
		internal const string SDPattern = "\"sd_src\":\"((?:[^\"\\\\]|\\\\.)*)\"";
		private const string HDPattern = "\"hd_src\":\"((?:[^\"\\\\]|\\\\.)*)\"";

		public string Title { get; set; }
		public string Owner { get; set; }
		public string ThumbnailURL { get; set; }
		/// <summary>
		/// The HD source when the video offers one, else the SD source.
		/// </summary>
		public string VideoURL { get; set; }

		public FacebookItem(string link, string page)
		{
			Link = link;
			ID = Find(page, "\"video_id\":\"(\\d+)\"");
			Title = WebUtility.HtmlDecode(Find(page, "<meta property=\"og:title\" content=\"([^\"]*)\""));
			ThumbnailURL = WebUtility.HtmlDecode(Find(page, "<meta property=\"og:image\" content=\"([^\"]*)\""));
			Owner = Regex.Unescape(Find(page, OwnerPattern));
			VideoURL = Regex.Unescape(Find(page, HDPattern) ?? Find(page, SDPattern));
		}

		/// <summary>
		/// The pattern's first group, or null.
		/// </summary>
		internal static string Find(string page, string pattern)
		{
			Match m = Regex.Match(page, pattern);
			return m.Success ? m.Groups[1].Value : null;
		}
	}
}
