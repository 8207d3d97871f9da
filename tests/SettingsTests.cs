/*
 * Tests the simple settings window, the advanced settings window and the playlist window by
 * showing each one modally and working its controls from a timer tick. Drive runs the test's
 * actions inside the dialog's own message loop and brings a failed assertion back to the test's
 * path. Settings are static and shared by all tests, so StoreDefaults sets a known baseline first.
 * Tests that store a proxy port call UI.UseStandIn afterwards to set the proxy settings back.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Telvitor.Parser;
using Telvitor.Settings;
using Telvitor.UI;
using Xunit;

namespace Telvitor.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Shows a window modally, as frmMain does, and works its controls once it is up. A
        /// failure inside closes the window and is thrown here.
        /// </summary>
        static DialogResult Drive(Form form, Func<DialogResult> showDialog, Action act)
        {
            Exception failure = null;
            // A Windows Forms timer ticks through the message loop, so the tick first runs once
            // ShowDialog below is pumping messages and the window's controls are up.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // Stopped before act, so an act that is slow or pumps messages cannot start a
                // second run.
                timer.Stop();
                // An exception is kept rather than let out of the tick, and closing the window
                // ends ShowDialog so the exception can be thrown after it returns.
                try { act(); }
                catch (Exception ex) { failure = ex; form.Close(); }
            };
            timer.Start();
            DialogResult result = showDialog();
            if (failure != null)
                throw failure;
            return result;
        }

        /// <summary>
        /// Baseline every settings test starts from; the first test reads format 6 and bitrate 7
        /// back as "mp3" and "256 kbit/s" in the simple window.
        /// </summary>
        static void StoreDefaults()
        {
            TelvitorSettings.SavePath = Path.GetTempPath();
            TelvitorSettings.ConversionEnabled = true;
            TelvitorSettings.ConversionFormat = 6;
            TelvitorSettings.AudioBitrate = 7;
            TelvitorSettings.VideoQuality = VideoQuality.Medium;
            TelvitorSettings.ProxyPort = 8000;
            TelvitorSettings.MaximumSimultaneousDownloads = 2;
        }

        [Fact]
        public void SimpleSettingsOkStoresTheValuesAndTellsWhetherItemsChange()
        {
            StoreDefaults();
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            frmSimpleSettings f = new frmSimpleSettings();
            Assert.Equal(DialogResult.OK, Drive(f, f.ShowDialog, delegate
            {
                Assert.Equal("mp3", UI.Field<ComboBox>(f, "cbFormat").Text);
                Assert.Equal("256 kbit/s", UI.Field<ComboBox>(f, "cbBitrate").Text);
                UI.Field<TextBox>(f, "txtSavePath").Text = folder;
                // The first entry of the bitrate list; after OK the stored AudioBitrate is 1.
                UI.Field<ComboBox>(f, "cbBitrate").SelectedIndex = 0;
                UI.Field<Button>(f, "btnOK").PerformClick();
            }));
            Assert.Equal(folder, TelvitorSettings.SavePath);
            Assert.Equal(1, TelvitorSettings.AudioBitrate);
            // Neither the folder nor the bitrate is what applySettings applies.
            Assert.False(f.ChangedItemProperties);

            f = new frmSimpleSettings();
            Drive(f, f.ShowDialog, delegate
            {
                // Changing the format to ogg stores 4 and, unlike the folder and the bitrate,
                // marks item properties as changed.
                UI.Field<ComboBox>(f, "cbFormat").Text = "ogg";
                UI.Field<Button>(f, "btnOK").PerformClick();
            });
            Assert.Equal(4, TelvitorSettings.ConversionFormat);
            Assert.True(f.ChangedItemProperties);
            Assert.False(f.ShouldShowAdvancedSettings);
        }

        [Fact]
        public void SimpleSettingsCancelAndAdvancedStoreNothing()
        {
            StoreDefaults();
            // Both buttons must leave the stored settings alone, even though the checkbox and the
            // quality were changed first.
            foreach (string button in new[] { "btnCancel", "btnAdvanced" })
            {
                frmSimpleSettings f = new frmSimpleSettings();
                DialogResult result = Drive(f, f.ShowDialog, delegate
                {
                    UI.Field<CheckBox>(f, "chkConvert").Checked = false;
                    UI.Field<ComboBox>(f, "cbQuality").SelectedIndex = 5;
                    UI.Field<Button>(f, button).PerformClick();
                });
                // Advanced ends the dialog with OK rather than Cancel, but it only asks for the
                // advanced window and stores nothing either.
                Assert.Equal(button == "btnCancel" ? DialogResult.Cancel : DialogResult.OK, result);
                Assert.Equal(button == "btnAdvanced", f.ShouldShowAdvancedSettings);
                Assert.True(TelvitorSettings.ConversionEnabled);
                Assert.Equal(VideoQuality.Medium, TelvitorSettings.VideoQuality);
            }
        }

        [Fact]
        public void AdvancedSettingsOkStoresTheValuesAndCancelDoesNot()
        {
            StoreDefaults();
            // Cancel runs first, so the OK pass's window still showing 8000 proves that Cancel
            // stored nothing, and the final assertions see only what OK stored.
            foreach (string button in new[] { "btnCancel", "btnOK" })
            {
                frmSettings f = new frmSettings();
                Drive(f, f.ShowDialog, delegate
                {
                    Assert.Equal(8000, UI.Field<NumericUpDown>(f, "nudProxyPort").Value);
                    UI.Field<NumericUpDown>(f, "nudProxyPort").Value = 8799;
                    UI.Field<NumericUpDown>(f, "nudMaximumDownloads").Value = 1;
                    UI.Field<ComboBox>(f, "cbDuplicateMode").Text = "Overwrite";
                    UI.Field<ComboBox>(f, "cbQuality").Text = "High";
                    UI.Field<Button>(f, button).PerformClick();
                });
                // Only OK reports a change to item properties; Cancel leaves it false after the
                // same edits.
                Assert.Equal(button == "btnOK", f.ChangedItemProperties);
            }
            Assert.Equal(8799, TelvitorSettings.ProxyPort);
            Assert.Equal(1, TelvitorSettings.MaximumSimultaneousDownloads);
            Assert.Equal(DuplicateMode.Overwrite, TelvitorSettings.DuplicateMode);
            Assert.Equal(VideoQuality.High, TelvitorSettings.VideoQuality);
            // The stored port 8799 would send later requests elsewhere, so UseStandIn sets the
            // proxy settings back.
            UI.UseStandIn();
        }

        [Fact]
        public void AdvancedSettingsLeaveAnUnansweredClipboardQuestionOpen()
        {
            // Removes the MonitorClipboard value under the current user's key, which leaves the
            // clipboard question unanswered; false keeps DeleteValue from throwing when the value
            // is already absent.
            Registry.CurrentUser.CreateSubKey("Software\\Telvitor").DeleteValue("MonitorClipboard", false);
            frmSettings f = new frmSettings();
            Drive(f, f.ShowDialog, () => UI.Field<Button>(f, "btnOK").PerformClick());
            Assert.False(TelvitorSettings.MonitorClipboardExists);
            // Called only after the assertion, because it assigns MonitorClipboard.
            UI.UseStandIn();
        }

        static PlaylistInfo ChoosePart(Action<frmPlaylist> act)
        {
            frmPlaylist f = new frmPlaylist();
            // A list of 5 entries offered from entry 1, with all 5 to retrieve; the stored
            // playlist settings decide what the window starts with.
            DialogResult result = Drive(f, () => f.ShowDialog(null, new PlaylistInfo { TotalEntries = 5, StartIndex = 1, TotalToRetrieve = 5 }), () => act(f));
            // The window gives a PlaylistInfo exactly when it closes with OK, and null otherwise.
            Assert.Equal(result == DialogResult.OK, f.PlaylistInfo != null);
            return f.PlaylistInfo;
        }

        [Fact]
        public void PlaylistWindowGivesTheWholeListOrAPartWithinIt()
        {
            // A stored part of entries 2 and 3 (start 2, quantity 2), rather than the whole list,
            // not kept as default.
            TelvitorSettings.DownloadWholePlaylist = false;
            TelvitorSettings.PlaylistStartNumber = 2;
            TelvitorSettings.PlaylistQuantity = 2;
            TelvitorSettings.PlaylistUseAsDefault = false;

            PlaylistInfo info = ChoosePart(f => UI.Field<Button>(f, "btnOK").PerformClick());
            // OK without edits takes the stored part out of the 5 entries offered.
            Assert.Equal(new[] { 5, 2, 2 }, new[] { info.TotalEntries, info.StartIndex, info.TotalToRetrieve });

            // Entries 4 and 5 are all that is left of a quantity of 5 from entry 4.
            info = ChoosePart(f =>
            {
                UI.Field<NumericUpDown>(f, "nudStart").Value = 4;
                UI.Field<NumericUpDown>(f, "nudQuantity").Value = 5;
                UI.Field<CheckBox>(f, "chkUseAsDefault").Checked = true;
                UI.Field<Button>(f, "btnOK").PerformClick();
            });
            Assert.Equal(new[] { 4, 2 }, new[] { info.StartIndex, info.TotalToRetrieve });
            // The settings keep start 4 and quantity 5 as typed, not the cut quantity of 2.
            Assert.Equal(new[] { 4, 5 }, new[] { TelvitorSettings.PlaylistStartNumber, TelvitorSettings.PlaylistQuantity });
            Assert.True(TelvitorSettings.PlaylistUseAsDefault);

            info = ChoosePart(f =>
            {
                UI.Field<RadioButton>(f, "rbWhole").Checked = true;
                // Choosing the whole list makes the start field inactive; the result is entries 1
                // to 5, and the choice is stored.
                Assert.False(UI.Field<NumericUpDown>(f, "nudStart").Enabled);
                UI.Field<Button>(f, "btnOK").PerformClick();
            });
            Assert.Equal(new[] { 1, 5 }, new[] { info.StartIndex, info.TotalToRetrieve });
            Assert.True(TelvitorSettings.DownloadWholePlaylist);

            Assert.Null(ChoosePart(f => UI.Field<Button>(f, "btnCancel").PerformClick()));
        }
    }
}
