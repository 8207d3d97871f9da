/*
 * Tests the YouTube link parser, its reading of video info, qualities, playlists and error codes,
 * the chunked PartialDownloader, and downloads started from the main window. Parse sets the proxy
 * settings back with UI.UseStandIn, reads a link and gathers the items reported during GetInfo; a
 * PlaylistInfo given to it replaces the counted one after SetPlaylistCount. AddRow turns the first
 * parsed item into a main-window row and waits until its qualities are read, so the download tests
 * start from rows that can be downloaded at once. Save folders come from UI.NewSavePath, which
 * keeps duplicates side by side and turns conversion off unless a test turns it on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telvitor.Http;
using Telvitor.Parser;
using Telvitor.Settings;
using Telvitor.UI;
using Xunit;

namespace Telvitor.Tests
{
    public class YouTubeTests
    {
        const string Video = "http://www.youtube.com/watch?v=tvStubVid01";
        /// <summary>
        /// The address of one stream of the video; the downloader test fetches it directly.
        /// </summary>
        const string Stream22 = "http://r1---sn-stand-in.googlevideo.com/videoplayback?id=tvStubVid01&itag=22";

        static List<YouTubeItem> Parse(string link, PlaylistInfo window = null)
        {
            UI.UseStandIn();
            YouTubeParser parser = (YouTubeParser)LinkParser.Parse(link);
            if (window != null)
            {
                // SetPlaylistCount runs first and the given window then replaces its result, so a
                // test picks entries without giving the total.
                parser.SetPlaylistCount();
                parser.PlaylistInfo = window;
            }
            List<YouTubeItem> items = new List<YouTubeItem>();
            parser.OnItemInfo += item => items.Add((YouTubeItem)item);
            parser.GetInfo();
            return items;
        }

        static YouTubeListviewItem AddRow(frmMain form, string link)
        {
            // Only the first item is used, which for a watch link is the video itself.
            YouTubeListviewItem row = new YouTubeListviewItem(Parse(link)[0]);
            row.GetQualities();
            row.DownloadDefaultImage();
            form.AddItem(row);
            // The wait pumps messages until HasQualities is true, so the row is ready to download
            // when it is returned.
            Assert.True(UI.WaitFor(() => row.Item.HasQualities));
            return row;
        }

        [Fact]
        public void LinkParserKnowsEachLinkFormAndNotJunk()
        {
            // LinkType 0 is a single video and 1 a playlist; the link may sit inside other text,
            // and the ID holds letters, digits, - and _.
            Assert.Equal(0, ((YouTubeParser)LinkParser.Parse("look: https://www.youtube.com/watch?v=abc-_123XYZ now")).LinkType);
            Assert.Equal(0, ((YouTubeParser)LinkParser.Parse("youtu.be/abc-_123XYZ")).LinkType);
            Assert.Equal(1, ((YouTubeParser)LinkParser.Parse("http://www.youtube.com/playlist?list=PLx1")).LinkType);

            // A watch link with a list parameter could mean either one; SwitchIDs turns it into
            // the playlist.
            YouTubeParser both = (YouTubeParser)LinkParser.Parse("http://m.youtube.com/watch?v=abc&list=PLx1");
            Assert.True(both.IsMultipleChoice);
            both.SwitchIDs();
            Assert.Equal(1, both.LinkType);

            Assert.IsType<SoundCloudParser>(LinkParser.Parse("https://soundcloud.com/artist/song"));
            Assert.IsType<MixcloudParser>(LinkParser.Parse("https://www.mixcloud.com/user/mix/"));
            // A bare site address without a video ID, and an empty text, give no parser.
            Assert.Null(LinkParser.Parse("http://www.youtube.com/ and some words"));
            Assert.Null(LinkParser.Parse(""));
        }

        [Fact]
        public void VideoInfoAndQualitiesAreReadAndAnUnreadableQualityIsReported()
        {
            YouTubeItem item = Parse("http://youtu.be/tvNoAddress").Single();
            Assert.Equal("A Format Without Address", item.Title);
            Assert.Equal("Stand-in Channel", item.Author);
            // The description comes back with its line break, and with its & and <tag> as plain
            // text.
            Assert.Equal("Lists itag 37 without an address.\r\nIts second line & a <tag>.", item.Description);
            Assert.Equal("http://i.ytimg.com/vi/tvNoAddress/mqdefault.jpg", item.StandardThumbnailURL);
            Assert.False(item.IsLive);

            List<TelvitorException> reported = new List<TelvitorException>();
            // A quality that cannot be read is reported through OnNonFatalException and left out;
            // the rest are still listed and QualitiesParsed is raised.
            item.OnNonFatalException += reported.Add;
            bool parsed = false;
            item.QualitiesParsed += () => parsed = true;
            item.GetQualities();

            Assert.True(parsed);
            Assert.Single(reported);
            // Six readable qualities remain; the last one has height 0 and is audio only.
            Assert.Equal(new[] { 720, 360, 360, 720, 360, 0 }, item.Qualities.Select(q => q.Height));
            YouTubeQuality webm = item.Qualities[2], video = item.Qualities[3], audio = item.Qualities[5];
            Assert.Equal(DownloadType.WebM, webm.Container);
            Assert.Equal(128, webm.AudioBitrate);
            Assert.Equal(YouTubeQualityType.Video, video.Type);
            Assert.Equal(25, video.Fps);
            Assert.Equal(YouTubeQualityType.Audio, audio.Type);
            Assert.Equal(128, audio.AudioBitrate);
            // Each listed quality has a size and a plain http address.
            Assert.True(item.Qualities.All(q => q.Size > 0 && q.URL.StartsWith("http://")));
        }

        [Fact]
        public void PlaylistGivesTheEntriesOfItsWindow()
        {
            List<YouTubeItem> items = Parse("http://www.youtube.com/playlist?list=PLtvStandInList01", new PlaylistInfo() { StartIndex = 2, TotalToRetrieve = 2 });
            // Entries 2 and 3 of the list.
            Assert.Equal(new[] { "tvListVid02", "tvListVid03" }, items.Select(i => i.ID));
        }

        [Fact]
        public void PrivateUnknownAndUnansweredVideosRaiseTheirErrors()
        {
            TelvitorException denied = Assert.Throws<TelvitorException>(() => Parse("http://www.youtube.com/watch?v=tvPrivate01"));
            Assert.Equal(TelvitorExceptionCode.AccessDenied, denied.ErrorCode);
            Assert.Equal("This video is private.", denied.Message);
            // A removed video and an unknown ID give the same code.
            Assert.Equal(TelvitorExceptionCode.VideoUnavailable, Assert.Throws<TelvitorException>(() => Parse("http://www.youtube.com/watch?v=tvRemoved01")).ErrorCode);
            Assert.Equal(TelvitorExceptionCode.VideoUnavailable, Assert.Throws<TelvitorException>(() => Parse("http://www.youtube.com/watch?v=noSuchVideo")).ErrorCode);

            // Built before the port is moved, so only GetInfo is sent to port 9 and gets no server
            // answer.
            YouTubeParser parser = new YouTubeParser(Video);
            TelvitorSettings.ProxyPort = 9;
            try
            {
                Assert.Equal(TelvitorExceptionCode.NoServerResponse, Assert.Throws<TelvitorException>(() => parser.GetInfo()).ErrorCode);
            }
            finally
            {
                // Sets the proxy port back for later tests, even when the assertion fails.
                UI.UseStandIn();
            }
        }

        [Fact]
        public void PartialDownloaderFetchesAFileInChunksAndCanBeCancelled()
        {
            UI.UseStandIn();
            // NewSavePath gives an empty folder, so no file name here is already taken.
            string file = Path.Combine(UI.NewSavePath(), "whole.mp4");
            List<long> received = new List<long>();
            PartialDownloader.DownloadCompletedEventArgs done = null;
            PartialDownloader whole = new PartialDownloader(new Uri(Stream22), file);
            // Without a UI thread's context the progress events come on several pool threads.
            whole.DownloadProgressChanged += (s, e) => { lock (received) received.Add(e.TotalBytesToReceive); };
            whole.DownloadCompleted += (s, e) => done = e;
            whole.DownloadAsync();
            Assert.True(UI.WaitFor(() => done != null));
            Assert.Null(done.Error);
            // The last reported total is over 5 MB, and it matches the file's length on disk.
            Assert.True(received.Last() > 5242880);
            Assert.Equal(received.Last(), new FileInfo(file).Length);

            // Cancelled from its progress events (polling for them lets the chunk end first):
            // mid-transfer at the first one, and between two 1 MB chunks at the first chunk's end.
            foreach (long at in new long[] { 1, 1048576 })
            {
                done = null;
                // Each run writes to its own file, named with the byte count at which it cancels.
                PartialDownloader cancelled = new PartialDownloader(new Uri(Stream22), file + at, 0, 1048576);
                cancelled.DownloadProgressChanged += (s, e) => { if (e.BytesReceived >= at) cancelled.CancelAsync(); };
                cancelled.DownloadCompleted += (s, e) => done = e;
                cancelled.DownloadAsync();
                Assert.True(UI.WaitFor(() => done != null));
                Assert.True(done.Cancelled);
                // Either way, the file stays shorter than the whole download.
                Assert.True(new FileInfo(file + at).Length < received.Last());
            }
        }

        [Fact]
        public void StartAllDownloadsOneAtATimeWithOneSlot()
        {
            string dir = UI.NewSavePath();
            // One download slot, so Start All must queue the other two rows.
            TelvitorSettings.MaximumSimultaneousDownloads = 1;
            using (frmMain form = UI.NewMain())
            {
                MediaListview list = UI.Field<MediaListview>(form, "lvItems");
                foreach (string id in new[] { "1", "2", "3" })
                    AddRow(form, "http://www.youtube.com/watch?v=tvListVid0" + id);

                int most = 0;
                UI.Field<ToolStripMenuItem>(form, "startAllToolStripMenuItem").PerformClick();
                Assert.True(UI.WaitFor(() =>
                {
                    // The highest number of rows downloading at once, sampled on each poll until
                    // all three are done; it must never go above 1.
                    most = Math.Max(most, list.DownloadingItems.Count);
                    return list.DownloadedItems.Count == 3;
                }));
                Assert.Equal(1, most);
                Assert.Equal(3, Directory.GetFiles(dir, "Playlist Song *.mp4").Length);
            }
        }

        [Fact]
        public void StartSelectedStartsOnlyTheSelectedQueuedRow()
        {
            UI.NewSavePath();
            using (frmMain form = UI.NewMain())
            {
                YouTubeListviewItem first = AddRow(form, "http://www.youtube.com/watch?v=tvListVid01");
                YouTubeListviewItem second = AddRow(form, "http://www.youtube.com/watch?v=tvListVid02");
                // Only the second of the two queued rows is selected.
                second.Selected = true;
                UI.Field<ToolStripMenuItem>(form, "startSelectedToolStripMenuItem").PerformClick();
                Assert.True(UI.WaitFor(() => second.Downloaded && !second.Downloading));
                Assert.False(first.Downloaded || first.Downloading);
            }
        }

        [Fact]
        public void PastedVideoDownloadsTaggedAndTwiceKeepsBoth()
        {
            string dir = UI.NewSavePath();
            TelvitorSettings.SaveMetaData = true;
            using (frmMain form = UI.NewMain())
            {
                MediaListview list = UI.Paste(form, Video, 1);
                YouTubeListviewItem row = (YouTubeListviewItem)list.Items[0];
                Assert.True(UI.WaitFor(() => row.Item.HasQualities));
                // The default choice is the 720-line quality, as NewSavePath sets VideoQuality to
                // High.
                Assert.Equal(720, row.Item.Qualities[row.SelectedVideoQuality].Height);

                // Downloaded twice under the same name: with KeepBoth from NewSavePath, the second
                // copy gets _1.
                for (int i = 0; i < 2; i++)
                {
                    row.Download();
                    Assert.True(UI.WaitFor(() => row.Downloaded && !row.Downloading && !row.Converting));
                }
                // GetFilePath gives the latest copy, while the tags are checked on the first.
                Assert.Equal(dir + "\\Sample Artist - First Song_1.mp4", row.GetFilePath());
                using (TagLib.File file = TagLib.File.Create(Path.Combine(dir, "Sample Artist - First Song.mp4")))
                {
                    Assert.Equal("First Song", file.Tag.Title);
                    Assert.Equal("Sample Artist", file.Tag.FirstPerformer);
                    Assert.Single(file.Tag.Pictures);
                }
            }
        }

        [Fact]
        public void AdaptiveChoiceIsJoinedThenConverted()
        {
            string dir = UI.NewSavePath();
            // Conversion to mp3 is on and the original is kept, so both files stay.
            TelvitorSettings.ConversionEnabled = true;
            TelvitorSettings.ConversionFormat = (byte)Converter.ConversionType.mp3;
            TelvitorSettings.DeleteOriginal = false;
            using (frmMain form = UI.NewMain())
            {
                YouTubeListviewItem row = AddRow(form, "http://www.youtube.com/watch?v=tvAdaptive1");
                // The default choice is a video-only quality, so the joined mp4 checked below must
                // also carry audio.
                Assert.Equal(YouTubeQualityType.Video, row.Item.Qualities[row.SelectedVideoQuality].Type);
                row.Download();
                Assert.True(UI.WaitFor(() => row.Downloaded && !row.Converting));
                Assert.False(row.IsError, row.Error);
                // The row's path is the mp3 from the last step, and the joined mp4 stays beside
                // it.
                Assert.Equal(dir + "\\Adaptive Only Video.mp3", row.GetFilePath());
                Assert.Equal(new[] { "Adaptive Only Video.mp3", "Adaptive Only Video.mp4" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f));
                using (TagLib.File joined = TagLib.File.Create(Path.Combine(dir, "Adaptive Only Video.mp4")))
                {
                    Assert.Equal(720, joined.Properties.VideoHeight);
                    Assert.True(joined.Properties.AudioChannels > 0);
                }
            }
        }

        [Fact]
        public void CancelAllRemovesThePartialFileAndSaysSo()
        {
            string dir = UI.NewSavePath();
            using (frmMain form = UI.NewMain())
            {
                YouTubeListviewItem row = AddRow(form, Video);
                // Cancel All follows the start at once.
                row.Download();
                UI.Field<ToolStripMenuItem>(form, "cancelAllToolStripMenuItem").PerformClick();
                Assert.True(UI.WaitFor(() => row.IsCancelled && !row.Downloading));
                Assert.Equal("Download cancelled", row.Error);
                // The partial file was removed, which leaves the folder empty.
                Assert.Empty(Directory.GetFiles(dir));
            }
        }
    }
}
