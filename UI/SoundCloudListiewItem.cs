/*
 * A download list entry for a SoundCloud track: one stream URL saved as mp3, with the title,
 * artist and description as metadata. The cover is the track artwork, or the bundled logo resource
 * when the track has none.
 */
using System.Drawing;

using Telvitor.Converter;
using Telvitor.Parser;
using Telvitor.Resources;

namespace Telvitor.UI
{
	internal class SoundCloudListiewItem : DownloadListviewItem
	{
		public SoundCloudListiewItem(SoundCloudItem item)
			: base(item)
		{
		}

		public SoundCloudItem Item
		{
			get { return (SoundCloudItem)base.item; }
		}

		#region DownloadListviewItem

		protected override string Extension
		{
			get { return "mp3"; }
		}

		protected override string[] GetDownloadURLs()
		{
			return new[] { Item.StreamURL };
		}

		public override void SetMetaInfo(bool initialize)
		{
			// A description is passed, unlike the Facebook and Mixcloud entries.
			FillMetaInfo(initialize, Item.Title, Item.Artist, Item.Description);
		}

		public override void DownloadDefaultImage()
		{
			// Tracks without artwork have a null artwork_url.
			if (Item.ArtworkURL == null)
				MetaInfo.Cover = (Bitmap)TelvitorResources.Logo_No_Border;
			else
				DownloadCover(Item.ArtworkURL);
		}

		#endregion DownloadListviewItem
	}
}
