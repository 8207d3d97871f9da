/*
 * Adds the items behind a YouTube link to the main form's download list on a background thread.
 * The worker may ask whether to take the whole playlist and fetches playlist info for non-zero
 * link types. It then subscribes ytbParser_OnItemInfo and calls GetInfo, so each item raised is
 * checked for duplicates, routed to a live or ordinary list item, and added. Dialog helpers
 * re-enter themselves on the UI thread through mainForm.Invoke. Parse failures trigger an
 * asynchronous connectivity check before any status, log or report, and the finally block frees
 * the link and resets the status and button.
 */
using System;
using Telvitor.Parser;
using System.Threading;
using Telvitor.Logger;
using Telvitor.Controls;
using System.Windows.Forms;

namespace Telvitor.UI
{
	public class YouTubeItemParser
	{
		/// <summary>
		/// Set by Add and used by every later step; all status, dialog and list calls go through
		/// this form.
		/// </summary>
		private frmMain mainForm;
		/// <summary>
		/// Set when an item is already listed so the finally block keeps the duplicate status
		/// instead of overwriting it; cleared there for the next link.
		/// </summary>
		private bool foundDuplicate;

		public YouTubeItemParser()
		{
		}

		public void Add(frmMain mainForm, YouTubeParser parser)
		{
			this.mainForm = mainForm;
			// Parsing and network work run off the UI thread; IsBackground lets the process exit
			// without waiting for this thread.
			Thread thread = new Thread(delegate() { AddYouTubeItemsThread(parser); });
			thread.IsBackground = true;
			thread.Start();
		}

		[STAThread]
		private void AddYouTubeItemsThread(YouTubeParser ytbParser)
		{
			try
			{
				// The dialog appears only when the link offers a choice; if it fails it returns
				// Cancel, so SwitchIDs is skipped just as for No.
				if (ytbParser.IsMultipleChoice && AskPlaylist() == DialogResult.Yes)
				{
					ytbParser.SwitchIDs();
				}
				// Any non-zero link type needs playlist info first; a null result ends the add,
				// while the finally block still releases the link.
				if (ytbParser.LinkType != 0)
				{
					ytbParser.PlaylistInfo = mainForm.GetPlaylistInfo(ytbParser);
					if (ytbParser.PlaylistInfo == null)
					{
						return;
					}
				}
				
				// Subscribed before GetInfo so that items raised during that call are handled.
				ytbParser.OnItemInfo += new OnItemInfoHandler(ytbParser_OnItemInfo);
				ytbParser.GetInfo();
			}
			catch (TelvitorException ex)
			{
				#region Slave code

				// With no connection only the status is set; the error is neither logged nor
				// reported.
				HttpConnectivity.HasInternetConnectionAsync(mainForm, delegate(bool hasInternet)
				{
					if (!hasInternet)
					{
						mainForm.SetStatus("Oops, you have no active internet connection");
						return;
					}
					if (ex.ErrorCode == TelvitorExceptionCode.AccessDenied)
					{
						// A blank exception message falls back to fixed texts for both the status
						// and the dialog.
						mainForm.SetStatus(String.IsNullOrWhiteSpace(ex.Message) ? "This video is inaccessible" : ex.Message);
						ShowAccessDeniedProxy(String.IsNullOrWhiteSpace(ex.Message) ? "Reason not specified" : ex.Message);
					}
					else if (ex.ErrorCode == TelvitorExceptionCode.VideoUnavailable)
					{
						mainForm.SetStatus("This video does not exist");
					}
					else
					{
						mainForm.SetStatus("An error occurred during parsing");
						AskUpdate();
					}
					Reporter.Log(ytbParser.Link, ex);
					Reporter.Report(ytbParser.Link, ex);
				});

				#endregion
			}
			finally
			{
				// Runs on every exit path, including the early return when playlist info is null,
				// so the link is always released from addingLinks and the button reset. The error
				// callback above may set its own status after this one; a duplicate's status stays.
				lock (mainForm.addingLinks)
					mainForm.addingLinks.Remove(ytbParser.Link);
				if (!foundDuplicate)
					mainForm.SetStatus("Waiting for user interaction ...");
				foundDuplicate = false;
				mainForm.SetDownloadButtonMode(VDownloadButton.VDownloadButtonMode.Start);
			}
		}

