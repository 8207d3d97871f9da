using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Telvitor.Parser
{
	/// <summary>
	/// Follows a live stream's HLS playlists: the master playlist lists the variants, a variant's
	/// media playlist the parts (MPEG-TS segments) published so far.
	/// </summary>
	public class YouTubeStreamHandler
	{
		private static readonly Regex attributePattern = new Regex("([A-Z0-9-]+)=(\"[^\"]*\"|[^,]*)");
		private static readonly Regex itagPattern = new Regex(@"/itag/(\d+)/");

		/// <summary>
		/// Audio bitrate of the live variants by itag, which their playlists do not state.
		/// </summary>
		private static readonly Dictionary<int, int> audioBitrates = new Dictionary<int, int>()
		{
			{ 91, 48 }, { 92, 48 }, { 93, 128 }, { 94, 128 }, { 95, 256 }, { 96, 256 }
		};

		private YouTubeQuality quality;

		/// <summary>
		/// The media sequence number of the last part returned.
		/// </summary>
		private long last = -1;

		public YouTubeStreamHandler(YouTubeQuality quality)
		{
			this.quality = quality;
		}

		/// <summary>
		/// The address of the first part in the playlist not returned before, or "" when there is
		/// none yet. Parts are told apart by their sequence number, which counts on from
		/// #EXT-X-MEDIA-SEQUENCE as old parts leave the playlist.
		/// </summary>
		public string GetNext()
		{
			long sequence = 0;
			foreach (string line in ReadLines(quality.URL))
			{
				if (line.StartsWith("#EXT-X-MEDIA-SEQUENCE:"))
					sequence = long.Parse(line.Substring("#EXT-X-MEDIA-SEQUENCE:".Length));
				else if (line.Length > 0 && !line.StartsWith("#"))
				{
					if (sequence > last)
					{
						last = sequence;
						return new Uri(new Uri(quality.URL), line).AbsoluteUri;
					}
					sequence++;
				}
			}
			return "";
		}

		public static bool IsOnline(YouTubeItem item)
		{
			return YouTubeItem.Get(item.ID).IsLive;
		}

		/// <summary>
		/// The variants of the master playlist at the address, in its order.
		/// </summary>
		internal static List<YouTubeQuality> ReadQualities(string master)
		{
			List<YouTubeQuality> qualities = new List<YouTubeQuality>();
			string[] lines = ReadLines(master);
			// Each #EXT-X-STREAM-INF describes the variant whose playlist address follows it.
			for (int i = 0; i < lines.Length - 1; i++)
			{
				if (!lines[i].StartsWith("#EXT-X-STREAM-INF:"))
					continue;

				Dictionary<string, string> attributes = new Dictionary<string, string>();
				foreach (Match m in attributePattern.Matches(lines[i]))
					attributes[m.Groups[1].Value] = m.Groups[2].Value.Trim('"');
				string[] size = attributes["RESOLUTION"].Split('x');

				YouTubeQuality quality = new YouTubeQuality() { Type = YouTubeQualityType.Normal, Container = DownloadType.TS };
				quality.URL = new Uri(new Uri(master), lines[i + 1]).AbsoluteUri;
				quality.Width = int.Parse(size[0]);
				quality.Height = int.Parse(size[1]);
				quality.Fps = (int)Math.Round(double.Parse(attributes["FRAME-RATE"], CultureInfo.InvariantCulture));
				int bitrate;
				Match itag = itagPattern.Match(quality.URL);
				if (itag.Success && audioBitrates.TryGetValue(int.Parse(itag.Groups[1].Value), out bitrate))
					quality.AudioBitrate = bitrate;
				qualities.Add(quality);
			}
			return qualities;
		}

		private static string[] ReadLines(string url)
		{
			return YouTubeParser.Download(url).Replace("\r", "").Split('\n');
		}
	}
}
