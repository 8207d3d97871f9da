using System;

namespace Telvitor.UI
{
    public delegate void HasInternetConnectionDelegate(Boolean hasInternet);

    public delegate void DownloadCompletedDelegate(MediaListviewItem item);

    public delegate void ReadyToDownloadNextDelegate(MediaListviewItem item);
}
