using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;

namespace Telvitor.Parser
{
	public class YouTubeItem : MediaItem
	{
		private static readonly Regex descriptionPattern = new Regex("<p id=\"eow-description\"[^>]*>(.*?)</p>", RegexOptions.Singleline);

		/// <summary>
		/// Width, height and audio bitrate of the streams with audio, by itag.
		/// </summary>
		private static readonly Dictionary<int, int[]> normalFormats = new Dictionary<int, int[]>()
		{
			{ 5, new[] { 400, 240, 64 } }, { 17, new[] { 176, 144, 24 } }, { 18, new[] { 640, 360, 96 } },
			{ 22, new[] { 1280, 720, 192 } }, { 34, new[] { 640, 360, 128 } }, { 35, new[] { 854, 480, 128 } },
			{ 36, new[] { 320, 240, 36 } }, { 37, new[] { 1920, 1080, 192 } }, { 38, new[] { 4096, 3072, 192 } },
			{ 43, new[] { 640, 360, 128 } }, { 44, new[] { 854, 480, 128 } }, { 45, new[] { 1280, 720, 192 } },
			{ 46, new[] { 1920, 1080, 192 } }
		};

		/// <summary>
		/// Keyed by the mime subtype, so "video/x-flv" gives FLV. An unlisted subtype throws and
		/// the entry is skipped.
		/// </summary>
		private static readonly Dictionary<string, DownloadType> containers = new Dictionary<string, DownloadType>()
		{
			{ "mp4", DownloadType.MP4 }, { "x-flv", DownloadType.FLV }, { "webm", DownloadType.WebM }, { "3gpp", DownloadType.ThreeGP }
		};

		public event Action QualitiesParsed;
		public event Action<TelvitorException> QualitiesFailed;

		public string Title { get; set; }
		public string Author { get; set; }
		public string Description { get; set; }
		public bool IsLive { get; set; }
		public string StandardThumbnailURL { get; set; }
		public string WatchLink { get; set; }
		public List<YouTubeQuality> Qualities { get; private set; }

		public bool HasQualities
		{
			get { return Qualities != null && Qualities.Count > 0; }
		}

		public YouTubeItem(string id)
		{
			ID = id;
			WatchLink = Link = "http://www.youtube.com/watch?v=" + id;
			StandardThumbnailURL = "http://i.ytimg.com/vi/" + id + "/mqdefault.jpg";
		}

