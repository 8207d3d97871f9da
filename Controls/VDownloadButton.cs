/*
 * Draws a square clickable button in one of three modes: a start image on green, a stop image on
 * red, or an animated loader on orange. Each background turns a shade darker while the mouse is
 * over it. Changing Mode only repaints; the paint pass registers the loader with ImageAnimator on
 * entering Busy and unregisters it on leaving. Each frame change triggers another repaint, which
 * advances the frame, and Dispose unregisters the loader as well.
 */
using System;
using System.Windows.Forms;
using Telvitor.Resources;
using System.Drawing;

namespace Telvitor.Controls
{
    public class VDownloadButton : Control
    {
        public enum VDownloadButtonMode
        {
            Start,
            Stop,
            Busy
        }
        /// <summary>
        /// Tracks whether OnFrameChanged is registered with ImageAnimator, so Animate runs once per
        /// entry into Busy rather than on every repaint.
        /// </summary>
        bool animating = false;
        private VDownloadButtonMode mode;
        public VDownloadButtonMode Mode
        {
            get { return mode; }
            // Invalidate defers starting or stopping the animation to the next OnPaint, which
            // compares Mode against the animating flag.
            set { mode = value; Invalidate(); }
        }
        protected override Size DefaultSize
        {
            get
            {
                return new Size(50, 50);
            }
        }
        public bool IsHot
        {
            get;
            private set;
        }
        private Image animatedLoader = TelvitorResources.Busy_Loader;
        public VDownloadButton()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.Selectable | ControlStyles.UserMouse, true);
            this.Cursor = Cursors.Hand;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Registration happens during painting rather than in the Mode setter, so a button
            // that is never painted never starts the animation.
            if (!animating)
            {
                if (Mode == VDownloadButtonMode.Busy)
                {
                    ImageAnimator.Animate(animatedLoader, OnFrameChanged);
                    animating = true;
                }
            }
            if (Mode != VDownloadButtonMode.Busy)
            {
                // Runs on every non-Busy paint, even when nothing is registered; resetting
                // animating lets a later switch back to Busy register again.
                ImageAnimator.StopAnimate(animatedLoader, OnFrameChanged);
                animating = false;
            }
            switch (Mode)
            {
                case VDownloadButtonMode.Start:
                    // The image is inset 5 pixels on each side: at the default 50 by 50 it fills a
                    // 40 by 40 square at (5, 5).
                    e.Graphics.DrawImage(TelvitorResources.Start, new Rectangle(5, 5, Width - 10, Height - 10));
                    break;
                case VDownloadButtonMode.Stop:
                    e.Graphics.DrawImage(TelvitorResources.Stop, new Rectangle(5, 5, Width - 10, Height - 10));
                    break;
                case VDownloadButtonMode.Busy:
                    // UpdateFrames moves the loader to the frame due now; OnFrameChanged's
                    // Invalidate is what brings painting back here for each new frame.
                    ImageAnimator.UpdateFrames();
                    e.Graphics.DrawImage(animatedLoader, new Rectangle(5, 5, Width - 10, Height - 10));
                    break;
                default: break;
            }
        }
        private void OnFrameChanged(object sender, EventArgs e)
        {
            Invalidate();
        }
        protected override void Dispose(bool disposing)
        {
            // Unregisters the callback so ImageAnimator stops invalidating this control after
            // disposal.
            if (disposing) ImageAnimator.StopAnimate(animatedLoader, OnFrameChanged);
            base.Dispose(disposing);
        }
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
            switch (Mode)
            {
                case VDownloadButtonMode.Start:
                    // Only the clip rectangle is filled, and hover picks the darker colour of each
                    // pair.
                    using (SolidBrush brush = new SolidBrush((IsHot) ? Color.FromArgb(0, 160, 0) : Color.FromArgb(0, 180, 0))) pevent.Graphics.FillRectangle(brush, pevent.ClipRectangle);
                    break;
                case VDownloadButtonMode.Stop:
                    using (SolidBrush brush = new SolidBrush((IsHot) ? Color.FromArgb(200, 0, 0) : Color.FromArgb(220, 0, 0))) pevent.Graphics.FillRectangle(brush, pevent.ClipRectangle);
                    break;
                case VDownloadButtonMode.Busy:
                    using (SolidBrush brush = new SolidBrush((IsHot) ? Color.FromArgb(245, 90, 0) : Color.FromArgb(255, 100, 0))) pevent.Graphics.FillRectangle(brush, pevent.ClipRectangle);
                    break;
                default: break;
            }
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            IsHot = true;
            Invalidate();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            IsHot = false;
            Invalidate();
        }
    }
}
