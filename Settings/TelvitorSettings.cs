/*
 * Stores the application's user settings as named string values under HKCU\Software\Telvitor and
 * exposes each one as a static property of TelvitorSettings. Every setting getter except
 * MonitorClipboardExists calls GetString. When the value is absent, the getter calls SetString to
 * store a fixed default and returns that default. The numeric and enum getters also store the
 * default when the stored text does not parse. Every setter turns its value into text and calls
 * SetString. Booleans are kept as "1" or "0", numbers and both enums as the decimal text of their
 * number, and strings as given.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using System.IO;

namespace Telvitor.Settings
{
    /// <summary>
    /// The explicit numbers are what the DuplicateMode property stores and parses, so Overwrite is
    /// saved as "2". Renumbering a member would make values already in the registry read back as a
    /// different member.
    /// </summary>
    public enum DuplicateMode
    {
        KeepBoth = 1,
        Overwrite = 2,
        Cancel = 3
    }

    /// <summary>
    /// As with DuplicateMode, each number is the stored text: HighDefinition is saved as "5" and
    /// read back by a byte parse and a cast.
    /// </summary>
    public enum VideoQuality
    {
        Mobile = 1,
        Low = 2,
        Medium = 3,
        High = 4,
        HighDefinition = 5,
        InsaneDefinition = 6
    }

    /// <summary>
    /// Each setting is read straight from HKCU\Software\Telvitor on every access. Nothing is
    /// cached, so a change made by another process shows up on the next get. Getters write the
    /// default back when a value is missing or cannot be parsed, so even reading needs write access
    /// to that key, and registry exceptions reach the caller.
    /// </summary>
    public class TelvitorSettings
    {
        /// <summary>
        /// Returned by GetString. Succeeded is false only when the value name is absent, and
        /// Response is then empty. When the value is present, Response holds the value converted
        /// with ToString.
        /// </summary>
        public struct RegistryResponse
        {
            public bool Succeeded;
            public string Response;
        }

        #region Start

        /// <summary>
        /// Each p-prefixed field holds the registry value name for the property that follows it.
        /// Changing one of these strings makes the property ignore whatever was saved under the old
        /// name and store its default again on the next read.
        /// </summary>
        private static readonly string pSavePath = "SavePath";

        /// <summary>
        /// The only setting whose getter touches the file system: a stored folder that does not
        /// exist is created during the read.
        /// </summary>
        public static string SavePath
        {
            get
            {
                var save = GetString(pSavePath);
                if(save.Succeeded)
                {
                    // A stored path that is missing on disk is created on the spot. If
                    // CreateDirectory throws for any reason, for example an invalid path or no
                    // permission, the catch returns the user's Music folder for this one read.
                    if (!Directory.Exists(save.Response))
                    {
                        try
                        {
                            Directory.CreateDirectory(save.Response);
                        }
                        catch
                        {
                            // The fallback is returned without being stored, so the saved path
                            // stays as it was and the next read tries to create it again.
                            return Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                        }
                    }

                    return save.Response;
                }
                else
                {
                    // With no stored path, the Music folder path is written as the default without
                    // checking it exists. Later reads go through the Directory.Exists branch
                    // above.
                    string def = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                    SetString(pSavePath, def);
                    return def;
                }
            }
            set
            {
                // The assigned path is stored as is, with no existence check; the check and any
                // creation happen on the next get. Assigning null makes RegistryKey.SetValue throw
                // ArgumentNullException.
                SetString(pSavePath, value);
            }
        }

        private static readonly string pParseTitleAndArtist = "ParseTitleAndArtist";

        /// <summary>
        /// Gets and sets whether the ID3 tag should seperate the title and artist from the file if there is one (default true)
        /// </summary>
        public static bool ParseTitleAndArtist
        {
            get
            {
                // Boolean pattern shared by all flag settings: only the exact text "1" reads as
                // true. Any other stored text, such as "true", "yes" or "0", reads as false.
                // Unlike the numeric settings, that text is not replaced, because the default is
                // written only when the value is absent.
                var s = GetString(pParseTitleAndArtist);
                if (s.Succeeded)
                    return s.Response == "1";
                else
                {
                    // The first read on a fresh key stores "1", so every later read takes the
                    // Succeeded branch until the value is deleted.
                    SetString(pParseTitleAndArtist, "1");
                    return true;
                }
            }
            set
            {
                // The setter writes only "1" or "0", the two texts the getter is built around.
                if (value)
                    SetString(pParseTitleAndArtist, "1");
                else
                    SetString(pParseTitleAndArtist, "0");
            }
        }

        private static readonly string pDescriptionAsLyrics = "DescriptionAsLyrics";
        /// <summary>
        /// Gets and sets whether or not to save the user-inputted description as lyrics (default false)
        /// </summary>
        public static bool DescriptionAsLyrics
        {
            get
            {
                var d = GetString(pDescriptionAsLyrics);
                if (d.Succeeded)
                    return d.Response == "1";
                else
                {
                    // Writing "0" on the first read makes the setting visible in the registry even
                    // if the user never changes it.
                    SetString(pDescriptionAsLyrics, "0");
                    return false;
                }
            }
            set
            {
                if (value)
                    SetString(pDescriptionAsLyrics, "1");
                else
                    SetString(pDescriptionAsLyrics, "0");
            }
        }

        private static readonly string pDuplicateMode = "DuplicateMode";
        /// <summary>
        /// Gets or sets what TelvitorDownloader should do when it encounters a duplicate video (default is KeepBoth)
        /// </summary>
        public static DuplicateMode DuplicateMode
        {
            get
            {
                var s = GetString(pDuplicateMode);
                if(s.Succeeded)
                {
                    byte b;
                    // The text is parsed as a byte before the cast, so "2" reads as Overwrite.
                    // Text that is not a number or lies outside 0 to 255, such as "abc" or "300",
                    // fails the parse and falls to the branch below.
                    if (byte.TryParse(s.Response, out b))
                        return (DuplicateMode)b;
                    else
                    {
                        // Unlike the boolean settings, unparseable text is repaired by writing
                        // KeepBoth's number, "1", back over it.
                        SetString(pDuplicateMode, ((int)DuplicateMode.KeepBoth).ToString());
                        return DuplicateMode.KeepBoth;
                    }
                }
                else
                {
                    SetString(pDuplicateMode, ((int)DuplicateMode.KeepBoth).ToString());
                    return DuplicateMode.KeepBoth;
                }
            }
            set
            {
                // The enum is written as its number, so Cancel becomes "3", which is the form the
                // byte parse in the getter reads back.
                SetString(pDuplicateMode, ((int)value).ToString());
            }
        }

        private static readonly string pMaximumSimultaneousDownloads = "MaximumSimultaneousDownloads";
        /// <summary>
        /// Gets or sets the maximum simultaneous downloads allowed by TelvitorDownloader (default is 2)
        /// </summary>
        public static int MaximumSimultaneousDownloads
        {
            get
            {
                var s = GetString(pMaximumSimultaneousDownloads);
                if(s.Succeeded)
                {
                    int i;
                    // int.TryParse accepts any 32-bit integer text, including "0" or "-1", and
                    // returns it unchanged. Only text it rejects, such as "two", rewrites the
                    // stored value to "2".
                    if (int.TryParse(s.Response, out i))
                        return i;
                    else
                    {
                        SetString(pMaximumSimultaneousDownloads, "2");
                        return 2;
                    }
                }
                else
                {
                    SetString(pMaximumSimultaneousDownloads, "2");
                    return 2;
                }
            }
            set
            {
                SetString(pMaximumSimultaneousDownloads, value.ToString());
            }
        }

        private static readonly string pVideoFormat = "VideoFormat";
        /// <summary>
        /// Gets or sets the desired format to download video in (default 2)
        /// </summary>
        public static byte VideoFormat
        {
            get
            {
                var s = GetString(pVideoFormat);
                if(s.Succeeded)
                {
                    byte b;
                    // The byte parse limits what reads back to 0 through 255. Text such as "300"
                    // or "x" fails the parse, and "2" replaces it.
                    if (byte.TryParse(s.Response, out b))
                        return b;
                    else
                    {
                        SetString(pVideoFormat, "2");
                        return 2;
                    }
                }
                else
                {
                    SetString(pVideoFormat, "2");
                    return 2;
                }
            }
            set
            {
                // A byte 5 is stored as "5", just as the getter expects.
                SetString(pVideoFormat, value.ToString());
            }
        }

        private static readonly string pQuality = "Quality";
        /// <summary>
        /// Gets or sets the desired video/audio quality of the download
        /// </summary>
        public static VideoQuality VideoQuality
        {
            get
            {
                var s = GetString(pQuality);
                if(s.Succeeded)
                {
                    byte b;
                    // The parsed byte is cast to VideoQuality, so "4" reads as High.
                    if (byte.TryParse(s.Response, out b))
                        return (VideoQuality)b;
                    else
                    {
                        // ((int)VideoQuality.Medium).ToString() gives "3", so unparseable text is
                        // overwritten with Medium's number.
                        SetString(pQuality, ((int)VideoQuality.Medium).ToString());
                        return VideoQuality.Medium;
                    }
                }
                else
                {
                    SetString(pQuality, ((int)VideoQuality.Medium).ToString());
                    return VideoQuality.Medium;
                }
            }
            set
            {
                // Stored as the enum's number, for example VideoQuality.Mobile as "1", which the
                // byte parse above reads back.
                SetString(pQuality, ((int)value).ToString());
            }
        }

        private static readonly string pAddToiTunes = "AddToiTunes";
        /// <summary>
        /// Gets or sets whether the completed file should be added to iTunes (default true)
        /// </summary>
        public static bool AddToiTunes
        {
            get
            {
                var b = GetString(pAddToiTunes);
                if (b.Succeeded)
                    return b.Response == "1";
                else
                {
                    // On a fresh key the first read stores "1", so files count as to be added
                    // until the setting is changed.
                    SetString(pAddToiTunes, "1");
                    return true;
                }
            }
            set
            {
                if (value)
                    SetString(pAddToiTunes, "1");
                else
                    SetString(pAddToiTunes, "0");
            }
        }

        private static readonly string piTunesNewPlaylist = "iTunesNewPlaylist";
        /// <summary>
        /// Gets or sets whether the completed file should be added to a new iTunes playlist (Only enabled if AddToiTunes is true) (default false)
        /// </summary>
        public static bool iTunesNewPlaylist
        {
            get
            {
                var i = GetString(piTunesNewPlaylist);
                // This getter reads only its own value and does not consult AddToiTunes.
                if (i.Succeeded)
                    return i.Response == "1";
                else
                {
                    SetString(piTunesNewPlaylist, "0");
                    return false;
                }
            }
            set
            {
                if (value)
                    SetString(piTunesNewPlaylist, "1");
                else
                    SetString(piTunesNewPlaylist, "0");
            }
        }

        private static readonly string pConversionEnabled = "ConversionEnabled";
        /// <summary>
        /// Gets or sets whether conversion is enabled (default true)
        /// </summary>
        public static bool ConversionEnabled
        {
            get
            {
                var c = GetString(pConversionEnabled);
                if (c.Succeeded)
                    return c.Response == "1";
                else
                {
                    // Same "1"/"0" encoding as the other flags; an absent value stores and returns
                    // true.
                    SetString(pConversionEnabled, "1");
                    return true;
                }
            }
            set
            {
                if (value)
                    SetString(pConversionEnabled, "1");
                else
                    SetString(pConversionEnabled, "0");
            }
        }

        private static readonly string pDeleteOriginal = "DeleteOriginal";
        /// <summary>
        /// Gets or sets whether the original file should be deleted after conversion
        /// </summary>
        public static bool DeleteOriginal
        {
            get
            {
                var d = GetString(pDeleteOriginal);
                if (d.Succeeded)
                    return d.Response == "1";
                else
                {
                    // With no value stored, the getter treats it as true and saves "1", so after
                    // the first read originals count as to be deleted until set otherwise.
                    SetString(pDeleteOriginal, "1");
                    return true;
                }
            }
            set
            {
                if (value)
                    SetString(pDeleteOriginal, "1");
                else
                    SetString(pDeleteOriginal, "0");
            }
        }

        private static readonly string pConversionFormat = "ConversionFormat";
        /// <summary>
        /// Gets or sets the format to convert the downloaded videos (default 6)
        /// </summary>
        public static byte ConversionFormat
        {
            get
            {
                var d = GetString(pConversionFormat);
                if(d.Succeeded)
                {
                    byte b;
                    // Byte-parsed like VideoFormat. Absent or unparseable text is replaced by "6",
                    // which is then returned.
                    if (byte.TryParse(d.Response, out b))
                        return b;
                    else
                    {
                        SetString(pConversionFormat, "6");
                        return 6;
                    }
                }
                else
                {
                    SetString(pConversionFormat, "6");
                    return 6;
                }
            }
            set
            {
                SetString(pConversionFormat, value.ToString());
            }
        }

        private static readonly string pAudioBitrate = "AudioBitrate";
        /// <summary>
        /// The bitrate of the converted video (default 7)
        /// </summary>
        public static byte AudioBitrate
        {
            get
            {
                var d = GetString(pAudioBitrate);
                if (d.Succeeded)
                {
                    byte b;
                    // Byte-parsed, so only 0 through 255 reads back. Anything else is replaced by
                    // "7".
                    if (byte.TryParse(d.Response, out b))
                        return b;
                    else
                    {
                        SetString(pAudioBitrate, "7");
                        return 7;
                    }
                }
                else
                {
                    SetString(pAudioBitrate, "7");
                    return 7;
                }
            }
            set
            {
                SetString(pAudioBitrate, value.ToString());
            }
        }

        private static readonly string pOpenInExplorer = "OpenInExplorer";
        /// <summary>
        /// Gets or sets whether windows explorer should be opened when downloads complete (default false)
        /// </summary>
        public static bool OpenInExplorer
        {
            get
            {
                var o = GetString(pOpenInExplorer);
                if (o.Succeeded)
                    return o.Response == "1";
                else
                {
                    // Defaults to false, stored as "0" on the first read.
                    SetString(pOpenInExplorer, "0");
                    return false;
                }
            }
            set
            {
                if (value)
                    SetString(pOpenInExplorer, "1");
                else
                    SetString(pOpenInExplorer, "0");
            }
        }

        private static readonly string pPlaylistStartNumber = "PlaylistStartNumber";
        /// <summary>
        /// Gets or sets the starting point in the playlist
        /// </summary>
        public static int PlaylistStartNumber
        {
            get
            {
                var s = GetString(pPlaylistStartNumber);
                if(s.Succeeded)
                {
                    int i;
                    // Any integer text is returned unchanged. An absent value or text int.TryParse
                    // rejects stores and returns 1.
                    if (int.TryParse(s.Response, out i))
                        return i;
                    else
                    {
                        SetString(pPlaylistStartNumber, "1");
                        return 1;
                    }
                }
                else
                {
                    SetString(pPlaylistStartNumber, "1");
                    return 1;
                }
            }
            set
            {
                SetString(pPlaylistStartNumber, value.ToString());
            }
        }

        private static readonly string pPlaylistQuantity = "PlaylistQuantity";
        /// <summary>
        /// Gets or sets the number of videos to download from the playlist (default 25)
        /// </summary>
        public static int PlaylistQuantity
        {
            get
            {
                var s = GetString(pPlaylistQuantity);
                if(s.Succeeded)
                {
                    int i;
                    // Any integer text is returned as stored. Otherwise "25" is written and 25
                    // returned.
                    if (int.TryParse(s.Response, out i))
                        return i;
                    else
                    {
                        SetString(pPlaylistQuantity, "25");
                        return 25;
                    }
                }
                else
                {
                    SetString(pPlaylistQuantity, "25");
                    return 25;
                }
            }
            set
            {
                SetString(pPlaylistQuantity, value.ToString());
            }
        }

        private static readonly string pDownloadWholePlaylist = "DownloadWholePlaylist";
        /// <summary>
        /// Gets or sets whether or not to download the whole playlist without prompting (default true)
        /// </summary>
        public static bool DownloadWholePlaylist
        {
            get
            {
                var d = GetString(pDownloadWholePlaylist);
                if (d.Succeeded)
                    return d.Response == "1";
                else
                {
                    // An absent value is stored as "1", so the whole playlist is taken by default.
                    SetString(pDownloadWholePlaylist, "1");
                    return true;
                }
            }
            set
            {
                if (value)
                    SetString(pDownloadWholePlaylist, "1");
                else
                    SetString(pDownloadWholePlaylist, "0");
            }
        }

        private static readonly string pPlaylistUseAsDefault = "PlaylistUseAsDefault";
        /// <summary>
        /// Gets or sets whether or not to use the selected option in the playlist window as default (default true)
        /// </summary>
        public static bool PlaylistUseAsDefault
        {
            get
            {
                var u = GetString(pPlaylistUseAsDefault);
                if (u.Succeeded)
                    return u.Response == "1";
                else
                {
                    // First read stores "1"; any text other than "1" later reads as false.
                    SetString(pPlaylistUseAsDefault, "1");
                    return true;
                }
            }
            set
            {
                if (value)
                    SetString(pPlaylistUseAsDefault, "1");
                else
                    SetString(pPlaylistUseAsDefault, "0");
            }
        }

        private static readonly string pShowPlaylistWindow = "ShowPlaylistWindow";
        /// <summary>
        /// Gets or sets whether or not to show the playlist window (default true)
        /// </summary>
        public static bool ShowPlaylistWindow
        {
            get
            {
                var s = GetString(pShowPlaylistWindow);
                if (s.Succeeded)
                    return s.Response == "1";
                else
                {
                    // An absent value stores "1", so the window is shown until this is set to
                    // false.
                    SetString(pShowPlaylistWindow, "1");
                    return true;
                }
            }
            set
            {
                if (value)
                    SetString(pShowPlaylistWindow, "1");
                else
                    SetString(pShowPlaylistWindow, "0");
            }
        }

        private static readonly string pShowDownloadStats = "ShowDownloadStats";
        /// <summary>
        /// Gets or sets whether or not to show the download stats (default false)
        /// </summary>
        public static bool ShowDownloadStats
        {
            get
            {
                var s = GetString(pShowDownloadStats);
                if (s.Succeeded)
                    return s.Response == "1";
                else
                {
                    // An absent value stores "0", so stats stay hidden until this is set to true.
                    SetString(pShowDownloadStats, "0");
                    return false;
                }
            }
            set
            {
                if (value)
                    SetString(pShowDownloadStats, "1");
                else
                    SetString(pShowDownloadStats, "0");
            }
        }

        /// <summary>
        /// Both fields are public and writable. Their current values are used only as the defaults
        /// copied into the registry on the first read of SoundCloudClientID or SoundCloudiPhoneID.
        /// After that the stored value is returned, and later changes to these fields do not reach
        /// those getters.
        /// </summary>
        public static string CLIENT_ID = "YOUR_SOUNDCLOUD_CLIENT_ID";
        public static string IPHONE_ID = "YOUR_SOUNDCLOUD_IPHONE_CLIENT_ID";
        private static readonly string pSoundCloudClientID = "SoundCloudClientID";

        /// <summary>
        /// Gets or sets the SoundCloud Client ID
        /// </summary>
        public static string SoundCloudClientID
        {
            get
            {
                var s = GetString(pSoundCloudClientID);
                // Once any value exists, even one set to empty text, the stored text is returned
                // and CLIENT_ID is no longer consulted.
                if (s.Succeeded)
                    return s.Response;
                else
                {
                    // CLIENT_ID is read at this moment, so assigning it before the first read
                    // changes what gets stored.
                    var t = CLIENT_ID;
                    SetString(pSoundCloudClientID, t);
                    return t;
                }
            }
            set
            {
                SetString(pSoundCloudClientID, value);
            }
        }

        private static readonly string pSoundCloudiPhoneID = "SoundCloudiPhoneID";

        /// <summary>
        /// Gets or sets the SoundCloud iPhone Client ID
        /// </summary>
        public static string SoundCloudiPhoneID
        {
            get
            {
                var s = GetString(pSoundCloudiPhoneID);
                if (s.Succeeded)
                    return s.Response;
                else
                {
                    // As with the client ID, IPHONE_ID is read only when no value is stored, and
                    // that value is then saved.
                    var t = IPHONE_ID;
                    SetString(pSoundCloudiPhoneID, t);
                    return t;
                }
            }
            set
            {
                SetString(pSoundCloudiPhoneID, value);
            }
        }

        /// <summary>
        /// Reads the value directly instead of through GetString, so nothing is written. True means
        /// a MonitorClipboard value is present, whatever its text. Check it before the first
        /// MonitorClipboard get, because that getter stores "0" when the value is absent and this
        /// then returns true.
        /// </summary>
        public static bool MonitorClipboardExists
        {
            get
            {
                // CreateSubKey still creates the Software\Telvitor key when it is missing, so this
                // check also needs write access. GetValue with a null default returns null only
                // for an absent name.
                return Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Telvitor").GetValue(pMonitorClipboard, null) != null;
            }
        }

        private static readonly string pMonitorClipboard = "MonitorClipboard";
        public static bool MonitorClipboard
        {
            get
            {
                var s = GetString(pMonitorClipboard);
                if (s.Succeeded)
                    return s.Response == "1";
                else
                {
                    // On the first read an absent value becomes "0", which also makes
                    // MonitorClipboardExists return true from then on.
                    SetString(pMonitorClipboard, "0");
                    return false;
                }
            }
            set
            {
                if (value)
                    SetString(pMonitorClipboard, "1");
                else
                    SetString(pMonitorClipboard, "0");
            }
        }

        private static readonly string pUseProxy = "UseProxy";
        public static bool UseProxy
        {
            get
            {
                var s = GetString(pUseProxy);
                if (s.Succeeded)
                    return s.Response == "1";
                else
                {
                    // Defaults to false, stored as "0" the first time it is read.
                    SetString(pUseProxy, "0");
                    return false;
                }
            }
            set
            {
                if (value)
                    SetString(pUseProxy, "1");
                else
                    SetString(pUseProxy, "0");
            }
        }

        private static readonly string pUseSystemDefaultProxy = "UseSystemDefaultProxy";
        public static bool UseSystemDefaultProxy
        {
            get
            {
                // Read independently of UseProxy. Each flag has its own value, and this getter
                // does not look at the other.
                var s = GetString(pUseSystemDefaultProxy);
                if (s.Succeeded)
                    return s.Response == "1";
                else
                {
                    SetString(pUseSystemDefaultProxy, "0");
                    return false;
                }
            }
            set
            {
                if (value)
                    SetString(pUseSystemDefaultProxy, "1");
                else
                    SetString(pUseSystemDefaultProxy, "0");
            }
        }

        private static readonly string pProxyAddress = "ProxyAddress";
        public static string ProxyAddress
        {
            get
            {
                var s = GetString(pProxyAddress);
                if (s.Succeeded)
                    return s.Response;
                else
                {
                    // Empty text is stored as the default. From then on the value counts as
                    // present, so later reads return it without rewriting.
                    var t = string.Empty;
                    SetString(pProxyAddress, t);
                    return t;
                }
            }
            set
            {
                // Assigning null makes RegistryKey.SetValue throw ArgumentNullException, just as
                // for SavePath.
                SetString(pProxyAddress, value);
            }
        }

        private static readonly string pProxyPort = "ProxyPort";
        public static int ProxyPort
        {
            get
            {
                var s = GetString(pProxyPort);
                if (s.Succeeded)
                {
                    int i;
                    // Any integer text is accepted, so "8080" reads as 8080. Text such as "abc" is
                    // replaced by "80".
                    if (int.TryParse(s.Response, out i))
                        return i;
                    else
                    {
                        SetString(pProxyPort, "80");
                        return 80;
                    }
                }
                else
                {
                    SetString(pProxyPort, "80");
                    return 80;
                }
            }
            set
            {
                SetString(pProxyPort, value.ToString());
            }
        }

        private static readonly string pSaveMetaData = "SaveMetaData";
        /// <summary>
        /// Gets or sets whether to save the meta data to the file
        /// </summary>
        public static bool SaveMetaData
        {
            get
            {
                var s = GetString(pSaveMetaData);
                if (s.Succeeded)
                    return s.Response == "1";
                else
                {
                    // An absent value stores "1", so metadata is saved by default.
                    SetString(pSaveMetaData, "1");
                    return true;
                }
            }
            set
            {
                if (value)
                    SetString(pSaveMetaData, "1");
                else
                    SetString(pSaveMetaData, "0");
            }
        }

        /// <summary>
        /// Opens the key with CreateSubKey rather than OpenSubKey, so a missing "Software\Telvitor"
        /// key is created here and a read never fails for that reason. Only an absent value gives
        /// Succeeded = false. A stored empty string still counts as success, and that empty text is
        /// passed to the caller.
        /// </summary>
        private static RegistryResponse GetString(string toSearch)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Telvitor");
            // A value written by another tool with a non-string registry type still comes back as
            // text through ToString, so a DWORD 1 reads as "1" and a flag stored that way still
            // reads as true.
            var v = key.GetValue(toSearch, null);
            if (v == null)
                return new RegistryResponse() { Succeeded = false, Response = string.Empty };
            else
                return new RegistryResponse() { Succeeded = true, Response = v.ToString() };
        }

        /// <summary>
        /// Writes under the same key GetString reads, creating it if needed.
        /// RegistryValueKind.String makes SetValue store the object's ToString text, so an int 25
        /// is saved as "25".
        /// </summary>
        private static void SetString(string name, object toSet)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Telvitor");
            // A value that already exists under this name is replaced, whatever registry type it
            // had before, so every value this class writes ends up as a string.
            key.SetValue(name, toSet, RegistryValueKind.String);
        }

        #endregion
    }
}
