/*
 * Exercises the main window and the parts around it: status messages, opening and saving .telvitor
 * list files, clipboard pasting and notification, the item menu, VListview keyboard and mouse
 * selection, registry-backed settings, the Functions formatters and the log folder. Most tests
 * build a fresh frmMain inside a using block, so it is disposed at the end, and check it through
 * UI.Status and UI.Field. The save-list test answers its dialogs from a WinForms timer, because
 * the menu click only returns once they close. Settings live under the current user's
 * Software\Telvitor key, and the settings test ends with UI.UseStandIn.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Telvitor.Controls;
using Telvitor.Logger;
using Telvitor.Settings;
using Telvitor.UI;
using Xunit;

namespace Telvitor.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void MainWindowStartsWaitingAndShowsVersion()
        {
            using (frmMain form = UI.NewMain())
            {
                Assert.Equal("Waiting for user interaction ...", UI.Status(form));
                Version ver = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
                Assert.EndsWith("(" + ver.Major + "." + ver.Minor + "." + ver.Build + ")", form.Text);
                // A fresh window shows its download button in Start mode.
                Assert.Equal(VDownloadButton.VDownloadButtonMode.Start, UI.Field<VDownloadButton>(form, "btnDownload").Mode);
            }
        }

        [Fact]
        public void ListFileWithoutLinksSaysSoAndOtherFilesAreSkipped()
        {
            // The list extension is matched regardless of case, since .TELVITOR is used here. A
            // file ending in .telvitor.txt is passed over and leaves the waiting status as it was.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".TELVITOR");
            File.WriteAllText(file, "just some text\r\n\r\nno link here\r\n");
            string other = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".telvitor.txt");
            File.WriteAllText(other, "text");
            using (frmMain form = UI.NewMain())
            {
                form.ParseFile(other);
                Assert.Equal("Waiting for user interaction ...", UI.Status(form));

                form.ParseFile(file);
                // A list file that is read but holds no link reports this in the status and leaves
                // the download button in Start mode.
                Assert.Equal("No valid links found in file", UI.Status(form));
                Assert.Equal(VDownloadButton.VDownloadButtonMode.Start, UI.Field<VDownloadButton>(form, "btnDownload").Mode);
            }
        }

        [Fact]
        public void SavedListOpensAgainWithItsRows()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".telvitor");
            string[] ids;
            using (frmMain form = UI.NewMain())
            {
                UI.Paste(form, "http://www.youtube.com/watch?v=tvStubVid01", 1);
                // saved holds both rows, the YouTube one and the Facebook one, so the file gets
                // two links.
                MediaListview saved = UI.Paste(form, "http://www.facebook.com/harborcafe/videos/10150001", 2);
                // What Save list writes: each row's link on a line of its own.
                File.WriteAllLines(file, saved.MediaItems.Select(i => i.Link));
                ids = saved.MediaItems.Select(i => i.ID).OrderBy(i => i).ToArray();
            }
            // A second window starts empty and gets its rows only from the file. The rows may
            // arrive in any order, so the IDs are compared after sorting.
            using (frmMain form = UI.NewMain())
            {
                MediaListview list = UI.Field<MediaListview>(form, "lvItems");
                form.ParseFile(file);
                Assert.True(UI.WaitFor(() => list.Items.Count == 2));
                Assert.Equal(ids, list.MediaItems.Select(i => i.ID).OrderBy(i => i));
            }
        }

        [Fact]
        public void ListFileWithALinkTwiceAddsItsRowOnce()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".telvitor");
            // UI.Pump(2000) follows the first row so that a second row, if one were added for the
            // repeated line, would be counted.
            File.WriteAllLines(file, new[] { "http://www.youtube.com/watch?v=tvStubVid01", "http://www.youtube.com/watch?v=tvStubVid01" });
            using (frmMain form = UI.NewMain())
            {
                MediaListview list = UI.Field<MediaListview>(form, "lvItems");
                form.ParseFile(file);
                Assert.True(UI.WaitFor(() => list.Items.Count > 0));
                UI.Pump(2000);
                Assert.Equal(1, list.Items.Count);
            }
        }

        [Fact]
        public void SaveListAnsweredNoLeavesOutTheDownloadedRows()
        {
            // The list is written into a fresh save folder of its own.
            string file = Path.Combine(UI.NewSavePath(), "list.telvitor");
            using (frmMain form = UI.NewMain())
            {
                UI.Paste(form, "http://www.youtube.com/watch?v=tvStubVid01", 1);
                MediaListview list = UI.Paste(form, "http://www.facebook.com/harborcafe/videos/10150001", 2);
                // Only the YouTube row is downloaded. Answering No to saving downloaded rows
                // should therefore leave just the Facebook link in the file.
                MediaListviewItem done = list.MediaItems.Single(i => i is YouTubeListviewItem);
                done.Download();
                Assert.True(UI.WaitFor(() => done.Downloaded && !done.Downloading));

                // The question is answered No and the save window given the file, from inside.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 100 };
                timer.Tick += delegate
                {
                    // Each tick looks for a visible form other than the main window. The question
                    // box is answered by setting its DialogResult, which closes a modal form, and
                    // any other visible form is treated as the save window.
                    Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is frmMain) && f.Visible);
                    if (shown != null && shown.Text == "Save downloaded ?")
                        shown.DialogResult = DialogResult.No;
                    else if (shown != null)
                    {
                        // Mono's save window: the name is typed into its box and Save clicked.
                        FileDialog dialog = UI.Field<FileDialog>(shown, "owner");
                        // The save window's name box and Save button are private fields of
                        // FileDialog, reached by reflection using their field names.
                        Func<string, Control> control = name => (Control)typeof(FileDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                        control("fileNameComboBox").Text = file;
                        ((Button)control("openSaveButton")).PerformClick();
                    }
                };
                // The timer runs only while the menu click is blocked on the dialogs, and it is
                // stopped once the save has returned. The file must then hold the Facebook link
                // alone.
                timer.Start();
                UI.Field<ToolStripMenuItem>(form, "saveListToolStripMenuItem").PerformClick();
                timer.Stop();
                Assert.Equal(new[] { "http://www.facebook.com/harborcafe/videos/10150001" }, File.ReadAllLines(file));
            }
        }

        [Fact]
        public void TimedStatusFallsBackToTheLastStaticStatus()
        {
            using (frmMain form = UI.NewMain())
            {
                // A timed status shows for its milliseconds and then falls back to the last status
                // set without a time, and a newer timed status takes the place of an older one.
                // Here, at 600 ms, First (300) has run out but Second (900) still shows, and after
                // that Static returns.
                form.SetStatus("Static");
                form.SetStatus("First", 300);
                form.SetStatus("Second", 900);
                UI.Pump(600);
                Assert.Equal("Second", UI.Status(form));
                Assert.True(UI.WaitFor(() => UI.Status(form) == "Static", 3000));
            }
        }

        [Fact]
        public void PasteWithoutLinkSaysTheClipboardHasNoUrl()
        {
            using (frmMain form = UI.NewMain())
            {
                // With an empty clipboard, Ctrl+V reports the message straight away. Text that
                // holds no link gives the same message, but the test waits for it, because it may
                // arrive later.
                Clipboard.Clear();
                form.control_KeyDown(form, new KeyEventArgs(Keys.Control | Keys.V));
                Assert.Equal("Your clipboard does not contain a valid URL", UI.Status(form));

                form.SetStatus("Other");
                Clipboard.SetText("plain words, no link");
                form.control_KeyDown(form, new KeyEventArgs(Keys.Control | Keys.V));
                Assert.True(UI.WaitFor(() => UI.Status(form) == "Your clipboard does not contain a valid URL"));
            }
        }

        [Fact]
        public void ClipboardChangeRaisesClipboardUpdate()
        {
            // The clipboard is set first and pumped for 1200 ms so that any notice about "before"
            // arrives before the count is reset. One change must then raise ClipboardUpdate
            // exactly once, with a further 1200 ms pump to catch any repeat.
            int raised = 0;
            EventHandler handler = delegate { raised++; };
            Clipboard.SetText("before");
            ClipboardNotification.ClipboardUpdate += handler;
            try
            {
                UI.Pump(1200);
                raised = 0;
                Clipboard.SetText("after " + Guid.NewGuid());
                Assert.True(UI.WaitFor(() => raised > 0, 5000));
                UI.Pump(1200);
                Assert.Equal(1, raised);
            }
            finally
            {
                // ClipboardUpdate is static, so the handler is removed in finally, or it would
                // outlive the test.
                ClipboardNotification.ClipboardUpdate -= handler;
            }
        }

        [Fact]
        public void ItemMenuOnEmptyListChangesNothing()
        {
            using (frmMain form = UI.NewMain())
            {
                // Each item-menu command is clicked on an empty list, and none of them may throw
                // or add a row.
                foreach (string name in new[] { "selectAllToolStripMenuItem", "removeAllToolStripMenuItem", "deleteDownloadedToolStripMenuItem", "removeSelectedToolStripMenuItem" })
                    UI.Field<ToolStripMenuItem>(form, name).PerformClick();
                Assert.Equal(0, UI.Field<MediaListview>(form, "lvItems").Items.Count);
            }
        }

        [Fact]
        public void KeysAndClicksMoveAndExtendTheSelection()
        {
            using (Form form = new Form())
            {
                VListview list = new VListview() { Selectable = true, MultiSelect = true, Dock = DockStyle.Fill };
                form.Controls.Add(list);
                VListviewItem[] items = { new VListviewItem(), new VListviewItem(), new VListviewItem() };
                foreach (VListviewItem item in items)
                    list.Items.Add(item);
                form.Show();

                // Down with no selection selects the first item, and Down again moves the
                // selection to the second item alone.
                list.DoKeyDown(new KeyEventArgs(Keys.Down));
                Assert.True(items[0].Selected);
                list.DoKeyDown(new KeyEventArgs(Keys.Down));
                Assert.Equal(new[] { items[1] }, list.SelectedItems);

                // While Shift is held, Down extends the selection from the second item to the
                // third and stops at the last. Once Shift is released, Up selects the item above
                // the old selection on its own and stops at the first item.
                list.DoKeyDown(new KeyEventArgs(Keys.ShiftKey));
                list.DoKeyDown(new KeyEventArgs(Keys.Down));
                Assert.Equal(new[] { items[1], items[2] }, list.SelectedItems);
                list.DoKeyDown(new KeyEventArgs(Keys.Down));
                Assert.Equal(new[] { items[1], items[2] }, list.SelectedItems);
                list.DoKeyUp(new KeyEventArgs(Keys.ShiftKey));

                list.DoKeyDown(new KeyEventArgs(Keys.Up));
                Assert.Equal(new[] { items[0] }, list.SelectedItems);
                list.DoKeyDown(new KeyEventArgs(Keys.Up));
                Assert.Equal(new[] { items[0] }, list.SelectedItems);

                // Clicks on a plain VListview's items, added together: Shift from no selection
                // sets the anchor, Ctrl in single selection replaces the selection.
                VListview plain = new VListview() { Selectable = true, MultiSelect = true, Dock = DockStyle.Fill };
                form.Controls.Add(plain);
                VListviewItem[] rows = { new VListviewItem(), new VListviewItem(), new VListviewItem() };
                plain.Items.AddRange(rows);
                // The second Shift-click covers rows 1 to 2 from the anchor, and a plain click
                // then leaves row 0 selected alone.
                Click(plain, rows[1], Keys.ShiftKey);
                Click(plain, rows[2], Keys.ShiftKey);
                Assert.Equal(new[] { rows[1], rows[2] }, plain.SelectedItems);
                Click(plain, rows[0], Keys.None);
                Assert.Equal(new[] { rows[0] }, plain.SelectedItems);
                plain.MultiSelect = false;
                Click(plain, rows[2], Keys.ControlKey);
                Assert.Equal(new[] { rows[2] }, plain.SelectedItems);

                // RemoveAt removes one item when an insert has put the order of controls out of step.
                VListviewItem inserted = new VListviewItem();
                // Inserting at 1 and then calling RemoveAt(0) removes rows[0] only, which leaves
                // the order inserted, rows[1], rows[2].
                plain.Items.Insert(1, inserted);
                plain.Items.RemoveAt(0);
                Assert.Equal(3, plain.Items.Count);
                Assert.Equal(new[] { inserted, rows[1], rows[2] }, new[] { plain.Items[0], plain.Items[1], plain.Items[2] });
            }
        }

        /// <summary>
        /// The modifier is held through DoKeyDown, the item's protected OnClick is invoked by
        /// reflection, and the key is released with DoKeyUp, so the list sees the key as held
        /// during the click.
        /// </summary>
        static void Click(VListview list, VListviewItem item, Keys held)
        {
            list.DoKeyDown(new KeyEventArgs(held));
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(item, new object[] { EventArgs.Empty });
            list.DoKeyUp(new KeyEventArgs(held));
        }

        [Fact]
        public void SettingsRoundTripAndFallBackToDefaults()
        {
            // CreateSubKey opens the key if it already exists. Settings are stored as strings, so
            // DuplicateMode Overwrite is read back from the key as "2".
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Telvitor");

            TelvitorSettings.DuplicateMode = DuplicateMode.Overwrite;
            Assert.Equal("2", key.GetValue("DuplicateMode"));
            Assert.Equal(DuplicateMode.Overwrite, TelvitorSettings.DuplicateMode);

            // A value that does not parse as a number gives the default 80, and that default is
            // written back to the key.
            key.SetValue("ProxyPort", "not a number");
            Assert.Equal(80, TelvitorSettings.ProxyPort);
            Assert.Equal("80", key.GetValue("ProxyPort"));

            // A missing value reads as its default, which is 6 for ConversionFormat and 7 for
            // AudioBitrate.
            key.DeleteValue("ConversionFormat", false);
            Assert.Equal(6, TelvitorSettings.ConversionFormat);
            key.DeleteValue("AudioBitrate", false);
            Assert.Equal(7, TelvitorSettings.AudioBitrate);

            key.DeleteValue("ShowDownloadStats", false);
            // The toggle starts from whatever default a missing ShowDownloadStats gives and must
            // read back inverted.
            bool stats = TelvitorSettings.ShowDownloadStats;
            TelvitorSettings.ShowDownloadStats = !stats;
            Assert.Equal(!stats, TelvitorSettings.ShowDownloadStats);

            // A first read of MonitorClipboard stores its own default and no other value.
            key.SetValue("ShowDownloadStats", "1");
            key.DeleteValue("MonitorClipboard", false);
            // MonitorClipboard defaults to false and is stored as "0", while ShowDownloadStats
            // keeps the "1" set directly.
            Assert.False(TelvitorSettings.MonitorClipboard);
            Assert.Equal("0", key.GetValue("MonitorClipboard"));
            Assert.Equal("1", key.GetValue("ShowDownloadStats"));

            UI.UseStandIn();
        }

        [Fact]
        public void FunctionsFormatTimesSizesAndNames()
        {
            // ParseSeconds adds an hours field only when needed. 3725 s is 1 h 2 min 5 s, and 125
            // s gives two-digit minutes and seconds. SizeToString gives 1500000 as 1.50 MB, while
            // 1000 itself stays in bytes. ValidateFilename drops the slash and the null character.
            Assert.Equal("1:02:05", Functions.ParseSeconds(3725));
            Assert.Equal("02:05", Functions.ParseSeconds(125));
            Assert.Equal("1.50 MB", Functions.SizeToString(1500000));
            Assert.Equal("1000.00 B", Functions.SizeToString(1000));
            Assert.Equal("ab", Functions.ValidateFilename("a/b\0"));
        }

        [Fact]
        public void LogIsWrittenAndOldLogsAreDeleted()
        {
            // Reporter.Log leaves at least one file in LogPath.
            Reporter.Log("first entry");
            Assert.NotEmpty(Directory.GetFiles(Reporter.LogPath));

            string old = Path.Combine(Reporter.LogPath, "old.log");
            File.WriteAllText(old, "old");
            // Mono takes a file's creation time from its last write time.
            File.SetLastWriteTime(old, DateTime.Now.AddDays(-8));
            string recent = Path.Combine(Reporter.LogPath, "recent.log");
            File.WriteAllText(recent, "recent");
            File.SetLastWriteTime(recent, DateTime.Now.AddDays(-7));
            // CheckLogs deletes the file dated eight days back and keeps the one dated seven days
            // back.
            Reporter.CheckLogs();
            Assert.False(File.Exists(old));
            Assert.True(File.Exists(recent));
        }
    }
}