		/// <summary>
		/// Reads a video's information and its description from the watch page.
		/// </summary>
		internal static YouTubeItem Get(string id)
		{
			Dictionary<string, string> info = GetVideoInfo(id);
			// A video with no title is treated as an unreadable response, not a missing video.
			if (!info.ContainsKey("title"))
				throw new TelvitorException(TelvitorExceptionCode.InvalidResponse, "No title in the video information of " + id);

			YouTubeItem item = new YouTubeItem(id);
			item.Title = info["title"];
			item.Author = info.ContainsKey("author") ? info["author"] : "";
			// Live only when live_playback is exactly "1".
			item.IsLive = info.ContainsKey("live_playback") && info["live_playback"] == "1";

			// A second request, to the watch page. A 404 there gives VideoUnavailable.
			Match description = descriptionPattern.Match(YouTubeParser.Download(item.WatchLink));
			// Line breaks become CRLF, other tags are removed, and only then are entities decoded,
			// so escaped angle brackets stay as text. "a<br/>b &amp; c" gives "a\r\nb & c".
			item.Description = description.Success ? WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(description.Groups[1].Value, @"<br\s*/?>", "\r\n"), "<[^>]+>", "")) : "";
			return item;
		}

		/// <summary>
		/// A refused video is AccessDenied with the site's reason; a removed or unknown one
		/// (error code 100) VideoUnavailable.
		/// </summary>
		private static Dictionary<string, string> GetVideoInfo(string id)
		{
			Dictionary<string, string> info = YouTubeParser.ParseQuery(YouTubeParser.Download("http://www.youtube.com/get_video_info?video_id=" + id));
			string status;
			if (!info.TryGetValue("status", out status))
				throw new TelvitorException(TelvitorExceptionCode.InvalidResponse, "No status in the video information of " + id);
			// Any status other than "fail" is accepted.
			if (status != "fail")
				return info;

			string reason = info.ContainsKey("reason") ? info["reason"] : "";
			if (info.ContainsKey("errorcode") && info["errorcode"] == "100")
				throw new TelvitorException(TelvitorExceptionCode.VideoUnavailable, reason);
			throw new TelvitorException(TelvitorExceptionCode.AccessDenied, reason);
		}

		/// <summary>
		/// Reads the streams with audio, then the adaptive (video only and audio only) ones.
		/// </summary>
		public void GetQualities()
		{
			// Qualities are gathered locally and published only on success, so a failed read
			// leaves Qualities as it was, null at first.
			List<YouTubeQuality> qualities = new List<YouTubeQuality>();
			try
			{
				Dictionary<string, string> info = GetVideoInfo(ID);
				ReadQualities(qualities, info, "url_encoded_fmt_stream_map", false);
				ReadQualities(qualities, info, "adaptive_fmts", true);
				// A live stream's variants are in the HLS master playlist named by hlsvp.
				if (IsLive && info.ContainsKey("hlsvp"))
					qualities.AddRange(YouTubeStreamHandler.ReadQualities(info["hlsvp"]));
				if (qualities.Count == 0)
					throw new TelvitorException(TelvitorExceptionCode.NoQualities, "No qualities found for " + ID);
			}
			catch (TelvitorException ex)
			{
				// Failures go to the event rather than the caller. With no handler they are lost.
				// Only TelvitorException is caught here.
				if (QualitiesFailed != null)
					QualitiesFailed(ex);
				return;
			}

			Qualities = qualities;
			if (QualitiesParsed != null)
				QualitiesParsed();
		}

		private void ReadQualities(List<YouTubeQuality> qualities, Dictionary<string, string> info, string map, bool adaptive)
		{
			// A missing or empty map adds nothing.
			if (!info.ContainsKey(map) || info[map] == "")
				return;

			foreach (string entry in info[map].Split(','))
			{
				try
				{
					qualities.Add(ReadQuality(YouTubeParser.ParseQuery(entry), adaptive));
				}
				catch (Exception ex)
				{
					RaiseNonFatalException(new TelvitorException(TelvitorExceptionCode.InvalidResponse, "Unreadable quality of " + ID + ": " + entry, ex));
				}
			}
		}

		private static YouTubeQuality ReadQuality(Dictionary<string, string> entry, bool adaptive)
		{
			// type is the mime type and its codecs: video/mp4; codecs="avc1.64001F, mp4a.40.2"
			string[] mime = entry["type"].Split(';')[0].Trim().Split('/');
			YouTubeQuality quality = new YouTubeQuality() { URL = entry["url"], Container = containers[mime[1]] };

			if (!adaptive)
			{
				int[] format = normalFormats[int.Parse(entry["itag"])];
				quality.Type = YouTubeQualityType.Normal;
				quality.Width = format[0];
				quality.Height = format[1];
				quality.AudioBitrate = format[2];
				// These streams give no frame rate, so 30 is assumed.
				quality.Fps = 30;
				// These streams tell their size only in their address, and not always.
				Match clen = Regex.Match(quality.URL, @"[?&]clen=(\d+)");
				// A size of 0 means unknown.
				quality.Size = clen.Success ? long.Parse(clen.Groups[1].Value) : 0;
				return quality;
			}

			// Adaptive entries must carry clen. A missing one throws and the entry is skipped.
			quality.Size = long.Parse(entry["clen"]);
			if (mime[0] == "audio")
			{
				quality.Type = YouTubeQualityType.Audio;
				// Bits per second to kilobits, truncated: 128000 gives 128, and 127999 gives 127.
				quality.AudioBitrate = int.Parse(entry["bitrate"]) / 1000;
			}
			else
			{
				// "1280x720" gives width 1280 and height 720.
				string[] size = entry["size"].Split('x');
				quality.Type = YouTubeQualityType.Video;
				quality.Width = int.Parse(size[0]);
				quality.Height = int.Parse(size[1]);
				quality.Fps = int.Parse(entry["fps"]);
			}
			return quality;
		}
	}
}
