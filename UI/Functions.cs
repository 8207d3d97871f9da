/*
 * Stateless helpers used by the UI: ParseSeconds and SizeToString turn durations and byte counts
 * into short labels, ValidateFilename strips characters not allowed in file names, and
 * ImageToByteArray encodes a bitmap as JPEG bytes.
 */
using System;
using System.Linq;
using System.Drawing;

namespace Telvitor.UI
{
    public static class Functions
    {
        public static string ParseSeconds(int totalseconds)
        {
            // Integer division truncates at each step: 3725 gives 1 hour, 62 - 60 = 2 minutes and
            // 3725 - 3600 - 120 = 5 seconds, so "1:02:05"; with zero hours the hour part is
            // dropped, so 125 gives "02:05".
            int hours = totalseconds / 60 / 60;
            int minutes = totalseconds / 60 - hours * 60;
            int seconds = totalseconds - hours * 60 * 60 - minutes * 60;
            if (hours == 0)
            {
                return minutes.ToString("00") + ":" + seconds.ToString("00");
            }
            else
            {
                return hours.ToString() + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
            }
        }

        public static string ValidateFilename(string filename)
        {
            // All invalid file name characters, escaped, form one regex character class, so every
            // occurrence of any of them is removed rather than replaced.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(string.Format("[{0}]", System.Text.RegularExpressions.Regex.Escape(new string(System.IO.Path.GetInvalidFileNameChars()))));
            return regex.Replace(filename, string.Empty);
        }

        public static byte[] ImageToByteArray(Bitmap img)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        public static string SizeToString(long size)
        {
            float bytes = size;
            // Thresholds are strict and decimal rather than 1024-based: 1000 stays "1000.00 B" and
            // 1500 becomes "1.50 kB", with the number of decimals taken from the current culture's
            // "F" format.
            if (bytes > 1000)
            {
                if (bytes > 1000 * 1000)
                {
                    if (bytes > 1000 * 1000 * 1000)
                    {
                        return ((decimal)(bytes / 1000 / 1000 / 1000)).ToString("F") + " GB";
                    }
                    else
                    {
                        return ((decimal)(bytes / 1000 / 1000)).ToString("F") + " MB";
                    }
                }
                else
                {
                    return ((decimal)(bytes / 1000)).ToString("F") + " kB";
                }
            }
            else
            {
                return bytes.ToString("F") + " B";
            }
        }
    }
}
