using System;
using System.Windows.Forms;
using Telvitor.Resources;
using System.Drawing;

namespace Telvitor.Controls
{
    /// <summary>
    /// Square button that paints a gear over a grey background, darker while the mouse is over it.
    /// </summary>
    public class VSettingsButton : Control
    {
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
        public VSettingsButton()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.Selectable | ControlStyles.UserMouse, true);
            this.Cursor = Cursors.Hand;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawImage(TelvitorResources.Settings, new Rectangle(5, 5, Width - 10, Height - 10));
        }
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
            pevent.Graphics.FillRectangle(new SolidBrush((IsHot) ? Color.FromArgb(90, 90, 90) : Color.FromArgb(110, 110, 110)), pevent.ClipRectangle);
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
