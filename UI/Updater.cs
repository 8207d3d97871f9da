using System;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telvitor.Http;
using Telvitor.Logger;

namespace Telvitor.UI
{
    /// <summary>
    /// Reads the website's version.txt (the newest version on its first line, the address to
    /// download it from on its second) and offers the download when it is newer than this program.
    /// </summary>
    public static class Updater
    {
        /// <summary>
        /// The check at start: says something only when there is a newer version.
        /// </summary>
        public static void CheckForUpdate(Form owner)
        {
            CheckForUpdate(owner, false, true);
        }

        /// <summary>
        /// The version file is read on a worker thread; what there is to say is shown on owner's
        /// UI thread.
        /// </summary>
        public static void CheckForUpdate(Form owner, Boolean sayWhenUpToDate, Boolean silentWhenUnreachable)
        {
            new Thread(() => CheckForUpdateThread(owner, sayWhenUpToDate, silentWhenUnreachable)) { IsBackground = true }.Start();
        }

        private static void CheckForUpdateThread(Form owner, Boolean sayWhenUpToDate, Boolean silentWhenUnreachable)
        {
            // Stays null when the website cannot be reached.
            String[] versionFile = null;
            try
            {
                using (WebClient wc = HttpProvider.GetClient())
                {
                    versionFile = wc.DownloadString(Statics.WebsiteURL + "version.txt").Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                }
            }
            catch (WebException) { }

            try
            {
                // Prevent exceptions when the form is closed before the thread finishes
                if (!owner.IsHandleCreated)
                {
                    return;
                }

                owner.Invoke(new Action<Form, String[], Boolean, Boolean>(ShowResult), owner, versionFile, sayWhenUpToDate, silentWhenUnreachable);
            }
            catch (ObjectDisposedException) { }
        }

        private static void ShowResult(Form owner, String[] versionFile, Boolean sayWhenUpToDate, Boolean silentWhenUnreachable)
        {
            if (versionFile == null)
            {
                if (!silentWhenUnreachable)
                    MessageBox.Show(owner, "The Telvitor website could not be reached, please try again later.", "Check for updates", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (IsNewer(new Version(versionFile[0])))
            {
                if (MessageBox.Show(owner, "Telvitor " + versionFile[0] + " is available.\r\nWould you like to download it now ?", "Update available", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Opens the address in the browser; a machine without one cannot open it.
                    try
                    {
                        Process.Start(versionFile[1]);
                    }
                    catch (Exception ex)
                    {
                        Reporter.Log(versionFile[1], ex);
                    }
                }
            }
            else if (sayWhenUpToDate)
            {
                MessageBox.Show(owner, "You are running the latest version of Telvitor.", "Up to date", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Compares major, minor and build, the parts the version file and reports carry.
        /// </summary>
        internal static Boolean IsNewer(Version newest)
        {
            Version current = Assembly.GetEntryAssembly().GetName().Version;
            return newest > new Version(current.Major, current.Minor, current.Build);
        }
    }
}
