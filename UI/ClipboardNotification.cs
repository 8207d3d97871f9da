using System;
using System.Windows.Forms;

namespace Telvitor.UI
{
    /// <summary>
    /// Raises ClipboardUpdate on the UI thread when the clipboard's text changes. A Windows Forms
    /// timer compares the text twice a second, which works on every platform Windows Forms runs on.
    /// </summary>
    public static class ClipboardNotification
    {
        public static event EventHandler ClipboardUpdate;

        private static Timer timer;
        private static string lastText;

        static ClipboardNotification()
        {
            // The text present at start is not a change.
            lastText = GetText();
            timer = new Timer() { Interval = 500 };
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        private static string GetText()
        {
            try
            {
                return Clipboard.ContainsText() ? Clipboard.GetText() : String.Empty;
            }
            catch
            {
                return lastText;
            }
        }

        private static void timer_Tick(object sender, EventArgs e)
        {
            string text = GetText();
            if (text != lastText)
            {
                lastText = text;
                if (ClipboardUpdate != null && text != String.Empty)
                    ClipboardUpdate(null, EventArgs.Empty);
            }
        }

        public static void Destroy()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
