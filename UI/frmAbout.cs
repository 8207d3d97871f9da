/*
 * Shows the entry assembly's version and a shared website address, opens that address on a link
 * click, and closes from the button.
 */
using System;
using System.Windows.Forms;
using Telvitor.Logger;

namespace Telvitor.UI
{
    public partial class frmAbout : Form
    {
        public frmAbout()
        {
            InitializeComponent();

            Version ver = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
            this.lblVersion.Text = "Version " + ver.Major + "." + ver.Minor + "." + ver.Build;
            this.lnkWebsite.Text = Statics.WebsiteURL;
        }

        private void lnkWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Any launch failure is ignored.
            try
            {
                System.Diagnostics.Process.Start(Statics.WebsiteURL);
            }
            catch { }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
