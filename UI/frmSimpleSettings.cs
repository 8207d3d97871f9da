using System;
using System.Windows.Forms;
using Telvitor.Converter;
using Telvitor.Settings;

namespace Telvitor.UI
{
    public partial class frmSimpleSettings : Form
    {
        #region Properties
        public Boolean ChangedItemProperties { get; private set; }

        public Boolean ShouldShowAdvancedSettings { get; private set; }
        #endregion
        #region Constructors
        public frmSimpleSettings()
        {
            InitializeComponent();

            ShowItemSettings(this.txtSavePath, this.chkConvert, this.cbFormat, this.cbBitrate, this.cbQuality);
        }
        #endregion
        #region Shared with frmSettings
        /// <summary>
        /// Lists the members of an enum numbered from 1 and selects the one stored. A stored
        /// number outside the enum leaves the list without a selection.
        /// </summary>
        internal static void FillList(ComboBox list, Type members, int stored, Func<object, string> text)
        {
            foreach (object member in Enum.GetValues(members))
            {
                list.Items.Add(text(member));
                if (Convert.ToInt32(member) == stored)
                    list.SelectedIndex = list.Items.Count - 1;
            }
        }

        /// <summary>
        /// The number of the selected member, or the stored number when nothing is selected.
        /// </summary>
        internal static int SelectedNumber(ComboBox list, Type members, int stored)
        {
            if (list.SelectedIndex == -1)
                return stored;
            return Convert.ToInt32(Enum.GetValues(members).GetValue(list.SelectedIndex));
        }

        internal static void ShowItemSettings(TextBox savePath, CheckBox convert, ComboBox format, ComboBox bitrate, ComboBox quality)
        {
            savePath.Text = TelvitorSettings.SavePath;
            convert.Checked = TelvitorSettings.ConversionEnabled;
            FillList(format, typeof(ConversionType), TelvitorSettings.ConversionFormat, m => m.ToString());
            // kbps64 is shown as "64 kbit/s".
            FillList(bitrate, typeof(AudioBitrate), TelvitorSettings.AudioBitrate, m => m.ToString().Substring(4) + " kbit/s");
            FillList(quality, typeof(VideoQuality), (int)TelvitorSettings.VideoQuality, m => m.ToString());
        }

        /// <summary>
        /// Stores the values and tells whether one that frmMain.applySettings applies to the
        /// undownloaded items (conversion, format, quality) has changed.
        /// </summary>
        internal static Boolean StoreItemSettings(TextBox savePath, CheckBox convert, ComboBox format, ComboBox bitrate, ComboBox quality)
        {
            byte formatNumber = (byte)SelectedNumber(format, typeof(ConversionType), TelvitorSettings.ConversionFormat);
            VideoQuality videoQuality = (VideoQuality)SelectedNumber(quality, typeof(VideoQuality), (int)TelvitorSettings.VideoQuality);
            Boolean changed = convert.Checked != TelvitorSettings.ConversionEnabled
                || formatNumber != TelvitorSettings.ConversionFormat
                || videoQuality != TelvitorSettings.VideoQuality;

            TelvitorSettings.SavePath = savePath.Text;
            TelvitorSettings.ConversionEnabled = convert.Checked;
            TelvitorSettings.ConversionFormat = formatNumber;
            TelvitorSettings.AudioBitrate = (byte)SelectedNumber(bitrate, typeof(AudioBitrate), TelvitorSettings.AudioBitrate);
            TelvitorSettings.VideoQuality = videoQuality;
            return changed;
        }

        internal static void BrowseFolder(FolderBrowserDialog dialog, TextBox savePath, IWin32Window owner)
        {
            dialog.SelectedPath = savePath.Text;
            if (dialog.ShowDialog(owner) == DialogResult.OK)
                savePath.Text = dialog.SelectedPath;
        }
        #endregion
        #region Private Events
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            BrowseFolder(this.fbdSavePath, this.txtSavePath, this);
        }

        /// <summary>
        /// frmMain opens frmSettings and returns without asking to apply anything, so the values
        /// of this window are not stored: frmSettings shows the stored ones.
        /// </summary>
        private void btnAdvanced_Click(object sender, EventArgs e)
        {
            ShouldShowAdvancedSettings = true;
            this.DialogResult = DialogResult.OK;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            ChangedItemProperties = StoreItemSettings(this.txtSavePath, this.chkConvert, this.cbFormat, this.cbBitrate, this.cbQuality);
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion
    }
}
