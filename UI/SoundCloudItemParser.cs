/*
 * Adds SoundCloud links to the main form's download list without blocking the UI. Add stores the
 * form and starts a background thread. For links that are not single tracks, that thread first
 * asks the form for playlist info. It then subscribes to the parser's item event and calls
 * GetInfo, and each reported item is checked for duplicates before it becomes a list item. A
 * missing client ID triggers two refresh attempts and a retry; other failures lead to a
 * connectivity check, a status message, logging and reporting, and an offer to update. The finally
 * block frees the link and resets the form's status and button.
 */
using System;
using System.Collections.Generic;
using Telvitor.Parser;
using System.Threading;
using System.Windows.Forms;
using Telvitor.Controls;
using Telvitor.Settings;
using System.Net.NetworkInformation;
using Telvitor.Logger;

namespace Telvitor.UI
{
    public class SoundCloudItemParser
    {
        /// <summary>
        /// Set by Add before the thread starts, so the thread body, the item handler and both
        /// dialog helpers can all rely on it.
        /// </summary>
        frmMain mainForm;
        /// <summary>
        /// Written by the item handler on the parsing thread and read in the finally block, so a
        /// duplicate message is not overwritten by the idle status.
        /// </summary>
        bool foundDuplicate;

        public SoundCloudItemParser() 
        {
        }

        /// <summary>
        /// Returns immediately because the work runs on a background thread, which does not keep
        /// the process alive when the application exits.
        /// </summary>
        public void Add(frmMain mainForm, SoundCloudParser scParser) 
        {
            this.mainForm = mainForm;
            Thread thread = new Thread(() => { AddSoundCloudItemsThread(scParser); });
            thread.IsBackground = true;
            thread.Start();
        }

