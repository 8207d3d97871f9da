using System;
using System.Windows.Forms;
using Telvitor.Converter;

namespace Telvitor.UI
{
    public partial class frmMetaInfo : Form
    {
        public MetaInfo MetaInfo { get; private set; }

        public DialogResult ShowDialog(IWin32Window owner, MetaInfo metaInfo)
        {
            throw new NotImplementedException("issue [convert]");
        }
    }
}
