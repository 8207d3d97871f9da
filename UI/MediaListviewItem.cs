/*
 * Abstract base for one media entry in the list: it wraps a parsed media item, holds the download,
 * conversion and error flags that MediaListview filters on, and repaints when they change.
 * Subclasses supply downloading, conversion, file paths, meta info and menus, while the base
 * raises DownloadCompleted when an active download ends through SetError or SetCancelled, and
 * starts a drag through the owning MediaListview when the mouse moves with a button pressed.
 * Downloading, Converting, Downloaded and Percentage may be set from another thread because their
 * setters go through Redraw, which marshals to the UI thread.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Telvitor.Converter;
using Telvitor.Logger;
using Telvitor.Parser;
using Telvitor.Resources;
using Telvitor.Settings;

namespace Telvitor.UI
{
    public abstract class MediaListviewItem : Controls.VListviewItem
    {
        public event DownloadCompletedDelegate DownloadCompleted;
        public event ReadyToDownloadNextDelegate ReadyToDownloadNext;

        /// <summary>
        /// The parsed media item behind this entry; Link dereferences it directly, while ID returns
        /// an empty string when it is null.
        /// </summary>
        protected MediaItem item;
        protected Boolean drawMetaInfo;

        #region Public Properties

        public String Link { get { return this.item.Link; } }

        private Boolean isError = false;
        /// <summary>
        /// These setters only invalidate, unlike the progress flags below, so the repaint waits for
        /// the next paint cycle instead of happening immediately.
        /// </summary>
        public Boolean IsError { get { return this.isError; } set { this.isError = value; this.Invalidate(); } }

        private Boolean isCancelled = false;
        public Boolean IsCancelled { get { return this.isCancelled; } set { this.isCancelled = value; this.Invalidate(); } }
        public String Error { get; set; }

        private Boolean downloading = false;
        public Boolean Downloading
        {
            get
            {
                return this.downloading;
            }
            set
            {
                this.downloading = value;
                Redraw();
            }
        }

        private Boolean converting;
        public Boolean Converting
        {
            get
            {
                return this.converting;
            }
            set
            {
                this.converting = value;
                Redraw();
            }
        }

        private Boolean downloaded = false;
        public Boolean Downloaded
        {
            get
            {
                return this.downloaded;
            }
            set
            {
                this.downloaded = value;
                Redraw();
            }
        }

        public Boolean Convert { get; set; }

        public ConversionType ConversionFormat { get; set; }

        private Int32 percentage = 0;
        public Int32 Percentage { get { return this.percentage; } set { this.percentage = value; this.Redraw(); } }
        public MetaInfo MetaInfo { get; set; }

        public String Filename
        {
            get
            {
                // Exact type comparison, so a subclass of one of these item types does not match
                // and falls through to the literal "filename"; each title is passed through
                // ValidateFilename to strip characters not allowed in file names.
                if (this.item.GetType() == typeof(SoundCloudItem))
                {
                    return Functions.ValidateFilename(((SoundCloudItem)this.item).Title);
                }
                else if (this.item.GetType() == typeof(YouTubeItem))
                {
                    return Functions.ValidateFilename(((YouTubeItem)this.item).Title);
                }
                else if (this.item.GetType() == typeof(FacebookItem))
                {
                    return Functions.ValidateFilename(((FacebookItem)this.item).Title);
                }
                else if (this.item.GetType() == typeof(MixcloudItem))
                {
                    return Functions.ValidateFilename(((MixcloudItem)this.item).Title);
                }
                return "filename";
            }
        }

        public String RealFilename { get; set; }

        public String ID
        {
            get
            {
                if (this.item != null)
                {
                    return this.item.ID;
                }
                return "";
            }
        }

        protected FFMPEGConverter ffmpegConverter;

        public Boolean AddedToItunes { get; set; }

        public Boolean IsManuallyStopped { get; set; }

        #endregion

        /// <summary>
        /// Downloads the media item.
        /// </summary>
        public abstract void Download();

        /// <summary>
        /// Starts the item's conversion
        /// </summary>
        protected abstract void StartConversion();

        /// <summary>
        /// Gets the item's file path, based on the conversion settings
        /// </summary>
        public abstract String GetFilePath();

        /// <summary>
        /// Used for initial loading only. Fill the list item with metainformation.
        /// </summary>
        public abstract void SetMetaInfo(Boolean initialize);


        /// <summary>
        /// Tells the list item to download and show its default image. Should only be called from the normal application process.
        /// </summary>
        public abstract void DownloadDefaultImage();

        public MediaListviewItem(MediaItem item)
            : base()
        {
            // The item is stored before the abstract calls below because their overrides run here,
            // before the subclass constructor body, and can rely only on what the base has set.
            this.item = item;
            this.DrawSelection = false;
            this.DrawSeperator = false;
            this.Height = 99;
            // The conversion choice is copied from the settings at creation, so later settings
            // changes affect only entries created afterwards.
            this.Convert = TelvitorSettings.ConversionEnabled;
            this.ConversionFormat = (ConversionType)TelvitorSettings.ConversionFormat;
            this.SetMetaInfo(true);

            this.SetMenuStrip();
        }

        public abstract void SetMenuStrip();

        /// <summary>
        /// Stops the download. Sets manual stop = true
        /// </summary>
        public virtual void Stop()
        {
            // Only sets the flag here; it keeps the entry out of ReadyForDownloadItems until Reset
            // clears it.
            this.IsManuallyStopped = true;
        }

        public virtual void Reset()
        {
            this.Downloading = false;
            this.IsManuallyStopped = false;
            this.Downloaded = false;
            this.Converting = false;
            // Writes the field directly, so IsError's setter does not invalidate; the Percentage
            // assignment that follows repaints anyway.
            this.isError = false;
            this.Percentage = 0;
        }

        protected void RaiseDownloadCompleted()
        {
            if (DownloadCompleted != null)
            {
                DownloadCompleted(this);
            }
        }

        protected void RaiseReadyToDownloadNext()
        {
            if (ReadyToDownloadNext != null)
            {
                ReadyToDownloadNext(this);
            }
        }

        public void SetError(String msg)
        {
            this.Error = msg;
            this.IsError = true;
            // DownloadCompleted is raised only when a download was active, and Downloading is
            // cleared first, so a repeated call does not raise it again and listeners already see
            // Downloading as false.
            if (this.Downloading)
            {
                this.Downloading = false;
                RaiseDownloadCompleted();
            }
        }

        public void SetCancelled()
        {
            // Resets progress to zero and marks the entry cancelled; completion is then reported
            // in the same way as in SetError.
            this.Error = "Download cancelled";
            this.Percentage = 0;
            this.IsCancelled = true;
            if (this.Downloading)
            {
                this.Downloading = false;
                RaiseDownloadCompleted();
            }
        }

        protected void Redraw()
        {
            try
            {
                // From a worker thread, Invoke blocks until the UI thread has run Redraw itself;
                // Update then paints at once instead of waiting for the message queue. Exceptions
                // are swallowed, for example when the control's handle no longer exists.
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action(this.Redraw));
                }
                else
                {
                    this.Invalidate();
                    this.Update();
                }
            }
            catch { }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseDown" /> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs" /> that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.isMouseDown = true;
        }

        private Boolean isMovingDrag;
        private Boolean isMouseDown;
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseMove" /> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs" /> that contains the event data.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // A drag is attempted only on the first move after a button press; isMovingDrag is set
            // even when the entry is not eligible, so no drag starts for the rest of that press.
            if (!this.isMovingDrag && this.isMouseDown)
            {
                // Only move media listview items that are downloaded.
                if (this.Downloaded && !this.Converting && this.Owner != null && this.Owner.GetType() == typeof(MediaListview))
                {
                    // Since there can be moved more items than one, let the owner handle this.
                    ((MediaListview)this.Owner).HandleDrag(this);
                }
                this.isMovingDrag = true;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Releasing the button clears both flags so that the next press can start a new drag.
            this.isMovingDrag = false;
            this.isMouseDown = false;
        }
    }
}