		private void ShowAccessDeniedProxy(string message)
		{
			try
			{
				// Called from the connectivity callback, it re-enters itself on the UI thread; any
				// exception from the dialog is discarded.
				if (mainForm.InvokeRequired)
				{
					mainForm.Invoke(new ShowAccessDeniedProxyDelegate(ShowAccessDeniedProxy), message);
				}
				else
				{
					MessageBox.Show(mainForm, String.Format("You cannot watch this video because of:\r\n\r\n\"{0}\"\r\n\r\nHave you tried setting a proxy?", message),
					"Viewing restricted", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch
			{
			}
		}

		private delegate void ShowAccessDeniedProxyDelegate(string message);

		#region Slave code

        private DialogResult AskPlaylist()
		{
			try
			{
				if (mainForm.InvokeRequired)
				{
					// Invoke returns the UI-thread call's result as an object, unboxed here.
					return (DialogResult)mainForm.Invoke(new AskPlaylistDelegate(AskPlaylist));
				}
				return MessageBox.Show(mainForm, "This video is part of a playlist.\r\nDo you want to download the full playlist ?",
						"Download playlist?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			}
			catch
			{
				return DialogResult.Cancel;
			}
		}

		private delegate DialogResult AskPlaylistDelegate();

		private void ytbParser_OnItemInfo(MediaItem item)
		{
			try
			{
				item.OnNonFatalException += new OnNonFatalExceptionHandler(item_OnNonFatalException);
				YouTubeItem youtubeItem = (YouTubeItem)item;
				// A duplicate is neither added nor asked about; the flag stops the worker's
				// finally block from replacing this status.
				if (mainForm.CheckDuplicates(youtubeItem))
				{
					mainForm.SetStatus("This video is already on the download list");
					foundDuplicate = true;
				}
				else if (youtubeItem.IsLive)
				{
					AskLive(youtubeItem);
				}
				else
				{
					// Qualities and the default image are fetched before the item joins the form,
					// then its context menu's key presses go to the form's handler.
					YouTubeListviewItem youtubeListviewItem = new YouTubeListviewItem(youtubeItem);
					youtubeListviewItem.GetQualities();
					youtubeListviewItem.DownloadDefaultImage();
					mainForm.AddItem(youtubeListviewItem);
					youtubeListviewItem.ContextMenuStrip.KeyDown += new KeyEventHandler(mainForm.control_KeyDown);
				}
			}
			catch (TelvitorException ex)
			{
				// Unlike the worker's handler, this one gives access and availability errors no
				// message of their own.
				HttpConnectivity.HasInternetConnectionAsync(mainForm, delegate(bool hasInternet) {
					if (!hasInternet)
					{
						mainForm.SetStatus("Oops, you have no active internet connection");
					}
					else
					{
						mainForm.SetStatus("An error occurred during parsing");
						Reporter.Log(item.Link, ex);
						Reporter.Report(item.Link, ex);
						AskUpdate();
					}

				});
			}
		}

		private void AskUpdate()
		{
			try
			{
				if (mainForm.InvokeRequired)
				{
                    mainForm.Invoke(new Action(AskUpdate));
				}
                else if (MessageBox.Show(mainForm, "Oops, seems like an error occurred. We got notified of this error and will attempt to fix it as soon as possible.\r\nUpdating Telvitor will most likely resolve this error, would you like to check for updates right now ?",
						"Please check for updates", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
				{
					Updater.CheckForUpdate(mainForm, true, false);
				}
			}
			catch
			{
			}
		}

        private delegate void AskLiveDelegate(YouTubeItem item);

		private void AskLive(YouTubeItem item)
		{
			try
			{
				if (mainForm.InvokeRequired)
				{
					// Invoke blocks until the UI thread has asked and, on Yes, added the stream
					// item; answering No adds nothing.
					mainForm.Invoke(new AskLiveDelegate(AskLive), item);
				}
				else if 
					(MessageBox.Show(mainForm, "Live recording is in beta phase, do you wish to continue ?",
						"Beta phase", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					YouTubeStreamListviewItem youtubeStreamListviewItem = new YouTubeStreamListviewItem(item);
					youtubeStreamListviewItem.GetQualities();
					youtubeStreamListviewItem.DownloadDefaultImage();
					mainForm.AddItem(youtubeStreamListviewItem);
					youtubeStreamListviewItem.ContextMenuStrip.KeyDown += new KeyEventHandler(mainForm.control_KeyDown);
				}
			}
			catch (TelvitorException)
			{
				// Handled by ytbParser_OnItemInfo, as for items that are not live.
				throw;
			}
			catch (System.Reflection.TargetInvocationException ex) when (ex.InnerException is TelvitorException)
			{
				// Mono's Invoke wraps what the UI thread threw.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
			}
			catch
			{
			}
		}

		private void item_OnNonFatalException(TelvitorException ex)
		{
			// Non-fatal item errors are logged and reported without a link and without any status
			// change.
			Reporter.Log(ex);
			Reporter.Report(ex);
		}

		#endregion
	}
}
