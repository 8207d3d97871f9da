namespace Telvitor.Parser
{
	public class FacebookItem : MediaItem
	{
		public string Title { get; set; }
	}
}
