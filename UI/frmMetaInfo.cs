using System;
using System.Drawing;
using System.Windows.Forms;
using Telvitor.Converter;

namespace Telvitor.UI
{
    public partial class frmMetaInfo : Form
    {
        #region Properties
        public MetaInfo MetaInfo { get; private set; }
        #endregion
        #region Constructors
        public frmMetaInfo()
        {
            InitializeComponent();
        }
        #endregion
        #region Private Events
        private void frmMetaInfo_Load(object sender, EventArgs e)
        {
            txtTitle.Text = MetaInfo.Title;
            txtArtist.Text = MetaInfo.Artist;
            txtAlbum.Text = MetaInfo.Album;
            txtGenre.Text = MetaInfo.Genre;
            txtComment.Text = MetaInfo.Comment;
            txtDescription.Text = MetaInfo.Description;
            nudDisc.Value = MetaInfo.Disc;
            nudDiscCount.Value = MetaInfo.DiscCount;
            nudTrack.Value = MetaInfo.Track;
            nudTrackCount.Value = MetaInfo.TrackCount;
            pbCover.Image = MetaInfo.Cover;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A new object, so the item's MetaInfo stays as it was until the caller takes this one.
            MetaInfo = new MetaInfo()
            {
                Title = txtTitle.Text,
                Artist = txtArtist.Text,
                Album = txtAlbum.Text,
                Genre = txtGenre.Text,
                Comment = txtComment.Text,
                Description = txtDescription.Text,
                Disc = Number(nudDisc),
                DiscCount = Number(nudDiscCount),
                Track = Number(nudTrack),
                TrackCount = Number(nudTrackCount),
                Cover = (Bitmap)pbCover.Image
            };
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The number shown. Under Mono, Value can miss a number typed over the selected text
        /// until the box is edited a second time.
        /// </summary>
        private static int Number(NumericUpDown nud)
        {
            decimal number;
            if (decimal.TryParse(nud.Text, out number))
                return (int)Math.Max(nud.Minimum, Math.Min(nud.Maximum, number));
            return (int)nud.Value;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion
        #region Public Methodes
        public DialogResult ShowDialog(IWin32Window owner, MetaInfo metaInfo)
        {
            // Set before base.ShowDialog, because Load runs inside it and reads it.
            MetaInfo = metaInfo;
            return base.ShowDialog(owner);
        }
        #endregion
    }
}
