using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Telvitor.Http;

namespace Telvitor.Parser
{
	public class YouTubeParser : WebsiteParser
	{
		private static readonly Regex videoIDPattern = new Regex(@"(?:[?&]v=|youtu\.be/)([\w-]+)", RegexOptions.IgnoreCase);
		private static readonly Regex listIDPattern = new Regex(@"[?&]list=([\w-]+)", RegexOptions.IgnoreCase);
		private static readonly Regex playlistEntryPattern = new Regex("data-video-id=\"([\\w-]+)\"");

		private string videoID;
		private string listID;
		private List<string> playlistIDs;

		public YouTubeParser(string link)
		{
			Link = link;

			Match video = videoIDPattern.Match(link);
			Match list = listIDPattern.Match(link);
			if (list.Success)
				listID = list.Groups[1].Value;
			if (video.Success)
			{
				videoID = video.Groups[1].Value;
				// A link naming both a video and a list is read as the video. IsMultipleChoice
				// lets the caller pick the list instead through SwitchIDs.
				IsMultipleChoice = list.Success;
			}
			else
				LinkType = 1;
		}

		public override MediaType MediaType
		{
			get { return MediaType.YouTube; }
		}

		public bool IsMultipleChoice { get; private set; }

		/// <summary>
		/// 0 is a single video; any other value a playlist.
		/// </summary>
		public int LinkType { get; private set; }

		/// <summary>
		/// Makes a video link that names a list stand for that list.
		/// </summary>
		public void SwitchIDs()
		{
			IsMultipleChoice = false;
			LinkType = 1;
		}

		public override void SetPlaylistCount()
		{
			playlistIDs = new List<string>();
			foreach (Match m in playlistEntryPattern.Matches(Download("http://www.youtube.com/playlist?list=" + listID)))
			{
				// The page names a video more than once (its row and its links).
				if (!playlistIDs.Contains(m.Groups[1].Value))
					playlistIDs.Add(m.Groups[1].Value);
			}

			PlaylistInfo = new PlaylistInfo() { TotalEntries = playlistIDs.Count, StartIndex = 1, TotalToRetrieve = playlistIDs.Count };
		}

		public override void GetInfo()
		{
			if (LinkType == 0)
			{
				RaiseOnItemInfo(YouTubeItem.Get(videoID));
				return;
			}

			// Reads the list itself when SetPlaylistCount was never called, and then takes the
			// whole list.
			if (playlistIDs == null)
				SetPlaylistCount();
			// Bounded by the list size, so a range past the end stops early. StartIndex 3 and
			// TotalToRetrieve 5 over 4 entries read indexes 2 and 3.
			for (int i = PlaylistInfo.StartIndex - 1; i < PlaylistInfo.StartIndex - 1 + PlaylistInfo.TotalToRetrieve && i < playlistIDs.Count; i++)
				RaiseOnItemInfo(YouTubeItem.Get(playlistIDs[i]));
		}

		/// <summary>
		/// A missing page is VideoUnavailable; any other failure NoServerResponse.
		/// </summary>
		internal static string Download(string url)
		{
			try
			{
				using (WebClient wc = HttpProvider.GetClient())
					return wc.DownloadString(url);
			}
			catch (WebException ex)
			{
				HttpWebResponse response = ex.Response as HttpWebResponse;
				// The same mapping applies to playlist and watch pages.
				if (response != null && response.StatusCode == HttpStatusCode.NotFound)
					throw new TelvitorException(TelvitorExceptionCode.VideoUnavailable, "This video does not exist", ex);
				throw new TelvitorException(TelvitorExceptionCode.NoServerResponse, ex.Message, ex);
			}
		}

		/// <summary>
		/// Reads a urlencoded text (a=1&b=2) into its fields.
		/// </summary>
		internal static Dictionary<string, string> ParseQuery(string text)
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			foreach (string pair in text.Split('&'))
			{
				int eq = pair.IndexOf('=');
				// A pair with no '=' or an empty name is skipped. A repeated name keeps its last
				// value, so "a=1&a=2" gives a = "2".
				if (eq > 0)
					fields[Decode(pair.Substring(0, eq))] = Decode(pair.Substring(eq + 1));
			}
			return fields;
		}

		private static string Decode(string text)
		{
			// '+' is replaced before unescaping, so "a+b" gives "a b" while "%2B" stays a literal
			// plus.
			return Uri.UnescapeDataString(text.Replace('+', ' '));
		}
	}
}
