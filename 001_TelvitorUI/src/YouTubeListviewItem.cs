using System;
using Telvitor.Parser;

namespace Telvitor.UI
{
	internal class YouTubeListviewItem : MediaListviewItem
	{
		public YouTubeListviewItem(YouTubeItem item)
			: base(item)
		{
		}

		public YouTubeItem Item
		{
			get { return (YouTubeItem)base.item; }
		}

		public int SelectedVideoQuality { get; set; }

		public void GetQualities()
		{
			throw new NotImplementedException("issue [youtube]");
		}

		public void SelectPreferredQuality()
		{
			throw new NotImplementedException("issue [youtube]");
		}

		public override void DownloadDefaultImage()
		{
			throw new NotImplementedException("issue [youtube]");
		}

		public override void Download()
		{
			throw new NotImplementedException("issue [youtube]");
		}

		protected override void StartConversion()
		{
			throw new NotImplementedException("issue [youtube]");
		}

		public override string GetFilePath()
		{
			throw new NotImplementedException("issue [youtube]");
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
