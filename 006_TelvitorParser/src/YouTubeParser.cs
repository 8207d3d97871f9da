using System;

namespace Telvitor.Parser
{
	public class YouTubeParser : WebsiteParser
	{
		public YouTubeParser(string link)
		{
			Link = link;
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

		public void SwitchIDs()
		{
			throw new NotImplementedException("issue [youtube]");
		}

		public override void SetPlaylistCount()
		{
			throw new NotImplementedException("issue [youtube]");
		}

		public override void GetInfo()
		{
			throw new NotImplementedException("issue [youtube]");
		}
	}
}
