using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Telvitor.Settings;
using Telvitor.UI;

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
