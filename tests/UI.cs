using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Telvitor.Controls;
using Telvitor.Settings;
using Telvitor.UI;
using Xunit;

namespace Telvitor.Tests
{
    /// <summary>
    /// Drives the program's windows from a test: the tests run on one thread without
    /// Application.Run, so waiting pumps that thread's messages (Invoke from workers needs it).
    /// </summary>
    static class UI
    {
        public static bool WaitFor(Func<bool> condition, int milliseconds = 20000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > milliseconds)
                    return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }

        public static void Pump(int milliseconds)
        {
            WaitFor(() => false, milliseconds);
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static string Status(frmMain form)
        {
            return Field<Label>(form, "lblStatus").Text;
        }

        /// <summary>
        /// Points the program's proxy setting at the stand-in sites, and keeps the windows of
        /// earlier tests from acting on the clipboard texts that later tests set.
        /// </summary>
        public static void UseStandIn()
        {
            TelvitorSettings.MonitorClipboard = false;
            TelvitorSettings.UseProxy = true;
            TelvitorSettings.UseSystemDefaultProxy = false;
            TelvitorSettings.ProxyAddress = "127.0.0.1";
            TelvitorSettings.ProxyPort = int.Parse(Environment.GetEnvironmentVariable("STUB_PORT") ?? "8777");
        }

        /// <summary>
        /// A new empty save folder; downloads are kept as they come, a second one beside the first.
        /// </summary>
        public static string NewSavePath()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            TelvitorSettings.SavePath = dir;
            TelvitorSettings.ConversionEnabled = false;
            TelvitorSettings.DuplicateMode = DuplicateMode.KeepBoth;
            TelvitorSettings.VideoQuality = VideoQuality.High;
            return dir;
        }

        /// <summary>
        /// Pastes a link with Ctrl+V and waits until its item parser is done with the list at
        /// that many rows.
        /// </summary>
        public static MediaListview Paste(frmMain form, string link, int rows)
        {
            MediaListview list = Field<MediaListview>(form, "lvItems");
            Clipboard.SetText(link);
            form.control_KeyDown(form, new KeyEventArgs(Keys.Control | Keys.V));
            Assert.True(WaitFor(() => list.Items.Count == rows && Field<VDownloadButton>(form, "btnDownload").Mode == VDownloadButton.VDownloadButtonMode.Start));
            return list;
        }

        public static frmMain NewMain()
        {
            UseStandIn();
            frmMain form = new frmMain();
            form.Show();
            Application.DoEvents();
            return form;
        }
    }
}
