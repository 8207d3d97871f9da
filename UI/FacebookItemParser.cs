/*
 * Adds a Facebook video link to the download list through WebsiteItemParser as a single item, and
 * wraps each item the parser reports in a FacebookListviewItem.
 */
using System;
using Telvitor.Parser;

namespace Telvitor.UI
{
    public class FacebookItemParser : WebsiteItemParser
    {
        protected override String DuplicateMessage
        {
            get { return "This video is already on the download list"; }
        }

        /// <summary>
        /// A video link is a single item.
        /// </summary>
        public void Add(frmMain mainForm, FacebookParser parser)
        {
            // Passing false means AddItemsThread skips the playlist prompt.
            this.Add(mainForm, parser, false);
        }

        protected override MediaListviewItem CreateListviewItem(MediaItem item)
        {
            return new FacebookListviewItem((FacebookItem)item);
        }
    }
}
