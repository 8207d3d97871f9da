/*
 * A list control for media entries whose properties each walk the underlying Items collection on
 * every read and return a fresh list filtered by each entry's download flags, so callers get a
 * snapshot that does not follow later changes. HandleDrag is driven by an entry's mouse-move
 * handler and turns the selected, finished entries into a file-drop drag. Every element of Items
 * must be a MediaListviewItem, since each property casts without checking and any other item type
 * would throw InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telvitor.Converter;
using Telvitor.Parser;
using Telvitor.Settings;

namespace Telvitor.UI
{
    public class MediaListview : Controls.VListview
    {
        /// <summary>
        /// Hidden from the designer's property grid because the value is computed from Items; it
        /// returns all entries in list order.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<MediaListviewItem> MediaItems
        {
            get
            {
                List<MediaListviewItem> items = new List<MediaListviewItem>();
                foreach (Controls.VListviewItem item in Items)
                {
                    items.Add((MediaListviewItem)item);
                }
                return items;
            }
        }

        /// <summary>
        /// Gets the downloading and converting list items.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<MediaListviewItem> DownloadingItems
        {
            get
            {
                // An entry counts when either flag is set, so one that has finished downloading
                // but is still converting stays in this list.
                List<MediaListviewItem> items = new List<MediaListviewItem>();
                foreach (Controls.VListviewItem item in Items)
                {
                    if (((MediaListviewItem)item).Downloading || ((MediaListviewItem)item).Converting)
                    {
                        items.Add((MediaListviewItem)item);
                    }
                }
                return items;
            }
        }

        /// <summary>
        /// Gets the downloading, but not the converting list items.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<MediaListviewItem> DownloadingItemsConversionExcluded
        {
            get
            {
                // Only the Downloading flag is read here, so conversion state does not affect
                // membership.
                List<MediaListviewItem> items = new List<MediaListviewItem>();
                foreach (Controls.VListviewItem item in Items)
                {
                    if (((MediaListviewItem)item).Downloading)
                    {
                        items.Add((MediaListviewItem)item);
                    }
                }
                return items;
            }
        }

        /// <summary>
        /// Returns all the downloaded items.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<MediaListviewItem> DownloadedItems
        {
            get
            {
                List<MediaListviewItem> items = new List<MediaListviewItem>();
                foreach (Controls.VListviewItem item in Items)
                {
                    if (((MediaListviewItem)item).Downloaded)
                    {
                        items.Add((MediaListviewItem)item);
                    }
                }
                return items;
            }
        }

        /// <summary>
        /// Finished entries whose conversion is not running; HandleDrag draws from this list, so an
        /// entry is not offered for dragging while its conversion is in progress.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<MediaListviewItem> DownloadedAndConvertedItems
        {
            get
            {
                List<MediaListviewItem> items = new List<MediaListviewItem>();
                foreach (Controls.VListviewItem item in Items)
                {
                    if (((MediaListviewItem)item).Downloaded && !((MediaListviewItem)item).Converting)
                    {
                        items.Add((MediaListviewItem)item);
                    }
                }
                return items;
            }
        }

        /// <summary>
        /// Returns all the items that haven't been downloaded yet.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<MediaListviewItem> UndownloadedItems
        {
            get
            {
                List<MediaListviewItem> items = new List<MediaListviewItem>();
                foreach (Controls.VListviewItem item in Items)
                {
                    if (!((MediaListviewItem)item).Downloaded)
                    {
                        items.Add((MediaListviewItem)item);
                    }
                }
                return items;
            }
        }

        /// <summary>
        /// Returns all the items that are ready to download (not downloaded, not downloading, no error and not stopped or reseted)
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<MediaListviewItem> ReadyForDownloadItems
        {
            get
            {
                // All four flags must be clear; an entry flagged by Stop stays out of this list
                // until Reset clears IsManuallyStopped.
                List<MediaListviewItem> items = new List<MediaListviewItem>();
                foreach (Controls.VListviewItem item in Items)
                {
                    if (!((MediaListviewItem)item).Downloaded && !((MediaListviewItem)item).Downloading && !((MediaListviewItem)item).IsError && !((MediaListviewItem)item).IsManuallyStopped)
                    {
                        items.Add((MediaListviewItem)item);
                    }
                }
                return items;
            }
        }

        /// <summary>
        /// Handels the drag events from items
        /// </summary>
        public void HandleDrag(MediaListviewItem clickedItem)
        {
            // Collects paths from finished, non-converting entries that are selected or are the
            // one that received the mouse move, so the clicked entry is dragged even when it is
            // not selected.
            List<String> files = new List<String>();
            foreach (MediaListviewItem item in this.DownloadedAndConvertedItems)
            {
                if (item.Selected || clickedItem == item)
                {
                    String filePath = item.GetFilePath();
                    // Entries whose path comes back empty are skipped, and if none remain no drag
                    // is started.
                    if (filePath != String.Empty)
                    {
                        files.Add(filePath);
                    }
                }
            }

            if (files.Count > 0)
            {
                // The paths go out as a FileDrop array allowing only the Copy effect, so a drop
                // target receives copies; DoDragDrop returns only once the drag has ended.
                DataObject d = new DataObject(DataFormats.FileDrop, files.ToArray());
                DoDragDrop(d, DragDropEffects.Copy);
            }
        }
    }
}
