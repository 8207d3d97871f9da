namespace Telvitor.UI
{
    partial class frmMetaInfo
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
            this.pbCover = new System.Windows.Forms.PictureBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.lblArtist = new System.Windows.Forms.Label();
            this.txtArtist = new System.Windows.Forms.TextBox();
            this.lblAlbum = new System.Windows.Forms.Label();
            this.txtAlbum = new System.Windows.Forms.TextBox();
            this.lblGenre = new System.Windows.Forms.Label();
            this.txtGenre = new System.Windows.Forms.TextBox();
            this.lblComment = new System.Windows.Forms.Label();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblDisc = new System.Windows.Forms.Label();
            this.nudDisc = new System.Windows.Forms.NumericUpDown();
            this.lblDiscCount = new System.Windows.Forms.Label();
            this.nudDiscCount = new System.Windows.Forms.NumericUpDown();
            this.lblTrack = new System.Windows.Forms.Label();
            this.nudTrack = new System.Windows.Forms.NumericUpDown();
            this.lblTrackCount = new System.Windows.Forms.Label();
            this.nudTrackCount = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbCover)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDisc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiscCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTrack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTrackCount)).BeginInit();
            this.SuspendLayout();
            // 
            // pbCover
            // 
            this.pbCover.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbCover.Location = new System.Drawing.Point(12, 12);
            this.pbCover.Name = "pbCover";
            this.pbCover.Size = new System.Drawing.Size(160, 90);
            this.pbCover.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbCover.TabIndex = 0;
            this.pbCover.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(184, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Title";
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(264, 12);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(244, 20);
            this.txtTitle.TabIndex = 2;
            // 
            // lblArtist
            // 
            this.lblArtist.AutoSize = true;
            this.lblArtist.Location = new System.Drawing.Point(184, 41);
            this.lblArtist.Name = "lblArtist";
            this.lblArtist.Text = "Artist";
            // 
            // txtArtist
            // 
            this.txtArtist.Location = new System.Drawing.Point(264, 38);
            this.txtArtist.Name = "txtArtist";
            this.txtArtist.Size = new System.Drawing.Size(244, 20);
            this.txtArtist.TabIndex = 3;
            // 
            // lblAlbum
            // 
            this.lblAlbum.AutoSize = true;
            this.lblAlbum.Location = new System.Drawing.Point(184, 67);
            this.lblAlbum.Name = "lblAlbum";
            this.lblAlbum.Text = "Album";
            // 
            // txtAlbum
            // 
            this.txtAlbum.Location = new System.Drawing.Point(264, 64);
            this.txtAlbum.Name = "txtAlbum";
            this.txtAlbum.Size = new System.Drawing.Size(244, 20);
            this.txtAlbum.TabIndex = 4;
            // 
            // lblGenre
            // 
            this.lblGenre.AutoSize = true;
            this.lblGenre.Location = new System.Drawing.Point(184, 93);
            this.lblGenre.Name = "lblGenre";
            this.lblGenre.Text = "Genre";
            // 
            // txtGenre
            // 
            this.txtGenre.Location = new System.Drawing.Point(264, 90);
            this.txtGenre.Name = "txtGenre";
            this.txtGenre.Size = new System.Drawing.Size(244, 20);
            this.txtGenre.TabIndex = 5;
            // 
            // lblComment
            // 
            this.lblComment.AutoSize = true;
            this.lblComment.Location = new System.Drawing.Point(184, 119);
            this.lblComment.Name = "lblComment";
            this.lblComment.Text = "Comment";
            // 
            // txtComment
            // 
            this.txtComment.Location = new System.Drawing.Point(264, 116);
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(244, 20);
            this.txtComment.TabIndex = 6;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(184, 145);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Text = "Description";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(264, 142);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescription.Size = new System.Drawing.Size(244, 90);
            this.txtDescription.TabIndex = 7;
            // 
            // lblDisc
            // 
            this.lblDisc.AutoSize = true;
            this.lblDisc.Location = new System.Drawing.Point(184, 243);
            this.lblDisc.Name = "lblDisc";
            this.lblDisc.Text = "Disc";
            // 
            // nudDisc
            // 
            this.nudDisc.Location = new System.Drawing.Point(264, 240);
            this.nudDisc.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudDisc.Name = "nudDisc";
            this.nudDisc.Size = new System.Drawing.Size(60, 20);
            this.nudDisc.TabIndex = 8;
            // 
            // lblDiscCount
            // 
            this.lblDiscCount.AutoSize = true;
            this.lblDiscCount.Location = new System.Drawing.Point(330, 243);
            this.lblDiscCount.Name = "lblDiscCount";
            this.lblDiscCount.Text = "of";
            // 
            // nudDiscCount
            // 
            this.nudDiscCount.Location = new System.Drawing.Point(352, 240);
            this.nudDiscCount.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudDiscCount.Name = "nudDiscCount";
            this.nudDiscCount.Size = new System.Drawing.Size(60, 20);
            this.nudDiscCount.TabIndex = 9;
            // 
            // lblTrack
            // 
            this.lblTrack.AutoSize = true;
            this.lblTrack.Location = new System.Drawing.Point(184, 269);
            this.lblTrack.Name = "lblTrack";
            this.lblTrack.Text = "Track";
            // 
            // nudTrack
            // 
            this.nudTrack.Location = new System.Drawing.Point(264, 266);
            this.nudTrack.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudTrack.Name = "nudTrack";
            this.nudTrack.Size = new System.Drawing.Size(60, 20);
            this.nudTrack.TabIndex = 10;
            // 
            // lblTrackCount
            // 
            this.lblTrackCount.AutoSize = true;
            this.lblTrackCount.Location = new System.Drawing.Point(330, 269);
            this.lblTrackCount.Name = "lblTrackCount";
            this.lblTrackCount.Text = "of";
            // 
            // nudTrackCount
            // 
            this.nudTrackCount.Location = new System.Drawing.Point(352, 266);
            this.nudTrackCount.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudTrackCount.Name = "nudTrackCount";
            this.nudTrackCount.Size = new System.Drawing.Size(60, 20);
            this.nudTrackCount.TabIndex = 11;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(184, 300);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(160, 23);
            this.btnOK.TabIndex = 12;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(348, 300);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(160, 23);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmMetaInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(520, 335);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.nudTrackCount);
            this.Controls.Add(this.lblTrackCount);
            this.Controls.Add(this.nudTrack);
            this.Controls.Add(this.lblTrack);
            this.Controls.Add(this.nudDiscCount);
            this.Controls.Add(this.lblDiscCount);
            this.Controls.Add(this.nudDisc);
            this.Controls.Add(this.lblDisc);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtComment);
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.txtGenre);
            this.Controls.Add(this.lblGenre);
            this.Controls.Add(this.txtAlbum);
            this.Controls.Add(this.lblAlbum);
            this.Controls.Add(this.txtArtist);
            this.Controls.Add(this.lblArtist);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.pbCover);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmMetaInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Meta info";
            this.Load += new System.EventHandler(this.frmMetaInfo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbCover)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDisc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiscCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTrack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTrackCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pbCover;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox txtTitle;
        private System.Windows.Forms.Label lblArtist;
        private System.Windows.Forms.TextBox txtArtist;
        private System.Windows.Forms.Label lblAlbum;
        private System.Windows.Forms.TextBox txtAlbum;
        private System.Windows.Forms.Label lblGenre;
        private System.Windows.Forms.TextBox txtGenre;
        private System.Windows.Forms.Label lblComment;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblDisc;
        private System.Windows.Forms.NumericUpDown nudDisc;
        private System.Windows.Forms.Label lblDiscCount;
        private System.Windows.Forms.NumericUpDown nudDiscCount;
        private System.Windows.Forms.Label lblTrack;
        private System.Windows.Forms.NumericUpDown nudTrack;
        private System.Windows.Forms.Label lblTrackCount;
        private System.Windows.Forms.NumericUpDown nudTrackCount;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
