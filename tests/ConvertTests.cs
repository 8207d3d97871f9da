/*
 * Tests FFMPEGConverter directly with real ffmpeg and ffprobe processes, and tests frmMain end to
 * end for meta tags, recording to the iTunes library and conversion after download. xUnit builds a
 * new instance for each test, so every test gets its own temporary folder and empty event lists.
 * Converter events are collected under locks, and a second status marks the end of a conversion.
 * Paths are passed to the program joined with '\', and files are checked on disk through '/'.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Telvitor.Converter;
using Telvitor.Parser;
using Telvitor.Settings;
using Telvitor.UI;
using Xunit;

namespace Telvitor.Tests
{
    public class ConvertTests
    {
        /// <summary>
        /// Each frmMain test pastes or parses this link and expects its info to yield the title
        /// "First Song" and the artist "Sample Artist".
        /// </summary>
        const string Video = "http://www.youtube.com/watch?v=tvStubVid01";

        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly List<FFMPEGStatusChangedEventArgs> statuses = new List<FFMPEGStatusChangedEventArgs>();
        private readonly List<int> percentages = new List<int>();

        public ConvertTests()
        {
            Directory.CreateDirectory(dir);
        }

        /// <summary>
        /// Runs a tool (ffmpeg, ffprobe) and returns what it printed on its standard output.
        /// </summary>
        private static string Run(string program, string arguments)
        {
            // Both streams are redirected so that nothing reaches the test output.
            ProcessStartInfo info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process p = Process.Start(info))
            {
                // Stderr is drained in the background so that ffmpeg cannot block on a full pipe
                // while stdout is read to the end.
                p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// A video with sound made by ffmpeg; the path is joined with '\' as the program does.
        /// </summary>
        private string MakeVideo(int seconds, string size)
        {
            // lavfi generates a test picture and a sine tone, each lasting the given number of
            // seconds; -shortest ends the file at the shorter stream, -y overwrites and -nostdin
            // stops ffmpeg from reading the console.
            Run("ffmpeg", "-nostdin -y -f lavfi -i testsrc=size=" + size + ":rate=25:duration=" + seconds + " -f lavfi -i sine=duration=" + seconds + " -c:v mpeg4 -shortest \"" + dir + "/in.mp4\"");
            return dir + "\\in.mp4";
        }

        private FFMPEGConverter Converter(string input, string output, ConversionType type, AudioBitrate bitrate)
        {
            FFMPEGConverter converter = new FFMPEGConverter(input, output, type, bitrate);
            // Both handlers lock because the test thread reads these lists while it waits for the
            // conversion.
            converter.StatusChanged += (s, e) => { lock (statuses) statuses.Add(e); };
            converter.ProgressChanged += (s, e) => { lock (percentages) percentages.Add(e.Percentage); };
            return converter;
        }

        private bool Ended()
        {
            // Running comes first and a second status ends the run, e.g. [Running, Done] or
            // [Running, Failed].
            lock (statuses) return statuses.Count > 1;
        }

        [Fact]
        public void ConvertsToMp3AtTheBitrateWithProgressAndDone()
        {
            string input = MakeVideo(3, "160x90");
            FFMPEGConverter converter = Converter(input, dir + "\\Title.mp3", ConversionType.mp3, AudioBitrate.kbps128);

            converter.Convert();
            // This is checked without waiting, so Convert must raise Running before it returns.
            Assert.Equal(FFMPEGStatusCode.Running, statuses[0].ExceptionCode);
            Assert.True(UI.WaitFor(Ended));

            Assert.Equal(FFMPEGStatusCode.Done, statuses[1].ExceptionCode);
            Assert.NotEmpty(percentages);
            Assert.All(percentages, p => Assert.InRange(p, 0, 100));
            // The last reported value only has to reach 90, not exactly 100.
            Assert.True(percentages[percentages.Count - 1] >= 90);
            // csv=p=0 prints "codec,bit_rate" with no header, and 128 kbit/s appears as 128000.
            Assert.Equal("mp3,128000", Run("ffprobe", "-v error -show_entries stream=codec_name,bit_rate -of csv=p=0 \"" + dir + "/Title.mp3\"").Trim());
        }

        [Fact]
        public void FailingConversionGivesFfmpegsLastErrorLine()
        {
            FFMPEGConverter converter = Converter(dir + "\\missing.mp4", dir + "\\Title.mp3", ConversionType.mp3, AudioBitrate.kbps256);

            converter.Convert();
            Assert.True(UI.WaitFor(Ended));

            Assert.Equal(FFMPEGStatusCode.Failed, statuses[1].ExceptionCode);
            // The message is ffmpeg's last error line, which names the input path with '/'.
            Assert.Equal(dir + "/missing.mp4: No such file or directory", statuses[1].Message);
            Assert.False(File.Exists(dir + "/Title.mp3"));
        }

        [Fact]
        public void CancelStopsFfmpegAndRemovesTheUnfinishedOutput()
        {
            // Twenty seconds at 640x360 keeps ffmpeg running long enough to be cancelled partway.
            string input = MakeVideo(20, "640x360");
            FFMPEGConverter converter = Converter(input, dir + "\\Title.mp4", ConversionType.mp4, AudioBitrate.kbps128);

            converter.Convert();
            // The first progress report shows that ffmpeg has started writing the output file.
            Assert.True(UI.WaitFor(() => { lock (percentages) return percentages.Count > 0; }));
            Assert.True(File.Exists(dir + "/Title.mp4"));

            converter.Cancel();
            // This is checked right after Cancel returns, so Cancel must wait for the process to
            // exit.
            Assert.True(UI.Field<Process>(converter, "process").HasExited);
            Assert.False(File.Exists(dir + "/Title.mp4"));
            Assert.True(File.Exists(input));
            // Even after 500 ms of message pumping, only Running has been reported: a cancel
            // raises neither Done nor Failed.
            UI.Pump(500);
            Assert.Single(statuses);
        }

        [Fact]
        public void EditedMetaInfoIsWrittenToTheFinishedFile()
        {
            UI.NewSavePath();
            TelvitorSettings.SaveMetaData = true;
            using (frmMain form = UI.NewMain())
            {
                YouTubeListviewItem row = (YouTubeListviewItem)UI.Paste(form, Video, 1).Items[0];
                Assert.True(UI.WaitFor(() => row.Item.HasQualities));

                // The row's menu opens the window modally; the timer fills it from inside.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 100 };
                // Polls every 100 ms until the window opens, then stops so that the window is
                // filled and confirmed only once.
                timer.Tick += delegate
                {
                    frmMetaInfo window = Application.OpenForms.OfType<frmMetaInfo>().FirstOrDefault();
                    if (window == null)
                        return;
                    timer.Stop();
                    UI.Field<TextBox>(window, "txtTitle").Text = "Edited Song";
                    UI.Field<NumericUpDown>(window, "nudTrack").Value = 7;
                    UI.Field<Button>(window, "btnOK").PerformClick();
                };
                timer.Start();
                row.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Edit meta info").PerformClick();

                // The download starts after the edit, so the edited title and track must reach the
                // finished file, while the artist still comes from the link's info.
                row.Download();
                Assert.True(UI.WaitFor(() => row.Downloaded && !row.Downloading && !row.Converting));
                // GetFilePath joins the path with '\', which is turned into '/' before the file is
                // opened.
                using (TagLib.File file = TagLib.File.Create(row.GetFilePath().Replace('\\', '/')))
                {
                    Assert.Equal("Edited Song", file.Tag.Title);
                    Assert.Equal(7u, file.Tag.Track);
                    Assert.Equal("Sample Artist", file.Tag.FirstPerformer);
                }
            }
        }

        [Fact]
        public void FinishedBatchWithoutConversionIsAddedToITunesUnderTheSavedName()
        {
            string folder = UI.NewSavePath();
            // The format is mp3, yet the expected library entry is the .mp4, so the library
            // receives the downloaded file itself.
            TelvitorSettings.ConversionFormat = (byte)ConversionType.mp3;
            TelvitorSettings.AddToiTunes = true;
            TelvitorSettings.iTunesNewPlaylist = false;
            // tests/run points MONO_REGISTRY_PATH, where Mono keeps HKLM, into the test's home.
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Apple Computer, Inc.\iTunes").Close();
            // The library playlist appends each added path to this file, one per line.
            string library = Path.Combine(iTunesLib.iTunesAppClass.Folder, "Library.txt");
            try
            {
                using (frmMain form = UI.NewMain())
                {
                    YouTubeListviewItem row = (YouTubeListviewItem)UI.Paste(form, Video, 1).Items[0];
                    Assert.True(UI.WaitFor(() => row.Item.HasQualities));
                    UI.Field<ToolStripMenuItem>(form, "startAllToolStripMenuItem").PerformClick();
                    // Creating the playlist already makes an empty file, so the test waits for a
                    // line to appear and not just for the file.
                    Assert.True(UI.WaitFor(() => File.Exists(library) && File.ReadAllLines(library).Length > 0));
                    Assert.Equal(new[] { folder + "\\Sample Artist - First Song.mp4" }, File.ReadAllLines(library));
                }
            }
            finally
            {
                // Reset even on failure, so that later tests do not add their downloads to the
                // library.
                TelvitorSettings.AddToiTunes = false;
            }
        }

        [Fact]
        public void ConvertedRowIsTaggedMp3AndTheOriginalIsDeleted()
        {
            // The settings are set directly, without either settings dialog.
            TelvitorSettings.SavePath = dir;
            TelvitorSettings.ConversionEnabled = true;
            TelvitorSettings.ConversionFormat = (byte)ConversionType.mp3;
            TelvitorSettings.AudioBitrate = (byte)AudioBitrate.kbps128;
            TelvitorSettings.DeleteOriginal = true;
            TelvitorSettings.SaveMetaData = true;
            TelvitorSettings.ParseTitleAndArtist = true;
            TelvitorSettings.VideoQuality = VideoQuality.High;
            using (frmMain form = UI.NewMain())
            {
                WebsiteParser parser = LinkParser.Parse(Video);
                YouTubeListviewItem row = null;
                // The handler must be attached before GetInfo, and row is used right after
                // GetInfo, so GetInfo has to raise OnItemInfo before it returns.
                parser.OnItemInfo += item => row = new YouTubeListviewItem((YouTubeItem)item);
                parser.GetInfo();
                row.GetQualities();
                row.DownloadDefaultImage();
                form.AddItem(row);
                Assert.True(UI.WaitFor(() => row.Item.HasQualities));

                row.Download();
                Assert.True(UI.WaitFor(() => row.Downloaded && !row.Downloading && !row.Converting));

                Assert.False(row.IsError, row.Error);
                Assert.Equal(dir + "\\Sample Artist - First Song.mp3", row.GetFilePath());
                // DeleteOriginal leaves only the converted file in the folder.
                Assert.Equal(new[] { "Sample Artist - First Song.mp3" }, Array.ConvertAll(Directory.GetFiles(dir), Path.GetFileName));
                // Only the audio stream is probed, because the single picture checked below shows
                // up as a stream of its own.
                Assert.Equal("mp3,128000", Run("ffprobe", "-v error -select_streams a -show_entries stream=codec_name,bit_rate -of csv=p=0 \"" + dir + "/Sample Artist - First Song.mp3\"").Trim());
                using (TagLib.File file = TagLib.File.Create(dir + "/Sample Artist - First Song.mp3"))
                {
                    Assert.Equal("First Song", file.Tag.Title);
                    Assert.Equal("Sample Artist", file.Tag.FirstPerformer);
                    Assert.Equal("Stand-in Channel", file.Tag.Album);
                    Assert.Single(file.Tag.Pictures);
                }
            }
        }
    }
}
