/*
 * Checks how Facebook and Mixcloud links are matched to their parsers, what item data those
 * parsers report, and how the main window adds and saves their items. Read is the shared parsing
 * path: it turns a link into a WebsiteParser through LinkParser.Parse, sets an optional
 * PlaylistInfo window, collects every item raised through OnItemInfo and returns them once GetInfo
 * has run. InnerCode handles links that cannot be parsed. It checks the outer TelvitorException
 * code first and then returns the inner one. The window tests paste a link into a fresh frmMain,
 * click Start all, and then inspect the saved files, using TagLib where a video's properties
 * matter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telvitor.Parser;
using Telvitor.Settings;
using Telvitor.UI;
using Xunit;

namespace Telvitor.Tests
{
    public class FacebookMixcloudTests
    {
        /// <summary>
        /// Video is the one Facebook link used for parsing, pasting and saving. Favorites is a
        /// Mixcloud favorites list of four entries, from which the slice tests ask for two starting
        /// at index 2.
        /// </summary>
        const string Video = "https://www.facebook.com/harborcafe/videos/10150001/";
        const string Favorites = "https://www.mixcloud.com/djlantern/favorites/";

        /// <summary>
        /// The window is assigned before GetInfo is called, so it is in place when the parser reads
        /// a list, and null is passed on unchanged. Items are gathered in the order OnItemInfo
        /// raises them.
        /// </summary>
        static List<MediaItem> Read(string link, PlaylistInfo window = null)
        {
            UI.UseStandIn();
            WebsiteParser parser = LinkParser.Parse(link);
            parser.PlaylistInfo = window;
            List<MediaItem> items = new List<MediaItem>();
            parser.OnItemInfo += items.Add;
            parser.GetInfo();
            return items;
        }

        static TelvitorExceptionCode InnerCode(string link)
        {
            // LinkParser.Parse itself throws for these links, so no parser is returned. The outer
            // code is NoUserInformation, and the specific reason travels in the inner
            // TelvitorException, which is what the caller compares.
            TelvitorException ex = Assert.Throws<TelvitorException>(() => LinkParser.Parse(link));
            Assert.Equal(TelvitorExceptionCode.NoUserInformation, ex.ErrorCode);
            return ((TelvitorException)ex.InnerException).ErrorCode;
        }

        [Fact]
        public void VideoShowAndFavoritesLinksGetTheirParsers()
        {
            UI.UseStandIn();
            // A link is still matched when it has text around it, when it has no scheme, when it
            // has a vb. segment before the ID, and when it is on the m. host with a video.php
            // query.
            Assert.IsType<FacebookParser>(LinkParser.Parse("watch " + Video + " now"));
            Assert.IsType<FacebookParser>(LinkParser.Parse("facebook.com/lanternstudio/videos/vb.410002/10150002/"));
            Assert.IsType<FacebookParser>(LinkParser.Parse("http://m.facebook.com/video.php?v=10150002"));
            // Mixcloud links are told apart by their path. A user plus a show name gives SHOW, and
            // a user followed by favorites gives FAVORITES.
            Assert.Equal(MixcloudParser.LinkTypes.SHOW, ((MixcloudParser)LinkParser.Parse("mixcloud.com/djlantern/deep-harbour-mix")).LinkType);
            Assert.Equal(MixcloudParser.LinkTypes.FAVORITES, ((MixcloudParser)LinkParser.Parse(Favorites)).LinkType);
        }

        [Fact]
        public void VideoGivesItsHDSourceWhenOfferedElseItsSDSource()
        {
            // The first video offers an HD file, so its VideoURL ends in _hd.mp4. The second
            // offers only SD, so its VideoURL falls back to _sd.mp4.
            FacebookItem hd = (FacebookItem)Read(Video).Single();
            Assert.Equal("10150001", hd.ID);
            Assert.Equal("Latte art in slow motion", hd.Title);
            Assert.Equal("Harbor Cafe", hd.Owner);
            Assert.Equal("http://scontent.xx.fbcdn.net/hvthumb-xfp1/v/10150001_n.jpg", hd.ThumbnailURL);
            Assert.Equal("http://video.xx.fbcdn.net/hvideo-xpa1/v/10150001_hd.mp4", hd.VideoURL);

            FacebookItem sd = (FacebookItem)Read("https://www.facebook.com/video.php?v=10150002").Single();
            Assert.Equal("http://video.xx.fbcdn.net/hvideo-xpa1/v/10150002_sd.mp4", sd.VideoURL);
        }

        [Fact]
        public void PrivateVideoAndTextPostHaveNoUserInformation()
        {
            UI.UseStandIn();
            // A private video and a text post both fail at parse time, so no item is raised for
            // either of them.
            Assert.Equal(TelvitorExceptionCode.PrivateItem, InnerCode("https://www.facebook.com/lanternstudio/videos/10150003/"));
            Assert.Equal(TelvitorExceptionCode.TextPostsNotSupported, InnerCode("https://www.facebook.com/video.php?v=10150004"));
        }

        [Fact]
        public void ShowAndFavoritesSliceAreReadFromThePlayInfoSpans()
        {
            // A show link yields exactly one item, whose ID, owner, picture and m4a stream all
            // carry the same show number.
            MixcloudItem show = (MixcloudItem)Read("https://www.mixcloud.com/djlantern/deep-harbour-mix/").Single();
            Assert.Equal("3101", show.ID);
            Assert.Equal("Deep Harbour Mix", show.Title);
            Assert.Equal("DJ Lantern", show.Owner);
            Assert.Equal("http://thumbnailer.mixcloud.com/unsafe/300x300/extaudio/3101.jpg", show.PictureURL);
            Assert.Equal("http://stream6.mixcloud.com/c/m4a/64/3101.m4a", show.StreamURL);

            MixcloudParser favorites = (MixcloudParser)LinkParser.Parse(Favorites);
            // SetPlaylistCount leaves PlaylistInfo with TotalEntries set to 4 without reading
            // items. The slice then asks for two entries from index 2 and gets them in list order.
            favorites.SetPlaylistCount();
            Assert.Equal(4, favorites.PlaylistInfo.TotalEntries);
            List<MediaItem> slice = Read(Favorites, new PlaylistInfo() { TotalEntries = 4, StartIndex = 2, TotalToRetrieve = 2 });
            Assert.Equal(new[] { "Night Shift Vol. 2", "After Hours Radio #12" }, slice.Select(i => ((MixcloudItem)i).Title));
        }

        [Fact]
        public void PastedVideoAddsARowAndStartSavesItsMp4()
        {
            string dir = UI.NewSavePath();
            using (frmMain form = UI.NewMain())
            {
                // The first row carries the video's title and a cover 320 pixels wide.
                MediaListview list = UI.Paste(form, Video, 1);
                MediaListviewItem row = list.MediaItems[0];
                Assert.Equal("Latte art in slow motion", row.MetaInfo.Title);
                Assert.Equal(320, row.MetaInfo.Cover.Width);

                // The same video, pasted again in its http form with a vb. segment and no trailing
                // slash, is recognised by its ID and reported rather than added a second time.
                UI.Paste(form, "http://www.facebook.com/harborcafe/videos/vb.410001/10150001", 1);
                Assert.Equal("This video is already on the download list", UI.Status(form));

                // The test waits until the row is both downloaded and no longer downloading. It
                // then expects a title-named .mp4 in the save folder whose 1280-wide video and
                // length of over three seconds TagLib reads.
                UI.Field<ToolStripMenuItem>(form, "startAllToolStripMenuItem").PerformClick();
                Assert.True(UI.WaitFor(() => row.Downloaded && !row.Downloading));
                Assert.Equal(dir + "\\Latte art in slow motion.mp4", row.GetFilePath());
                using (TagLib.File file = TagLib.File.Create(Path.Combine(dir, "Latte art in slow motion.mp4")))
                {
                    Assert.Equal(1280, file.Properties.VideoWidth);
                    Assert.True(file.Properties.Duration.TotalSeconds > 3);
                }
            }
        }

        [Fact]
        public void FavoritesLinkAddsItsShowsByThePlaylistSettingsAndStartSavesTheirAudio()
        {
            string dir = UI.NewSavePath();
            // With the playlist window off, start number 2 and quantity 2 choose the entries. Only
            // shows 3103 and 3104 are added, which are the same two titles the slice test reads.
            TelvitorSettings.ShowPlaylistWindow = false;
            TelvitorSettings.PlaylistStartNumber = 2;
            TelvitorSettings.PlaylistQuantity = 2;
            using (frmMain form = UI.NewMain())
            {
                MediaListview list = UI.Paste(form, Favorites, 2);
                Assert.Equal(new[] { "3103", "3104" }, list.MediaItems.Select(i => i.ID));

                UI.Field<ToolStripMenuItem>(form, "startAllToolStripMenuItem").PerformClick();
                Assert.True(UI.WaitFor(() => list.DownloadedItems.Count == 2 && list.DownloadingItems.Count == 0));
                // The two shows are saved with different extensions, .mp3 and .m4a, and each file
                // must be non-empty.
                Assert.True(new FileInfo(Path.Combine(dir, "Night Shift Vol. 2.mp3")).Length > 0);
                Assert.True(new FileInfo(Path.Combine(dir, "After Hours Radio #12.m4a")).Length > 0);
            }
        }
    }
}