        [STAThread]
        void AddSoundCloudItemsThread(SoundCloudParser scParser)
        {
            try
            {
                // Non-single links need playlist info from the form first; a null result returns
                // early, and the finally block still cleans up.
                if (scParser.LinkType != SoundCloudParser.LinkTypes.SINGLE)
                {
                    scParser.PlaylistInfo = mainForm.GetPlaylistInfo(scParser);
                    if (scParser.PlaylistInfo == null)
                        return;
                }

                // The handler must be subscribed before GetInfo so that items reported during the
                // call reach scParser_OnItemInfo.
                scParser.OnItemInfo += new OnItemInfoHandler(scParser_OnItemInfo);
                // The static client ID is refreshed from settings on every run, so a changed
                // setting takes effect on the next add.
                SoundCloudParser.CLIENT_ID = TelvitorSettings.SoundCloudClientID;
                scParser.GetInfo();
            }
            catch (TelvitorException vEx)
            {
                if (vEx.ErrorCode == TelvitorExceptionCode.NoSCClientID) //Updates SCSecrets and tries again
                {
                    try
                    {
                        // UpdateClientID is tried first and UpdateClientIDV2 only if it returns
                        // false. Whichever succeeds retries GetInfo once; if both fail, the
                        // connectivity check below decides the message.
                        if (SoundCloudParser.UpdateClientID())
                            scParser.GetInfo();
                        else if (SoundCloudParser.UpdateClientIDV2())
                            scParser.GetInfo();
                        else
                        {
                            // With a connection, the report carries the link plus both stored IDs,
                            // so the values that failed are recorded alongside the exception.
                            HttpConnectivity.HasInternetConnectionAsync(mainForm, delegate(bool hasInternet)
                            {
                                if (!hasInternet)
                                {
                                    mainForm.SetStatus("Oops, you have no active internet connection");
                                    return;
                                }
                                else
                                {
                                    mainForm.SetStatus("An error occurred during parsing");

                                    Reporter.Log(scParser.Link + "\r\nSCID=" + TelvitorSettings.SoundCloudClientID + "\r\nIPHONEID=" + TelvitorSettings.SoundCloudiPhoneID, vEx);
                                    Reporter.Report(scParser.Link + "\r\nSCID=" + TelvitorSettings.SoundCloudClientID + "\r\nIPHONEID=" + TelvitorSettings.SoundCloudiPhoneID, vEx);

                                    AskUpdate();
                                    return;
                                }
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure inside the refresh or retry is handled like a generic error,
                        // but it reports this new exception instead of the original missing-ID
                        // one.
                        HttpConnectivity.HasInternetConnectionAsync(mainForm, delegate(bool hasInternet)
                        {
                            if (!hasInternet)
                            {
                                mainForm.SetStatus("Oops, you have no active internet connection");
                                return;
                            }
                            else
                            {
                                mainForm.SetStatus("An error occurred during parsing");

                                Reporter.Log(scParser.Link, ex);
                                Reporter.Report(scParser.Link, ex);

                                AskUpdate();
                                return;
                            }
                        });
                    }
                }
                else if (vEx.ErrorCode == TelvitorExceptionCode.PrivateSong)
                {
                    // A private song only shows a dialog; nothing is logged or reported.
                    ShowPrivate();
                }
                else
                {
                    // The fallback for every other TelvitorException code. Without internet only
                    // the status changes; otherwise the error is logged, reported and an update is
                    // offered.
                    HttpConnectivity.HasInternetConnectionAsync(mainForm, delegate(bool hasInternet)
                    {
                        if (!hasInternet)
                        {
                            mainForm.SetStatus("Oops, you have no active internet connection");
                            return;
                        }
                        else
                        {
                            mainForm.SetStatus("An error occurred during parsing");

                            Reporter.Log(scParser.Link, vEx);
                            Reporter.Report(scParser.Link, vEx);

                            AskUpdate();
                            return;
                        }
                    });
                }
            }
            finally
            {
                // This runs on every exit path, including the early return when no playlist info
                // comes back and every caught error. It frees the link so it can be added again
                // and puts the form back into its idle state; a duplicate's status stays.
                lock (mainForm.addingLinks)
                    mainForm.addingLinks.Remove(scParser.Link);
                if (!foundDuplicate)
                    mainForm.SetStatus("Waiting for user interaction ...");
                // Cleared so the next run on the same instance does not keep a stale duplicate
                // state.
                foundDuplicate = false;
                mainForm.SetDownloadButtonMode(VDownloadButton.VDownloadButtonMode.Start);
            }
        }

        void scParser_OnItemInfo(MediaItem item)
        {
            try
            {
                SoundCloudItem scItem = (SoundCloudItem)item;
                // A duplicate sets its own status and the flag, then returns without creating a
                // list item.
                if (mainForm.CheckDuplicates(scItem))
                {
                    mainForm.SetStatus("This song is already on the download list");
                    foundDuplicate = true;
                    return;
                }

                SoundCloudListiewItem scLvItem = new SoundCloudListiewItem(scItem);
                // The default image is downloaded before the item is handed to the form.
                scLvItem.DownloadDefaultImage();
                mainForm.AddItem(scLvItem);
                // The list item's context menu KeyDown is wired to the form's control_KeyDown
                // handler.
                scLvItem.ContextMenuStrip.KeyDown += new KeyEventHandler(mainForm.control_KeyDown);
            }
            catch (TelvitorException vEx)
            {
                // Only TelvitorException is handled here. With a connection, the item's own link
                // is logged and reported rather than the parser's link.
                HttpConnectivity.HasInternetConnectionAsync(mainForm, delegate(bool hasInternet)
                {
                    if (!hasInternet)
                    {
                        mainForm.SetStatus("Oops, you have no active internet connection");
                        return;
                    }
                    else
                    {
                        mainForm.SetStatus("An error occurred during parsing");

                        Reporter.Log(item.Link, vEx);
                        Reporter.Report(item.Link, vEx);

                        AskUpdate();
                        return;
                    }
                });
            }
        }

        void ShowPrivate()
        {
            try
            {
                // Called from the worker thread, so it re-enters itself on the UI thread through
                // Invoke. This blocks the worker until the dialog is closed, and any exception,
                // such as a disposed form, is swallowed.
                if (mainForm.InvokeRequired)
                {
                    mainForm.Invoke(new System.Action(ShowPrivate));
                }
                else
                {
                    MessageBox.Show(mainForm, "We could not access this item, perhaps it's a private item ? Try setting it to public.", "Private item", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            catch { }
        }

        void AskUpdate()
        {

            try
            {
                // Uses the same marshalling as ShowPrivate. Choosing Yes starts an update check
                // owned by the main form, and the worker waits until the dialog and the check call
                // return.
                if (mainForm.InvokeRequired)
                {
                    mainForm.Invoke(new System.Action(AskUpdate));
                }
                else
                {
                    if (MessageBox.Show(mainForm, "Oops, seems like an error occurred. We got notified of this error and will attempt to fix it as soon as possible.\r\nUpdating Telvitor will most likely resolve this error, would you like to check for updates right now ?", "Please check for updates", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    {
                        Updater.CheckForUpdate(mainForm, true, false);
                    }
                }
            }
            catch { }

        }
    }
}
