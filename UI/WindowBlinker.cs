/*
 * Wraps the Win32 FlashWindowEx call so a form can ask for attention.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Telvitor.UI
{
    /// <summary>
    /// Flashes the window's taskbar button until the window comes to the foreground.
    /// </summary>
    public static class WindowBlinker
    {
        /// <summary>
        /// Sequential layout matches the native FLASHWINFO, so it can be passed by reference.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct FLASHWINFO
        {
            public UInt32 cbSize;
            public IntPtr hwnd;
            public UInt32 dwFlags;
            public UInt32 uCount;
            public UInt32 dwTimeout;
        }

        private const UInt32 FLASHW_ALL = 3;
        private const UInt32 FLASHW_TIMERNOFG = 12;

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

        public static bool FlashWindowEx(Form form)
        {
            FLASHWINFO fInfo = new FLASHWINFO();
            // The native call needs cbSize set to the marshalled size of the structure.
            fInfo.cbSize = Convert.ToUInt32(Marshal.SizeOf(fInfo));
            // Reading Handle creates the window handle if it does not exist yet.
            fInfo.hwnd = form.Handle;
            // FLASHW_ALL flashes both caption and taskbar button; FLASHW_TIMERNOFG keeps flashing
            // until the window comes to the foreground.
            fInfo.dwFlags = FLASHW_ALL | FLASHW_TIMERNOFG;
            fInfo.uCount = UInt32.MaxValue;
            // A zero timeout uses the default cursor blink rate.
            fInfo.dwTimeout = 0;

            return FlashWindowEx(ref fInfo);
        }
    }
}
