using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Telvitor.Parser;
using Telvitor.Settings;
using Telvitor.UI;
using Xunit;

namespace Telvitor.Tests
{
    /// <summary>
    /// The stand-in's live videos: tvLiveStrm1 broadcasts for 40 seconds, tvLiveShort for 10, a new
    /// 2-second part every 2 seconds; a broadcast starts again when its information is asked for
    /// while nobody records it.
    /// </summary>
    public class LiveTests
    {
        const string Live = "http://www.youtube.com/watch?v=tvLiveStrm1";
        const string Short = "http://www.youtube.com/watch?v=tvLiveShort";

        static YouTubeItem Parse(string link)
        {
            UI.UseStandIn();
            YouTubeItem item = null;
            WebsiteParser parser = LinkParser.Parse(link);
            parser.OnItemInfo += i => item = (YouTubeItem)i;
            parser.GetInfo();
            Assert.True(item.IsLive);
            return item;
        }

        /// <summary>
        /// A recording row as YouTubeItemParser adds it after the beta question, recording into a
        /// folder of its own, its qualities read.
        /// </summary>
        static YouTubeStreamListviewItem AddRow(frmMain form, string link, out string dir)
        {
            dir = UI.NewSavePath();
            TelvitorSettings.SaveMetaData = false;
            TelvitorSettings.VideoQuality = VideoQuality.Mobile;

            YouTubeStreamListviewItem row = new YouTubeStreamListviewItem(Parse(link));
            row.GetQualities();
            row.DownloadDefaultImage();
            form.AddItem(row);
            // The row has chosen its quality once it has a stream handler for it.
            Assert.True(UI.WaitFor(() => UI.Field<YouTubeStreamHandler>(row, "streamHandler") != null));
            return row;
        }

        [Fact]
        public void LiveQualitiesAreTheVariantsOfTheMasterPlaylist()
        {
            YouTubeItem item = Parse(Live);
            bool parsed = false;
            item.QualitiesParsed += () => parsed = true;
            item.GetQualities();

            Assert.True(parsed);
            Assert.Equal(new[] { 360, 240 }, item.Qualities.Select(q => q.Height));
            Assert.Equal(new[] { 640, 426 }, item.Qualities.Select(q => q.Width));
            Assert.Equal(new[] { 128, 48 }, item.Qualities.Select(q => q.AudioBitrate));
            Assert.All(item.Qualities, q =>
            {
                Assert.Equal(25, q.Fps);
                Assert.Equal(DownloadType.TS, q.Container);
                Assert.Equal(YouTubeQualityType.Normal, q.Type);
            });
            Assert.Equal("http://manifest.googlevideo.com/api/manifest/hls_playlist/id/tvLiveStrm1/itag/93/file/index.m3u8", item.Qualities[0].URL);
        }

        [Fact]
        public void GetNextGivesEachPartOnceInOrderAndNothingUntilANewOne()
        {
            YouTubeItem item = Parse(Live);
            item.GetQualities();
            YouTubeStreamHandler handler = new YouTubeStreamHandler(item.Qualities[1]);

            List<string> parts = new List<string>();
            string part;
            while ((part = handler.GetNext()) != "")
                parts.Add(part);
            Assert.NotEmpty(parts);
            Assert.True(UI.WaitFor(() => (part = handler.GetNext()) != "", 5000));
            parts.Add(part);
            Assert.Equal("", handler.GetNext());

            // The parts' sequence numbers follow one another.
            int[] numbers = parts.Select(p => int.Parse(p.Split(new[] { "/sq/" }, StringSplitOptions.None)[1].Split('/')[0])).ToArray();
            Assert.Equal(Enumerable.Range(numbers[0], parts.Count), numbers);
            Assert.StartsWith("http://r1---sn-stand-in.googlevideo.com/videoplayback/id/tvLiveStrm1/itag/92/", part);
        }

