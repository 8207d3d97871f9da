using Newtonsoft.Json.Linq;

namespace Telvitor.Parser
{
	/// <summary>
	/// One track as SoundCloud's API describes it.
	/// </summary>
	public class SoundCloudItem : MediaItem
	{
		public string Title { get; set; }
		public string Artist { get; set; }
		public string ArtworkURL { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// The mp3 stream, with the client id the track was read with.
		/// </summary>
		public string StreamURL { get; set; }

		public SoundCloudItem(JToken track, string clientID)
		{
			ID = (string)track["id"];
			Link = (string)track["permalink_url"];
			Title = (string)track["title"];
			Artist = (string)track["user"]["username"];
			ArtworkURL = (string)track["artwork_url"];
			Description = (string)track["description"];
			StreamURL = (string)track["stream_url"] + "?client_id=" + clientID;
		}
	}
}
