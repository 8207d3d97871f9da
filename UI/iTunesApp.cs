/*
 * Wraps the iTunes COM automation object to put downloaded files into the iTunes library or into a
 * newly created playlist. IsInstalled checks the registry without touching COM, while AddToITunes
 * is the main entry point: it creates a wrapper, optionally a playlist, then adds each eligible
 * entry's file, and its using block releases the COM objects through Dispose. CreatePlaylist must
 * run before AddToPlaylist, since the playlist field stays null until then.
 */
using iTunesLib;
using System;
using Telvitor.Settings;
using Telvitor.Converter;
using System.Runtime.InteropServices;

namespace Telvitor.UI
{
    public class iTunesApp : IDisposable
    {
        /// <summary>
        /// The COM application object and the optional playlist; both are released in Dispose.
        /// </summary>
        private iTunesLib.iTunesApp pApp;
        private IITUserPlaylist iTunesPlaylist;

        public void Dispose()
        {
            // FinalReleaseComObject drops every runtime reference count at once, so neither object
            // may be used after Dispose.
            if (pApp != null)
            {
                if (iTunesPlaylist != null)
                {
                    Marshal.FinalReleaseComObject(iTunesPlaylist);
                }
                Marshal.FinalReleaseComObject(pApp);
            }
        }

        public static bool IsInstalled()
        {
            // On a 64-bit system the key may sit in the view the process sees by default, in the
            // 32-bit Wow6432Node view, or in the 64-bit view opened explicitly; finding any one of
            // the three counts as installed.
            if (Environment.Is64BitOperatingSystem)
            {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Apple Computer, Inc.\iTunes"),
                    wowKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Apple Computer, Inc.\iTunes"),
                    baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64),
                    key64 = baseKey.OpenSubKey(@"SOFTWARE\Apple Computer, Inc.\iTunes"))
                {
                    if (key == null && wowKey == null && key64 == null)
                    {
                        return false;
                    }
                }
            }
            else
            {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Apple Computer, Inc.\iTunes"))
                {
                    if (key == null)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public iTunesApp()
        {
            // Instantiates the iTunes COM class; a failure here throws out of the constructor,
            // which AddToITunes catches and reports as false.
            pApp = new iTunesLib.iTunesAppClass();
        }

        public void CreatePlaylist()
        {
            // The playlist name combines a fixed prefix with the current short date and time in
            // the user's culture, so calls within the same minute can produce identical names.
            iTunesPlaylist = (IITUserPlaylist)pApp.CreatePlaylist("Telvitor " + DateTime.Now.ToShortDateString() + " @ " + DateTime.Now.ToShortTimeString());
        }

        public void AddToPlaylist(string file)
        {
            // Throws NullReferenceException unless CreatePlaylist ran first.
            iTunesPlaylist.AddFile(file);
        }

        public void Add(string file)
        {
            // Adds the file straight to the main library, without any playlist.
            pApp.LibraryPlaylist.AddFile(file);
        }

        /// <summary>
        /// Adds the downloaded and converted items to iTunes playlist
        /// </summary>
        /// <param name="items">Items to add to the Telvitor Playlist in iTunes.</param>
        /// <returns>True if action succeeds, otherwise false.</returns>
        public static Boolean AddToITunes(MediaListviewItem[] items)
        {
            try
            {
                // Any exception, including a COM failure partway through, returns false; entries
                // handled before it keep AddedToItunes set, so a partial add is not rolled back.
                using (iTunesApp itunesApp = new iTunesApp())
                {
                    // Check if a new playlist should be created
                    if (TelvitorSettings.iTunesNewPlaylist)
                    {
                        itunesApp.CreatePlaylist();
                    }

                    // Entries that match no branch are skipped and keep whatever AddedToItunes
                    // value they had.
                    foreach (MediaListviewItem item in items)
                    {
                        // Converted entries with an audio format are added as SavePath, a
                        // backslash, RealFilename and the format's extension, for example
                        // RealFilename "song" with mp3 gives SavePath + "\song.mp3".
                        if (item.Convert &&
                            (item.ConversionFormat == ConversionType.mp3 ||
                             item.ConversionFormat == ConversionType.m4a ||
                             item.ConversionFormat == ConversionType.ogg ||
                             item.ConversionFormat == ConversionType.wav))
                        {
                            // Converted sound file
                            if (TelvitorSettings.iTunesNewPlaylist)
                            {
                                itunesApp.AddToPlaylist(TelvitorSettings.SavePath + "\\" + item.RealFilename + "." + ConversionTypes.ToString(item.ConversionFormat));
                            }
                            else
                            {
                                itunesApp.Add(TelvitorSettings.SavePath + "\\" + item.RealFilename + "." + ConversionTypes.ToString(item.ConversionFormat));
                            }
                            item.AddedToItunes = true;
                        }
                        else if (!item.Convert && item.GetType() == typeof(SoundCloudListiewItem))
                        {
                            // Normal sound file
                            if (TelvitorSettings.iTunesNewPlaylist)
                            {
                                // Unconverted SoundCloud entries, matched by exact type, are added
                                // with a fixed .mp3 extension.
                                itunesApp.AddToPlaylist(TelvitorSettings.SavePath + "\\" + item.RealFilename + ".mp3");
                            }
                            else
                            {
                                itunesApp.Add(TelvitorSettings.SavePath + "\\" + item.RealFilename + ".mp3");
                            }
                            item.AddedToItunes = true;
                        }
                        else if (item.GetType() == typeof(YouTubeListviewItem))
                        {
                            // Video
                            YouTubeListviewItem youtubeitem = (YouTubeListviewItem)item;
                            // A YouTube item counts as video when it is unconverted and its chosen
                            // quality is an MP4, or when it is converted to mp4. Other
                            // conversions were handled by the first branch.
                            if (!youtubeitem.Convert && youtubeitem.Item.Qualities[youtubeitem.SelectedVideoQuality].Container == Parser.DownloadType.MP4 ||
                                youtubeitem.ConversionFormat == ConversionType.mp4)
                            {
                                if (TelvitorSettings.iTunesNewPlaylist)
                                {
                                    itunesApp.AddToPlaylist(TelvitorSettings.SavePath + "\\" + item.RealFilename + ".mp4");
                                }
                                else
                                {
                                    itunesApp.Add(TelvitorSettings.SavePath + "\\" + item.RealFilename + ".mp4");
                                }
                                item.AddedToItunes = true;
                            }
                        }
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
