using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telvitor.Controls;
using Telvitor.Http;
using Telvitor.Logger;
using Telvitor.Settings;
using Telvitor.UI;
using Xunit;

namespace Telvitor.Tests
{
    /// <summary>
    /// The program's website through the stand-in. In the tests the entry assembly is the xunit
    /// runner (2.9.3), newer than the version the stand-in offers.
    /// </summary>
    public class SiteTests
    {
        /// <summary>
        /// Nothing listens on port 1: the stand-in stopped.
        /// </summary>
        const int ClosedPort = 1;

        [Fact]
        public void NewsTickerScrollsTheStandInsNewsLines()
        {
            using (frmMain form = UI.NewMain())
            {
                VNewsPanel panel = UI.Field<VNewsPanel>(form, "newsPanel");
                Assert.True(UI.WaitFor(() => panel.TextSequences != null && UI.Field<bool>(panel, "scrolling")));
                Assert.Contains("Paste a YouTube, SoundCloud, Facebook or Mixcloud link with Ctrl+V", panel.TextSequences);
                int offset = UI.Field<int>(panel, "offset");
                UI.Pump(500);
                Assert.True(UI.Field<int>(panel, "offset") < offset);
            }
        }

        [Fact]
        public void DeserializeListTakesOneSequencePerNonBlankLine()
        {
            Assert.Equal(new[] { "First news", "Second news", "Third" }, new VNewsPanel().DeserializeList("First news\r\n\r\n  Second news \n \nThird\n"));
        }

        [Fact]
        public void OnlyAHigherMajorMinorOrBuildIsNewer()
        {
            Version v = Assembly.GetEntryAssembly().GetName().Version;
            Assert.False(Updater.IsNewer(new Version(v.Major, v.Minor, v.Build)));
            Assert.False(Updater.IsNewer(new Version(v.Major, v.Minor - 1, v.Build + 1)));
            Assert.True(Updater.IsNewer(new Version(v.Major, v.Minor, v.Build + 1)));
            Assert.True(Updater.IsNewer(new Version(v.Major + 1, 0, 0)));
        }

        [Fact]
        public void CheckAskedByUserSaysUpToDateOrThatTheSiteCannotBeReached()
        {
            using (frmMain form = UI.NewMain())
            {
                try
                {
                    Assert.Equal("Up to date", Answer(() => Updater.CheckForUpdate(form, true, false), 10000));
                    TelvitorSettings.ProxyPort = ClosedPort;
                    Assert.Equal("Check for updates", Answer(() => Updater.CheckForUpdate(form, true, false), 10000));
                    // The check at start says nothing then.
                    Assert.Null(Answer(() => Updater.CheckForUpdate(form), 2000));
                }
                finally
                {
                    UI.UseStandIn();
                }
            }
        }

        [Fact]
        public void ReportReachesTheStandIn()
        {
            string message = "site test " + Guid.NewGuid();
            Version v = Assembly.GetEntryAssembly().GetName().Version;
            // Sent from a thread of its own: started under xunit's synchronization context, the
            // upload would make xunit go on with the next tests on another thread, where the
            // windows' web completions (news) are never delivered.
            Thread thread = new Thread(() => Reporter.Report(message));
            thread.Start();
            thread.Join();
            // The stand-in stores reports in stubs/data/reports/; the tests run in tests/bin/Debug/net48.
            string folder = Path.Combine(Path.GetDirectoryName(typeof(SiteTests).Assembly.Location), "..", "..", "..", "..", "stubs", "data", "reports");
            Assert.True(UI.WaitFor(() => Directory.Exists(folder) && Directory.GetFiles(folder).Select(File.ReadAllText)
                .Any(r => r.Contains("message: " + message) && r.Contains("version: " + v.Major + "." + v.Minor + "." + v.Build))));

            // A report that the site refuses (answer "I": here, one without a message) is logged.
            Func<int> failures = () => !Directory.Exists(Reporter.LogPath) ? 0 : Directory.GetFiles(Reporter.LogPath)
                .Sum(f => File.ReadAllText(f).Split(new[] { "Reporting error failed" }, StringSplitOptions.None).Length - 1);
            int before = failures();
            thread = new Thread(() => Reporter.Report("", "no message"));
            thread.Start();
            thread.Join();
            Assert.True(UI.WaitFor(() => failures() > before));
        }

        [Fact]
        public void InternetConnectionIsTheStandInsAnswer()
        {
            UI.UseStandIn();
            Assert.True(HttpProvider.HasInternetConnection());
            try
            {
                TelvitorSettings.ProxyPort = ClosedPort;
                Assert.False(HttpProvider.HasInternetConnection());
            }
            finally
            {
                UI.UseStandIn();
            }
        }

        /// <summary>
        /// Runs check and closes the first message box it shows; returns its caption, or null when
        /// none is shown within milliseconds.
        /// </summary>
        static string Answer(Action check, int milliseconds)
        {
            Form shown = null;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    shown = shown ?? Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is frmMain) && f.Visible);
                    if (shown != null)
                        shown.DialogResult = DialogResult.OK;
                };
                timer.Start();
                check();
                UI.WaitFor(() => shown != null && !shown.Visible, milliseconds);
            }
            return shown == null ? null : shown.Text;
        }
    }
}
