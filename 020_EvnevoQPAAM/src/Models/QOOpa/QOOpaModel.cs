/*
 * Downloads a report from a configured web API on a BackgroundWorker thread and hands the
 * deserialized QOOpaToAcc to subscribers. GetUriageNippoAsync packs its arguments into a
 * GetUriageNippoParam and starts the worker. On the worker thread, OnGetUriageNippo unpacks them
 * and calls AccessToWebAPI, which posts the credentials, buffers the response in memory while
 * reporting percentages, and deserializes it. OnProgressChanged and OnGetUriageNippoCompleted
 * re-raise the worker's events from this object, and the completion handler clears IsBusy and
 * passes a null result whenever the run was cancelled or failed. One worker serves every call, so
 * a new call must wait for the previous run to complete.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using Evnevo.QPAAM.Common;
using Evnevo.QPAAM.Log;
using Evnevo.QPAAM.Models.Helpers;
using Evnevo.QPAAM.Models.Settings;
using Evnevo.QPAAM.Properties;

namespace Evnevo.QPAAM.Models.QOOpa
{
    /// <summary>
    /// Represents a business object of the regist to QOOpa.
    /// </summary>
    public class QOOpaModel : IQOOpaModel, IDisposable
    {
        #region Fields

        /// <summary>
        /// Retrieves the UriageNippo object.
        /// </summary>
        private BackgroundWorker _getUriageNippoWorker = null;

        /// <summary>
        /// Makes Dispose(bool) do its work only once, so a second Dispose call or a later finalizer
        /// run changes nothing.
        /// </summary>
        private bool _disposed = false;

        #endregion

        #region ReadOnly Properties

        /// <summary>
        /// Gets the value to determine whether execution is in progress or not.
        /// </summary>
        public bool IsBusy
        {
            // Set to true when a run starts and back to false only in OnGetUriageNippoCompleted,
            // so it stays true through both success and failure until the completion event fires.
            get;
            private set;
        }

        #endregion

        #region Read/Write Properties

        /// <summary>
        /// Gets or sets the query params.
        /// </summary>
        public NameValueCollection QueryParam { get; set; }

        /// <summary>
        /// Gets or sets the login data.
        /// </summary>
        public NameValueCollection LoginData { get; set; }

        #endregion

        #region Event

        /// <summary>
        /// Handles the GetUriageNippo method completion of the asynchronous operation event.
        /// </summary>
        public event EventHandler<GetUriageNippoCompletedEventArgs> GetUriageNippoCompleted;

        /// <summary>
        /// Handles the progress event of the asynchronous operation.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="QOOpaModel"/> class.
        /// </summary>
        public QOOpaModel()
            : base()
        {
            // The one worker is created here and reused by every GetUriageNippoAsync call; these
            // three handlers stay attached until Dispose removes them.
            this._getUriageNippoWorker = new BackgroundWorker();
            this._getUriageNippoWorker.WorkerReportsProgress = true;
            // Always enabled, so the later CancelAsync call on the worker cannot throw for lack of
            // cancellation support.
            this._getUriageNippoWorker.WorkerSupportsCancellation = true;
            this._getUriageNippoWorker.DoWork += this.OnGetUriageNippo;
            this._getUriageNippoWorker.RunWorkerCompleted += this.OnGetUriageNippoCompleted;
            this._getUriageNippoWorker.ProgressChanged += this.OnProgressChanged;
        }

        /// <summary>
        /// Finalizing the instance.
        /// </summary>
        ~QOOpaModel()
        {
            // The finalizer passes false so the worker, a managed object that may already be
            // finalized, is left alone.
            Dispose(false);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Executes the GetUriageNippo method asynchronously.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="password">The password.</param>
        /// <param name="isSelectedTempo">Whether a tempo is specified.</param>
        /// <param name="tempoId">The tempo id.</param>
        /// <param name="torihikiHidukeFrom">The start date of the range.</param>
        /// <param name="torihikiHidukeTo">The end date of the range.</param>
        public void GetUriageNippoAsync(
           string userId, string password,
           bool isSelectedTempo, int tempoId,
           int torihikiHidukeFrom, int torihikiHidukeTo)
        {
            Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameGetUriageNippo);
            // Set before the worker starts so callers polling IsBusy see the run immediately.
            IsBusy = true;

            // The arguments are bundled into one object because RunWorkerAsync accepts a single
            // argument, which arrives as e.Argument in OnGetUriageNippo.
            GetUriageNippoParam param = new GetUriageNippoParam(
               userId,
               password,
               isSelectedTempo,
               tempoId,
               torihikiHidukeFrom,
               torihikiHidukeTo);
            // The worker throws InvalidOperationException if a previous run has not yet completed.
            this._getUriageNippoWorker.RunWorkerAsync(param);
        }

        /// <summary>
        /// Cancels the asynchronous operation.
        /// </summary>
        public void CancelAsync()
        {
            Logging.Info(Resources.LogMsgRequestingCancellation);

            // Skipping the request when cancellation is already pending avoids asking twice; the
            // worker only sets a flag, and the download stops at its next cancellation check.
            if (this._getUriageNippoWorker.WorkerSupportsCancellation &&
                !this._getUriageNippoWorker.CancellationPending)
            {
                this._getUriageNippoWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="QOOpaModel"/> class.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After an explicit dispose the finalizer is no longer needed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Uticitie manage and unmanage resoures.
        /// </summary>
        /// <param name="disposing">
        /// if true, then this function was actively called, and so dispose of both managed and
        /// unmanaged resources otherwise, this method was called by the finalizer, and 
        /// only unmanaged resources should be disposed of.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // The worker is null after a first dispose; unhooking the handlers before
                    // disposing it keeps the worker from calling back into this object.
                    if (this._getUriageNippoWorker != null)
                    {
                        this._getUriageNippoWorker.DoWork -= this.OnGetUriageNippo;
                        this._getUriageNippoWorker.RunWorkerCompleted -= this.OnGetUriageNippoCompleted;
                        this._getUriageNippoWorker.ProgressChanged -= this.OnProgressChanged;
                        this._getUriageNippoWorker.Dispose();
                        this._getUriageNippoWorker = null;
                    }
                }

                _disposed = true;
            }
        }

        #endregion

        #region Background Worker

        /// <summary>
        /// Executes the GetUriageNippo in the background thread.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">Arguments of the event.</param>
        private void OnGetUriageNippo(object sender, DoWorkEventArgs e)
        {
            // The context wraps the worker and its event args; AccessToWebAPI reports progress and
            // checks cancellation through it.
            var context = new ProgressContext(sender as BackgroundWorker, e);

            try
            {
                GetUriageNippoParam param = e.Argument as GetUriageNippoParam;
                // Runs synchronously on the worker thread, so the download, progress reporting and
                // deserialization all happen off the calling thread.
                QOOpaToAcc results = AccessToWebAPI(param.UserId, param.Password, param.IsSelectedTempo, param.TempoId, param.TorihikiHidukeFrom, param.TorihikiHidukeTo, context);
                // Whatever is stored here becomes e.Result in the completion handler unless the
                // run ends in an error or a cancellation.
                e.Result = results;

                // Cancellation is checked once more after the result is stored; the returned value
                // is not used here.
                context.CheckCancellationPending();
            }
            catch (ProgressCancellationExcpetion)
            {
                // If this exception type escapes, the handler returns normally, so the completion
                // handler receives no error for it.
                return;
            }
            catch (Exception)
            {
                // A failure is swallowed when cancellation is pending, so a run the user cancelled
                // is not reported as failing; otherwise the original exception is rethrown with
                // its stack trace and reaches the completion handler as e.Error.
                if (!context.CheckCancellationPending())
                {
                    throw;
                }
            }
            finally
            {
                // Runs on every exit path, including the early return and the rethrow.
                context.Clear();
                context = null;
            }
        }

        /// <summary>
        /// Handles the completion event of the asynchronous operation.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">Event data.</param>
        private void OnGetUriageNippoCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelled, failed and successful runs each get their own log message before
            // subscribers are told.
            if (e.Cancelled)
            {
                Logging.Info(Resources.LogMsgOperationCancelled, Resources.OperationNameGetUriageNippo);
            }
            else if (e.Error != null)
            {
                Logging.Error(e.Error, Resources.LogMsgOperationCompletedWithError, Resources.OperationNameGetUriageNippo);
            }
            else
            {
                Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameGetUriageNippo);
            }

            IsBusy = false;

            // Copying the handler into a local keeps a subscriber that unsubscribes between the
            // null check and the call from causing a null reference.
            var eh = this.GetUriageNippoCompleted;
            if (eh != null)
            {
                // e.Result is read only when the run neither failed nor was cancelled, because in
                // those cases reading RunWorkerCompletedEventArgs.Result throws; subscribers get
                // null and inspect Error and Cancelled instead.
                var data = new GetUriageNippoCompletedEventArgs(
                    e.Cancelled || e.Error != null ? null : e.Result as QOOpaToAcc,
                    e.Error, e.Cancelled, e.UserState);
                eh(this, data);
            }
        }

        /// <summary>
        /// Handles the progress event of the asynchronous operation.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">Event data.</param>
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var eh = this.ProgressChanged;
            if (eh != null)
            {
                // The worker's event args are passed on unchanged, with this model as the sender
                // instead of the worker.
                eh(this, e);
            }
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Gets the Uriage Nippo data from QOOpaWebAPI using DataContractSerializer.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="password">The password.</param>
        /// <param name="isSelectedTempo">Whether a tempo is specified.</param>
        /// <param name="tempoId">The tempo id.</param>
        /// <param name="torihikiHidukeFrom">The start date of the range.</param>
        /// <param name="torihikiHidukeTo">The end date of the range.</param>
        /// <param name="context">The context which stores runtime information on background worker.</param>
        /// <returns>The Uriage Nippo data.</returns>
        private QOOpaToAcc AccessToWebAPI(string userId, string password, bool isSelectedTempo, int tempoId, int torihikiHidukeFrom, int torihikiHidukeTo, IProgressContext context)
        {
            // Start measurement.
            Stopwatch sw = new Stopwatch();
            // The elapsed time is written by Logging.TraceApi on every exit path: success, empty
            // data, HTTP error or any other exception.
            sw.Start();

            // Get the query string
            IAppSettingModel applicationSetting = ServiceLocator.Instance.GetInstance<IAppSettingModel>();

            // Range and format go into the URL query; tempoId is added only when a single one is
            // selected.
            var queryString = new NameValueCollection();
            queryString["format"] = "xml";
            queryString["torihikiHidukeFrom"] = torihikiHidukeFrom.ToString() ;
            queryString["torihikiHidukeTo"] = torihikiHidukeTo.ToString() ;
            if (isSelectedTempo)
            {
                queryString["tempoId"] = tempoId.ToString();
            }

            //?format=xml&torihikiHidukeFrom=20140201& torihikiHidukeTo=20140228&tempoId=1
            var loginData = new NameValueCollection();
            // The credentials travel in the POST body as form data rather than in the URL query.
            loginData["userId"] = userId;
            loginData["password"] = password;

            // When tempoId is not entered, it does not include 店舗.
            string url = applicationSetting.QOOpaWebApiUrl_All;
            // Two configured endpoints are used: the _All URL when no tempo is selected and the
            // _Tempo URL when one is.
            if (isSelectedTempo)
            {
                // 店舗別売上日報を取得する
                url = applicationSetting.QOOpaWebApiUrl_Tempo;
            }

            UriBuilder baseUrl = new UriBuilder(url);
            // Setting Query replaces any query string already present in the configured URL.
            baseUrl.Query = queryString.ToQueryString();

            try
            {
                HttpWebRequestHelper wr = new HttpWebRequestHelper();
                HttpWebRequest request = wr.Create(baseUrl.Uri);
                request.Method = "POST"; //Post
                request.ContentType = "application/x-www-form-urlencoded";
                // ContentLength must be set before the request stream is opened and must equal the
                // bytes written; StreamWriter defaults to UTF-8 without a byte order mark, so this
                // count matches what the next write sends.
                request.ContentLength = (long)Encoding.GetEncoding("UTF-8").GetByteCount(loginData.ToQueryString());
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    streamWriter.Write(loginData.ToQueryString());
                }

                // Any non-success HTTP status makes GetResponse throw a WebException, which is
                // handled in the catch below.
                HttpWebResponse httpWebResponse = (HttpWebResponse)request.GetResponse();

                // ContentLength is -1 when the server sends no length, and that case switches off
                // percentage reporting in the loop.
                long responseLength = httpWebResponse.ContentLength; // byte unit.
                long responseReadLength = 0; // byte unit. 

                using (Stream responseStream = httpWebResponse.GetResponseStream())
                {
                    QOOpaToAcc taxRates = null;
                    // Read may return fewer bytes than the buffer holds, so only readLength bytes
                    // are copied each time.
                    byte[] bytes = new byte[1024]; // 1KB.

                    using (MemoryStream storageResponseStream = new MemoryStream())
                    {
                        int readLength;

                        // Loading from Web API is perform asynchronous.
                        while (true)
                        {
                            // Read the contents of the response (one of the fixed number of bytes in the memory).
                            readLength = responseStream.Read(bytes, 0, bytes.Length);

                            // Stream.Read returns 0 at the end of the stream; the whole body is
                            // therefore buffered before deserialization starts.
                            if (readLength <= 0)
                            {
                                break; // when there is no response available || when network is disconnected.
                            }

                            // Store the contents of the response in memory.
                            storageResponseStream.Write(bytes, 0, readLength);

                            // Calculate and report the progress.
                            responseReadLength += readLength;
                            if (responseLength > 0) // When there is no content length, we do not report the progress.
                            {
                                // Multiplying before dividing keeps the integer division from
                                // truncating to zero; for example, with 512 of 2048 bytes read,
                                // 51200 / 2048 gives 25.
                                context.Report(
                                    new ProgressReport() { ProgressPercentage = (int)((responseReadLength * 100 / responseLength)) });

                                // Cancellation is checked only after a reported chunk, so without
                                // a content length it is first checked after the whole body has
                                // been read.
                                context.ThrowIfCancellationPending();
                            }
                        }

                        // Report culmination progress
                        context.Report(new ProgressReport() { ProgressPercentage = 100 });
                        // 100 is reported even when the length was unknown, so listeners always
                        // see a finished state before deserialization.
                        context.ThrowIfCancellationPending();

                        // Seek memory stream position
                        storageResponseStream.Seek(0, SeekOrigin.Begin);

                        // Deserialize into object.
                        taxRates = DataContractHelper.Deserialize<QOOpaToAcc>(storageResponseStream);

                        // The memory stream was rewound to its start above because writing left it
                        // at the end. A null result, an empty list and a zero count field are all
                        // treated as no data and become GetUriageNippoException with NoData, after
                        // the timing is logged.
                        if (taxRates == null || taxRates.UriageNippoList.Count == 0 || taxRates.UriageNippoListCount == 0)
                        {
                            // Stop measurement.
                            sw.Stop();
                            Logging.TraceApi("AccessToWebAPI", sw.Elapsed, baseUrl.Uri.ToString());

                            // when response is empty.
                            throw new GetUriageNippoException(GetUriageNippoErrorCode.NoData);
                        }

                        // Stop measurement.
                        sw.Stop();
                        Logging.TraceApi("AccessToWebAPI", sw.Elapsed, baseUrl.Uri.ToString());

                        // This object becomes e.Result in OnGetUriageNippo.
                        return taxRates;
                    }
                }
            }
            catch (WebException ex)
            {
                // Stop measurement.
                sw.Stop();
                Logging.TraceApi("AccessToWebAPI", sw.Elapsed, baseUrl.Uri.ToString());

                // Use default timeout value (Not timeout handling).
                HttpWebResponse response = ex.Response as HttpWebResponse;

                // A WebException without an HTTP response, such as a failed connection, is
                // rethrown unchanged.
                if (response == null)
                {
                    throw;
                }
                else
                {
                    int statusCode = (int)HttpStatusCode.OK;

                    // The OK value set just above is always replaced by the actual status code
                    // here.
                    statusCode = (int)response.StatusCode;

                    // HTTP 404 becomes InvalidTempo and 403 becomes AuthError; any other status is
                    // rethrown as the original WebException.
                    if (statusCode == (int)HttpStatusCode.NotFound)
                    {
                        // Invalid tempoId.
                        response.Close();
                        throw new GetUriageNippoException(GetUriageNippoErrorCode.InvalidTempo);
                    }
                    else if (statusCode == (int)HttpStatusCode.Forbidden)
                    {
                        // Authentication Error
                        response.Close();
                        throw new GetUriageNippoException(GetUriageNippoErrorCode.AuthError);
                    }
                    else
                    {
                        throw;
                    }

                }
            }
            catch
            {
                // Stop measurement.
                sw.Stop();
                // Any other exception from the try block is timed and logged here, then rethrown
                // unchanged so that OnGetUriageNippo can decide between error and cancellation.
                Logging.TraceApi("AccessToWebAPI", sw.Elapsed, baseUrl.Uri.ToString());

                throw;
            }
        }

        #endregion

        #region GetUriageNippoParam class

        /// <summary>
        /// Represents the param of the GetUriageNippo operation.
        /// </summary>
        private class GetUriageNippoParam
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="GetUriageNippoParam"/> class.
            /// </summary>
            /// <param name="userId">userId.</param>
            /// <param name="password">password.</param>
            /// <param name="isSelectedTempo">isSelectedTempo.</param>
            /// <param name="tempoId">tempoId.</param>
            /// <param name="torihikiHidukeFrom">torihikiHidukeFrom.</param>
            /// <param name="torihikiHidukeTo">torihikiHidukeTo.</param>
            public GetUriageNippoParam(string userId, string password, bool isSelectedTempo, int tempoId, int torihikiHidukeFrom, int torihikiHidukeTo)
            {
                // The values are set only here and are read on the worker thread after being
                // created on the calling thread.
                this.UserId = userId;
                this.Password = password;
                this.IsSelectedTempo = isSelectedTempo;
                this.TempoId = tempoId;
                this.TorihikiHidukeFrom = torihikiHidukeFrom;
                this.TorihikiHidukeTo = torihikiHidukeTo;
            }

            /// <summary>
            /// Gets the user id.
            /// </summary>
            public string UserId { get; private set; }

            /// <summary>
            /// Gets the passwrod.
            /// </summary>
            public string Password { get; private set; }

            /// <summary>
            /// Gets a value indicating whether tempoId is specified or not.
            /// </summary>
            public bool IsSelectedTempo { get; private set; }

            /// <summary>
            /// Gets the tempo id.
            /// </summary>
            public int TempoId { get; private set; }

            /// <summary>
            /// Gets the torihikiHidukeFrom.
            /// </summary>
            public int TorihikiHidukeFrom { get; private set; }

            /// <summary>
            /// Gets the torihikiHidukeTo.
            /// </summary>
            public int TorihikiHidukeTo { get; private set; }
        }

        #endregion
    }
}
