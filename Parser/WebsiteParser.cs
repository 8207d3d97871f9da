namespace Telvitor.Parser
{
	/// <summary>
	/// Reads the items behind one link. GetInfo raises OnItemInfo for each item it finds; for a
	/// list, PlaylistInfo says which part to read.
	/// </summary>
	public abstract class WebsiteParser
	{
		public event OnItemInfoHandler OnItemInfo;

		public string Link { get; protected set; }

		public abstract MediaType MediaType { get; }

		public PlaylistInfo PlaylistInfo { get; set; }

		/// <summary>
		/// Sets PlaylistInfo to the list's size, with the whole list to retrieve.
		/// </summary>
		public abstract void SetPlaylistCount();

		public abstract void GetInfo();

		protected void RaiseOnItemInfo(MediaItem item)
		{
			if (OnItemInfo != null)
				OnItemInfo(item);
		}
	}
}
