using System;
using System.Windows.Forms;
using Telvitor.Parser;

namespace Telvitor.UI
{
    public partial class frmPlaylist : Form
    {
        public PlaylistInfo PlaylistInfo { get; private set; }

        public DialogResult ShowDialog(IWin32Window owner, PlaylistInfo playlistInfo)
        {
            throw new NotImplementedException("issue [settings]");
        }
    }
}
