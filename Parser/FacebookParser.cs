using System.Net;
using System.Text.RegularExpressions;
using Telvitor.Http;

namespace Telvitor.Parser
{
	/// <summary>
	/// Reads a video's page, as Facebook serves it to a visitor who is not logged in, when the
	/// link is parsed: a page that names no owner is a private (or removed) item, and a post
	/// without video sources (a video address of a text post leads to the post) is not supported.
	/// </summary>
	public class FacebookParser : WebsiteParser
	{
		private string address;
		private string page;

		public FacebookParser(string link)
		{
			Link = link;
			address = Regex.Replace(link, @"^(?:https?://)?(?:www\.|m\.)?facebook\.com/", "http://www.facebook.com/", RegexOptions.IgnoreCase);

			try
			{
				using (WebClient wc = HttpProvider.GetClient())
					page = wc.DownloadString(address);
			}
			catch (WebException ex)
			{
				throw new TelvitorException(TelvitorExceptionCode.NoServerResponse, ex.Message, ex);
			}

			if (FacebookItem.Find(page, FacebookItem.OwnerPattern) == null)
				throw new TelvitorException(TelvitorExceptionCode.NoUserInformation, "The page names no owner", new TelvitorException(TelvitorExceptionCode.PrivateItem));
			if (FacebookItem.Find(page, FacebookItem.SDPattern) == null)
				throw new TelvitorException(TelvitorExceptionCode.NoUserInformation, "The post has no video", new TelvitorException(TelvitorExceptionCode.TextPostsNotSupported));
		}

		public override MediaType MediaType
		{
			get { return MediaType.Facebook; }
		}

		/// <summary>
		/// A video link is one item.
		/// </summary>
		public override void SetPlaylistCount()
		{
			PlaylistInfo = new PlaylistInfo() { TotalEntries = 1, StartIndex = 1, TotalToRetrieve = 1 };
		}

		public override void GetInfo()
		{
			RaiseOnItemInfo(new FacebookItem(address, page));
		}
	}
}
