using System;
using System.Windows.Forms;
using System.Threading;

namespace Telvitor.UI
{
    class HttpConnectivity
    {
        public static void HasInternetConnectionAsync(Control invokingControl, HasInternetConnectionDelegate invokingDelegate)
        {

            // Create a wrapper around the external class in a separate thread
            new Thread(() => HasInternetConnectionAsyncThread(invokingControl, invokingDelegate)) { IsBackground = true }.Start();

        }

        private static void HasInternetConnectionAsyncThread(Control invokingControl, HasInternetConnectionDelegate invokingDelegate)
        {
            // The check runs before the try, so an exception from the provider is not caught and
            // ends this background thread.
            Boolean hasInternetConnection = Http.HttpProvider.HasInternetConnection();

            try
            {
                // Prevent exceptions when the form is closed before the thread finishes
                if (!invokingControl.IsHandleCreated)
                {
                    return;
                }

                // Execute the given delegate by invoking it on a control, so UI is updated on the UI thread
                invokingControl.Invoke(invokingDelegate, new object[] { hasInternetConnection });
            }
            catch
            {
                // Exception because form no longer exists => No internet connectivity available anyway
            }
        }
    }
}
