using System.Text.RegularExpressions;

namespace Telvitor.Parser
{
	/// <summary>
	/// Finds the first link of a known site in a text and returns that site's parser, or null.
	/// </summary>
	public static class LinkParser
	{
		/// <summary>
		/// The trailing \S* takes the rest of the token, so punctuation right after the link stays
		/// in it.
		/// </summary>
		private static readonly Regex youTube = new Regex(@"(?:https?://)?(?:www\.|m\.)?(?:youtube\.com/(?:watch\?\S*?v=|playlist\?\S*?list=)|youtu\.be/)[\w-]+\S*", RegexOptions.IgnoreCase);
		private static readonly Regex soundCloud = new Regex(@"(?:https?://)?(?:www\.|m\.)?soundcloud\.com/[\w-]+(?:/[\w-]+){0,2}/?", RegexOptions.IgnoreCase);
		private static readonly Regex facebook = new Regex(@"(?:https?://)?(?:www\.|m\.)?facebook\.com/(?:[\w.-]+/videos/(?:[\w.-]+/)?\d+|video\.php\?\S*?v=\d+)\S*", RegexOptions.IgnoreCase);
		private static readonly Regex mixcloud = new Regex(@"(?:https?://)?(?:www\.)?mixcloud\.com/[\w-]+/[\w-]+/?", RegexOptions.IgnoreCase);

		public static WebsiteParser Parse(string text)
		{
			if (string.IsNullOrWhiteSpace(text))
				return null;

			Match m;
			// Sites are tried in this order and the first one matching anywhere wins. A text
			// holding SoundCloud and then YouTube links gives YouTube.
			if ((m = youTube.Match(text)).Success)
				return new YouTubeParser(m.Value);
			if ((m = soundCloud.Match(text)).Success)
				return new SoundCloudParser(m.Value);
			// FacebookParser downloads the page in its constructor, so Parse can throw
			// TelvitorException.
			if ((m = facebook.Match(text)).Success)
				return new FacebookParser(m.Value);
			if ((m = mixcloud.Match(text)).Success)
				return new MixcloudParser(m.Value);

			return null;
		}
	}
}