        [Fact]
        public void RecordingLeftRunningEndsWithTheStreamAsTitleMp4()
        {
            using (frmMain form = UI.NewMain())
            {
                string dir;
                YouTubeStreamListviewItem row = AddRow(form, Short, out dir);
                Assert.Equal(240, row.Item.Qualities[row.SelectedQuality].Height);
                bool completed = false;
                row.DownloadCompleted += r => completed = true;
                row.Download();

                // The row stops recording only once IsOnline says the stream ended.
                Assert.True(UI.WaitFor(() => row.Downloaded, 30000));
                Assert.False(YouTubeStreamHandler.IsOnline(row.Item));
                Assert.True(UI.WaitFor(() => completed, 30000));
                Assert.False(row.IsError, row.Error);
                Assert.Equal(new[] { "Newsroom - Short Bulletin Live.mp4" }, Directory.GetFiles(dir).Select(Path.GetFileName));
                Assert.True(File.Exists(row.GetFilePath()));
                using (TagLib.File file = TagLib.File.Create(Path.Combine(dir, "Newsroom - Short Bulletin Live.mp4")))
                {
                    Assert.Equal(240, file.Properties.VideoHeight);
                    Assert.InRange(file.Properties.Duration.TotalSeconds, 9, 11);
                }

                // Recorded again: the ended broadcast's listed parts, in a second .mp4 beside the first.
                completed = false;
                row.Download();
                Assert.True(UI.WaitFor(() => completed, 30000));
                Assert.False(row.IsError, row.Error);
                Assert.Equal(new[] { "Newsroom - Short Bulletin Live.mp4", "Newsroom - Short Bulletin Live_1.mp4" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
            }
        }

        /// <summary>
        /// DuplicateMode Overwrite: a recording starts the file of its name afresh.
        /// </summary>
        [Fact]
        public void OverwritingRecordingReplacesTheEarlierFile()
        {
            using (frmMain form = UI.NewMain())
            {
                string dir;
                YouTubeStreamListviewItem row = AddRow(form, Live, out dir);
                TelvitorSettings.DuplicateMode = DuplicateMode.Overwrite;
                string ts = Path.Combine(dir, "Newsroom - Morning Show Live.ts");
                // An earlier recording, longer than this whole broadcast.
                File.WriteAllBytes(ts, new byte[8 << 20]);
                row.Download();

                Assert.True(UI.WaitFor(() => new FileInfo(ts).Length > 0 && new FileInfo(ts).Length < 8 << 20));
                row.Stop();
                Assert.True(UI.WaitFor(() => row.IsError, 10000));
            }
        }

        /// <summary>
        /// A full disk (the file's name leads to /dev/full, DuplicateMode Overwrite) ends the
        /// recording as an error: a part that cannot be written, or a conversion that cannot write
        /// the .mp4.
        /// </summary>
        [Theory]
        [InlineData(Live, "Newsroom - Morning Show Live.ts")]
        [InlineData(Short, "Newsroom - Short Bulletin Live.mp4")]
        public void AFullDiskEndsTheRecording(string link, string full)
        {
            using (frmMain form = UI.NewMain())
            {
                string dir;
                YouTubeStreamListviewItem row = AddRow(form, link, out dir);
                TelvitorSettings.DuplicateMode = DuplicateMode.Overwrite;
                Process.Start("ln", "-s /dev/full \"" + Path.Combine(dir, full) + "\"").WaitForExit();
                int completions = 0;
                row.DownloadCompleted += r => completions++;
                row.Download();

                Assert.True(UI.WaitFor(() => row.IsError && completions > 0, 30000));
                decimal received = UI.Field<decimal>(row, "bytesReceived");
                UI.Pump(5000);
                Assert.Equal(received, UI.Field<decimal>(row, "bytesReceived"));
                Assert.False(row.Downloading || row.Converting);
            }
        }

        [Fact]
        public void CancelRecordingRemovesTheFile()
        {
            using (frmMain form = UI.NewMain())
            {
                string dir;
                YouTubeStreamListviewItem row = AddRow(form, Live, out dir);
                row.Download();
                Assert.True(UI.WaitFor(() => UI.Field<decimal>(row, "bytesReceived") > 0));
                UI.Pump(500);

                row.Stop();
                Assert.True(UI.WaitFor(() => row.IsError && Directory.GetFiles(dir).Length == 0, 10000));
                Assert.Equal("Record cancelled", row.Error);
            }
        }
    }
}
