/*
 * Adds a Mixcloud link to the download list through WebsiteItemParser, and wraps each reported
 * item in a MixcloudListviewItem.
 */
using System;
using Telvitor.Parser;

namespace Telvitor.UI
{
    public class MixcloudItemParser : WebsiteItemParser
    {
        protected override String DuplicateMessage
        {
            get { return "This show is already on the download list"; }
        }

        /// <summary>
        /// A favorites link is a list.
        /// </summary>
        public void Add(frmMain mainForm, MixcloudParser parser)
        {
            // Any link type other than favorites is added without asking the main form for
            // playlist info.
            this.Add(mainForm, parser, parser.LinkType == MixcloudParser.LinkTypes.FAVORITES);
        }

        protected override MediaListviewItem CreateListviewItem(MediaItem item)
        {
            // The cast throws InvalidCastException if the parser reports anything other than a
            // MixcloudItem.
            return new MixcloudListviewItem((MixcloudItem)item);
        }
    }
}
