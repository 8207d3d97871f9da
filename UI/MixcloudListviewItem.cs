/*
 * A download list entry for a Mixcloud show: it downloads the single stream URL, takes the file
 * extension from that URL, uses the title and owner as metadata, and uses the picture as the
 * cover.
 */
using System;
using System.IO;
using Telvitor.Parser;

namespace Telvitor.UI
{
	internal class MixcloudListviewItem : DownloadListviewItem
	{
		public MixcloudListviewItem(MixcloudItem item)
			: base(item)
		{
		}

		public MixcloudItem Item
		{
			get { return (MixcloudItem)base.item; }
		}

		#region DownloadListviewItem

		/// <summary>
		/// The show's audio container, as its stream address names it (m4a, mp3).
		/// </summary>
		protected override string Extension
		{
			// AbsolutePath leaves out the query, so a stream whose path is /a/show.m4a and which
			// has a query string gives ".m4a", trimmed to "m4a". A path with no extension gives an
			// empty string.
			get { return Path.GetExtension(new Uri(Item.StreamURL).AbsolutePath).TrimStart('.'); }
		}

		protected override string[] GetDownloadURLs()
		{
			return new[] { Item.StreamURL };
		}

		public override void SetMetaInfo(bool initialize)
		{
			FillMetaInfo(initialize, Item.Title, Item.Owner, null);
		}

		public override void DownloadDefaultImage()
		{
			DownloadCover(Item.PictureURL);
		}

		#endregion DownloadListviewItem
	}
}
