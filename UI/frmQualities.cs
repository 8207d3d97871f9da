/*
 * Lets the user pick a stream quality from a list handed in by the caller, then returns the chosen
 * indexes into that list. The caller uses one of the ShowDialog overloads, which store the list
 * and the current selection in properties before the form loads. On Load, the audio index decides
 * which fill method runs. FillLive fills only the plain list. FillNormal also groups rows by
 * container and splits video-only and audio-only entries into separate lists. Each row's Tag holds
 * its index in Qualities, which btnOK_Click reads back into the Selected properties before closing
 * with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telvitor.Parser;

namespace Telvitor.UI
{
    public partial class frmQualities : Form
    {
        #region Properties
        /// <summary>
        /// Both fill methods index this list, so it must be assigned before the form loads; the
        /// ShowDialog overloads do that.
        /// </summary>
        public List<YouTubeQuality> Qualities { get; set; }
        public int SelectedVideoQuality { get; set; }
        public int SelectedAudioQuality { get; set; }
        #endregion
        #region Constructors
        public frmQualities()
        {
            InitializeComponent();
            // -1 means "no selection". Load treats an audio index of -1 as the signal to call
            // FillLive instead of FillNormal.
            SelectedVideoQuality = -1;
            SelectedAudioQuality = -1;
        }
        #endregion
        #region Private Events
        private void frmQualities_Load(object sender, EventArgs e)
        {
            // The two-argument ShowDialog leaves the audio index at -1, so a new form takes
            // FillLive. The three-argument one with a real audio index takes FillNormal.
            if (SelectedAudioQuality == -1)
                FillLive();
            else
                FillNormal();
        }

        /// <summary>
        /// Locks the dialog into the plain list only. Rows get no group and "N/A" in the Size
        /// column.
        /// </summary>
        private void FillLive()
        {
            lvAdaptiveAudio.Enabled = false;
            lvAdaptiveVideo.Enabled = false;
            rbAdaptive.Enabled = false;
            rbNormal.Checked = true;

            for (int i = 0; i < Qualities.Count; i++)
            {
                YouTubeQuality q = Qualities[i];

                ListViewItem item = new ListViewItem();

                // The Tag is the row's index in Qualities, so the selection survives grouping and
                // sorting. btnOK_Click casts it back to int.
                item.Tag = i;
                item.Text = q.Height.ToString();
                item.SubItems.Add(q.Width.ToString());
                item.SubItems.Add("N/A");
                item.SubItems.Add(q.Fps.ToString());
                item.SubItems.Add(q.AudioBitrate.ToString());

                // If SelectedVideoQuality is -1, no row matches and nothing starts selected.
                if (i == SelectedVideoQuality)
                {
                    item.Selected = true;
                }

                lvNormal.Items.Add(item);
            }
        }
        /// <summary>
        /// Requires SelectedVideoQuality to be a valid index, because its entry's type is read
        /// first to choose the starting mode.
        /// </summary>
        private void FillNormal()
        {
            // Checking rbAdaptive unchecks rbNormal, which fires rbNormal_CheckedChanged and
            // enables the adaptive lists. In the else branch rbNormal is already checked from the
            // designer, so no event fires and the adaptive lists are disabled here by hand.
            if (Qualities[SelectedVideoQuality].Type == YouTubeQualityType.Video)
            {
                lvNormal.Enabled = false;
                rbAdaptive.Checked = true;
                lvAdaptiveVideo.Focus();
            }
            else
            {
                lvAdaptiveVideo.Enabled = false;
                lvAdaptiveAudio.Enabled = false;
                rbNormal.Checked = true;
                lvNormal.Focus();
            }
            for (int i = 0; i < Qualities.Count; i++)
            {
                YouTubeQuality q = Qualities[i];

                ListViewItem item = new ListViewItem();

                // The designer adds groups in the same order to all three lists: 0 MP4, 1 FLV, 2
                // WebM, 3 3GP. The group is taken from the list the row is added to below. A
                // container outside these four leaves the row ungrouped.
                switch (q.Container)
                {
                    case DownloadType.MP4:
                        if (q.Type == YouTubeQualityType.Normal)
                        {
                            item.Group = lvNormal.Groups[0];
                        }
                        else if (q.Type == YouTubeQualityType.Video)
                        {
                            item.Group = lvAdaptiveVideo.Groups[0];
                        }
                        else
                        {
                            item.Group = lvAdaptiveAudio.Groups[0];
                        }
                        break;

                    case DownloadType.FLV:
                        if (q.Type == YouTubeQualityType.Normal)
                        {
                            item.Group = lvNormal.Groups[1];
                        }
                        else if (q.Type == YouTubeQualityType.Video)
                        {
                            item.Group = lvAdaptiveVideo.Groups[1];
                        }
                        else
                        {
                            item.Group = lvAdaptiveAudio.Groups[1];
                        }
                        break;

                    case DownloadType.WebM:
                        if (q.Type == YouTubeQualityType.Normal)
                        {
                            item.Group = lvNormal.Groups[2];
                        }
                        else if (q.Type == YouTubeQualityType.Video)
                        {
                            item.Group = lvAdaptiveVideo.Groups[2];
                        }
                        else
                        {
                            item.Group = lvAdaptiveAudio.Groups[2];
                        }
                        break;

                    case DownloadType.ThreeGP:
                        if (q.Type == YouTubeQualityType.Normal)
                        {
                            item.Group = lvNormal.Groups[3];
                        }
                        else if (q.Type == YouTubeQualityType.Video)
                        {
                            item.Group = lvAdaptiveVideo.Groups[3];
                        }
                        else
                        {
                            item.Group = lvAdaptiveAudio.Groups[3];
                        }
                        break;
                }
                // The columns filled match each list's headers: five for plain entries, four for
                // video-only, and two (Size, Audio Bitrate) for audio-only.
                if (q.Type == YouTubeQualityType.Normal)
                {
                    item.Tag = i;
                    item.Text = q.Height.ToString();
                    item.SubItems.Add(q.Width.ToString());
                    item.SubItems.Add(Functions.SizeToString(q.Size));
                    item.SubItems.Add(q.Fps.ToString());
                    item.SubItems.Add(q.AudioBitrate.ToString());

                    if (i == SelectedVideoQuality)
                    {
                        item.Selected = true;
                    }

                    lvNormal.Items.Add(item);
                }
                else if (q.Type == YouTubeQualityType.Video)
                {
                    item.Tag = i;
                    item.Text = q.Height.ToString();
                    item.SubItems.Add(q.Width.ToString());
                    item.SubItems.Add(Functions.SizeToString(q.Size));
                    item.SubItems.Add(q.Fps.ToString());

                    if (i == SelectedVideoQuality)
                    {
                        item.Selected = true;
                    }

                    lvAdaptiveVideo.Items.Add(item);
                }
                else
                {
                    item.Tag = i;
                    item.Text = Functions.SizeToString(q.Size);
                    item.SubItems.Add(q.AudioBitrate.ToString());

                    // An audio row starts selected only when the selected video entry is a Video
                    // type. For example, if entry 2 is Normal and SelectedAudioQuality is 5, row 5
                    // stays unselected.
                    if (i == SelectedAudioQuality && Qualities[SelectedVideoQuality].Type == YouTubeQualityType.Video)
                    {
                        item.Selected = true;
                    }

                    lvAdaptiveAudio.Items.Add(item);
                }
            }
        }
        #endregion
        #region Public Methodes
        /// <summary>
        /// Setting a non -1 audio index here sends Load to FillNormal.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window parent, List<YouTubeQuality> qualities, int selectedVideoQuality, int selectedAudioQuality)
        {
            Qualities = qualities;
            SelectedVideoQuality = selectedVideoQuality;
            SelectedAudioQuality = selectedAudioQuality;
            return base.ShowDialog(parent);
        }
        /// <summary>
        /// SelectedAudioQuality is left as it was, which is -1 on a freshly constructed form.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window parent, List<YouTubeQuality> qualities, int selectedQuality)
        {
            Qualities = qualities;
            SelectedVideoQuality = selectedQuality;
            return base.ShowDialog(parent);
        }
        #endregion
        /// <summary>
        /// Fires when rbNormal is checked or unchecked, so it runs on every switch between the two
        /// modes. It enables either the plain list or both adaptive lists.
        /// </summary>
        private void rbNormal_CheckedChanged(object sender, EventArgs e)
        {
            lvAdaptiveAudio.Enabled = !rbNormal.Checked;
            lvAdaptiveVideo.Enabled = !rbNormal.Checked;
            lvNormal.Enabled = rbNormal.Checked;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, and ShowDialog returns Cancel.
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (rbNormal.Checked)
            {
                // Returning without setting DialogResult keeps the dialog open so the user can
                // pick a row.
                if (lvNormal.SelectedItems.Count != 1)
                {
                    MessageBox.Show("Please select a quality", "No quality", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // In this mode only the video index is written. SelectedAudioQuality keeps the
                // value it was given.
                SelectedVideoQuality = (int)lvNormal.SelectedItems[0].Tag;
            }
            else
            {
                if (lvAdaptiveVideo.SelectedItems.Count != 1)
                {
                    MessageBox.Show("Please select a video quality", "No quality", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // Adaptive mode needs both a video row and an audio row before the dialog can
                // close.
                if (lvAdaptiveAudio.SelectedItems.Count != 1)
                {
                    MessageBox.Show("Please select an audio quality", "No quality", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                SelectedVideoQuality = (int)lvAdaptiveVideo.SelectedItems[0].Tag;
                SelectedAudioQuality = (int)lvAdaptiveAudio.SelectedItems[0].Tag;
            }
            // Closes the dialog. The caller should read SelectedVideoQuality and
            // SelectedAudioQuality only after an OK result.
            this.DialogResult = DialogResult.OK;
        }
    }
}
