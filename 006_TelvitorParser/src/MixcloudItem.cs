namespace Telvitor.Parser
{
	public class MixcloudItem : MediaItem
	{
		public string Title { get; set; }
	}
}
