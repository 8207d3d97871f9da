/*
 * A download list entry for a Facebook video: it downloads one video URL saved as MP4, uses the
 * title and owner as metadata, and uses the thumbnail as the cover.
 */
using Telvitor.Parser;

namespace Telvitor.UI
{
	internal class FacebookListviewItem : DownloadListviewItem
	{
		public FacebookListviewItem(FacebookItem item)
			: base(item)
		{
		}

		public FacebookItem Item
		{
			get { return (FacebookItem)base.item; }
		}

		#region DownloadListviewItem

		protected override string Extension
		{
			get { return DownloadTypes.ToString(DownloadType.MP4); }
		}

		protected override string[] GetDownloadURLs()
		{
			return new[] { Item.VideoURL };
		}

		public override void SetMetaInfo(bool initialize)
		{
			// Null goes where YouTube and SoundCloud entries pass a description.
			FillMetaInfo(initialize, Item.Title, Item.Owner, null);
		}

		public override void DownloadDefaultImage()
		{
			DownloadCover(Item.ThumbnailURL);
		}

		#endregion DownloadListviewItem
	}
}
