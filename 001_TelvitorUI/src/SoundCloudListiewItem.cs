using System;
using Telvitor.Parser;

namespace Telvitor.UI
{
	internal class SoundCloudListiewItem : MediaListviewItem
	{
		public SoundCloudListiewItem(SoundCloudItem item)
			: base(item)
		{
		}

		public SoundCloudItem Item
		{
			get { return (SoundCloudItem)base.item; }
		}


		public override void DownloadDefaultImage()
		{
			throw new NotImplementedException("issue [soundcloud]");
		}

		public override void Download()
		{
			throw new NotImplementedException("issue [soundcloud]");
		}

		protected override void StartConversion()
		{
			throw new NotImplementedException("issue [soundcloud]");
		}

		public override string GetFilePath()
		{
			throw new NotImplementedException("issue [soundcloud]");
		}

		public override void SetMetaInfo(bool initialize)
		{
		}

		public override void SetMenuStrip()
		{
			this.ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip();
		}
	}
}
