using System;
using System.Collections.Generic;

namespace Telvitor.Parser
{
	public class YouTubeItem : MediaItem
	{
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

		public void GetQualities()
		{
			throw new NotImplementedException("issue [youtube]");
		}
	}
}
