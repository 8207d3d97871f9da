/*
 * A download list entry for a YouTube video whose qualities load asynchronously. GetQualities runs
 * the item's lookup on a background thread. On success the preferred quality is picked and the row
 * redrawn; on failure the error is shown from the UI thread. Until qualities arrive the entry
 * counts as loading and cannot download. A context menu entry lets the user change the video and
 * audio selection, and a video-only choice downloads two URLs, video then audio.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using Telvitor.Logger;
using Telvitor.Parser;
using Telvitor.Settings;

namespace Telvitor.UI
{
	internal class YouTubeListviewItem : DownloadListviewItem
	{
		public YouTubeListviewItem(YouTubeItem item)
			: base(item)
		{
			// The handlers are attached in the constructor so results from any later GetQualities
			// call reach this row.
			Item.QualitiesParsed += new Action(Item_QualitiesParsed);
			Item.QualitiesFailed += new Action<TelvitorException>(Item_QualitiesFailed);
		}

		#region Properties

		public YouTubeItem Item
		{
			get { return (YouTubeItem)base.item; }
		}

		/// <summary>
		/// The quality downloaded; a video-only one is joined with SelectedAudioQuality.
		/// </summary>
		public int SelectedVideoQuality { get; set; }

		/// <summary>
		/// An index into Item.Qualities, used only when the video choice is video-only.
		/// </summary>
		public int SelectedAudioQuality { get; set; }

		private YouTubeQuality VideoQuality
		{
			// Needs qualities to be loaded; it indexes the list directly.
			get { return Item.Qualities[SelectedVideoQuality]; }
		}

		#endregion Properties

		#region Qualities

		public void GetQualities()
		{
			// Results come back through QualitiesParsed and QualitiesFailed.
			new Thread(Item.GetQualities) { IsBackground = true }.Start();
		}

		private void Item_QualitiesParsed()
		{
			// The default selection is recomputed on each successful load, replacing any earlier
			// choice.
			SelectPreferredQuality();
			Invalidate();
		}

		private void Item_QualitiesFailed(TelvitorException ex)
		{
			if (this.InvokeRequired)
			{
				// BeginInvoke queues the call without waiting, and the handler then runs again on
				// the UI thread.
				this.BeginInvoke(new Action<TelvitorException>(Item_QualitiesFailed), ex);
				return;
			}

			Reporter.Log(this.item.Link, ex);

			// Known error codes get fixed messages; any other error shows the exception's own
			// text.
			if (ex.ErrorCode == TelvitorExceptionCode.NoQualities)
				SetError("Could not find any qualities");
			else if (ex.ErrorCode == TelvitorExceptionCode.NoServerResponse)
				SetError("Server unavailable, please try again later");
			else
				SetError(ex.Message);
		}

		/// <summary>
		/// Takes the first stream with audio of the preferred height (Mobile: below 360,
		/// InsaneDefinition: above 1080), else the first quality, and the first audio stream for a
		/// video-only choice.
		/// </summary>
		public void SelectPreferredQuality()
		{
			// Without qualities both selections keep their current values.
			if (!Item.HasQualities)
				return;

			VideoQuality preferred = TelvitorSettings.VideoQuality;
			int video = -1;
			int audio = -1;
			for (int i = 0; i < Item.Qualities.Count; i++)
			{
				YouTubeQuality q = Item.Qualities[i];
				// Only the first audio row and the first matching Normal row are taken. For
				// example, with rows [Audio, Normal 720, Normal 360] and Low preferred, audio is 0
				// and video is 2.
				if (q.Type == YouTubeQualityType.Audio && audio == -1)
					audio = i;
				else if (q.Type == YouTubeQualityType.Normal && video == -1 &&
					((q.Height < 360 && preferred == Telvitor.Settings.VideoQuality.Mobile) ||
					(q.Height == 360 && preferred == Telvitor.Settings.VideoQuality.Low) ||
					(q.Height == 480 && preferred == Telvitor.Settings.VideoQuality.Medium) ||
					(q.Height == 720 && preferred == Telvitor.Settings.VideoQuality.High) ||
					(q.Height == 1080 && preferred == Telvitor.Settings.VideoQuality.HighDefinition) ||
					(q.Height > 1080 && preferred == Telvitor.Settings.VideoQuality.InsaneDefinition)))
					video = i;
			}

			// If no row matched, video stays -1 and becomes 0.
			SelectedVideoQuality = Math.Max(video, 0);
			// frmQualities takes -1 for a live item; without audio streams no audio row is chosen.
			SelectedAudioQuality = Math.Max(audio, 0);
		}

		private void chooseQualityItem_Click(object sender, EventArgs e)
		{
			// Checked in order: qualities loaded first, then that no download or conversion is
			// running, and only then is the dialog opened.
			if (!Item.HasQualities)
				MessageBox.Show("Qualities are still being loaded, please wait", "No qualities",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			else if (Downloading || Converting)
				MessageBox.Show("You can't change the quality when downloading", "In progress",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
			{
				frmQualities qualitiesForm = new frmQualities();
				// Cancelling the dialog keeps both current selections.
				if (qualitiesForm.ShowDialog(this, Item.Qualities, SelectedVideoQuality, SelectedAudioQuality) == DialogResult.OK)
				{
					SelectedVideoQuality = qualitiesForm.SelectedVideoQuality;
					SelectedAudioQuality = qualitiesForm.SelectedAudioQuality;
				}
			}
		}

		#endregion Qualities

		#region DownloadListviewItem

		protected override void AddMenuItems(ContextMenuStrip strip)
		{
			ToolStripMenuItem chooseQualityItem = new ToolStripMenuItem("Choose quality");
			chooseQualityItem.Click += new EventHandler(chooseQualityItem_Click);
			strip.Items.Add(chooseQualityItem);
		}

		protected override string CopyLink
		{
			get { return Item.WatchLink; }
		}

		/// <summary>
		/// CanDownload and IsLoading both follow HasQualities, so the entry counts as loading
		/// exactly while it cannot be downloaded.
		/// </summary>
		protected override bool CanDownload
		{
			get { return Item.HasQualities; }
		}

		protected override bool IsLoading
		{
			get { return !Item.HasQualities; }
		}

		protected override string Extension
		{
			// The file extension follows the selected video quality's container.
			get { return DownloadTypes.ToString(VideoQuality.Container); }
		}

		protected override string[] GetDownloadURLs()
		{
			// The audio URL is added only if the audio index really points at an Audio row. With
			// no audio streams the index is 0, which is not an Audio row, so a single URL is
			// returned.
			if (VideoQuality.Type == YouTubeQualityType.Video && Item.Qualities[SelectedAudioQuality].Type == YouTubeQualityType.Audio)
				return new[] { VideoQuality.URL, Item.Qualities[SelectedAudioQuality].URL };
			return new[] { VideoQuality.URL };
		}

		public override void SetMetaInfo(bool initialize)
		{
			FillMetaInfo(initialize, Item.Title, Item.Author, Item.Description);
		}

		public override void DownloadDefaultImage()
		{
			DownloadCover(Item.StandardThumbnailURL);
		}

		#endregion DownloadListviewItem
	}
}
