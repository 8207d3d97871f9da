/*
 * Asks whether to download a whole playlist or a range of it. ShowDialog keeps the entry count,
 * Load bounds the numbers by it and restores the stored choice, and OK builds a new PlaylistInfo
 * with start and count, saving the choice as default when asked.
 */
using System;
using System.Windows.Forms;
using Telvitor.Parser;
using Telvitor.Settings;

namespace Telvitor.UI
{
    public partial class frmPlaylist : Form
    {
        #region Properties
        public PlaylistInfo PlaylistInfo { get; private set; }
        #endregion
        /// <summary>
        /// Copied from the passed PlaylistInfo; the form keeps no other part of it.
        /// </summary>
        private int totalEntries;
        #region Constructors
        public frmPlaylist()
        {
            InitializeComponent();
        }
        #endregion
        #region Public Methodes
        public DialogResult ShowDialog(IWin32Window owner, PlaylistInfo playlistInfo)
        {
            // Load reads it, so it is set before base.ShowDialog.
            totalEntries = playlistInfo.TotalEntries;
            return base.ShowDialog(owner);
        }
        #endregion
        #region Private Events
        private void frmPlaylist_Load(object sender, EventArgs e)
        {
            this.lblEntries.Text = "This playlist has " + totalEntries + " entries.";
            this.nudStart.Maximum = totalEntries;
            this.nudQuantity.Maximum = totalEntries;
            frmSettings.SetNumber(this.nudStart, TelvitorSettings.PlaylistStartNumber);
            frmSettings.SetNumber(this.nudQuantity, TelvitorSettings.PlaylistQuantity);
            // Checking rbWhole raises rbWhole_CheckedChanged, which disables the numbers.
            if (TelvitorSettings.DownloadWholePlaylist)
                this.rbWhole.Checked = true;
            else
                this.rbPart.Checked = true;
            this.chkUseAsDefault.Checked = TelvitorSettings.PlaylistUseAsDefault;
        }

        private void rbWhole_CheckedChanged(object sender, EventArgs e)
        {
            // Only rbWhole raises this, and choosing rbPart unchecks rbWhole, which enables the
            // numbers again.
            this.nudStart.Enabled = !this.rbWhole.Checked;
            this.nudQuantity.Enabled = !this.rbWhole.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            PlaylistInfo info = new PlaylistInfo();
            info.TotalEntries = totalEntries;
            if (this.rbWhole.Checked)
            {
                // Entries are numbered from 1, matching nudStart's minimum.
                info.StartIndex = 1;
                info.TotalToRetrieve = totalEntries;
            }
            else
            {
                info.StartIndex = (int)this.nudStart.Value;
                // Caps the count at the entries left from the start: with 20 entries, start 15 and
                // quantity 10, 20 - 15 + 1 = 6 are fetched.
                info.TotalToRetrieve = Math.Min((int)this.nudQuantity.Value, totalEntries - info.StartIndex + 1);
            }

            // The checkbox state is saved on every OK, even when unchecked, while the choice
            // itself is saved only when it is checked.
            TelvitorSettings.PlaylistUseAsDefault = this.chkUseAsDefault.Checked;
            if (this.chkUseAsDefault.Checked)
            {
                TelvitorSettings.DownloadWholePlaylist = this.rbWhole.Checked;
                // The numbers are capped at this playlist's size, so a whole-list choice keeps
                // the stored ones.
                if (this.rbPart.Checked)
                {
                    TelvitorSettings.PlaylistStartNumber = info.StartIndex;
                    TelvitorSettings.PlaylistQuantity = (int)this.nudQuantity.Value;
                }
            }

            // Assigned only here, so after Cancel it keeps its previous value, null if OK was
            // never pressed.
            PlaylistInfo = info;
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion
    }
}
