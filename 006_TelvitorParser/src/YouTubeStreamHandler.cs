using System;

namespace Telvitor.Parser
{
	public class YouTubeStreamHandler
	{
		public YouTubeStreamHandler(YouTubeQuality quality)
		{
		}

		public string GetNext()
		{
			throw new NotImplementedException("issue [live]");
		}

		public static bool IsOnline(YouTubeItem item)
		{
			throw new NotImplementedException("issue [live]");
		}
	}
}
