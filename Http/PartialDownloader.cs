/*
 * Downloads one URI to a local file in fixed-size ranged GET requests chained through asynchronous
 * callbacks, and raises progress and completion events. When no size is known, a HEAD request runs
 * first. StartDownloading then recreates the file, and DownloadPart requests the range at
 * byteOffset. DownloadCallback opens the response, and StreamReadCallback and
 * FileStreamWriteCallback alternate 64 KB reads and appends until that response ends. The offset
 * then advances one chunk and DownloadPart runs again. All steps share the instance's request,
 * streams and counters, and events are posted through an AsyncOperation to the context that called
 * DownloadAsync.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.ComponentModel;
using System.Threading;

namespace Telvitor.Http
{
    public class PartialDownloader
    {
        /// <summary>
        /// Progress payload: the base class holds the percentage, and these properties hold the
        /// cumulative bytes across all chunks and the total file size.
        /// </summary>
        public class DownloadProgressChangedEventArgs : ProgressChangedEventArgs
        {
            public long BytesReceived { get; private set; }

            public long TotalBytesToReceive { get; private set; }

            public DownloadProgressChangedEventArgs(int progressPercentage, object userState, long bytesReceived, long totalBytesToReceive)
                : base(progressPercentage, userState)
            {
                this.BytesReceived = bytesReceived;
                this.TotalBytesToReceive = totalBytesToReceive;
            }
        }

        public delegate void DownloadProgressChangedEventHandler(object sender, DownloadProgressChangedEventArgs eventArgs);

        /// <summary>
        /// Completion payload. Error is null on a normal finish, and Cancelled is the flag's value
        /// at the moment completion was posted.
        /// </summary>
        public class DownloadCompletedEventArgs : EventArgs
        {
            public Exception Error { get; private set; }

            public bool Cancelled { get; private set; }

            public Object UserState { get; private set; }

            public DownloadCompletedEventArgs(Exception error, bool cancelled, Object userState)
            {
                this.Error = error;
                this.Cancelled = cancelled;
                this.UserState = userState;
            }
        }

        public delegate void DownloadCompletedEventHandler(Object sender, DownloadCompletedEventArgs eventArgs);

        public event DownloadProgressChangedEventHandler DownloadProgressChanged;
        public event DownloadCompletedEventHandler DownloadCompleted;

        Uri uri;
        string fileName;
        /// <summary>
        /// Total length in bytes. A value of 0 means unknown, and DownloadAsync then fills it from
        /// a HEAD request.
        /// </summary>
        long fileSize;
        /// <summary>
        /// Bytes per ranged request. A value of 0 is replaced by the 5 MB default when
        /// DownloadAsync runs.
        /// </summary>
        long chunkSize;
        bool cancelled = false;
        /// <summary>
        /// Start of the next range. It advances by a full chunkSize after each response ends, not
        /// by the number of bytes actually read.
        /// </summary>
        long byteOffset;
        Stream responseStream;
        FileStream fileStream;
        /// <summary>
        /// Running total over all chunks, used only for progress reporting.
        /// </summary>
        long bytesReceived;
        byte[] buffer;
        HttpWebRequest request;
        HttpWebResponse webResponse;
        bool isBusy = false;
        /// <summary>
        /// Created in DownloadAsync. Every report method dereferences it, so no event can be raised
        /// before DownloadAsync has run.
        /// </summary>
        AsyncOperation asyncOperation = null;
        const int DEFAULT_BUFFER_SIZE = 65536;

        SendOrPostCallback downloadCompletedCallback;
        SendOrPostCallback downloadProgressChangedCallback;

        //Constructors
        #region Constructors
        public PartialDownloader(Uri uri, string fileName)
            : this(uri, fileName, 0, 0)
        {
        }

        /// <summary>
        /// Negative sizes are rejected. Zero keeps the defaults described on the fields.
        /// </summary>
        public PartialDownloader(Uri uri, string fileName, long fileSize)
            : this(uri, fileName, fileSize, 0)
        {
        }

        public PartialDownloader(Uri uri, string fileName, long fileSize, long chunkSize)
        {
            this.uri = uri;
            this.fileName = fileName;
            if (fileSize < 0)
            {
                throw new ArgumentOutOfRangeException("fileSize");
            }
            this.fileSize = fileSize;
            if (chunkSize < 0)
            {
                throw new ArgumentOutOfRangeException("chunkSize");
            }
            this.chunkSize = chunkSize;
        }
        #endregion

        /// <summary>
        /// The callbacks are posted through asyncOperation, so handlers run in the synchronization
        /// context captured by DownloadAsync.
        /// </summary>
        void InitCallbacks()
        {
            downloadCompletedCallback = new SendOrPostCallback(DownloadCompletedCallback);
            downloadProgressChangedCallback = new SendOrPostCallback(DownloadProgressChangedCallback);
        }

        //Cancel downloading
        public void CancelAsync()
        {
            // The flag is set before the abort: aborting makes a pending EndGetResponse or read
            // throw, and that error path reports completion with the flag as it is by then. A
            // cancel between two chunks ends the download at the next one.
            cancelled = true;
            if (request != null)
                request.Abort();
        }

        // Async downloading
        #region Async downloading
        //Main dowload function
        public void DownloadAsync()
        {
            DownloadAsync(null);
        }

        /// <summary>
        /// Throws on any second call, even after the first download has completed, because nothing
        /// in this class resets isBusy to false.
        /// </summary>
        public void DownloadAsync(object userState)
        {
            if (isBusy)
                throw new Exception("PartialDownloader cannot be used after the first call to DownloadAsync");
            isBusy = true;

            InitCallbacks();
            // Captures the current SynchronizationContext. Under a UI context the events are
            // raised on the UI thread; without one, they run on thread-pool threads.
            asyncOperation = AsyncOperationManager.CreateOperation(userState);
            if (this.chunkSize == 0)
            {
                this.chunkSize = 5242880; //5MB
            }
            // With an unknown size, GetFileSizeCallback calls StartDownloading after the HEAD
            // response arrives.
            if (fileSize == 0)
                GetFileSize();
            else
                StartDownloading();
        }

        private void StartDownloading()
        {
            try
            {
                // Deleting first makes Append mode start from an empty file, so chunks are
                // appended in the order they are requested.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                this.fileStream = new FileStream(fileName, FileMode.Append, FileAccess.Write);
                DownloadPart();
            }
            catch (Exception e)
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                // Errors from opening the file or sending the first request end the download here.
                reportDownloadCompleted(e, cancelled, asyncOperation.UserSuppliedState);
            }
        }

        private void DownloadPart()
        {
            // The download finishes once the offset reaches the known size or a cancel has been
            // requested. For example, with fileSize 10485760 and chunkSize 5242880, the third call
            // sees offset 10485760 and completes.
            if (byteOffset >= this.fileSize || cancelled)
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                if (responseStream != null)
                {
                    responseStream.Close();
                }
                if (webResponse != null)
                {
                    webResponse.Close();
                }
                reportDownloadCompleted(null, cancelled, asyncOperation.UserSuppliedState);
            }
            else
            {
                // After a previous chunk, a response whose Content-Length is smaller than
                // chunkSize is treated as the last one, ending the download even if byteOffset has
                // not reached fileSize. A missing header makes long.Parse throw, and the calling
                // catch reports that as an error.
                if (webResponse != null)
                {
                    if (!(long.Parse(webResponse.Headers["Content-Length"]) >= this.chunkSize))
                    {
                        if (fileStream != null)
                        {
                            fileStream.Close();
                        }
                        if (responseStream != null)
                        {
                            responseStream.Close();
                        }
                        if (webResponse != null)
                        {
                            webResponse.Close();
                        }
                        reportDownloadCompleted(null, cancelled, asyncOperation.UserSuppliedState);
                    }
                    else
                    {
                        // The previous response is closed before the next range request is built,
                        // so at most one response is held at a time.
                        responseStream.Close();
                        webResponse.Close();
                        request = HttpProvider.GetRequest(uri.ToString());
                        request.KeepAlive = true;
                        request.Method = "GET";
                        // Both ends of the range are inclusive. Offset 0 with chunk 5242880
                        // requests bytes 0 through 5242879.
                        request.AddRange(byteOffset, byteOffset + chunkSize - 1);
                        request.BeginGetResponse(new AsyncCallback(DownloadCallback), null);
                    }
                }
                else
                {
                    // This branch sends the first chunk, since no response exists yet.
                    request = HttpProvider.GetRequest(uri.ToString());
                    request.KeepAlive = true;
                    request.Method = "GET";
                    request.AddRange(byteOffset, byteOffset + chunkSize - 1);
                    request.BeginGetResponse(new AsyncCallback(DownloadCallback), null);
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. A request aborted by CancelAsync makes EndGetResponse
        /// throw, and the catch reports completion with the cancelled flag as it stands.
        /// </summary>
        private void DownloadCallback(IAsyncResult result)
        {
            try
            {
                this.buffer = new byte[DEFAULT_BUFFER_SIZE];
                webResponse = (HttpWebResponse)request.EndGetResponse(result);
                responseStream = webResponse.GetResponseStream();
                BeginReadStream();
            }
            catch (Exception e)
            {
                if (responseStream != null)
                {
                    responseStream.Close();
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                if (webResponse != null)
                {
                    webResponse.Close();
                }
                reportDownloadCompleted(e, cancelled, asyncOperation.UserSuppliedState);
            }
        }

        /// <summary>
        /// Each read starts only after the previous write has ended, so the single shared buffer is
        /// never refilled while a write is still using it.
        /// </summary>
        private void BeginReadStream()
        {
            responseStream.BeginRead(buffer, 0, buffer.Length, new AsyncCallback(StreamReadCallback), null);
        }

        private void StreamReadCallback(IAsyncResult result)
        {
            try
            {
                int bytesRead = responseStream.EndRead(result);
                if (bytesRead > 0)
                {
                    bytesReceived += bytesRead;
                    // The percentage uses the cumulative count. For example, 2621440 of 10485760
                    // bytes gives (100 * 2621440) / 10485760 = 25.
                    reportDownloadProgressChanged((int)((100 * bytesReceived) / fileSize), asyncOperation.UserSuppliedState, bytesReceived, fileSize);
                    fileStream.BeginWrite(buffer, 0, bytesRead, new AsyncCallback(FileStreamWriteCallback), null);
                }
                else
                {
                    // A read of zero bytes means this range's response has ended.
                    byteOffset += chunkSize;
                    DownloadPart();
                }
            }
            catch (Exception e)
            {
                if (responseStream != null)
                {
                    responseStream.Close();
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                if (webResponse != null)
                {
                    webResponse.Close();
                }
                reportDownloadCompleted(e, cancelled, asyncOperation.UserSuppliedState);
            }
        }

        /// <summary>
        /// Finishing the write starts the next read, which keeps the read/write alternation going
        /// until the response is exhausted.
        /// </summary>
        private void FileStreamWriteCallback(IAsyncResult result)
        {
            try
            {
                fileStream.EndWrite(result);
                BeginReadStream();
            }
            catch (Exception e)
            {
                if (responseStream != null)
                {
                    responseStream.Close();
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                if (webResponse != null)
                {
                    webResponse.Close();
                }
                reportDownloadCompleted(e, cancelled, asyncOperation.UserSuppliedState);
            }
        }

        //Get file size
        private void GetFileSize()
        {
            try
            {
                request = HttpProvider.GetRequest(uri.ToString());
                request.KeepAlive = true;
                // HEAD fetches only the headers, which supply the size that the ranged requests
                // then use.
                request.Method = "HEAD";
                request.BeginGetResponse(new AsyncCallback(GetFileSizeCallback), null);
            }
            catch (Exception e)
            {
                reportDownloadCompleted(e, cancelled, asyncOperation.UserSuppliedState);
            }
        }

        private void GetFileSizeCallback(IAsyncResult result)
        {
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(result))
                    fileSize = long.Parse(response.Headers["Content-Length"]);
                StartDownloading();
            }
            catch (Exception e)
            {
                reportDownloadCompleted(e, cancelled, asyncOperation.UserSuppliedState);
            }
        }
        #endregion

        //report progress to delegate
        #region Reporting state
        private void DownloadCompletedCallback(Object arg)
        {
            // When no handler is attached, the completion is dropped silently.
            if (DownloadCompleted != null)
                DownloadCompleted(this, (DownloadCompletedEventArgs)arg);
        }

        private void reportDownloadCompleted(Exception error, bool cancelled, object userState)
        {
            DownloadCompletedEventArgs args = new DownloadCompletedEventArgs(error, cancelled, userState);
            // PostOperationCompleted ends the AsyncOperation, after which it accepts no further
            // posts.
            asyncOperation.PostOperationCompleted(downloadCompletedCallback, args);
        }

        private void DownloadProgressChangedCallback(Object arg)
        {
            if (DownloadProgressChanged != null)
                DownloadProgressChanged(this, (DownloadProgressChangedEventArgs)arg);
        }

        private void reportDownloadProgressChanged(int progressPercentage, object userState, long bytesReceived, long totalBytesToReceive)
        {
            DownloadProgressChangedEventArgs args = new DownloadProgressChangedEventArgs(progressPercentage, userState, bytesReceived, totalBytesToReceive);
            // Post returns without waiting for the handler, so a handler may still be running
            // while the next read or write is already under way.
            asyncOperation.Post(downloadProgressChangedCallback, args);
        }
        #endregion
    }
}
