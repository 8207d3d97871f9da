/*
 * Adds one link's media items to the main form's download list on a background thread. For a list,
 * the form is first asked for playlist info. Then parser_OnItemInfo is subscribed and the parser
 * runs; each reported item is checked for duplicates, wrapped by the subclass and added. On a
 * parsing error, a connectivity check chooses between a no-connection status and logging,
 * reporting and an update offer. Afterwards the link always leaves the form's addingLinks and the
 * download button returns to Start.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Telvitor.Controls;
using Telvitor.Logger;
using Telvitor.Parser;

namespace Telvitor.UI
{
    /// <summary>
    /// Adds the items of one link to the download list in the form of SoundCloudItemParser; the
    /// item parsers of Facebook and Mixcloud differ only in the list item they make.
    /// </summary>
    public abstract class WebsiteItemParser
    {
        /// <summary>
        /// Set by each Add and read by the worker thread, the item callback and AskUpdate.
        /// </summary>
        protected frmMain mainForm;
        /// <summary>
        /// Set by parser_OnItemInfo, read and cleared in the finally block so the next add starts
        /// clear.
        /// </summary>
        Boolean foundDuplicate;

        /// <summary>
        /// The status shown for an item that is already on the list.
        /// </summary>
        protected abstract String DuplicateMessage { get; }

        /// <summary>
        /// Called once for each item that is not already on the list.
        /// </summary>
        protected abstract MediaListviewItem CreateListviewItem(MediaItem item);

        /// <summary>
        /// A list asks the main form which part of it to add; a null answer cancels the add.
        /// </summary>
        protected void Add(frmMain mainForm, WebsiteParser parser, Boolean isList)
        {
            this.mainForm = mainForm;
            // The background thread keeps parsing off the UI thread and does not keep the process
            // alive at exit.
            Thread thread = new Thread(() => { AddItemsThread(parser, isList); });
            thread.IsBackground = true;
            thread.Start();
        }

        void AddItemsThread(WebsiteParser parser, Boolean isList)
        {
            try
            {
                if (isList)
                {
                    parser.PlaylistInfo = mainForm.GetPlaylistInfo(parser);
                    // Returning here still runs the finally block, so the link is released and the
                    // status reset.
                    if (parser.PlaylistInfo == null)
                        return;
                }

                // Subscribed before GetInfo so every item the parse reports reaches
                // parser_OnItemInfo.
                parser.OnItemInfo += new OnItemInfoHandler(parser_OnItemInfo);
                parser.GetInfo();
            }
            catch (TelvitorException vEx)
            {
                // The error is only logged, reported and followed by an update offer when a
                // connection exists; otherwise only the status changes.
                HttpConnectivity.HasInternetConnectionAsync(mainForm, delegate(bool hasInternet)
                {
                    if (!hasInternet)
                    {
                        mainForm.SetStatus("Oops, you have no active internet connection");
                        return;
                    }

                    mainForm.SetStatus("An error occurred during parsing");

                    Reporter.Log(parser.Link, vEx);
                    Reporter.Report(parser.Link, vEx);

                    AskUpdate();
                });
            }
            finally
            {
                // A duplicate's status stays.
                lock (mainForm.addingLinks)
                    mainForm.addingLinks.Remove(parser.Link);
                // With no duplicate, the status is reset even after an error, after a cancel, or
                // after items were added.
                if (!foundDuplicate)
                    mainForm.SetStatus("Waiting for user interaction ...");
                foundDuplicate = false;
                // Runs on every outcome so the button never stays in another mode after the add.
                mainForm.SetDownloadButtonMode(VDownloadButton.VDownloadButtonMode.Start);
            }
        }

        void parser_OnItemInfo(MediaItem item)
        {
            // A duplicate only sets the status; no list item is created for it.
            if (mainForm.CheckDuplicates(item))
            {
                mainForm.SetStatus(this.DuplicateMessage);
                foundDuplicate = true;
                return;
            }

            MediaListviewItem lvItem = this.CreateListviewItem(item);
            // The cover download is started before the item reaches the list.
            lvItem.DownloadDefaultImage();
            mainForm.AddItem(lvItem);
            // Routes key presses in the item's context menu to the main form's key handler.
            lvItem.ContextMenuStrip.KeyDown += new KeyEventHandler(mainForm.control_KeyDown);
        }

        void AskUpdate()
        {
            try
            {
                // AskUpdate is reached from the connectivity callback, so it re-invokes itself on
                // the form's thread before showing the dialog.
                if (mainForm.InvokeRequired)
                {
                    mainForm.Invoke(new System.Action(AskUpdate));
                }
                else
                {
                    if (MessageBox.Show(mainForm, "Oops, seems like an error occurred. We got notified of this error and will attempt to fix it as soon as possible.\r\nUpdating Telvitor will most likely resolve this error, would you like to check for updates right now ?", "Please check for updates", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    {
                        // With these arguments Updater reports both an up-to-date result and an
                        // unreachable website. The catch below swallows any failure of the invoke
                        // or dialog.
                        Updater.CheckForUpdate(mainForm, true, false);
                    }
                }
            }
            catch { }
        }
    }
}
