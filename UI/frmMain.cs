/*
 * Gathers media links from Ctrl+V, clipboard monitoring, opened or dropped list files and
 * single-line calls, and queues them as list items for download. Each source resolves text to a
 * WebsiteParser through LinkParser, mostly on background threads, and Parse sends it to one of
 * four item parsers by MediaType; addingLinks, guarded by a lock, keeps a link from being queued
 * twice. Worker threads touch the UI only through Invoke-based helpers such as SetStatus,
 * SetDownloadButtonMode and AddItem. The download button moves between Start, Busy and Stop, and
 * DownloadNext fills free download slots, chained through each item's ReadyToDownloadNext event,
 * until FinishDownloading runs once nothing is downloading. Status text is either static, which is
 * remembered, or temporary, which reverts to the last static text after a delay.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Media;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Telvitor.Controls;
using Telvitor.Converter;
using Telvitor.Http;
using Telvitor.Logger;
using Telvitor.Parser;
using Telvitor.Resources;
using Telvitor.Settings;

namespace Telvitor.UI
{
    public partial class frmMain : Form
    {
        public frmMain()
        {
            InitializeComponent();
            // The form sees key events before the focused control does, which lets OnKeyUp pass
            // every key-up to the list.
            this.KeyPreview = true;

            // The title shows major.minor.build of the entry assembly, for example "(2.1.7)", and
            // the revision is left out.
            Version ver = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
            this.Text = "Telvitor | Easing your media experience (" + ver.Major + "." + ver.Minor + "." + ver.Build + ")";

            // Draws the paste hint while the list has no items.
            this.lvItems.PaintNoItems += new PaintEventHandler(lvItems_PaintNoItems);

            // Ctrl+V is caught on the list and on both buttons, so pasting works whichever of them
            // has focus.
            this.lvItems.KeyDown += new KeyEventHandler(control_KeyDown);
            this.btnDownload.KeyDown += new KeyEventHandler(control_KeyDown);
            this.btnSettings.KeyDown += new KeyEventHandler(control_KeyDown);

            // Together with the wheel handlers below, this sends navigation keys and scrolling
            // over the buttons on to the list.
            this.btnDownload.PreviewKeyDown += new PreviewKeyDownEventHandler(control_PreviewKeyDown);
            this.btnSettings.PreviewKeyDown += new PreviewKeyDownEventHandler(control_PreviewKeyDown);

            this.btnDownload.MouseWheel += new MouseEventHandler(control_MouseWheel);
            this.btnSettings.MouseWheel += new MouseEventHandler(control_MouseWheel);

            // The item parsers are created before the clipboard subscription, so a clipboard
            // update can only reach Parse once they exist.
            ytbItemParser = new YouTubeItemParser();
            scItemParser = new SoundCloudItemParser();
            fbItemParser = new FacebookItemParser();
            mcItemParser = new MixcloudItemParser();
            ClipboardNotification.ClipboardUpdate += new EventHandler(ClipboardNotification_ClipboardUpdate);

            // Starts an asynchronous download, and the constructor goes on without waiting for it.
            CheckNews();

            #region temp file cleanup
            try
            {
                // Removes the whole Telvitor temp folder left by earlier runs, recursively. A
                // failure is only logged, so startup goes on.
                if (Directory.Exists(System.IO.Path.GetTempPath() + @"Telvitor\"))
                    Directory.Delete(System.IO.Path.GetTempPath() + @"Telvitor\", true);
            }
            catch (Exception ex)
            {
                Reporter.Log(ex);
            }
            #endregion

            Updater.CheckForUpdate(this);
        }

        /// <summary>
        /// Wheel events from anything other than the list are passed to the list, so scrolling over
        /// a button scrolls the items.
        /// </summary>
        private void control_MouseWheel(object sender, MouseEventArgs e)
        {
            if (sender.GetType() != typeof(MediaListview))
                this.lvItems.DoMouseWheel(e);
        }

        private void control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (sender.GetType() != typeof(MediaListview))
                this.lvItems.DoPreviewKeyDown(e);
        }

        /// <summary>
        /// Only Ctrl alone with V counts as paste, because Modifiers must equal Control exactly.
        /// Ctrl+Shift+V is treated as an ordinary key and forwarded.
        /// </summary>
        public void control_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                if (Clipboard.ContainsText())
                {
                    // The clipboard is read here on the UI thread, and only the copied string goes
                    // to the worker thread.
                    string strClipboardText = Clipboard.GetText();

                    SetStatus("Fetching link information ...");
                    // The button stays Busy until ParseClipboard or the item parsers set it back.
                    SetDownloadButtonMode(VDownloadButton.VDownloadButtonMode.Busy);
                    new Thread(delegate()
                    {
                        this.ParseClipboard(strClipboardText);
                    }) { IsBackground = true }.Start();
                }
                else
                {
                    SetStatus("Your clipboard does not contain a valid URL", 5000);
                    SetDownloadButtonMode(VDownloadButton.VDownloadButtonMode.Start);
                }
            }
            else if (sender.GetType() != typeof(MediaListview))
                this.lvItems.DoKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // KeyPreview makes every key-up reach the form, so the list gets key-ups from all
            // controls here.
            base.OnKeyUp(e);

            this.lvItems.DoKeyUp(e);
        }

        /// <summary>
        /// Only paths whose text after the last dot is "telvitor", in any case, are read. For
        /// example, "list.TELVITOR" is read, while "a.telvitor.txt" and names without a dot are
        /// silently skipped. Each non-blank line is resolved on the calling thread, and each valid
        /// one is queued on its own thread.
        /// </summary>
        public void ParseFile(String file)
        {
            try
            {
                // A path with no dot at all is skipped before Substring is reached.
                if (file.LastIndexOf(".") == -1)
                    return;

                if (file.Substring(file.LastIndexOf(".") + 1).ToLower() != "telvitor")
                    return;

                using (StreamReader sr = new StreamReader(file))
                {
                    string sLine;
                    bool noItems = true;

                    SetStatus("Fetching link information ...");
                    SetDownloadButtonMode(VDownloadButton.VDownloadButtonMode.Busy);

                    while ((sLine = sr.ReadLine()) != null)
                    {
                        if (sLine.Trim() != string.Empty)
                        {
                            // ParseLine runs on this thread and may show a message box through
                            // Invoke before the loop goes on to the next line.
                            WebsiteParser parser = ParseLine(sLine);

                            if (parser != null)
                            {
                                noItems = false;
                                // parser is declared inside the loop, so each thread captures its
                                // own parser and not the last one read.
                                new Thread(delegate()
                                {
                                    this.Parse(parser);
                                }) { IsBackground = true }.Start();
                            }
                        }
                    }

                    // noItems stays true when no line gave a parser, blank lines and unrecognised
                    // links alike.
                    if (noItems)
                    {
                        // The static status is set before the 5000 ms message, so when that
                        // message expires the label goes back to "Waiting ..." and not to
                        // "Fetching ...".
                        SetStatus("Waiting for user interaction ...");
                        SetStatus("No valid links found in file", 5000);
                        SetDownloadButtonMode(VDownloadButton.VDownloadButtonMode.Start);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from opening or reading the file are logged and shown for 5 seconds.
                Reporter.Log(ex);
                SetStatus("Could not read file", 5000);
            }
        }

        #region clipboard monitoring
        /// <summary>
        /// Holds the last text ClipboardThread handled, so copying the same text again does
        /// nothing.
        /// </summary>
        private string lastReceivedClipboardText = String.Empty;
        /// <summary>
        /// Until a MonitorClipboard choice has been stored, every clipboard text is examined so the
        /// user can be asked. Once it is stored, text is examined only when monitoring is on.
        /// Stored and off means nothing happens.
        /// </summary>
        private void ClipboardNotification_ClipboardUpdate(object sender, EventArgs e)
        {
            bool exists = false;
            if (TelvitorSettings.MonitorClipboardExists)
            {
                exists = true;
            }

            if (!exists || TelvitorSettings.MonitorClipboard)
            {
                if (Clipboard.ContainsText())
                {
                    // The text is read on the UI thread, and only the string goes to the worker.
                    string strClipboardText = Clipboard.GetText();

                    new Thread(delegate()
                    {
                        this.ClipboardThread(strClipboardText, exists);
                    }) { IsBackground = true }.Start();
                }
            }
        }

        private void ClipboardThread(string text, bool exists)
        {
            // The comparison and update are made on a worker thread, so the text counts as seen
            // before parsing starts, whatever the result.
            if (text != this.lastReceivedClipboardText)
            {
                lastReceivedClipboardText = text;

                try
                {
                    SetStatus("Fetching link information ...");
                    SetDownloadButtonMode(VDownloadButton.VDownloadButtonMode.Busy);

                    WebsiteParser parser = LinkParser.Parse(text);
                    if (parser != null)
                    {
                        // The taskbar flashes only when the text is a recognised link, before any
                        // question is asked.
                        BlinkWindow();
                        if (!exists)
                        {
                            // AskDetect blocks this worker until the dialog is answered on the UI
                            // thread. The answer is stored, so the question appears only while no
                            // choice exists.
                            bool shouldMonitor = AskDetect();
                            if (shouldMonitor)
                            {
                                TelvitorSettings.MonitorClipboard = true;
                            }
                            else
                            {
                                // Saying no stores false and drops this link, and later clipboard
                                // updates are then ignored by the handler.
                                TelvitorSettings.MonitorClipboard = false;
                                SetStatus("Waiting for user interaction ...");
                                SetDownloadButtonMode(VDownloadButton.VDownloadButtonMode.Start);
                                return;
                            }
                        }
                        this.Parse(parser);
                    }
                    else
                    {
                        SetStatus("Waiting for user interaction ...");
                        SetDownloadButtonMode(VDownloadButton.VDownloadButtonMode.Start);
                    }
                }
                catch (TelvitorException ex)
                {
                    // Only NoUserInformation wrapping PrivateItem or TextPostsNotSupported gets a
                    // message for the user. Every other TelvitorException is logged and reported.
                    if (ex.ErrorCode == TelvitorExceptionCode.NoUserInformation
                        && ex.InnerException.GetType() == typeof(TelvitorException)
                        && ((TelvitorException)ex.InnerException).ErrorCode == TelvitorExceptionCode.PrivateItem)
                    {
                        ShowPrivate();
                    }
                    else if (ex.ErrorCode == TelvitorExceptionCode.NoUserInformation
                        && ex.InnerException.GetType() == typeof(TelvitorException)
                        && ((TelvitorException)ex.InnerException).ErrorCode == TelvitorExceptionCode.TextPostsNotSupported)
                    {
                        ShowPostsNotSupported();
                    }
                    else
                    {
                        Logger.Reporter.Log(ex);
                        Logger.Reporter.Report(ex);
                    }
                    // The button goes back to Start after every TelvitorException, whichever
                    // branch ran.
                    SetDownloadButtonMode(VDownloadButton.VDownloadButtonMode.Start);
                }
            }
        }

        /// <summary>
        /// A call from a worker thread re-runs this method on the UI thread through Invoke. Any
        /// exception, including one from Invoke, is swallowed.
        /// </summary>
        private void ShowPostsNotSupported()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    Invoke(new Action(ShowPostsNotSupported));
                    return;
                }

                MessageBox.Show(this, "Sorry, this kind of Facebook downloading is not yet supported.", "Not supported", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SetStatus("Waiting for user interaction ...");
            }
            catch { }
        }

        /// <summary>
        /// Marshals to the UI thread in the same way as ShowPostsNotSupported and swallows any
        /// exception.
        /// </summary>
        private void ShowPrivate()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    Invoke(new Action(ShowPrivate));
                    return;
                }

                MessageBox.Show(this, "We could not access this item, perhaps it's a private item ? Try setting it to public.", "Private item", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SetStatus("Waiting for user interaction ...");
            }
            catch { }
        }

        private delegate bool AskDetectDelgate();
        /// <summary>
        /// Invoke returns object, so the result of the UI-thread call is unboxed to bool.
        /// </summary>
        private bool AskDetect()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    return (bool)Invoke(new AskDetectDelgate(AskDetect));
                }

                if (MessageBox.Show(this, "Would you like Telvitor to automatically detect links in your clipboard ?\r\nThis way you won't have to press CTRL + V anymore.", "Automatically detect", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    return true;
                else
                    return false;
            }
            catch
            {
                // If showing the dialog or invoking fails, the answer counts as yes and monitoring
                // gets switched on.
                return true;
            }
        }
        #endregion

        /// <summary>
        /// Returns at once, and the parsing and queueing happen on a background thread.
        /// </summary>
        public void ParseSingleLine(string line)
        {
            new Thread(delegate()
            {
                this.ParseSingleLineThread(line);
            }) { IsBackground = true }.Start();
        }

        [STAThread]
        private void ParseSingleLineThread(string line)
        {
            SetStatus("Fetching link information ...");
            SetDownloadButtonMode(VDownloadButton.VDownloadButtonMode.Busy);

            // ParseLine returns null both for unrecognised text and for handled errors, so both
            // end in the else branch below.
            WebsiteParser parser = ParseLine(line);

            if (parser != null)
            {
                BlinkWindow();
                this.Parse(parser);
            }
            else
            {
                SetStatus("Waiting for user interaction ...");
                SetDownloadButtonMode(VDownloadButton.VDownloadButtonMode.Start);
            }
        }

        /// <summary>
        /// Returns null both for unrecognised text and for any TelvitorException. Private items and
        /// text posts show a message, and other errors are logged and reported together with the
        /// line. Other exception types reach the caller.
        /// </summary>
        public WebsiteParser ParseLine(string line)
        {
            try
            {
                return LinkParser.Parse(line);
            }
            catch (TelvitorException ex)
            {
                // The inner exception's exact type is tested before the cast, so only a
                // TelvitorException wrapped in NoUserInformation reaches the code check.
                if (ex.ErrorCode == TelvitorExceptionCode.NoUserInformation)
                    if (ex.InnerException.GetType() == typeof(TelvitorException))
                        if (((TelvitorException)ex.InnerException).ErrorCode == TelvitorExceptionCode.PrivateItem)
                        {
                            ShowPrivate();
                            return null;
                        }

                if (ex.ErrorCode == TelvitorExceptionCode.NoUserInformation)
                    if (ex.InnerException.GetType() == typeof(TelvitorException))
                        if (((TelvitorException)ex.InnerException).ErrorCode == TelvitorExceptionCode.TextPostsNotSupported)
                        {
                            ShowPostsNotSupported();
                            return null;
                        }

                // Any TelvitorException other than the two above is logged and reported together
                // with the line that caused it.
                Logger.Reporter.Log(line, ex);
                Logger.Reporter.Report(line, ex);
            }

            return null;
        }

        /// <summary>
        /// A parse error that is neither a private item nor a text post triggers a connectivity
        /// check before anything is reported, so failures while offline are only shown, never
        /// reported. The button goes back to Start at once, before that check answers.
        /// </summary>
        private void ParseClipboard(string text)
        {
            try
            {
                // Runs on the thread started by control_KeyDown, so the button has already been
                // set to Busy.
                WebsiteParser parser = LinkParser.Parse(text);
                if (parser != null)
                {
                    this.Parse(parser);
                }
                else
                {
                    SetStatus("Waiting for user interaction ...");
                    SetStatus("Your clipboard does not contain a valid URL", 5000);
                    SetDownloadButtonMode(VDownloadButton.VDownloadButtonMode.Start);
                }
            }
            catch (TelvitorException ex)
            {
                if (ex.ErrorCode == TelvitorExceptionCode.NoUserInformation
                    && ex.InnerException.GetType() == typeof(TelvitorException)
                    && ((TelvitorException)ex.InnerException).ErrorCode == TelvitorExceptionCode.PrivateItem)
                {
                    ShowPrivate();
                }
                else if (ex.ErrorCode == TelvitorExceptionCode.NoUserInformation
                    && ex.InnerException.GetType() == typeof(TelvitorException)
                    && ((TelvitorException)ex.InnerException).ErrorCode == TelvitorExceptionCode.TextPostsNotSupported)
                {
                    ShowPostsNotSupported();
                }
                else
                {
                    // The callback captures ex, so the exception is still available when the
                    // connectivity answer arrives later.
                    HttpConnectivity.HasInternetConnectionAsync(this, delegate(bool hasInternet)
                    {
                        if (!hasInternet)
                            SetStatus("Oops, you have no active internet connection");
                        else
                        {
                            SetStatus("An error occurred during parsing");

                            Reporter.Log(ex);
                            Reporter.Report(ex);
                        }
                    });
                }

                SetDownloadButtonMode(VDownloadButton.VDownloadButtonMode.Start);
            }
        }

        /// <summary>
        /// Links already handed to an item parser. This file adds to it and never removes from it,
        /// so a link passed to Parse twice is queued only once.
        /// </summary>
        public List<string> addingLinks = new List<string>();
        [STAThread]
        private void Parse(WebsiteParser parser)
        {
            MediaType type = parser.MediaType;

            // Contains and Add run under one lock, so two threads carrying the same link cannot
            // both pass the check. The item parser's Add also runs while the lock is held, so
            // other Parse calls wait for it.
            lock (this.addingLinks)
            {
                if (!addingLinks.Contains(parser.Link))
                {
                    SetStatus("Adding item(s) to queue ...");
                    addingLinks.Add(parser.Link);

                    // A MediaType outside these four is still recorded in addingLinks, but nothing
                    // is queued.
                    if (type == MediaType.YouTube)
                    {
                        this.ytbItemParser.Add(this, (YouTubeParser)parser);
                    }
                    else if (type == MediaType.SoundCloud)
                    {
                        this.scItemParser.Add(this, (SoundCloudParser)parser);
                    }
                    else if (type == MediaType.Facebook)
                    {
                        this.fbItemParser.Add(this, (FacebookParser)parser);
                    }
                    else if (type == MediaType.Mixcloud)
                    {
                        this.mcItemParser.Add(this, (MixcloudParser)parser);
                    }
                }
            }
        }

        /// <summary>
        /// A linear scan over the list that compares IDs only and returns true at the first match.
        /// </summary>
        public bool CheckDuplicates(MediaItem item)
        {
            foreach (MediaListviewItem dup in this.lvItems.MediaItems)
            {
                if (dup.ID == item.ID)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Null means the playlist has no entries or, with the window enabled, the user cancelled.
        /// Otherwise the stored start and quantity settings are clamped to the playlist size. For
        /// example, 50 entries with start 10 and quantity 100 gives StartIndex 10 and
        /// TotalToRetrieve 41. A start of 60 gives StartIndex 50 and TotalToRetrieve 1.
        /// </summary>
        public PlaylistInfo GetPlaylistInfo(WebsiteParser parser)
        {
            if (TelvitorSettings.ShowPlaylistWindow)
            {
                // The playlist count is fetched once and kept on the parser, and both branches use
                // the cached value.
                if (parser.PlaylistInfo == null)
                {
                    parser.SetPlaylistCount();
                }

                if (parser.PlaylistInfo.TotalEntries == 0)
                {
                    return null;
                }

                return this.GetPlaylistInfoForm(parser);
            }
            else
            {
                if (parser.PlaylistInfo == null)
                    parser.SetPlaylistCount();
                if (parser.PlaylistInfo.TotalEntries == 0)
                    return null;

                PlaylistInfo info = new PlaylistInfo();
                info.TotalEntries = parser.PlaylistInfo.TotalEntries;

                // A start past the end is clamped to the last entry and retrieves just that one
                // entry.
                if (TelvitorSettings.PlaylistStartNumber > parser.PlaylistInfo.TotalEntries)
                {
                    info.StartIndex = parser.PlaylistInfo.TotalEntries;
                    info.TotalToRetrieve = 1;
                }
                else
                {
                    info.StartIndex = TelvitorSettings.PlaylistStartNumber;

                    // Entries left from StartIndex inclusive is TotalEntries - StartIndex + 1, so
                    // with 50 entries and start 10 a quantity of 5 stays 5.
                    if (TelvitorSettings.PlaylistQuantity > (info.TotalEntries - info.StartIndex + 1))
                        info.TotalToRetrieve = info.TotalEntries - info.StartIndex + 1;
                    else
                        info.TotalToRetrieve = TelvitorSettings.PlaylistQuantity;
                }

                return info;
            }
        }

        private delegate PlaylistInfo GetPlaylistInfoFormDelegate(WebsiteParser parser);
        /// <summary>
        /// Re-runs itself on the UI thread through Invoke and returns the dialog's result to the
        /// worker.
        /// </summary>
        private PlaylistInfo GetPlaylistInfoForm(WebsiteParser parser)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    return (PlaylistInfo)this.Invoke(new GetPlaylistInfoFormDelegate(this.GetPlaylistInfoForm), parser);
                }

                frmPlaylist f = new frmPlaylist();
                if (f.ShowDialog(this, parser.PlaylistInfo) == DialogResult.OK)
                {
                    // OK returns the dialog's own PlaylistInfo, and any other result returns null,
                    // which means cancelled.
                    return f.PlaylistInfo;
                }

                return null;
            }
            catch { return parser.PlaylistInfo; }
        }

        private delegate void AddItemDelegate(VListviewItem item);
        /// <summary>
        /// Item parsers call this from worker threads, and the call is marshalled to the list's
        /// thread. Any exception is swallowed, so the caller never sees one.
        /// </summary>
        public void AddItem(VListviewItem item)
        {
            try
            {
                if (this.lvItems.InvokeRequired)
                {
                    this.lvItems.Invoke(new AddItemDelegate(this.AddItem), item);
                    return;
                }

                this.lvItems.Items.Add(item);
            }
            catch { }
        }

        private delegate void SetDownloadButtonModeDelegate(VDownloadButton.VDownloadButtonMode mode);
        /// <summary>
        /// Marshals to the button's thread in the same way as AddItem, and also swallows
        /// exceptions.
        /// </summary>
        public void SetDownloadButtonMode(VDownloadButton.VDownloadButtonMode mode)
        {
            try
            {
                if (this.btnDownload.InvokeRequired)
                {
                    this.btnDownload.Invoke(new SetDownloadButtonModeDelegate(this.SetDownloadButtonMode), mode);
                    return;
                }

                this.btnDownload.Mode = mode;
            }
            catch { }
        }

        private void lvItems_PaintNoItems(object sender, PaintEventArgs e)
        {
            using (StringFormat format = new StringFormat())
            using (Font font = new Font(Font.FontFamily, 24, FontStyle.Bold))
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(100, 100, 100)))
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;

                // The text is centred in the clip rectangle, which is the area being repainted.
                e.Graphics.DrawString("Press CTRL + V to paste a link", font, brush, e.ClipRectangle, format);
            }
        }

        private void lblStatus_Paint(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel grey line across the top of the status label, as wide as the form,
            // to separate it from the list.
            using (Pen pen = new Pen(Color.FromArgb(180, 180, 180)))
                e.Graphics.DrawLine(pen, new Point(0, 0), new Point(this.Width, 0));
        }

        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Updater.CheckForUpdate(this, true, false);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void removeSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Selected items that are downloading are stopped before every selected item is
            // removed from the list.
            foreach (MediaListviewItem item in this.lvItems.DownloadingItems)
            {
                if (item.Selected)
                {
                    item.Stop();
                }
            }

            this.lvItems.Items.Remove(lvItems.SelectedItems.ToArray());
        }

        private void removeAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Every downloading item is stopped first, then every media item is removed.
            foreach (MediaListviewItem item in this.lvItems.DownloadingItems)
            {
                item.Stop();
            }

            this.lvItems.Items.Remove(lvItems.MediaItems.ToArray());
        }

        private void deleteDownloadedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only finished items are removed, and downloading ones are left running.
            this.lvItems.Items.Remove(lvItems.DownloadedItems.ToArray());
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (MediaListviewItem item in this.lvItems.Items)
            {
                item.Selected = true;
            }
        }

        /// <summary>
        /// stoppedDownloading is left unchanged here, unlike Cancel all, so a running DownloadNext
        /// chain may still start other queued items.
        /// </summary>
        private void cancelSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (MediaListviewItem item in this.lvItems.DownloadingItems)
            {
                if (item.Selected)
                {
                    item.Stop();
                }
            }
        }

        private void cancelAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // As the Stop button does: no queued item starts in a freed slot.
            this.stoppedDownloading = true;
            foreach (MediaListviewItem item in this.lvItems.DownloadingItems)
            {
                item.Stop();
            }
        }

        /// <summary>
        /// Each selected ready item starts right away, outside the slot limit used by DownloadNext.
        /// Its completion handler calls FinishDownloading after each single item.
        /// </summary>
        private void startSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (MediaListviewItem item in this.lvItems.ReadyForDownloadItems)
            {
                if (item.Selected)
                {
                    item.DownloadCompleted += new DownloadCompletedDelegate(item_DownloadCompletedSingle);
                    item.Download();
                }
            }
        }

        private void startAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.StartDownloading();
        }

        private void openListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OpenFile();
        }

        private void saveListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SaveFile();
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            // A click in Start starts, a click in Stop stops, and a click in Busy is ignored.
            if (this.btnDownload.Mode == VDownloadButton.VDownloadButtonMode.Start)
            {
                this.SetDownloadButtonMode(VDownloadButton.VDownloadButtonMode.Stop);
                this.StartDownloading();
            }
            else
                if (this.btnDownload.Mode == VDownloadButton.VDownloadButtonMode.Stop)
                {
                    this.SetDownloadButtonMode(VDownloadButton.VDownloadButtonMode.Start);
                    this.StopDownloading();
                }
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            // The dialog is modal, and nothing is applied unless it returns OK.
            frmSimpleSettings f = new frmSimpleSettings();
            if (f.ShowDialog() == DialogResult.OK)
            {
                if (f.ShouldShowAdvancedSettings)
                {
                    // The advanced dialog asks its own apply question, so returning here keeps the
                    // user from being asked twice.
                    showAdvancedSettings();
                    return;
                }

                // The question is asked only when item-related settings changed and undownloaded
                // items exist. Yes applies the current settings to each of them.
                if (f.ChangedItemProperties)
                {
                    if (this.lvItems.UndownloadedItems.Count > 0)
                    {
                        if (MessageBox.Show("Do you want to apply the settings to the currently undownloaded items?", "Apply settings?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            foreach (MediaListviewItem mli in this.lvItems.UndownloadedItems)
                            {
                                applySettings(mli);
                            }
                        }
                    }
                }
            }
        }

        private void showAdvancedSettings()
        {
            frmSettings f = new frmSettings();
            if (f.ShowDialog() == DialogResult.OK)
            {
                if (this.lvItems.UndownloadedItems.Count > 0)
                {
                    if (f.ChangedItemProperties)
                    {
                        if (MessageBox.Show("Do you want to apply the settings to the currently undownloaded items?", "Apply settings?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            foreach (MediaListviewItem mli in this.lvItems.UndownloadedItems)
                            {
                                applySettings(mli);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the global conversion settings into one item. YouTube items also pick their
        /// preferred quality again, and then the item's meta info, menu and drawing are refreshed.
        /// </summary>
        private void applySettings(MediaListviewItem mli)
        {
            mli.Convert = TelvitorSettings.ConversionEnabled;
            // The stored format is a number and is cast straight to ConversionType.
            mli.ConversionFormat = (ConversionType)TelvitorSettings.ConversionFormat;
            if (mli.GetType() == typeof(YouTubeListviewItem))
            {
                ((YouTubeListviewItem)mli).SelectPreferredQuality();
            }
            mli.SetMetaInfo(false);
            mli.SetMenuStrip();
            mli.Invalidate();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmAbout f = new frmAbout();
            f.Show();
        }

        /// <summary>
        /// Clears the stop flag before filling slots. With nothing ready, the button goes back to
        /// Start, undoing the Stop mode set by btnDownload_Click.
        /// </summary>
        private void StartDownloading()
        {
            if (this.lvItems.ReadyForDownloadItems.Count > 0)
            {
                this.stoppedDownloading = false;
                this.DownloadNext(null);
            }
            else
                this.SetDownloadButtonMode(VDownloadButton.VDownloadButtonMode.Start);
        }

        /// <summary>
        /// Does nothing after a stop. Otherwise it starts ready items until the number of
        /// downloads, not counting items that are converting, reaches MaximumSimultaneousDownloads,
        /// so conversions do not take up download slots.
        /// </summary>
        private void DownloadNext(MediaListviewItem prevItem)
        {
            if (!this.stoppedDownloading)
            {
                // Items started in this call are kept here, so an item that still shows among the
                // ready items right after Download returns is not picked twice.
                List<MediaListviewItem> downloadedItems = new List<MediaListviewItem>();

                while (this.lvItems.DownloadingItemsConversionExcluded.Count < TelvitorSettings.MaximumSimultaneousDownloads)
                {
                    if (this.lvItems.ReadyForDownloadItems.Count == 0)
                        break; // there are no items left

                    bool foundItem = false;
                    // Each pass starts the first ready item that is neither prevItem, the item
                    // that just signalled, nor one started in this call. With a limit of 3 and
                    // nothing running, up to three passes start three items.
                    for (int i = 0; i < this.lvItems.ReadyForDownloadItems.Count; i++)
                    {
                        MediaListviewItem cItem = this.lvItems.ReadyForDownloadItems[i];
                        if (cItem != prevItem && !downloadedItems.Contains(cItem))
                        {
                            foundItem = true;

                            // Both handlers are added before Download, so they are in place for
                            // the item's first event.
                            cItem.DownloadCompleted += new DownloadCompletedDelegate(item_DownloadCompleted);
                            cItem.ReadyToDownloadNext += new ReadyToDownloadNextDelegate(cItem_ReadyToDownloadNext);

                            downloadedItems.Add(cItem);
                            cItem.Download();
                            break;
                        }
                    }

                    // When every ready item is excluded, the loop stops here instead of spinning.
                    if (!foundItem)
                        break;
                }
            }
        }

        private void cItem_ReadyToDownloadNext(MediaListviewItem item)
        {
            // The handler removes itself first, so one subscription triggers at most one
            // DownloadNext for this item.
            item.ReadyToDownloadNext -= new ReadyToDownloadNextDelegate(cItem_ReadyToDownloadNext);
            this.DownloadNext(item);
        }

        private void item_DownloadCompleted(MediaListviewItem item)
        {
            item.DownloadCompleted -= new DownloadCompletedDelegate(item_DownloadCompleted);
            // Only the completion that leaves no item downloading finishes the run, so
            // FinishDownloading runs once per batch.
            if (this.lvItems.DownloadingItems.Count == 0)
            {
                this.FinishDownloading();
            }
        }

        public void item_DownloadCompletedSingle(MediaListviewItem item)
        {
            // Unlike item_DownloadCompleted, this calls FinishDownloading for every single started
            // item, whether or not others are still running.
            item.DownloadCompleted -= new DownloadCompletedDelegate(item_DownloadCompletedSingle);
            this.FinishDownloading();
        }

        private void FinishDownloading()
        {
            if (TelvitorSettings.AddToiTunes)
            {
                if (iTunesApp.IsInstalled())
                {
                    // Counts the downloaded items not yet added, and the same filter is run again
                    // below to build the array passed to iTunes.
                    int itMissing = (from checkItem in this.lvItems.DownloadedItems where !checkItem.AddedToItunes select checkItem).Count();
                    if (itMissing > 0)
                    {
                        bool success = iTunesApp.AddToITunes((from masterCheckItem in this.lvItems.DownloadedItems where !masterCheckItem.AddedToItunes select masterCheckItem).ToArray());
                        if (!success)
                        {
                            SetStatus("iTunes library failed");
                            Reporter.Log("iTunes library failed");
                        }
                    }
                }
            }

            // PlaySync blocks until the sound ends, so it runs on its own background thread.
            new Thread(PlaySound) { IsBackground = true }.Start();

            if (TelvitorSettings.OpenInExplorer)
            {
                // Starting a process with a folder path opens that folder in the shell.
                System.Diagnostics.Process.Start(TelvitorSettings.SavePath);
            }

            // Completion may be raised off the UI thread, and SetDownloadButtonMode marshals the
            // change.
            SetDownloadButtonMode(VDownloadButton.VDownloadButtonMode.Start);
        }

        private void PlaySound()
        {
            try
            {
                using (SoundPlayer sound = new SoundPlayer(TelvitorResources.Success))
                    sound.PlaySync();
            }
            catch { }
        }

        private void StopDownloading()
        {
            // The flag is set before stopping, so any DownloadNext triggered by a stopping item
            // starts nothing.
            this.stoppedDownloading = true;

            foreach (MediaListviewItem item in this.lvItems.DownloadingItems)
            {
                item.Stop();
            }
        }

        private void SaveFile()
        {
            using (SaveFileDialog saveFile = new SaveFileDialog() { Filter = "Telvitor file (*.telvitor)|*.telvitor", DefaultExt = "telvitor", Title = "Choose a save location", FileName = "Telvitor downloads @ " + DateTime.Now.ToLongDateString() ?? "" })
            {
                bool saveAll = true;
                // The question comes before the file dialog, and only when downloaded or
                // downloading items exist.
                if ((this.lvItems.DownloadedItems.Count > 0 || this.lvItems.DownloadingItems.Count > 0))
                    if (MessageBox.Show("Do you want to save the downloaded and/or downloading items as well ?", "Save downloaded ?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        saveAll = false;

                if (saveFile.ShowDialog() == DialogResult.OK)
                {
                    using (StreamWriter sw = new StreamWriter(saveFile.OpenFile()))
                    {
                        foreach (MediaListviewItem item in this.lvItems.Items)
                        {
                            // Writes one link per line, the format ParseFile reads back. When
                            // saveAll is false, items that are downloaded, downloading or
                            // converting are left out.
                            if (saveAll || (!item.Downloaded && !item.Downloading && !item.Converting))
                                sw.WriteLine(item.Link);
                        }
                    }
                }
            }
        }

        private void OpenFile()
        {
            using (OpenFileDialog openFile = new OpenFileDialog() { Filter = "Telvitor file (*.telvitor)|*.telvitor", DefaultExt = "telvitor", Title = "Choose a save location" })
            {
                openFile.Title = "Choose a file";

                if (openFile.ShowDialog() == DialogResult.OK)
                {
                    // ParseFile runs on the UI thread here and accepts only paths ending in
                    // .telvitor.
                    this.ParseFile(openFile.FileName);
                }
            }
        }

        private delegate void SetStatusDelegate(string txt, int time);
        /// <summary>
        /// A duration of 0 sets static text. Any other value shows the text for that many
        /// milliseconds before the last static text returns.
        /// </summary>
        public void SetStatus(string txt, int duration)
        {
            if (lblStatus.InvokeRequired)
            {
                try
                {
                    lblStatus.Invoke(new SetStatusDelegate(SetStatus), txt, duration);
                }
                catch { }
            }
            else
            {
                // The font shrinks by 0.5 point per step until the text fits 8 pixels inside the
                // label both ways. Text 700 pixels wide at 17 points in a 639 pixel label shrinks
                // until it measures at most 631.
                Size m = TextRenderer.MeasureText(txt, lblStatus.Font);

                if (m.Width > lblStatus.Width - 8 || m.Height > lblStatus.Height - 8)
                {
                    while (m.Width > lblStatus.Width - 8 || m.Height > lblStatus.Height - 8)
                    {
                        // The old font is disposed only after the label has its new one.
                        using (Font old = lblStatus.Font)
                            lblStatus.Font = new Font(old.FontFamily, old.Size - .5f, old.Style);
                        m = TextRenderer.MeasureText(txt, lblStatus.Font);
                    }
                }
                else if (lblStatus.Font.Size != 17f)
                    using (Font old = lblStatus.Font)
                        lblStatus.Font = new Font(old.FontFamily, 17f, old.Style);

                if (duration == 0)
                {
                    // Static text is remembered for temporary messages to return to, and it
                    // replaces the label at once, even while a temporary one is showing.
                    this.previousStaticStatus = txt;
                    lblStatus.Text = txt;
                }
                else
                {
                    lblStatus.Text = txt;
                    // Counts temporary messages still waiting, and the count is read by
                    // restorePreviousStatus.
                    Interlocked.Increment(ref this.threadsRunning);
                    new Thread(delegate()
                    {
                        restorePreviousStatus(duration);
                    }).Start();
                }
            }
        }

        public void SetStatus(string txt)
        {
            SetStatus(txt, 0);
        }

        private string previousStaticStatus = "Waiting for user interaction ...";
        private int threadsRunning = 0;
        /// <summary>
        /// Only the thread whose decrement reaches zero restores the text. With message A for 5000
        /// ms at t=0 and B for 5000 ms at t=3000, at 5000 ms the count goes from 2 to 1 and B
        /// stays, and at 8000 ms it reaches 0 and the static text returns.
        /// </summary>
        private void restorePreviousStatus(int duration)
        {
            Thread.Sleep(duration);

            if (Interlocked.Decrement(ref this.threadsRunning) == 0)
            {
                // previousStaticStatus is read only now, so the latest static text is shown, even
                // one set during the wait.
                SetStatus(previousStaticStatus);
            }
        }

        /// <summary>
        /// Set by Stop and Cancel all, cleared by StartDownloading, and checked by DownloadNext
        /// before it starts anything.
        /// </summary>
        private bool stoppedDownloading = false;

        public void MatchMixcloudPlayInfo()
        {
            Regex.Matches(HttpProvider.GetClient().DownloadString("https://www.mixcloud.com/sampleuser/favorites/"), "<span[^><]+m-play-info.*?>", RegexOptions.Singleline);
        }

        #region threading
        /// <summary>
        /// One parser per media type, created in the constructor and chosen by Parse.
        /// </summary>
        private YouTubeItemParser ytbItemParser;
        private SoundCloudItemParser scItemParser;
        private FacebookItemParser fbItemParser;
        private MixcloudItemParser mcItemParser;
        #endregion

        #region News
        /// <summary>
        /// The download is asynchronous, and the result is handled in WC_DownloadStringCompleted.
        /// </summary>
        private void CheckNews()
        {
            WebClient wc = HttpProvider.GetClient();
            wc.DownloadStringCompleted += new DownloadStringCompletedEventHandler(WC_DownloadStringCompleted);
            wc.DownloadStringAsync(new Uri(Statics.WebsiteURL + "news.txt"));
        }

        private void WC_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // On success the downloaded text is turned into the news panel's sequences.
                this.newsPanel.TextSequences = this.newsPanel.DeserializeList(e.Result);
            }
            else
            {
                // On failure the window title is replaced, so the version set in the constructor
                // no longer shows.
                this.Text = "Welcome to Telvitor !";
            }
        }
        #endregion

        #region taskbar flash
        /// <summary>
        /// Marshals to the UI thread and flashes the window. Any exception is swallowed.
        /// </summary>
        private void BlinkWindow()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    Invoke(new Action(BlinkWindow));
                    return;
                }

                WindowBlinker.FlashWindowEx(this);
            }
            catch { }
        }
        #endregion

        #region windows events
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only these close reasons lead to the question. Closing for a Windows shutdown, for
            // example, skips it.
            if (e.CloseReason == CloseReason.None || e.CloseReason == CloseReason.TaskManagerClosing || e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.ApplicationExitCall)
            {
                if (this.lvItems.UndownloadedItems.Count > 0)
                {
                    if (MessageBox.Show("There are some items you have not downloaded yet.\r\nAre you sure you want to exit ?", "Exit", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        // Answering no cancels the close. Returning here also skips
                        // ClipboardNotification.Destroy, so monitoring goes on.
                        e.Cancel = true;
                        return;
                    }
                    else
                        StopDownloading();
                }
            }
            // Runs for every close that was not cancelled.
            ClipboardNotification.Destroy();
        }

        private void frmMain_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                String[] files = (String[])e.Data.GetData(DataFormats.FileDrop);

                // Each dropped path goes through ParseFile on the UI thread, and paths not ending
                // in .telvitor are skipped there.
                foreach (var file in files)
                {
                    this.ParseFile(file);
                }
            }
            catch { }
        }

        private void frmMain_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // Only file drops show the copy cursor. Anything else is refused, so DragDrop only
                // receives file lists.
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                    e.Effect = DragDropEffects.Copy;
                else
                    e.Effect = DragDropEffects.None;
            }
            catch { }
        }
        #endregion
    }
}
