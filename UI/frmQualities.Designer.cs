namespace Telvitor.UI
{
    partial class frmQualities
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
            System.Windows.Forms.ListViewGroup listViewGroup5 = new System.Windows.Forms.ListViewGroup("MP4", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup6 = new System.Windows.Forms.ListViewGroup("FLV", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup7 = new System.Windows.Forms.ListViewGroup("WebM", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup8 = new System.Windows.Forms.ListViewGroup("3GP", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup13 = new System.Windows.Forms.ListViewGroup("MP4", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup14 = new System.Windows.Forms.ListViewGroup("FLV", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup15 = new System.Windows.Forms.ListViewGroup("WebM", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup16 = new System.Windows.Forms.ListViewGroup("3GP", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("MP4", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("FLV", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("WebM", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup4 = new System.Windows.Forms.ListViewGroup("3GP", System.Windows.Forms.HorizontalAlignment.Left);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmQualities));
            this.btnOK = new System.Windows.Forms.Button();
            this.lvNormal = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.rbNormal = new System.Windows.Forms.RadioButton();
            this.rbAdaptive = new System.Windows.Forms.RadioButton();
            this.lvAdaptiveVideo = new System.Windows.Forms.ListView();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.lvAdaptiveAudio = new System.Windows.Forms.ListView();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(21, 367);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(220, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lvNormal
            // 
            this.lvNormal.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader1,
            this.columnHeader5,
            this.columnHeader3,
            this.columnHeader4});
            this.lvNormal.FullRowSelect = true;
            listViewGroup5.Header = "MP4";
            listViewGroup5.Name = "lvgMP4";
            listViewGroup6.Header = "FLV";
            listViewGroup6.Name = "lvgFLV";
            listViewGroup7.Header = "WebM";
            listViewGroup7.Name = "lvgWebM";
            listViewGroup8.Header = "3GP";
            listViewGroup8.Name = "lvgThreeGP";
            this.lvNormal.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup5,
            listViewGroup6,
            listViewGroup7,
            listViewGroup8});
            this.lvNormal.HideSelection = false;
            this.lvNormal.Location = new System.Drawing.Point(31, 42);
            this.lvNormal.MultiSelect = false;
            this.lvNormal.Name = "lvNormal";
            this.lvNormal.Size = new System.Drawing.Size(436, 145);
            this.lvNormal.TabIndex = 1;
            this.lvNormal.UseCompatibleStateImageBehavior = false;
            this.lvNormal.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Height";
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Width";
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Size";
            this.columnHeader5.Width = 80;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "FPS";
            this.columnHeader3.Width = 50;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Audio Bitrate";
            this.columnHeader4.Width = 80;
            // 
            // rbNormal
            // 
            this.rbNormal.AutoSize = true;
            this.rbNormal.Checked = true;
            this.rbNormal.Location = new System.Drawing.Point(12, 19);
            this.rbNormal.Name = "rbNormal";
            this.rbNormal.Size = new System.Drawing.Size(101, 17);
            this.rbNormal.TabIndex = 2;
            this.rbNormal.TabStop = true;
            this.rbNormal.Text = "Normal Qualities";
            this.rbNormal.UseVisualStyleBackColor = true;
            this.rbNormal.CheckedChanged += new System.EventHandler(this.rbNormal_CheckedChanged);
            // 
            // rbAdaptive
            // 
            this.rbAdaptive.AutoSize = true;
            this.rbAdaptive.Location = new System.Drawing.Point(12, 193);
            this.rbAdaptive.Name = "rbAdaptive";
            this.rbAdaptive.Size = new System.Drawing.Size(110, 17);
            this.rbAdaptive.TabIndex = 3;
            this.rbAdaptive.Text = "Adaptive Qualities";
            this.rbAdaptive.UseVisualStyleBackColor = true;
            // 
            // lvAdaptiveVideo
            // 
            this.lvAdaptiveVideo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader6,
            this.columnHeader8,
            this.columnHeader9});
            this.lvAdaptiveVideo.FullRowSelect = true;
            listViewGroup13.Header = "MP4";
            listViewGroup13.Name = "lvgMP4";
            listViewGroup14.Header = "FLV";
            listViewGroup14.Name = "lvgFLV";
            listViewGroup15.Header = "WebM";
            listViewGroup15.Name = "lvgWebM";
            listViewGroup16.Header = "3GP";
            listViewGroup16.Name = "lvgThreeGP";
            this.lvAdaptiveVideo.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup13,
            listViewGroup14,
            listViewGroup15,
            listViewGroup16});
            this.lvAdaptiveVideo.HideSelection = false;
            this.lvAdaptiveVideo.Location = new System.Drawing.Point(31, 216);
            this.lvAdaptiveVideo.MultiSelect = false;
            this.lvAdaptiveVideo.Name = "lvAdaptiveVideo";
            this.lvAdaptiveVideo.Size = new System.Drawing.Size(280, 145);
            this.lvAdaptiveVideo.TabIndex = 4;
            this.lvAdaptiveVideo.UseCompatibleStateImageBehavior = false;
            this.lvAdaptiveVideo.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Height";
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Width";
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Size";
            this.columnHeader8.Width = 80;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "FPS";
            this.columnHeader9.Width = 50;
            // 
            // lvAdaptiveAudio
            // 
            this.lvAdaptiveAudio.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader12,
            this.columnHeader13});
            this.lvAdaptiveAudio.FullRowSelect = true;
            listViewGroup1.Header = "MP4";
            listViewGroup1.Name = "lvgMP4";
            listViewGroup2.Header = "FLV";
            listViewGroup2.Name = "lvgFLV";
            listViewGroup3.Header = "WebM";
            listViewGroup3.Name = "lvgWebM";
            listViewGroup4.Header = "3GP";
            listViewGroup4.Name = "lvgThreeGP";
            this.lvAdaptiveAudio.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2,
            listViewGroup3,
            listViewGroup4});
            this.lvAdaptiveAudio.HideSelection = false;
            this.lvAdaptiveAudio.Location = new System.Drawing.Point(317, 216);
            this.lvAdaptiveAudio.MultiSelect = false;
            this.lvAdaptiveAudio.Name = "lvAdaptiveAudio";
            this.lvAdaptiveAudio.Size = new System.Drawing.Size(150, 145);
            this.lvAdaptiveAudio.TabIndex = 5;
            this.lvAdaptiveAudio.UseCompatibleStateImageBehavior = false;
            this.lvAdaptiveAudio.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Size";
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Audio Bitrate";
            this.columnHeader13.Width = 80;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(247, 367);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(220, 23);
            this.button1.TabIndex = 6;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // frmQualities
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(485, 401);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.lvAdaptiveAudio);
            this.Controls.Add(this.lvAdaptiveVideo);
            this.Controls.Add(this.rbAdaptive);
            this.Controls.Add(this.rbNormal);
            this.Controls.Add(this.lvNormal);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmQualities";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Qualities";
            this.Load += new System.EventHandler(this.frmQualities_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ListView lvNormal;
        private System.Windows.Forms.RadioButton rbNormal;
        private System.Windows.Forms.RadioButton rbAdaptive;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ListView lvAdaptiveVideo;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ListView lvAdaptiveAudio;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.Button button1;
    }
}
