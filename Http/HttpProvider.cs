/*
 * Builds WebClient and HttpWebRequest objects that share one proxy policy read from
 * TelvitorSettings and a fixed browser-like User-Agent, and uses one such client to test
 * connectivity. Both factories choose the proxy the same way: the system default proxy, an
 * explicit address and port, or none. If building the explicit proxy throws, the object goes out
 * with no proxy instead of failing.
 */
using System.Text;
using System.Net;
using Telvitor.Settings;

namespace Telvitor.Http
{
    public static class HttpProvider
    {
        /// <summary>
        /// Returns a new client on each call; the caller owns it and must dispose it.
        /// </summary>
        public static WebClient GetClient()
        {
            WebClient wc = new WebClient();

            if (TelvitorSettings.UseProxy)
            {
                if (TelvitorSettings.UseSystemDefaultProxy)
                {
                    wc.Proxy = WebRequest.DefaultWebProxy;
                }
                else
                {
                    try
                    {
                        // If the WebProxy constructor rejects the configured address or port, the
                        // catch below falls back to a direct connection and the error is not
                        // surfaced.
                        wc.Proxy = new WebProxy(TelvitorSettings.ProxyAddress, TelvitorSettings.ProxyPort);
                    }
                    catch
                    {
                        wc.Proxy = null;
                    }
                }
            }
            else
            {
                wc.Proxy = null;
            }
            // UTF-8 governs how the client's string-based methods encode uploads and decode
            // downloaded text.
            wc.Encoding = Encoding.UTF8;
            wc.Headers.Add(System.Net.HttpRequestHeader.UserAgent, "Mozilla/5.0 (Windows NT 6.1) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/41.0.2228.0 Safari/537.36");
            return wc;
        }

        /// <summary>
        /// Applies the same proxy rules as GetClient to a single request; callers set the method,
        /// range and keep-alive themselves.
        /// </summary>
        public static HttpWebRequest GetRequest(string url)
        {
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);

            if (TelvitorSettings.UseProxy)
            {
                if (TelvitorSettings.UseSystemDefaultProxy)
                {
                    request.Proxy = WebRequest.DefaultWebProxy;
                }
                else
                {
                    try
                    {
                        request.Proxy = new WebProxy(TelvitorSettings.ProxyAddress, TelvitorSettings.ProxyPort);
                    }
                    catch
                    {
                        request.Proxy = null;
                    }
                }
            }
            else
            {
                request.Proxy = null;
            }
            request.UserAgent = "Mozilla/5.0 (Windows NT 6.1) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/41.0.2228.0 Safari/537.36";
            return request;
        }


        /// <summary>
        /// Returns true only if a stream to a fixed external site opens through the configured
        /// proxy. Any exception, whether DNS, proxy, timeout or HTTP status, yields false. The
        /// stream is disposed without being read.
        /// </summary>
        public static bool HasInternetConnection()
        {
            try
            {
                using (WebClient client = HttpProvider.GetClient())
                using (client.OpenRead("http://www.google.com"))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
