using System;

namespace Telvitor.Parser
{
	public class FacebookParser : WebsiteParser
	{
		public FacebookParser(string link)
		{
			Link = link;
		}

		public override MediaType MediaType
		{
			get { return MediaType.Facebook; }
		}

		public override void SetPlaylistCount()
		{
			throw new NotImplementedException("issue [fbmc]");
		}

		public override void GetInfo()
		{
			throw new NotImplementedException("issue [fbmc]");
		}
	}
}
