using System;
using System.Windows.Forms;
using Telvitor.Logger;

namespace Telvitor.UI
{
    static class Program
    {
        /// <summary>
        /// Each argument is a list file (a path that exists) or a link, handed to the main window
        /// once it is shown.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Reporter.CheckLogs();

            frmMain mainForm = new frmMain();
            mainForm.Shown += delegate
            {
                foreach (string arg in args)
                {
                    if (System.IO.File.Exists(arg))
                        mainForm.ParseFile(arg);
                    else
                        mainForm.ParseSingleLine(arg);
                }
            };

            Application.Run(mainForm);
        }
    }
}
