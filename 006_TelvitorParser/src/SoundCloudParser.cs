using System;

namespace Telvitor.Parser
{
	public class SoundCloudParser : WebsiteParser
	{
		public enum LinkTypes
		{
			SINGLE,
			SET,
			USER
		}

		public static string CLIENT_ID;

		public SoundCloudParser(string link)
		{
			Link = link;
		}

		public override MediaType MediaType
		{
			get { return MediaType.SoundCloud; }
		}

		public LinkTypes LinkType { get; private set; }

		public static bool UpdateClientID()
		{
			throw new NotImplementedException("issue [soundcloud]");
		}

		public static bool UpdateClientIDV2()
		{
			throw new NotImplementedException("issue [soundcloud]");
		}

		public override void SetPlaylistCount()
		{
			throw new NotImplementedException("issue [soundcloud]");
		}

		public override void GetInfo()
		{
			throw new NotImplementedException("issue [soundcloud]");
		}
	}
}
