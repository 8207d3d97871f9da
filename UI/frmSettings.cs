/*
 * Loads every stored TelvitorSettings value into the controls when the dialog is built and writes
 * them all back only when OK is clicked, so Cancel leaves the settings untouched. Save folder,
 * conversion, format, bitrate and quality go through the frmSimpleSettings helpers, so both
 * settings dialogs read and store them the same way. Enum lists are matched to their settings by
 * position in Enum.GetValues, and number boxes are clamped by SetNumber.
 */
using System;
using System.Windows.Forms;
using Telvitor.Settings;

namespace Telvitor.UI
{
    public partial class frmSettings : Form
    {
        #region Properties
        /// <summary>
        /// Set only by btnOK_Click, so it stays false after Cancel; it is true when conversion,
        /// format or video quality differ from what was stored.
        /// </summary>
        public Boolean ChangedItemProperties { get; private set; }
        #endregion
        #region Constructors
        public frmSettings()
        {
            // Must come first: the controls filled below do not exist until this runs.
            InitializeComponent();

            frmSimpleSettings.ShowItemSettings(this.txtSavePath, this.chkConvert, this.cbFormat, this.cbBitrate, this.cbQuality);
            // If the stored number is not a DuplicateMode member, the list has no selection and OK
            // keeps the stored number through the fallback in SelectedNumber.
            frmSimpleSettings.FillList(this.cbDuplicateMode, typeof(DuplicateMode), (int)TelvitorSettings.DuplicateMode, m => m.ToString());
            // A stored value outside the box's range is shown clamped, and pressing OK writes the
            // clamped value back.
            SetNumber(this.nudMaximumDownloads, TelvitorSettings.MaximumSimultaneousDownloads);
            this.chkDeleteOriginal.Checked = TelvitorSettings.DeleteOriginal;

            this.chkSaveMetaData.Checked = TelvitorSettings.SaveMetaData;
            this.chkParseTitleAndArtist.Checked = TelvitorSettings.ParseTitleAndArtist;
            this.chkDescriptionAsLyrics.Checked = TelvitorSettings.DescriptionAsLyrics;

            this.chkAddToiTunes.Checked = TelvitorSettings.AddToiTunes;
            this.chkiTunesNewPlaylist.Checked = TelvitorSettings.iTunesNewPlaylist;

            this.chkShowPlaylistWindow.Checked = TelvitorSettings.ShowPlaylistWindow;
            this.chkDownloadWholePlaylist.Checked = TelvitorSettings.DownloadWholePlaylist;
            SetNumber(this.nudPlaylistStart, TelvitorSettings.PlaylistStartNumber);
            SetNumber(this.nudPlaylistQuantity, TelvitorSettings.PlaylistQuantity);
            this.chkPlaylistUseAsDefault.Checked = TelvitorSettings.PlaylistUseAsDefault;

            this.chkUseProxy.Checked = TelvitorSettings.UseProxy;
            this.chkUseSystemDefaultProxy.Checked = TelvitorSettings.UseSystemDefaultProxy;
            this.txtProxyAddress.Text = TelvitorSettings.ProxyAddress;
            SetNumber(this.nudProxyPort, TelvitorSettings.ProxyPort);

            // While nothing is stored, frmMain asks on the first link copied, so the getter
            // (which writes a default) is read only once a value exists.
            this.chkMonitorClipboard.Checked = TelvitorSettings.MonitorClipboardExists && TelvitorSettings.MonitorClipboard;
            this.chkShowDownloadStats.Checked = TelvitorSettings.ShowDownloadStats;
            this.chkOpenInExplorer.Checked = TelvitorSettings.OpenInExplorer;

            this.txtSoundCloudClientID.Text = TelvitorSettings.SoundCloudClientID;
            this.txtSoundCloudiPhoneID.Text = TelvitorSettings.SoundCloudiPhoneID;
        }
        #endregion
        #region Shared with frmPlaylist
        /// <summary>
        /// The settings take any int, a NumericUpDown only its range.
        /// </summary>
        internal static void SetNumber(NumericUpDown number, int value)
        {
            // The int widens to decimal and is clamped to the range, e.g. Minimum 1, Maximum 10:
            // 25 gives Min(10, 25) = 10, then Max(1, 10) = 10; -3 gives Min(10, -3) = -3, then
            // Max(1, -3) = 1.
            number.Value = Math.Max(number.Minimum, Math.Min(number.Maximum, value));
        }
        #endregion
        #region Private Events
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The dialog opens at the typed path, and the text changes only if the user confirms a
            // folder.
            frmSimpleSettings.BrowseFolder(this.fbdSavePath, this.txtSavePath, this);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // StoreItemSettings compares against the stored values before it overwrites them, so
            // the result reflects this dialog's edits.
            ChangedItemProperties = frmSimpleSettings.StoreItemSettings(this.txtSavePath, this.chkConvert, this.cbFormat, this.cbBitrate, this.cbQuality);
            // The selected index is turned back into a member by its position in Enum.GetValues,
            // which works because FillList added the members in that same order.
            TelvitorSettings.DuplicateMode = (DuplicateMode)frmSimpleSettings.SelectedNumber(this.cbDuplicateMode, typeof(DuplicateMode), (int)TelvitorSettings.DuplicateMode);
            // The box's range already bounds the value, so the decimal-to-int cast cannot
            // overflow.
            TelvitorSettings.MaximumSimultaneousDownloads = (int)this.nudMaximumDownloads.Value;
            TelvitorSettings.DeleteOriginal = this.chkDeleteOriginal.Checked;

