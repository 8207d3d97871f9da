/*
 * Tests the SoundCloud link parser and its path through the main window: a track pasted with
 * Ctrl+V, a set cut by the playlist settings, a user's tracks, and the private and refused-ID
 * errors. Several tests start from a client ID that the parser refuses. They check that the first
 * paste replaces it, or that UpdateClientIDV2 does. Read gathers the items the parser reports
 * while GetInfo runs.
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
    public class SoundCloudTests
    {
        const string Track = "https://soundcloud.com/nightfalls/city-rain";

        static List<SoundCloudItem> Read(SoundCloudParser parser)
        {
            List<SoundCloudItem> items = new List<SoundCloudItem>();
            // Items arrive through OnItemInfo during GetInfo, so the list is complete when GetInfo
            // returns.
            parser.OnItemInfo += item => items.Add((SoundCloudItem)item);
            parser.GetInfo();
            return items;
        }

        [Fact]
        public void FirstPasteRefreshesTheRefusedIDAndStartGivesATaggedMp3()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            TelvitorSettings.SavePath = dir;
            TelvitorSettings.ConversionEnabled = true;
            TelvitorSettings.ConversionFormat = (byte)Converter.ConversionType.mp3;
            TelvitorSettings.DeleteOriginal = true;
            TelvitorSettings.SaveMetaData = true;
            // A client ID that gets refused; the paste below must replace it before the track can
            // be read.
            TelvitorSettings.SoundCloudClientID = "YOUR_SOUNDCLOUD_CLIENT_ID";
            using (frmMain form = UI.NewMain())
            {
                // Paste waits until one row stands and the download button is back at Start.
                SoundCloudListiewItem row = (SoundCloudListiewItem)UI.Paste(form, Track, 1).Items[0];
                Assert.NotEqual("YOUR_SOUNDCLOUD_CLIENT_ID", TelvitorSettings.SoundCloudClientID);
                Assert.Equal("Nightfalls", row.MetaInfo.Artist);
                Assert.Equal(100, row.MetaInfo.Cover.Width);
                // The row was made on the parser's thread; its menu must still open on the list.
                row.ContextMenuStrip.Show(row, System.Drawing.Point.Empty);
                Assert.True(UI.WaitFor(() => row.ContextMenuStrip.Height > 100, 3000));
                row.ContextMenuStrip.Close();

                // The download runs off the test thread; the wait ends once the file is downloaded
                // and its conversion to mp3 is over.
                row.Download();
                Assert.True(UI.WaitFor(() => row.Downloaded && !row.Converting));
                Assert.False(row.IsError, row.Error);
                // DeleteOriginal is true, so the converted mp3 is the only file left in the
                // folder.
                Assert.Equal(new[] { dir + "/City Rain.mp3" }, Directory.GetFiles(dir));
                using (TagLib.File file = TagLib.File.Create(Path.Combine(dir, "City Rain.mp3")))
                {
                    Assert.Equal("City Rain", file.Tag.Title);
                    Assert.Equal("Nightfalls", file.Tag.FirstPerformer);
                    Assert.Single(file.Tag.Pictures);
                    Assert.Equal(5, (int)Math.Round(file.Properties.Duration.TotalSeconds));
                }
            }
        }

        [Fact]
        public void SameTrackTwiceIsAddedOnce()
        {
            using (frmMain form = UI.NewMain())
            {
                UI.Paste(form, Track, 1);
                Assert.Equal("Waiting for user interaction ...", UI.Status(form));
                UI.Paste(form, Track, 1);
                // The second paste of the same link adds no row, so Paste still finds one row, and
                // the status says why.
                Assert.Equal("This song is already on the download list", UI.Status(form));
            }
        }

        [Fact]
        public void FirstSetLinkWithTheRefusedIDAddsTheSliceOfThePlaylistSettings()
        {
            // With no playlist window, the stored part, entries 2 and 3, is taken as it is.
            TelvitorSettings.ShowPlaylistWindow = false;
            TelvitorSettings.PlaylistStartNumber = 2;
            TelvitorSettings.PlaylistQuantity = 2;
            TelvitorSettings.SoundCloudClientID = "YOUR_SOUNDCLOUD_CLIENT_ID";
            // The parser's static ID is set too, so this test starts from the refused ID whatever
            // earlier tests left in it.
            SoundCloudParser.CLIENT_ID = TelvitorSettings.SoundCloudClientID;
            using (frmMain form = UI.NewMain())
            {
                MediaListview list = UI.Paste(form, "https://soundcloud.com/nightfalls/sets/after-dark", 2);
                Assert.Equal(new[] { "71003", "71004" }, list.MediaItems.Select(i => i.ID));
                Assert.Equal("Paper Moon", list.MediaItems[0].MetaInfo.Title);
            }
        }

        [Fact]
        public void LinksOfTracksSetsAndUsersGetTheirKinds()
        {
            // A track link is found inside other text.
            Assert.Equal(SoundCloudParser.LinkTypes.SINGLE, ((SoundCloudParser)LinkParser.Parse("listen: " + Track + " now")).LinkType);
            Assert.Equal(SoundCloudParser.LinkTypes.SET, ((SoundCloudParser)LinkParser.Parse("soundcloud.com/nightfalls/sets/after-dark")).LinkType);
            // A user link parses with or without www, and so does a user's name followed by
            // /tracks/.
            Assert.Equal(SoundCloudParser.LinkTypes.USER, ((SoundCloudParser)LinkParser.Parse("http://www.soundcloud.com/nightfalls")).LinkType);
            Assert.Equal(SoundCloudParser.LinkTypes.USER, ((SoundCloudParser)LinkParser.Parse("https://soundcloud.com/nightfalls/tracks/")).LinkType);
        }

        [Fact]
        public void RefusedClientIDIsRefusedUntilTheMobileIDIsRead()
        {
            UI.UseStandIn();
            SoundCloudParser.CLIENT_ID = "YOUR_SOUNDCLOUD_CLIENT_ID";
            SoundCloudParser parser = new SoundCloudParser(Track);
            // The same parser is read again after the ID update, so it takes CLIENT_ID when
            // GetInfo runs, not when it is built.
            Assert.Equal(TelvitorExceptionCode.NoSCClientID, Assert.Throws<TelvitorException>(() => parser.GetInfo()).ErrorCode);

            Assert.True(SoundCloudParser.UpdateClientIDV2());
            // The V2 update sets the static ID to the stored SoundCloudiPhoneID.
            Assert.Equal(TelvitorSettings.SoundCloudiPhoneID, SoundCloudParser.CLIENT_ID);
            SoundCloudItem item = Read(parser).Single();
            Assert.Equal("71001", item.ID);
            Assert.Equal("Nightfalls", item.Artist);
        }

        [Fact]
        public void PrivateTrackIsAPrivateSong()
        {
            UI.UseStandIn();
            // A valid ID comes first, so the error below comes from the track being private and
            // not from the ID.
            Assert.True(SoundCloudParser.UpdateClientID());
            SoundCloudParser parser = new SoundCloudParser("https://soundcloud.com/harbor-lights/unreleased-demo");
            Assert.Equal(TelvitorExceptionCode.PrivateSong, Assert.Throws<TelvitorException>(() => parser.GetInfo()).ErrorCode);
        }

        [Fact]
        public void UsersTracksAreCountedAndSliced()
        {
            UI.UseStandIn();
            Assert.True(SoundCloudParser.UpdateClientID());
            SoundCloudParser parser = new SoundCloudParser("https://soundcloud.com/harbor-lights/tracks");
            // Counts the user's tracks into PlaylistInfo: 2 of them.
            parser.SetPlaylistCount();
            Assert.Equal(2, parser.PlaylistInfo.TotalEntries);

            // Start at entry 2 and take 1, so only the second track is read.
            parser.PlaylistInfo = new PlaylistInfo() { TotalEntries = 2, StartIndex = 2, TotalToRetrieve = 1 };
            Assert.Equal(new[] { "Open Water" }, Read(parser).Select(i => i.Title));
        }
    }
}
