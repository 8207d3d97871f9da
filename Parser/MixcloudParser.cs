using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Telvitor.Http;

namespace Telvitor.Parser
{
	/// <summary>
	/// Reads a show's page (one item) or a user's favorites page (a list) from the play buttons
	/// on it, the spans of class m-play-info.
	/// </summary>
	public class MixcloudParser : WebsiteParser
	{
		public enum LinkTypes
		{
			SHOW,
			FAVORITES
		}

		private string address;

		public MixcloudParser(string link)
		{
			Link = link;

			string[] parts = Regex.Replace(link, @"^(?:https?://)?(?:www\.)?mixcloud\.com/", "", RegexOptions.IgnoreCase).Trim('/').Split('/');
			LinkType = parts[1].ToLower() == "favorites" ? LinkTypes.FAVORITES : LinkTypes.SHOW;
			address = "http://www.mixcloud.com/" + parts[0] + "/" + parts[1] + "/";
		}

		public override MediaType MediaType
		{
			get { return MediaType.Mixcloud; }
		}

		public LinkTypes LinkType { get; private set; }

		public override void SetPlaylistCount()
		{
			int count = ReadShows().Count();
			PlaylistInfo = new PlaylistInfo() { TotalEntries = count, StartIndex = 1, TotalToRetrieve = count };
		}

		/// <summary>
		/// A show's page gives its first play button, a favorites page the part PlaylistInfo names.
		/// </summary>
		public override void GetInfo()
		{
			IEnumerable<MixcloudItem> shows = ReadShows();
			if (LinkType == LinkTypes.FAVORITES)
				shows = shows.Skip(PlaylistInfo.StartIndex - 1).Take(PlaylistInfo.TotalToRetrieve);
			else
				shows = shows.Take(1);

			foreach (MixcloudItem show in shows)
				RaiseOnItemInfo(show);
		}

		private IEnumerable<MixcloudItem> ReadShows()
		{
			string page;
			try
			{
				using (WebClient wc = HttpProvider.GetClient())
					page = wc.DownloadString(address);
			}
			catch (WebException ex)
			{
				throw new TelvitorException(TelvitorExceptionCode.NoServerResponse, ex.Message, ex);
			}

			return Regex.Matches(page, "<span[^><]+m-play-info.*?>", RegexOptions.Singleline).Cast<Match>().Select(span => new MixcloudItem(span.Value));
		}
	}
}
