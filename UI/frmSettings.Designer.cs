namespace Telvitor.UI
{
    partial class frmSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.fbdSavePath = new System.Windows.Forms.FolderBrowserDialog();
            this.tcSettings = new System.Windows.Forms.TabControl();
            this.tpDownloads = new System.Windows.Forms.TabPage();
            this.tpConversion = new System.Windows.Forms.TabPage();
            this.tpTags = new System.Windows.Forms.TabPage();
            this.tpiTunes = new System.Windows.Forms.TabPage();
            this.tpPlaylists = new System.Windows.Forms.TabPage();
            this.tpProxy = new System.Windows.Forms.TabPage();
            this.tpOther = new System.Windows.Forms.TabPage();
            this.tpSoundCloud = new System.Windows.Forms.TabPage();
            this.lblSavePath = new System.Windows.Forms.Label();
            this.txtSavePath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblQuality = new System.Windows.Forms.Label();
            this.cbQuality = new System.Windows.Forms.ComboBox();
            this.lblDuplicateMode = new System.Windows.Forms.Label();
            this.cbDuplicateMode = new System.Windows.Forms.ComboBox();
            this.lblMaximumDownloads = new System.Windows.Forms.Label();
            this.nudMaximumDownloads = new System.Windows.Forms.NumericUpDown();
            this.chkConvert = new System.Windows.Forms.CheckBox();
            this.lblFormat = new System.Windows.Forms.Label();
            this.cbFormat = new System.Windows.Forms.ComboBox();
            this.lblBitrate = new System.Windows.Forms.Label();
            this.cbBitrate = new System.Windows.Forms.ComboBox();
            this.chkDeleteOriginal = new System.Windows.Forms.CheckBox();
            this.chkSaveMetaData = new System.Windows.Forms.CheckBox();
            this.chkParseTitleAndArtist = new System.Windows.Forms.CheckBox();
            this.chkDescriptionAsLyrics = new System.Windows.Forms.CheckBox();
            this.chkAddToiTunes = new System.Windows.Forms.CheckBox();
            this.chkiTunesNewPlaylist = new System.Windows.Forms.CheckBox();
            this.chkShowPlaylistWindow = new System.Windows.Forms.CheckBox();
            this.chkDownloadWholePlaylist = new System.Windows.Forms.CheckBox();
            this.lblPlaylistStart = new System.Windows.Forms.Label();
            this.nudPlaylistStart = new System.Windows.Forms.NumericUpDown();
            this.lblPlaylistQuantity = new System.Windows.Forms.Label();
            this.nudPlaylistQuantity = new System.Windows.Forms.NumericUpDown();
            this.chkPlaylistUseAsDefault = new System.Windows.Forms.CheckBox();
            this.chkUseProxy = new System.Windows.Forms.CheckBox();
            this.chkUseSystemDefaultProxy = new System.Windows.Forms.CheckBox();
            this.lblProxyAddress = new System.Windows.Forms.Label();
            this.txtProxyAddress = new System.Windows.Forms.TextBox();
            this.lblProxyPort = new System.Windows.Forms.Label();
            this.nudProxyPort = new System.Windows.Forms.NumericUpDown();
            this.chkMonitorClipboard = new System.Windows.Forms.CheckBox();
            this.chkShowDownloadStats = new System.Windows.Forms.CheckBox();
            this.chkOpenInExplorer = new System.Windows.Forms.CheckBox();
            this.lblSoundCloudClientID = new System.Windows.Forms.Label();
            this.txtSoundCloudClientID = new System.Windows.Forms.TextBox();
            this.lblSoundCloudiPhoneID = new System.Windows.Forms.Label();
            this.txtSoundCloudiPhoneID = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tcSettings.SuspendLayout();
            this.tpDownloads.SuspendLayout();
            this.tpConversion.SuspendLayout();
            this.tpTags.SuspendLayout();
            this.tpiTunes.SuspendLayout();
            this.tpPlaylists.SuspendLayout();
            this.tpProxy.SuspendLayout();
            this.tpOther.SuspendLayout();
            this.tpSoundCloud.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaximumDownloads)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPlaylistStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPlaylistQuantity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudProxyPort)).BeginInit();
            this.SuspendLayout();
            // 
            // tcSettings
            // 
            this.tcSettings.Controls.Add(this.tpDownloads);
            this.tcSettings.Controls.Add(this.tpConversion);
            this.tcSettings.Controls.Add(this.tpTags);
            this.tcSettings.Controls.Add(this.tpiTunes);
            this.tcSettings.Controls.Add(this.tpPlaylists);
            this.tcSettings.Controls.Add(this.tpProxy);
            this.tcSettings.Controls.Add(this.tpOther);
            this.tcSettings.Controls.Add(this.tpSoundCloud);
            this.tcSettings.Location = new System.Drawing.Point(12, 12);
            this.tcSettings.Multiline = true;
            this.tcSettings.Name = "tcSettings";
            this.tcSettings.SelectedIndex = 0;
            this.tcSettings.Size = new System.Drawing.Size(460, 200);
            this.tcSettings.TabIndex = 0;
            // 
            // tpDownloads
            // 
            this.tpDownloads.Controls.Add(this.nudMaximumDownloads);
            this.tpDownloads.Controls.Add(this.lblMaximumDownloads);
            this.tpDownloads.Controls.Add(this.cbDuplicateMode);
            this.tpDownloads.Controls.Add(this.lblDuplicateMode);
            this.tpDownloads.Controls.Add(this.cbQuality);
            this.tpDownloads.Controls.Add(this.lblQuality);
            this.tpDownloads.Controls.Add(this.btnBrowse);
            this.tpDownloads.Controls.Add(this.txtSavePath);
            this.tpDownloads.Controls.Add(this.lblSavePath);
            this.tpDownloads.Location = new System.Drawing.Point(4, 22);
            this.tpDownloads.Name = "tpDownloads";
            this.tpDownloads.Padding = new System.Windows.Forms.Padding(3);
            this.tpDownloads.Size = new System.Drawing.Size(452, 174);
            this.tpDownloads.TabIndex = 0;
            this.tpDownloads.Text = "Downloads";
            this.tpDownloads.UseVisualStyleBackColor = true;
            // 
            // tpConversion
            // 
            this.tpConversion.Controls.Add(this.chkDeleteOriginal);
            this.tpConversion.Controls.Add(this.cbBitrate);
            this.tpConversion.Controls.Add(this.lblBitrate);
            this.tpConversion.Controls.Add(this.cbFormat);
            this.tpConversion.Controls.Add(this.lblFormat);
            this.tpConversion.Controls.Add(this.chkConvert);
            this.tpConversion.Location = new System.Drawing.Point(4, 22);
            this.tpConversion.Name = "tpConversion";
            this.tpConversion.Padding = new System.Windows.Forms.Padding(3);
            this.tpConversion.Size = new System.Drawing.Size(452, 174);
            this.tpConversion.TabIndex = 1;
            this.tpConversion.Text = "Conversion";
            this.tpConversion.UseVisualStyleBackColor = true;
            // 
            // tpTags
            // 
            this.tpTags.Controls.Add(this.chkDescriptionAsLyrics);
            this.tpTags.Controls.Add(this.chkParseTitleAndArtist);
            this.tpTags.Controls.Add(this.chkSaveMetaData);
            this.tpTags.Location = new System.Drawing.Point(4, 22);
            this.tpTags.Name = "tpTags";
            this.tpTags.Padding = new System.Windows.Forms.Padding(3);
            this.tpTags.Size = new System.Drawing.Size(452, 174);
            this.tpTags.TabIndex = 2;
            this.tpTags.Text = "Tags";
            this.tpTags.UseVisualStyleBackColor = true;
            // 
            // tpiTunes
            // 
            this.tpiTunes.Controls.Add(this.chkiTunesNewPlaylist);
            this.tpiTunes.Controls.Add(this.chkAddToiTunes);
            this.tpiTunes.Location = new System.Drawing.Point(4, 22);
            this.tpiTunes.Name = "tpiTunes";
            this.tpiTunes.Padding = new System.Windows.Forms.Padding(3);
            this.tpiTunes.Size = new System.Drawing.Size(452, 174);
            this.tpiTunes.TabIndex = 3;
            this.tpiTunes.Text = "iTunes";
            this.tpiTunes.UseVisualStyleBackColor = true;
            // 
            // tpPlaylists
            // 
            this.tpPlaylists.Controls.Add(this.chkPlaylistUseAsDefault);
            this.tpPlaylists.Controls.Add(this.nudPlaylistQuantity);
            this.tpPlaylists.Controls.Add(this.lblPlaylistQuantity);
            this.tpPlaylists.Controls.Add(this.nudPlaylistStart);
            this.tpPlaylists.Controls.Add(this.lblPlaylistStart);
            this.tpPlaylists.Controls.Add(this.chkDownloadWholePlaylist);
            this.tpPlaylists.Controls.Add(this.chkShowPlaylistWindow);
            this.tpPlaylists.Location = new System.Drawing.Point(4, 22);
            this.tpPlaylists.Name = "tpPlaylists";
            this.tpPlaylists.Padding = new System.Windows.Forms.Padding(3);
            this.tpPlaylists.Size = new System.Drawing.Size(452, 174);
            this.tpPlaylists.TabIndex = 4;
            this.tpPlaylists.Text = "Playlists";
            this.tpPlaylists.UseVisualStyleBackColor = true;
            // 
            // tpProxy
            // 
            this.tpProxy.Controls.Add(this.nudProxyPort);
            this.tpProxy.Controls.Add(this.lblProxyPort);
            this.tpProxy.Controls.Add(this.txtProxyAddress);
            this.tpProxy.Controls.Add(this.lblProxyAddress);
            this.tpProxy.Controls.Add(this.chkUseSystemDefaultProxy);
            this.tpProxy.Controls.Add(this.chkUseProxy);
            this.tpProxy.Location = new System.Drawing.Point(4, 22);
            this.tpProxy.Name = "tpProxy";
            this.tpProxy.Padding = new System.Windows.Forms.Padding(3);
            this.tpProxy.Size = new System.Drawing.Size(452, 174);
            this.tpProxy.TabIndex = 5;
            this.tpProxy.Text = "Proxy";
            this.tpProxy.UseVisualStyleBackColor = true;
            // 
            // tpOther
            // 
            this.tpOther.Controls.Add(this.chkOpenInExplorer);
            this.tpOther.Controls.Add(this.chkShowDownloadStats);
            this.tpOther.Controls.Add(this.chkMonitorClipboard);
            this.tpOther.Location = new System.Drawing.Point(4, 22);
            this.tpOther.Name = "tpOther";
            this.tpOther.Padding = new System.Windows.Forms.Padding(3);
            this.tpOther.Size = new System.Drawing.Size(452, 174);
            this.tpOther.TabIndex = 6;
            this.tpOther.Text = "Other";
            this.tpOther.UseVisualStyleBackColor = true;
            // 
            // tpSoundCloud
            // 
            this.tpSoundCloud.Controls.Add(this.txtSoundCloudiPhoneID);
            this.tpSoundCloud.Controls.Add(this.lblSoundCloudiPhoneID);
            this.tpSoundCloud.Controls.Add(this.txtSoundCloudClientID);
            this.tpSoundCloud.Controls.Add(this.lblSoundCloudClientID);
            this.tpSoundCloud.Location = new System.Drawing.Point(4, 22);
            this.tpSoundCloud.Name = "tpSoundCloud";
            this.tpSoundCloud.Padding = new System.Windows.Forms.Padding(3);
            this.tpSoundCloud.Size = new System.Drawing.Size(452, 174);
            this.tpSoundCloud.TabIndex = 7;
            this.tpSoundCloud.Text = "SoundCloud";
            this.tpSoundCloud.UseVisualStyleBackColor = true;
            // 
            // lblSavePath
            // 
            this.lblSavePath.AutoSize = true;
            this.lblSavePath.Location = new System.Drawing.Point(9, 15);
            this.lblSavePath.Name = "lblSavePath";
            this.lblSavePath.Size = new System.Drawing.Size(67, 13);
            this.lblSavePath.TabIndex = 0;
            this.lblSavePath.Text = "Save folder:";
            // 
            // txtSavePath
            // 
            this.txtSavePath.Location = new System.Drawing.Point(9, 33);
            this.txtSavePath.Name = "txtSavePath";
            this.txtSavePath.Size = new System.Drawing.Size(347, 20);
            this.txtSavePath.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(362, 31);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblQuality
            // 
            this.lblQuality.AutoSize = true;
            this.lblQuality.Location = new System.Drawing.Point(9, 69);
            this.lblQuality.Name = "lblQuality";
            this.lblQuality.Size = new System.Drawing.Size(79, 13);
            this.lblQuality.TabIndex = 3;
            this.lblQuality.Text = "Video quality:";
            // 
            // cbQuality
            // 
            this.cbQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbQuality.FormattingEnabled = true;
            this.cbQuality.Location = new System.Drawing.Point(200, 66);
            this.cbQuality.Name = "cbQuality";
            this.cbQuality.Size = new System.Drawing.Size(237, 21);
            this.cbQuality.TabIndex = 4;
            // 
            // lblDuplicateMode
            // 
            this.lblDuplicateMode.AutoSize = true;
            this.lblDuplicateMode.Location = new System.Drawing.Point(9, 96);
            this.lblDuplicateMode.Name = "lblDuplicateMode";
            this.lblDuplicateMode.Size = new System.Drawing.Size(169, 13);
            this.lblDuplicateMode.TabIndex = 5;
            this.lblDuplicateMode.Text = "When the file already exists:";
            // 
            // cbDuplicateMode
            // 
            this.cbDuplicateMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDuplicateMode.FormattingEnabled = true;
            this.cbDuplicateMode.Location = new System.Drawing.Point(200, 93);
            this.cbDuplicateMode.Name = "cbDuplicateMode";
            this.cbDuplicateMode.Size = new System.Drawing.Size(237, 21);
            this.cbDuplicateMode.TabIndex = 6;
            // 
            // lblMaximumDownloads
            // 
            this.lblMaximumDownloads.AutoSize = true;
            this.lblMaximumDownloads.Location = new System.Drawing.Point(9, 123);
            this.lblMaximumDownloads.Name = "lblMaximumDownloads";
            this.lblMaximumDownloads.Size = new System.Drawing.Size(133, 13);
            this.lblMaximumDownloads.TabIndex = 7;
            this.lblMaximumDownloads.Text = "Simultaneous downloads:";
            // 
            // nudMaximumDownloads
            // 
            this.nudMaximumDownloads.Location = new System.Drawing.Point(200, 121);
            this.nudMaximumDownloads.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudMaximumDownloads.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudMaximumDownloads.Name = "nudMaximumDownloads";
            this.nudMaximumDownloads.Size = new System.Drawing.Size(60, 20);
            this.nudMaximumDownloads.TabIndex = 8;
            // 
            // chkConvert
            // 
            this.chkConvert.AutoSize = true;
            this.chkConvert.Location = new System.Drawing.Point(9, 15);
            this.chkConvert.Name = "chkConvert";
            this.chkConvert.Size = new System.Drawing.Size(159, 17);
            this.chkConvert.TabIndex = 0;
            this.chkConvert.Text = "Convert downloaded files";
            this.chkConvert.UseVisualStyleBackColor = true;
            // 
            // lblFormat
            // 
            this.lblFormat.AutoSize = true;
            this.lblFormat.Location = new System.Drawing.Point(9, 45);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Size = new System.Drawing.Size(103, 13);
            this.lblFormat.TabIndex = 1;
            this.lblFormat.Text = "Conversion format:";
            // 
            // cbFormat
            // 
            this.cbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFormat.FormattingEnabled = true;
            this.cbFormat.Location = new System.Drawing.Point(200, 42);
            this.cbFormat.Name = "cbFormat";
            this.cbFormat.Size = new System.Drawing.Size(237, 21);
            this.cbFormat.TabIndex = 2;
            // 
            // lblBitrate
            // 
            this.lblBitrate.AutoSize = true;
            this.lblBitrate.Location = new System.Drawing.Point(9, 72);
            this.lblBitrate.Name = "lblBitrate";
            this.lblBitrate.Size = new System.Drawing.Size(79, 13);
            this.lblBitrate.TabIndex = 3;
            this.lblBitrate.Text = "Audio bitrate:";
            // 
            // cbBitrate
            // 
            this.cbBitrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBitrate.FormattingEnabled = true;
            this.cbBitrate.Location = new System.Drawing.Point(200, 69);
            this.cbBitrate.Name = "cbBitrate";
            this.cbBitrate.Size = new System.Drawing.Size(237, 21);
            this.cbBitrate.TabIndex = 4;
            // 
            // chkDeleteOriginal
            // 
            this.chkDeleteOriginal.AutoSize = true;
            this.chkDeleteOriginal.Location = new System.Drawing.Point(9, 102);
            this.chkDeleteOriginal.Name = "chkDeleteOriginal";
            this.chkDeleteOriginal.Size = new System.Drawing.Size(261, 17);
            this.chkDeleteOriginal.TabIndex = 5;
            this.chkDeleteOriginal.Text = "Delete the original file after conversion";
            this.chkDeleteOriginal.UseVisualStyleBackColor = true;
            // 
            // chkSaveMetaData
            // 
            this.chkSaveMetaData.AutoSize = true;
            this.chkSaveMetaData.Location = new System.Drawing.Point(9, 15);
            this.chkSaveMetaData.Name = "chkSaveMetaData";
            this.chkSaveMetaData.Size = new System.Drawing.Size(147, 17);
            this.chkSaveMetaData.TabIndex = 0;
            this.chkSaveMetaData.Text = "Save tags in the files";
            this.chkSaveMetaData.UseVisualStyleBackColor = true;
            // 
            // chkParseTitleAndArtist
            // 
            this.chkParseTitleAndArtist.AutoSize = true;
            this.chkParseTitleAndArtist.Location = new System.Drawing.Point(9, 41);
            this.chkParseTitleAndArtist.Name = "chkParseTitleAndArtist";
            this.chkParseTitleAndArtist.Size = new System.Drawing.Size(303, 17);
            this.chkParseTitleAndArtist.TabIndex = 1;
            this.chkParseTitleAndArtist.Text = "Take artist and title apart (\"Artist - Title\")";
            this.chkParseTitleAndArtist.UseVisualStyleBackColor = true;
            // 
            // chkDescriptionAsLyrics
            // 
            this.chkDescriptionAsLyrics.AutoSize = true;
            this.chkDescriptionAsLyrics.Location = new System.Drawing.Point(9, 67);
            this.chkDescriptionAsLyrics.Name = "chkDescriptionAsLyrics";
            this.chkDescriptionAsLyrics.Size = new System.Drawing.Size(195, 17);
            this.chkDescriptionAsLyrics.TabIndex = 2;
            this.chkDescriptionAsLyrics.Text = "Save the description as lyrics";
            this.chkDescriptionAsLyrics.UseVisualStyleBackColor = true;
            // 
            // chkAddToiTunes
            // 
            this.chkAddToiTunes.AutoSize = true;
            this.chkAddToiTunes.Location = new System.Drawing.Point(9, 15);
            this.chkAddToiTunes.Name = "chkAddToiTunes";
            this.chkAddToiTunes.Size = new System.Drawing.Size(195, 17);
            this.chkAddToiTunes.TabIndex = 0;
            this.chkAddToiTunes.Text = "Add downloaded files to iTunes";
            this.chkAddToiTunes.UseVisualStyleBackColor = true;
            // 
            // chkiTunesNewPlaylist
            // 
            this.chkiTunesNewPlaylist.AutoSize = true;
            this.chkiTunesNewPlaylist.Location = new System.Drawing.Point(9, 41);
            this.chkiTunesNewPlaylist.Name = "chkiTunesNewPlaylist";
            this.chkiTunesNewPlaylist.Size = new System.Drawing.Size(213, 17);
            this.chkiTunesNewPlaylist.TabIndex = 1;
            this.chkiTunesNewPlaylist.Text = "Add them to a new iTunes playlist";
            this.chkiTunesNewPlaylist.UseVisualStyleBackColor = true;
            // 
            // chkShowPlaylistWindow
            // 
            this.chkShowPlaylistWindow.AutoSize = true;
            this.chkShowPlaylistWindow.Location = new System.Drawing.Point(9, 15);
            this.chkShowPlaylistWindow.Name = "chkShowPlaylistWindow";
            this.chkShowPlaylistWindow.Size = new System.Drawing.Size(273, 17);
            this.chkShowPlaylistWindow.TabIndex = 0;
            this.chkShowPlaylistWindow.Text = "Ask which entries of a playlist to download";
            this.chkShowPlaylistWindow.UseVisualStyleBackColor = true;
            // 
            // chkDownloadWholePlaylist
            // 
            this.chkDownloadWholePlaylist.AutoSize = true;
            this.chkDownloadWholePlaylist.Location = new System.Drawing.Point(9, 41);
            this.chkDownloadWholePlaylist.Name = "chkDownloadWholePlaylist";
            this.chkDownloadWholePlaylist.Size = new System.Drawing.Size(177, 17);
            this.chkDownloadWholePlaylist.TabIndex = 1;
            this.chkDownloadWholePlaylist.Text = "Download the whole playlist";
            this.chkDownloadWholePlaylist.UseVisualStyleBackColor = true;
            // 
            // lblPlaylistStart
            // 
            this.lblPlaylistStart.AutoSize = true;
            this.lblPlaylistStart.Location = new System.Drawing.Point(9, 70);
            this.lblPlaylistStart.Name = "lblPlaylistStart";
            this.lblPlaylistStart.Size = new System.Drawing.Size(85, 13);
            this.lblPlaylistStart.TabIndex = 2;
            this.lblPlaylistStart.Text = "Start at entry:";
            // 
            // nudPlaylistStart
            // 
            this.nudPlaylistStart.Location = new System.Drawing.Point(200, 68);
            this.nudPlaylistStart.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudPlaylistStart.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudPlaylistStart.Name = "nudPlaylistStart";
            this.nudPlaylistStart.Size = new System.Drawing.Size(60, 20);
            this.nudPlaylistStart.TabIndex = 3;
            // 
            // lblPlaylistQuantity
            // 
            this.lblPlaylistQuantity.AutoSize = true;
            this.lblPlaylistQuantity.Location = new System.Drawing.Point(9, 97);
            this.lblPlaylistQuantity.Name = "lblPlaylistQuantity";
            this.lblPlaylistQuantity.Size = new System.Drawing.Size(103, 13);
            this.lblPlaylistQuantity.TabIndex = 4;
            this.lblPlaylistQuantity.Text = "Number of entries:";
            // 
            // nudPlaylistQuantity
            // 
            this.nudPlaylistQuantity.Location = new System.Drawing.Point(200, 95);
            this.nudPlaylistQuantity.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudPlaylistQuantity.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudPlaylistQuantity.Name = "nudPlaylistQuantity";
            this.nudPlaylistQuantity.Size = new System.Drawing.Size(60, 20);
            this.nudPlaylistQuantity.TabIndex = 5;
            // 
            // chkPlaylistUseAsDefault
            // 
            this.chkPlaylistUseAsDefault.AutoSize = true;
            this.chkPlaylistUseAsDefault.Location = new System.Drawing.Point(9, 124);
            this.chkPlaylistUseAsDefault.Name = "chkPlaylistUseAsDefault";
            this.chkPlaylistUseAsDefault.Size = new System.Drawing.Size(339, 17);
            this.chkPlaylistUseAsDefault.TabIndex = 6;
            this.chkPlaylistUseAsDefault.Text = "Keep the choice made in the playlist window as default";
            this.chkPlaylistUseAsDefault.UseVisualStyleBackColor = true;
            // 
            // chkUseProxy
            // 
            this.chkUseProxy.AutoSize = true;
            this.chkUseProxy.Location = new System.Drawing.Point(9, 15);
            this.chkUseProxy.Name = "chkUseProxy";
            this.chkUseProxy.Size = new System.Drawing.Size(81, 17);
            this.chkUseProxy.TabIndex = 0;
            this.chkUseProxy.Text = "Use a proxy";
            this.chkUseProxy.UseVisualStyleBackColor = true;
            // 
            // chkUseSystemDefaultProxy
            // 
            this.chkUseSystemDefaultProxy.AutoSize = true;
            this.chkUseSystemDefaultProxy.Location = new System.Drawing.Point(9, 41);
            this.chkUseSystemDefaultProxy.Name = "chkUseSystemDefaultProxy";
            this.chkUseSystemDefaultProxy.Size = new System.Drawing.Size(147, 17);
            this.chkUseSystemDefaultProxy.TabIndex = 1;
            this.chkUseSystemDefaultProxy.Text = "Use the system's proxy";
            this.chkUseSystemDefaultProxy.UseVisualStyleBackColor = true;
            // 
            // lblProxyAddress
            // 
            this.lblProxyAddress.AutoSize = true;
            this.lblProxyAddress.Location = new System.Drawing.Point(9, 70);
            this.lblProxyAddress.Name = "lblProxyAddress";
            this.lblProxyAddress.Size = new System.Drawing.Size(43, 13);
            this.lblProxyAddress.TabIndex = 2;
            this.lblProxyAddress.Text = "Address:";
            // 
            // txtProxyAddress
            // 
            this.txtProxyAddress.Location = new System.Drawing.Point(200, 67);
            this.txtProxyAddress.Name = "txtProxyAddress";
            this.txtProxyAddress.Size = new System.Drawing.Size(237, 20);
            this.txtProxyAddress.TabIndex = 3;
            // 
            // lblProxyPort
            // 
            this.lblProxyPort.AutoSize = true;
            this.lblProxyPort.Location = new System.Drawing.Point(9, 97);
            this.lblProxyPort.Name = "lblProxyPort";
            this.lblProxyPort.Size = new System.Drawing.Size(25, 13);
            this.lblProxyPort.TabIndex = 4;
            this.lblProxyPort.Text = "Port:";
            // 
            // nudProxyPort
            // 
            this.nudProxyPort.Location = new System.Drawing.Point(200, 95);
            this.nudProxyPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nudProxyPort.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.nudProxyPort.Name = "nudProxyPort";
            this.nudProxyPort.Size = new System.Drawing.Size(60, 20);
            this.nudProxyPort.TabIndex = 5;
            // 
            // chkMonitorClipboard
            // 
            this.chkMonitorClipboard.AutoSize = true;
            this.chkMonitorClipboard.Location = new System.Drawing.Point(9, 15);
            this.chkMonitorClipboard.Name = "chkMonitorClipboard";
            this.chkMonitorClipboard.Size = new System.Drawing.Size(189, 17);
            this.chkMonitorClipboard.TabIndex = 0;
            this.chkMonitorClipboard.Text = "Watch the clipboard for links";
            this.chkMonitorClipboard.UseVisualStyleBackColor = true;
            // 
            // chkShowDownloadStats
            // 
            this.chkShowDownloadStats.AutoSize = true;
            this.chkShowDownloadStats.Location = new System.Drawing.Point(9, 41);
            this.chkShowDownloadStats.Name = "chkShowDownloadStats";
            this.chkShowDownloadStats.Size = new System.Drawing.Size(183, 17);
            this.chkShowDownloadStats.TabIndex = 1;
            this.chkShowDownloadStats.Text = "Show download speed and size";
            this.chkShowDownloadStats.UseVisualStyleBackColor = true;
            // 
            // chkOpenInExplorer
            // 
            this.chkOpenInExplorer.AutoSize = true;
            this.chkOpenInExplorer.Location = new System.Drawing.Point(9, 67);
            this.chkOpenInExplorer.Name = "chkOpenInExplorer";
            this.chkOpenInExplorer.Size = new System.Drawing.Size(303, 17);
            this.chkOpenInExplorer.TabIndex = 2;
            this.chkOpenInExplorer.Text = "Open the save folder when the downloads are done";
            this.chkOpenInExplorer.UseVisualStyleBackColor = true;
            // 
            // lblSoundCloudClientID
            // 
            this.lblSoundCloudClientID.AutoSize = true;
            this.lblSoundCloudClientID.Location = new System.Drawing.Point(9, 15);
            this.lblSoundCloudClientID.Name = "lblSoundCloudClientID";
            this.lblSoundCloudClientID.Size = new System.Drawing.Size(55, 13);
            this.lblSoundCloudClientID.TabIndex = 0;
            this.lblSoundCloudClientID.Text = "Client ID:";
            // 
            // txtSoundCloudClientID
            // 
            this.txtSoundCloudClientID.Location = new System.Drawing.Point(9, 33);
            this.txtSoundCloudClientID.Name = "txtSoundCloudClientID";
            this.txtSoundCloudClientID.Size = new System.Drawing.Size(428, 20);
            this.txtSoundCloudClientID.TabIndex = 1;
            // 
            // lblSoundCloudiPhoneID
            // 
            this.lblSoundCloudiPhoneID.AutoSize = true;
            this.lblSoundCloudiPhoneID.Location = new System.Drawing.Point(9, 63);
            this.lblSoundCloudiPhoneID.Name = "lblSoundCloudiPhoneID";
            this.lblSoundCloudiPhoneID.Size = new System.Drawing.Size(97, 13);
            this.lblSoundCloudiPhoneID.TabIndex = 2;
            this.lblSoundCloudiPhoneID.Text = "iPhone client ID:";
            // 
            // txtSoundCloudiPhoneID
            // 
            this.txtSoundCloudiPhoneID.Location = new System.Drawing.Point(9, 81);
            this.txtSoundCloudiPhoneID.Name = "txtSoundCloudiPhoneID";
            this.txtSoundCloudiPhoneID.Size = new System.Drawing.Size(428, 20);
            this.txtSoundCloudiPhoneID.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(316, 224);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(397, 224);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmSettings
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 259);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tcSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Advanced settings";
            ((System.ComponentModel.ISupportInitialize)(this.nudMaximumDownloads)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPlaylistStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPlaylistQuantity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudProxyPort)).EndInit();
            this.tcSettings.ResumeLayout(false);
            this.tpDownloads.ResumeLayout(false);
            this.tpDownloads.PerformLayout();
            this.tpConversion.ResumeLayout(false);
            this.tpConversion.PerformLayout();
            this.tpTags.ResumeLayout(false);
            this.tpTags.PerformLayout();
            this.tpiTunes.ResumeLayout(false);
            this.tpiTunes.PerformLayout();
            this.tpPlaylists.ResumeLayout(false);
            this.tpPlaylists.PerformLayout();
            this.tpProxy.ResumeLayout(false);
            this.tpProxy.PerformLayout();
            this.tpOther.ResumeLayout(false);
            this.tpOther.PerformLayout();
            this.tpSoundCloud.ResumeLayout(false);
            this.tpSoundCloud.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FolderBrowserDialog fbdSavePath;
        private System.Windows.Forms.TabControl tcSettings;
        private System.Windows.Forms.TabPage tpDownloads;
        private System.Windows.Forms.TabPage tpConversion;
        private System.Windows.Forms.TabPage tpTags;
        private System.Windows.Forms.TabPage tpiTunes;
        private System.Windows.Forms.TabPage tpPlaylists;
        private System.Windows.Forms.TabPage tpProxy;
        private System.Windows.Forms.TabPage tpOther;
        private System.Windows.Forms.TabPage tpSoundCloud;
        private System.Windows.Forms.Label lblSavePath;
        private System.Windows.Forms.TextBox txtSavePath;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblQuality;
        private System.Windows.Forms.ComboBox cbQuality;
        private System.Windows.Forms.Label lblDuplicateMode;
        private System.Windows.Forms.ComboBox cbDuplicateMode;
        private System.Windows.Forms.Label lblMaximumDownloads;
        private System.Windows.Forms.NumericUpDown nudMaximumDownloads;
        private System.Windows.Forms.CheckBox chkConvert;
        private System.Windows.Forms.Label lblFormat;
        private System.Windows.Forms.ComboBox cbFormat;
        private System.Windows.Forms.Label lblBitrate;
        private System.Windows.Forms.ComboBox cbBitrate;
        private System.Windows.Forms.CheckBox chkDeleteOriginal;
        private System.Windows.Forms.CheckBox chkSaveMetaData;
        private System.Windows.Forms.CheckBox chkParseTitleAndArtist;
        private System.Windows.Forms.CheckBox chkDescriptionAsLyrics;
        private System.Windows.Forms.CheckBox chkAddToiTunes;
        private System.Windows.Forms.CheckBox chkiTunesNewPlaylist;
        private System.Windows.Forms.CheckBox chkShowPlaylistWindow;
        private System.Windows.Forms.CheckBox chkDownloadWholePlaylist;
        private System.Windows.Forms.Label lblPlaylistStart;
        private System.Windows.Forms.NumericUpDown nudPlaylistStart;
        private System.Windows.Forms.Label lblPlaylistQuantity;
        private System.Windows.Forms.NumericUpDown nudPlaylistQuantity;
        private System.Windows.Forms.CheckBox chkPlaylistUseAsDefault;
        private System.Windows.Forms.CheckBox chkUseProxy;
        private System.Windows.Forms.CheckBox chkUseSystemDefaultProxy;
        private System.Windows.Forms.Label lblProxyAddress;
        private System.Windows.Forms.TextBox txtProxyAddress;
        private System.Windows.Forms.Label lblProxyPort;
        private System.Windows.Forms.NumericUpDown nudProxyPort;
        private System.Windows.Forms.CheckBox chkMonitorClipboard;
        private System.Windows.Forms.CheckBox chkShowDownloadStats;
        private System.Windows.Forms.CheckBox chkOpenInExplorer;
        private System.Windows.Forms.Label lblSoundCloudClientID;
        private System.Windows.Forms.TextBox txtSoundCloudClientID;
        private System.Windows.Forms.Label lblSoundCloudiPhoneID;
        private System.Windows.Forms.TextBox txtSoundCloudiPhoneID;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
