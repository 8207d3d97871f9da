using System;
using System.Windows.Forms;

namespace Telvitor.UI
{
    public partial class frmSettings : Form
    {
        public Boolean ChangedItemProperties { get; private set; }

        public frmSettings()
        {
            throw new NotImplementedException("issue [settings]");
        }
    }
}