            TelvitorSettings.SaveMetaData = this.chkSaveMetaData.Checked;
            TelvitorSettings.ParseTitleAndArtist = this.chkParseTitleAndArtist.Checked;
            TelvitorSettings.DescriptionAsLyrics = this.chkDescriptionAsLyrics.Checked;

            TelvitorSettings.AddToiTunes = this.chkAddToiTunes.Checked;
            TelvitorSettings.iTunesNewPlaylist = this.chkiTunesNewPlaylist.Checked;

            TelvitorSettings.ShowPlaylistWindow = this.chkShowPlaylistWindow.Checked;
            TelvitorSettings.DownloadWholePlaylist = this.chkDownloadWholePlaylist.Checked;
            TelvitorSettings.PlaylistStartNumber = (int)this.nudPlaylistStart.Value;
            TelvitorSettings.PlaylistQuantity = (int)this.nudPlaylistQuantity.Value;
            TelvitorSettings.PlaylistUseAsDefault = this.chkPlaylistUseAsDefault.Checked;

            TelvitorSettings.UseProxy = this.chkUseProxy.Checked;
            TelvitorSettings.UseSystemDefaultProxy = this.chkUseSystemDefaultProxy.Checked;
            TelvitorSettings.ProxyAddress = this.txtProxyAddress.Text;
            TelvitorSettings.ProxyPort = (int)this.nudProxyPort.Value;

            // With nothing stored and the box unchecked, nothing is written, so
            // MonitorClipboardExists stays false.
            if (TelvitorSettings.MonitorClipboardExists || this.chkMonitorClipboard.Checked)
                TelvitorSettings.MonitorClipboard = this.chkMonitorClipboard.Checked;
            TelvitorSettings.ShowDownloadStats = this.chkShowDownloadStats.Checked;
            TelvitorSettings.OpenInExplorer = this.chkOpenInExplorer.Checked;

            TelvitorSettings.SoundCloudClientID = this.txtSoundCloudClientID.Text;
            TelvitorSettings.SoundCloudiPhoneID = this.txtSoundCloudiPhoneID.Text;
            // Setting DialogResult closes the modal dialog, and the caller reads
            // ChangedItemProperties afterwards.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // No setting is written on this path.
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion
    }
}
