using System;
using System.Windows.Forms;

namespace Telvitor.UI
{
    public partial class frmSimpleSettings : Form
    {
        public Boolean ChangedItemProperties { get; private set; }

        public Boolean ShouldShowAdvancedSettings { get; private set; }
        public frmSimpleSettings()
        {
            throw new NotImplementedException("issue [settings]");
        }
    }
}
