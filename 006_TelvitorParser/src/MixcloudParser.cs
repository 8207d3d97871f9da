using System;

namespace Telvitor.Parser
{
	public class MixcloudParser : WebsiteParser
	{
		public MixcloudParser(string link)
		{
			Link = link;
		}

		public override MediaType MediaType
		{
			get { return MediaType.Mixcloud; }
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
