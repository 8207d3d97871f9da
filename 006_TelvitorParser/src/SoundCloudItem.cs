namespace Telvitor.Parser
{
	public class SoundCloudItem : MediaItem
	{
		public string Title { get; set; }
	}
}
