using System.Collections.Generic;
using System.Linq;
using Telvitor.Parser;
using Telvitor.Settings;
using Xunit;

namespace Telvitor.Tests
{
    public class SoundCloudTests
    {
        const string Track = "https://soundcloud.com/nightfalls/city-rain";

        static List<SoundCloudItem> Read(SoundCloudParser parser)
        {
            List<SoundCloudItem> items = new List<SoundCloudItem>();
            parser.OnItemInfo += item => items.Add((SoundCloudItem)item);
            parser.GetInfo();
            return items;
        }

        [Fact]
        public void LinksOfTracksSetsAndUsersGetTheirKinds()
        {
            Assert.Equal(SoundCloudParser.LinkTypes.SINGLE, ((SoundCloudParser)LinkParser.Parse("listen: " + Track + " now")).LinkType);
            Assert.Equal(SoundCloudParser.LinkTypes.SET, ((SoundCloudParser)LinkParser.Parse("soundcloud.com/nightfalls/sets/after-dark")).LinkType);
            Assert.Equal(SoundCloudParser.LinkTypes.USER, ((SoundCloudParser)LinkParser.Parse("http://www.soundcloud.com/nightfalls")).LinkType);
            Assert.Equal(SoundCloudParser.LinkTypes.USER, ((SoundCloudParser)LinkParser.Parse("https://soundcloud.com/nightfalls/tracks/")).LinkType);
        }

        [Fact]
        public void RefusedClientIDIsRefusedUntilTheMobileIDIsRead()
        {
            UI.UseStandIn();
            SoundCloudParser.CLIENT_ID = "YOUR_SOUNDCLOUD_CLIENT_ID";
            SoundCloudParser parser = new SoundCloudParser(Track);
            Assert.Equal(TelvitorExceptionCode.NoSCClientID, Assert.Throws<TelvitorException>(() => parser.GetInfo()).ErrorCode);

            Assert.True(SoundCloudParser.UpdateClientIDV2());
            Assert.Equal(TelvitorSettings.SoundCloudiPhoneID, SoundCloudParser.CLIENT_ID);
            SoundCloudItem item = Read(parser).Single();
            Assert.Equal("71001", item.ID);
            Assert.Equal("Nightfalls", item.Artist);
            Assert.Equal(5, item.Duration);
        }

        [Fact]
        public void PrivateTrackIsAPrivateSong()
        {
            UI.UseStandIn();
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
            parser.SetPlaylistCount();
            Assert.Equal(2, parser.PlaylistInfo.TotalEntries);

            parser.PlaylistInfo = new PlaylistInfo() { TotalEntries = 2, StartIndex = 2, TotalToRetrieve = 1 };
            Assert.Equal(new[] { "Open Water" }, Read(parser).Select(i => i.Title));
        }
    }
}
