using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Telvitor.Http;
using Telvitor.Settings;

namespace Telvitor.Parser
{
	/// <summary>
	/// Reads a track, a set or a user's tracks through SoundCloud's API, which every call reaches
	/// with CLIENT_ID.
	/// </summary>
	public class SoundCloudParser : WebsiteParser
	{
		public enum LinkTypes
		{
			SINGLE,
			SET,
			USER
		}

		/// <summary>
		/// Starts as the stored client id, so lists, whose size is read before the item parser
		/// sets it, are read with it as well; SetPlaylistCount refreshes it when it is refused.
		/// </summary>
		public static string CLIENT_ID = TelvitorSettings.SoundCloudClientID;

		private const string API = "http://api.soundcloud.com/";

		/// <summary>
		/// The path of the page to resolve: user/track, user/sets/name or, for a user's tracks,
		/// user.
		/// </summary>
		private string page;

		public SoundCloudParser(string link)
		{
			Link = link;

			string[] parts = Regex.Replace(link, @"^(?:https?://)?(?:www\.|m\.)?soundcloud\.com/", "", RegexOptions.IgnoreCase).Trim('/').Split('/');
			if (parts.Length == 1 || parts[1] == "tracks")
			{
				LinkType = LinkTypes.USER;
				page = parts[0];
			}
			else
			{
				LinkType = parts[1] == "sets" ? LinkTypes.SET : LinkTypes.SINGLE;
				page = String.Join("/", parts);
			}
		}

		public override MediaType MediaType
		{
			get { return MediaType.SoundCloud; }
		}

		public LinkTypes LinkType { get; private set; }

		/// <summary>
		/// Reads the web app's client id from the script of SoundCloud's home page that holds it.
		/// </summary>
		public static bool UpdateClientID()
		{
			try
			{
				using (WebClient wc = HttpProvider.GetClient())
				{
					foreach (Match script in Regex.Matches(wc.DownloadString("http://soundcloud.com/"), "<script[^>]+src=\"(http://[^\"]+\\.js)\""))
					{
						Match id = Regex.Match(wc.DownloadString(script.Groups[1].Value), "client_id:\"(\\w+)\"");
						if (id.Success)
						{
							TelvitorSettings.SoundCloudClientID = id.Groups[1].Value;
							CLIENT_ID = id.Groups[1].Value;
							return true;
						}
					}
				}
			}
			catch { }

			return false;
		}

		/// <summary>
		/// Reads the mobile app's client id from SoundCloud's mobile site. The parse that follows
		/// uses it; the next one reloads the stored web client id and refreshes again if it is
		/// refused.
		/// </summary>
		public static bool UpdateClientIDV2()
		{
			try
			{
				using (WebClient wc = HttpProvider.GetClient())
				{
					Match id = Regex.Match(wc.DownloadString("http://m.soundcloud.com/"), "\"client_id\":\"(\\w+)\"");
					if (id.Success)
					{
						TelvitorSettings.SoundCloudiPhoneID = id.Groups[1].Value;
						CLIENT_ID = id.Groups[1].Value;
						return true;
					}
				}
			}
			catch { }

			return false;
		}

		/// <summary>
		/// Runs before the item parser loads the stored id, so a refused id is refreshed here as
		/// the item parser does, and the list resolved once more.
		/// </summary>
		public override void SetPlaylistCount()
		{
			JToken resolved;
			try
			{
				resolved = Resolve();
			}
			catch (TelvitorException ex)
			{
				if (ex.ErrorCode != TelvitorExceptionCode.NoSCClientID || !(UpdateClientID() || UpdateClientIDV2()))
					throw;
				resolved = Resolve();
			}

			int count = (int)resolved["track_count"];
			PlaylistInfo = new PlaylistInfo() { TotalEntries = count, StartIndex = 1, TotalToRetrieve = count };
		}

		public override void GetInfo()
		{
			JToken resolved = Resolve();

			if (LinkType == LinkTypes.SINGLE)
			{
				RaiseOnItemInfo(GetItem(resolved));
				return;
			}

			IEnumerable<JToken> tracks;
			if (LinkType == LinkTypes.SET)
				tracks = resolved["tracks"].Skip(PlaylistInfo.StartIndex - 1).Take(PlaylistInfo.TotalToRetrieve);
			else
				tracks = Read("users/" + resolved["id"] + "/tracks?limit=" + PlaylistInfo.TotalToRetrieve + "&offset=" + (PlaylistInfo.StartIndex - 1));

			foreach (JToken track in tracks)
				RaiseOnItemInfo(GetItem(track));
		}

		private JToken Resolve()
		{
			return Read("resolve?url=" + Uri.EscapeDataString("http://soundcloud.com/" + page));
		}

		private static SoundCloudItem GetItem(JToken track)
		{
			if ((string)track["sharing"] == "private")
				throw new TelvitorException(TelvitorExceptionCode.PrivateSong);

			return new SoundCloudItem(track, CLIENT_ID);
		}

		/// <summary>
		/// A refused client id (401) gives NoSCClientID, any other refusal PrivateSong.
		/// </summary>
		private static JToken Read(string address)
		{
			try
			{
				using (WebClient wc = HttpProvider.GetClient())
					return JToken.Parse(wc.DownloadString(API + address + (address.Contains("?") ? "&" : "?") + "client_id=" + CLIENT_ID));
			}
			catch (WebException ex)
			{
				HttpWebResponse response = ex.Response as HttpWebResponse;
				if (response == null)
					throw new TelvitorException(TelvitorExceptionCode.NoServerResponse, ex.Message, ex);
				if (response.StatusCode == HttpStatusCode.Unauthorized)
					throw new TelvitorException(TelvitorExceptionCode.NoSCClientID, ex.Message, ex);
				throw new TelvitorException(TelvitorExceptionCode.PrivateSong, ex.Message, ex);
			}
			catch (JsonException ex)
			{
				throw new TelvitorException(TelvitorExceptionCode.InvalidResponse, ex.Message, ex);
			}
		}
	}
}
