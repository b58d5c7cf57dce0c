/*
 * Wraps the web-service facade for COM callers and turns every outcome into a KCAMErrCode. Init
 * must succeed first: it opens a trace log file, turns off the portal log source and loads the
 * environment settings, then sets _initialized, which every other operation checks before doing
 * anything. Each operation logs a start message, calls a new WebFacade, and logs success or
 * failure according to the returned code. Any exception becomes eExceptionOccurred, with its text
 * in exceptionMsg. Term and Dispose unregister and release the trace listener.
 */
using Evnevo.VCAM.ComDef;
using Evnevo.VCAM.Log;
using Evnevo.VCAM.Model;
using Evnevo.VCAM.Web;
using Evnevo.VCAM.Web.Param;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Evnevo.VCAM.ComInterface
{
    /// <summary>
    /// With no class interface generated, COM clients reach this object only through the interfaces
    /// it implements, such as IKCAccess.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class KCAccess : IKCAccess, IDisposable
    {
        /// <summary>
        /// Makes Dispose run its work once, whether it is reached through Dispose, Term or the
        /// finalizer.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Set only inside a successful Init; while it is false every operation returns
        /// eModuleNotInitialized, and while it is true Init returns eModuleAlreadyInitialized.
        /// </summary>
        private bool _initialized;

        /// <summary>
        /// Created and registered with Logging by Init; this object owns it, and Dispose or a
        /// failing Init removes it, disposes it and clears the field.
        /// </summary>
        private MyTraceListener _traceListener;


        public KCAccess() { }


        /// <summary>
        /// Passes false so the finalizer leaves the listener alone, since that managed object may
        /// already have been finalized; it only marks this object disposed.
        /// </summary>
        ~KCAccess() { Dispose(false); }


        public void Dispose()
        {
            Dispose(true);
            // Cleanup is already done, so the finalizer need not run later.
            GC.SuppressFinalize(this);
        }


        private void Dispose(bool disposing)
        {
            // A repeated call does nothing, so Term followed by Dispose is harmless.
            if (_disposed) { return; }

            if (disposing)
            {
                if (_traceListener != null)
                {
                    // The listener is taken out of Logging before it is disposed, so later log
                    // calls do not write to a disposed listener; nulling the field makes the null
                    // check skip it next time.
                    Logging.RemoveListener(_traceListener);
                    _traceListener.Dispose();
                    _traceListener = null;
                }
            }

            _disposed = true;
        }


        /// <summary>
        /// A fresh facade is made for each operation, so no facade state carries over between calls
        /// on this object.
        /// </summary>
        private IWebFacade GetWebFacade() { return new WebFacade(); }


        public KCAMErrCode Init(
            string productSymbol, bool useProxy, bool useSystemProxy,
            string proxyHost, int proxyPort, string proxyUserId, string proxyPassword, string linkSystem,
            out string exceptionMsg)
        {
            // exceptionMsg stays empty unless an exception is caught.
            exceptionMsg = string.Empty;

            // A repeated Init returns before touching logging or settings, leaving the existing
            // listener in place.
            if (_initialized) { return KCAMErrCode.eModuleAlreadyInitialized; }

            // The trace file is Evnevo\<productSymbol>\VCAMTraceLog.txt under the user's personal
            // folder; for productSymbol "ABC" that gives <personal>\Evnevo\ABC\VCAMTraceLog.txt,
            // with the backslash taken literally because the string is verbatim.
            try
            {
                // VCポータルへのログ出力はオフ
                Logging.SetSourceLevel(SourceLevels.Off);

                // トレースログを有効化
                _traceListener =
                    new MyTraceListener(
                        System.IO.Path.Combine(
                            Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                            $@"Evnevo\{productSymbol}", @"VCAMTraceLog.txt"))
                    {
                        Name = @"VCAMTraceLog",
                        AutoFlush = true
                    };
                // From here Logging also writes to the trace file; if the settings load below
                // throws, the catch block takes this listener back out.
                Logging.AddListener(_traceListener);

                // 定義ファイル読み込み
                Env.EnvFacade.Inst
                    .InitialLoad(
                        productSymbol, useProxy, useSystemProxy,
                        proxyHost, proxyPort, proxyUserId, proxyPassword, linkSystem);

                // 初期化フラグを立てる
                _initialized = true;

                // Logged only after the flag is set, so the completion message marks a usable
                // module.
                Logging.Info(Resources.LogMsgOperationCompleted, Resources.ProcNameKCAMAccessInit);
            }
            catch (Exception ex)
            {
                // ToString gives the exception type, message and stack trace; the listener is then
                // undone so that a later Init can create a new one.
                exceptionMsg = ex.ToString();
                if (_traceListener != null)
                {
                    Logging.RemoveListener(_traceListener);
                    _traceListener.Dispose();
                    _traceListener = null;
                }
                return KCAMErrCode.eExceptionOccurred;
            }

            return KCAMErrCode.sSucceeded;
        }


        /// <summary>
        /// Releases the trace listener through Dispose and suppresses the finalizer.
        /// </summary>
        public void Term() { Dispose(); }


        /// <summary>
        /// Copies the account struct into a KCAccount for the facade, which fills authToken and may
        /// update userClass through its ref parameter; accountProperty itself is passed by value to
        /// ImportProperty and is not changed here.
        /// </summary>
        public KCAMErrCode Authenticate(
            ref KCAccountProperty accountProperty, out string authToken, ref UserClassification userClass, out string exceptionMsg)
        {
            authToken = string.Empty;
            exceptionMsg = string.Empty;

            // The check comes before the try block, so an uninitialized call writes no log and
            // leaves authToken and exceptionMsg empty.
            if (!_initialized) { return KCAMErrCode.eModuleNotInitialized; }

            // Overwritten by the facade result whenever the try block completes, so this starting
            // value is never what gets returned.
            var errCode = KCAMErrCode.sSucceeded;

            try
            {
                Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameAuth);

                var account = new KCAccount();
                account.ImportProperty(accountProperty);

                errCode = GetWebFacade().Authenticate(account, ref userClass, out authToken);

                // A failure code from the facade is logged and returned unchanged; only thrown
                // exceptions become eExceptionOccurred.
                if (errCode != KCAMErrCode.sSucceeded)
                {
                    Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameAuth);
                }
                else
                {
                    Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameAuth);
                }
            }
            catch (Exception ex)
            {
                exceptionMsg = ex.ToString();
                Logging.Error(ex.ToString());
                return KCAMErrCode.eExceptionOccurred;
            }

            return errCode;
        }


        /// <summary>
        /// Passes the token to the facade unchanged and returns its code; what an empty or unknown
        /// token yields is up to the facade.
        /// </summary>
        public KCAMErrCode DeAuthenticate(string authToken, out string exceptionMsg)
        {
            exceptionMsg = string.Empty;

            if (!_initialized) { return KCAMErrCode.eModuleNotInitialized; }

            var errCode = KCAMErrCode.sSucceeded;

            try
            {
                Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameDeAuth);

                errCode = GetWebFacade().DeAuthenticate(authToken);

                if (errCode != KCAMErrCode.sSucceeded)
                {
                    Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameDeAuth);
                }
                else
                {
                    Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameDeAuth);
                }
            }
            catch (Exception ex)
            {
                exceptionMsg = ex.ToString();
                Logging.Error(ex.ToString());
                return KCAMErrCode.eExceptionOccurred;
            };

            return errCode;
        }


        public KCAMErrCode GetKomonsakiList(
            string authToken, out KCKomonsakiProperty[] komonsakiProperties, out string exceptionMsg)
        {
            exceptionMsg = string.Empty;
            komonsakiProperties = null;

            if (!_initialized) { return KCAMErrCode.eModuleNotInitialized; }

            var errCode = KCAMErrCode.sSucceeded;

            KCKomonsaki[] arrayKomonsaki = null;

            try
            {
                Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameGetKnyList);

                // On success the facade hands back its own KCKomonsaki array, which is converted
                // to the COM struct array below.
                errCode = GetWebFacade().GetKomonsakiList(authToken, out arrayKomonsaki);

                // Conversion runs only for a successful call with a non-null array; a successful
                // call that returns null leaves komonsakiProperties null, and so does any failure
                // code.
                if (errCode == KCAMErrCode.sSucceeded && arrayKomonsaki != null)
                {
                    arrayKomonsaki.ToKCKomonsakiProperties(out komonsakiProperties);
                }

                if (errCode != KCAMErrCode.sSucceeded)
                {
                    Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameGetKnyList);
                }
                else
                {
                    Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameGetKnyList);
                }
            }
            catch (Exception ex)
            {
                exceptionMsg = ex.ToString();
                Logging.Error(ex.ToString());
                return KCAMErrCode.eExceptionOccurred;
            }

            return errCode;
        }


        /// <summary>
        /// Downloads the file for a single uuid into directoryPath; only the error code and
        /// exceptionMsg come back to the caller.
        /// </summary>
        public KCAMErrCode DownloadUuidImage(string authToken, long komonInternalCode, string uuid, string directoryPath, out string exceptionMsg)
        {
            exceptionMsg = string.Empty;

            if (!_initialized) { return KCAMErrCode.eModuleNotInitialized; }

            var errCode = KCAMErrCode.sSucceeded;

            try
            {
                Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameDownload);

                errCode = GetWebFacade().DownloadUuidFile(authToken, komonInternalCode, uuid, directoryPath);

                if (errCode != KCAMErrCode.sSucceeded) { Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameDownload); }
                else { Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameDownload); }
            }
            catch (Exception ex)
            {
                exceptionMsg = ex.ToString();
                Logging.Error(ex.ToString());
                return KCAMErrCode.eExceptionOccurred;
            }

            return errCode;
        }


        /// <summary>
        /// Forwards every selection argument unchanged to DownloadListFile; arrayImage stays null
        /// on the early return and otherwise holds what the facade set.
        /// </summary>
        public KCAMErrCode DownloadNotattachImage(
            string authToken, long komonInternalCode, int pattern, string nendoId, List<string> uuids,
            List<NendoUuid> nendoUuids, int kakunoFlag, string directoryPath, int maxGetFileData,
            out EvidenceImage[] arrayImage, out string exceptionMsg)
        {
            arrayImage = null;
            exceptionMsg = string.Empty;

            if (!_initialized) { return KCAMErrCode.eModuleNotInitialized; }

            var errCode = KCAMErrCode.sSucceeded;

            try
            {
                Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameDownload);

                errCode = GetWebFacade().DownloadListFile(
                    authToken, komonInternalCode, pattern, nendoId, uuids,
                    nendoUuids, kakunoFlag, directoryPath, maxGetFileData, out arrayImage);

                if (errCode != KCAMErrCode.sSucceeded) { Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameDownload); }
                else { Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameDownload); }
            }
            catch (Exception ex)
            {
                exceptionMsg = ex.ToString();
                Logging.Error(ex.ToString());
                return KCAMErrCode.eExceptionOccurred;
            }

            return errCode;
        }


        /// <summary>
        /// Maps onto the facade's RequireMA1StoreState: require is passed through, and result is
        /// the facade's string reply, which is empty on the early return.
        /// </summary>
        public KCAMErrCode RequireStoreState(
            string authToken, long komonInternalCode, int require, out string result, out string exceptionMsg)
        {
            result = string.Empty;
            exceptionMsg = string.Empty;

            if (!_initialized) { return KCAMErrCode.eModuleNotInitialized; }

            var errCode = KCAMErrCode.sSucceeded;

            try
            {
                Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameStore);

                errCode = GetWebFacade().RequireMA1StoreState(authToken, komonInternalCode, require, out result);

                if (errCode != KCAMErrCode.sSucceeded) { Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameStore); }
                else { Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameStore); }
            }
            catch (Exception ex)
            {
                exceptionMsg = ex.ToString();
                Logging.Error(ex.ToString());
                return KCAMErrCode.eExceptionOccurred;
            }

            return errCode;
        }
        


        /// <summary>
        /// Follows the same flow as DownloadNotattachImage but without nendoUuids and kakunoFlag,
        /// and it yields EvidenceImageEx entries through DownloadListExFile.
        /// </summary>
        public KCAMErrCode DownloadNotattachImageEx(
            string authToken, long komonInternalCode, int pattern, string nendoId, List<string> uuids,
            string directoryPath, int maxGetFileData,
            out EvidenceImageEx[] arrayImage, out string exceptionMsg)
        {
            arrayImage = null;
            exceptionMsg = string.Empty;

            if (!_initialized) { return KCAMErrCode.eModuleNotInitialized; }

            var errCode = KCAMErrCode.sSucceeded;

            try
            {
                Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameDownload);

                errCode = GetWebFacade().DownloadListExFile(
                    authToken, komonInternalCode, pattern, nendoId, uuids,
                    directoryPath, maxGetFileData, out arrayImage);

                if (errCode != KCAMErrCode.sSucceeded) { Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameDownload); }
                else { Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameDownload); }
            }
            catch (Exception ex)
            {
                exceptionMsg = ex.ToString();
                Logging.Error(ex.ToString());
                return KCAMErrCode.eExceptionOccurred;
            }

            return errCode;
        }


        public KCAMErrCode FeedbackShiwakeList(
            string authToken, long komonInternalCode, List<FBShiwakeWithKaikeiInfo> shiwakes, out int result, out string exceptionMsg)
        {
            // result stays 0 unless the facade sets it.
            result = 0;
            exceptionMsg = string.Empty;

            // The initialization check runs first, so an uninitialized call with an empty list
            // still gets eModuleNotInitialized; an initialized call with a null or empty list then
            // returns success without logging or calling the server.
            if (!_initialized) { return KCAMErrCode.eModuleNotInitialized; }

            // Null、0件は正常終了
            if (shiwakes == null || shiwakes.Count == 0) { return KCAMErrCode.sSucceeded; }

            var errCode = KCAMErrCode.sSucceeded;

            try
            {
                Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameFeedbackShiwake);

                errCode = GetWebFacade().FeedbackShiwake(authToken, komonInternalCode, shiwakes, out result);

                if (errCode != KCAMErrCode.sSucceeded) { Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameFeedbackShiwake); }
                else { Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameFeedbackShiwake); }
            }
            catch (Exception ex)
            {
                exceptionMsg = ex.ToString();
                Logging.Error(ex.ToString());
                return KCAMErrCode.eExceptionOccurred;
            }

            return errCode;
        }


        public KCAMErrCode RequireInvoice(string authToken, long komonInternalCode, out bool result, out int count, out string exceptionMsg)
        {
            result = false;
            count = 0;
            exceptionMsg = string.Empty;

            if (!_initialized) { return KCAMErrCode.eModuleNotInitialized; }

            var errCode = KCAMErrCode.sSucceeded;

            try
            {
                Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameInvoice);

                // Unlike the other operations, exceptionMsg is handed to the facade as its
                // errMessage out parameter, so it can carry the facade's message even when nothing
                // is thrown; result and count stay false and 0 on the early return.
                errCode = GetWebFacade().RequireInvoiceLinkage(authToken, komonInternalCode, out result, out count, out exceptionMsg);

                if (errCode != KCAMErrCode.sSucceeded) { Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameInvoice); }
                else { Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameInvoice); }
            }
            catch (Exception ex)
            {
                // A caught exception replaces whatever exceptionMsg held, including any message
                // the facade had already written there.
                exceptionMsg = ex.ToString();
                Logging.Error(ex.ToString());
                return KCAMErrCode.eExceptionOccurred;
            }

            return errCode;
        }


        public KCAMErrCode RequireDiscard(
            string authToken, long komonInternalCode, out string result, out string exceptionMsg)
        {
            result = string.Empty;
            exceptionMsg = string.Empty;

            if (!_initialized) { return KCAMErrCode.eModuleNotInitialized; }

            var errCode = KCAMErrCode.sSucceeded;

            try
            {
                Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameDiscard);

                // Maps onto the facade's RequireMA1Discard; result is its string reply, which is
                // empty on the early return.
                errCode = GetWebFacade().RequireMA1Discard(authToken, komonInternalCode, out result);

                if (errCode != KCAMErrCode.sSucceeded) { Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameDiscard); }
                else { Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameDiscard); }
            }
            catch (Exception ex)
            {
                exceptionMsg = ex.ToString();
                Logging.Error(ex.ToString());
                return KCAMErrCode.eExceptionOccurred;
            }

            return errCode;
        }
    }
}
