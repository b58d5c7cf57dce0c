/*
 * Exposes a COM entry point that hosts call in order: Init sets the trace level, initializes the
 * service locator and enables TLS 1.1 and 1.2; SendResults and PresumeRequest then draw model
 * objects from that locator; Term disposes it. Every API catches all exceptions, logs them and
 * reports failure as MLCLErrCode.NG with the exception text in ErrMsg, so no exception crosses the
 * COM boundary. PresumeRequest runs the model chunk by chunk on a worker behind a cancellable
 * progress dialog and returns the gathered results ordered by SeqNum, then Priority.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Evnevo.MLCL.Log;
using Evnevo.MLCL.Models.MLCL;
using Evnevo.MLCL.Models.Settings;
using Evnevo.MLCL.Utilities;
using Evnevo.MLCL.Utilities.ExtensionMethods;
using Evnevo.MLCL.Views;

namespace Evnevo.MLCL.ComDef
{
    /// <summary>
    /// COM connector
    /// </summary>
    [Guid("FF0E7B13-1FC4-4C16-A6F0-D5428D8E5380")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMLCLAccess))]
    [ComVisible(true)]
    [ProgId("Evnevo.MLCL.ComDef.MLCLAccess.4")]
    public class MLCLAccess : IMLCLAccess, IDisposable
    {
        /// <summary>
        /// Processing request service ID (corresponds to SERVICEID note)
        /// </summary>
        public int RequestingServiceId { get; set; }

        /// <summary>
        /// Destructor
        /// </summary>
        ~MLCLAccess()
        {
            // The finalizer path passes false, so the service locator is not disposed here,
            // because managed objects it holds may already have been finalized.
            Dispose(false);
        }

        /// <summary>
        /// .ctor
        /// </summary>
        public MLCLAccess()
        {
            // RequestingServiceId stays 0 until a caller sets it, and PresumeRequest passes it
            // unchanged to every model call.
            RequestingServiceId = 0;
        }

        /// <summary>
        /// DLL initialization (first API to be called)
        /// </summary>
        /// <param name="ProductSymbolVer">Product symbol version</param>
        /// <param name="LogLv">Log level</param>
        /// <param name="ErrMsg">Error message</param>
        /// <returns>Return value</returns>
        public MLCLErrCode Init(string ProductSymbolVer, MLCLLogLv LogLv, out string ErrMsg)
        {
            // ErrMsg is an out parameter, so it must be assigned on every path; it stays empty on
            // success.
            ErrMsg = string.Empty;

            try
            {
                // Set the log output level
                var level = LogLv == MLCLLogLv.None ? SourceLevels.Off : SourceLevels.Verbose;
                // None turns all tracing off, and every other level enables everything down to
                // Verbose, so the levels in between are not told apart.
                Logging.SetSourceLevel(level);

                // SendResults and PresumeRequest fetch their models from this locator, so this
                // step comes before them; an exception here returns NG.
                ServiceLocator.Instance.Initialize(ProductSymbolVer);

                // Enable both TLS 1.1 and TLS 1.2
                try
                {
                    // The OR keeps whatever protocols are already enabled and adds TLS 1.1 and
                    // 1.2; ServicePointManager applies the setting to the whole process.
                    System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                }
                catch (Exception exTls)
                {
                    // A TLS failure is only logged, so Init carries on and can still return OK.
                    Logging.Error
                    (
                        exTls
                        , Properties.Resources.LogMsgCantEnableTLS11TLS12
                    );
                }

                // Two string arguments select the (fmt, params) overload of Logging.Info, so the
                // process name fills any placeholder in the message resource.
                Logging.Info
                (
                    Properties.Resources.LogMsgOperationCompleted
                    , Properties.Resources.ProcNameMLCLAccessInit
                );

                return MLCLErrCode.OK;
            }
            catch (Exception ex)
            {
                Logging.Error
                (
                    ex
                    , Properties.Resources.LogMsgOperationCompletedWithError
                    , Properties.Resources.ProcNameMLCLAccessInit
                );

                // The full exception text, including the stack trace, goes back to the COM caller.
                ErrMsg = ex.ToString();
                return MLCLErrCode.NG;
            }
        }

        /// <summary>
        /// DLL termination
        /// </summary>
        public void Term()
        {
            // Term and Dispose share the _disposed guard, so calling both, or either one twice,
            // disposes the locator only once.
            Dispose();
        }

        /// <summary>
        /// Account-to-item transfer
        /// </summary>
        /// <param name="DataInfo">Data info</param>
        /// <param name="PassbookInfos">Passbook info</param>
        /// <param name="PassbookInfoSize">Number of passbook info entries</param>
        /// <param name="SwkInfos">Journal entry info</param>
        /// <param name="SwkInfoSize">Number of journal entry info entries</param>
        /// <param name="ErrMsg">Error message</param>
        /// <returns>Return value</returns>
        public MLCLErrCode SendResults([In] ref MLCLDataInfo DataInfo, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] MLCLPassbookInfo[] PassbookInfos, int PassbookInfoSize, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] MLCLSwkInfo[] SwkInfos, int SwkInfoSize, out string ErrMsg)
        {
            ErrMsg = string.Empty;

            try
            {
                Logging.Info
                (
                    Properties.Resources.LogMsgStartingOperation
                    , Properties.Resources.ProcNameMLCLAccessSendResults
                );

                // MLCLモデル呼び出し
                var ML = ServiceLocator.Instance.GetInstance<IMLCLModel>();
                // DataInfo is passed by ref straight to the model; the array lengths come from COM
                // marshalling through the size parameters, and the size arguments are not used
                // here.
                ML.SendResults(ref DataInfo, PassbookInfos, SwkInfos);

                Logging.Info
                (
                    Properties.Resources.LogMsgOperationCompleted
                    , Properties.Resources.ProcNameMLCLAccessSendResults
                );

                return MLCLErrCode.OK;
            }
            catch (Exception ex)
            {
                Logging.Error
                (
                    ex
                    , Properties.Resources.LogMsgOperationCompletedWithError
                    , Properties.Resources.ProcNameMLCLAccessSendResults
                );

                ErrMsg = ex.ToString();
                return MLCLErrCode.NG;
            }
        }

        /// <summary>
        /// Presumption request
        /// </summary>
        /// <param name="Handle">Parent window handle</param>
        /// <param name="MaxCount">Maximum candidate count</param>
        /// <param name="Requests">Request data pointer</param>
        /// <param name="RequestSize">Number of request data entries</param>
        /// <param name="Results">Presumption result</param>
        /// <param name="ErrMsg">Error message</param>
        /// <returns>Return value</returns>
        public MLCLErrCode PresumeRequest(IntPtr Handle, int MaxCount, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] MLCLPresumeRequest[] Requests, int RequestSize, out MLCLPresumeResult[] Results, out string ErrMsg)
        {
            ErrMsg = string.Empty;
            // Results stays null on NG and when the dialog itself reports cancellation.
            Results = null;

            try
            {
                Logging.Info
                (
                    Properties.Resources.LogMsgStartingOperation
                    , Properties.Resources.ProcNameMLCLAccessPresumeRequest
                );

                // Display a progress dialog (cancellable)
                var pd = new ProgressDialog();
                if (Handle != IntPtr.Zero)
                {
                    // With a zero handle the dialog gets no parent window.
                    pd.ParentWnd = new WindowWrapper(Handle);
                }
                // The worker lambda captures this flag and sets it on the worker thread; it is
                // read here after RunWorker returns, to tell a stop between chunks from a normal
                // finish.
                var cancelled = false;
                pd.CanCancel = true;
                pd.Text = Properties.Resources.ProgressDialogTitleImportMLTransactionDetails;
                pd.ReportProgressMessage(Properties.Resources.ProgressDialogMsgPresumeRequest);
                pd.RunWorker(
                    (sender, arg) =>
                    {
                        // ProgressBarダイアログから（ワーカー：他スレッド）起動されるラムダ式
                        var bw = sender as AbortableBackgroundWorker;
                        // This runs on the worker thread, so the model and the split size are
                        // fetched there.
                        var ML = ServiceLocator.Instance.GetInstance<IMLCLModel>();
                        var allResults = new List<MLCLPresumeResult>();

                        // 分割サイズ
                        var appSetting = ServiceLocator.Instance.GetInstance<IAppSettingModel>();
                        var splitSize = appSetting.SplitSize2;

                        // Each chunk becomes one model call, and cancellation is checked only
                        // before a chunk starts, so a chunk already sent runs to completion.
                        foreach (var chunk in Requests.Chunk(splitSize))
                        {
                            // 中断確認
                            if (bw.CancellationPending)
                            {
                                // Breaking still falls through to the sort below, so the results
                                // gathered so far become arg.Result.
                                cancelled = true;
                                break;
                            }

                            // 各チャンクごとに呼び出す
                            MLCLPresumeResult[] chunkResults = null;
                            // RequestingServiceId is read on the worker thread for each call.
                            ML.PresumeRequest(MaxCount, chunk.ToArray(), out chunkResults, RequestingServiceId);

                            // A null chunk result adds nothing and does not stop the chunks after
                            // it.
                            if (chunkResults != null)
                            {
                                // The results of all chunks are merged, then ordered by SeqNum and
                                // then Priority; for example (2,1), (1,2), (1,1) become (1,1),
                                // (1,2), (2,1), so chunk order does not affect the output.
                                allResults.AddRange(chunkResults);
                            }
                        }

                        // arg.Resultにメインスレッドに返却する値を代入する。（メインスレッドで後処理）
                        arg.Result = allResults
                            .OrderBy(e => e.SeqNum)
                            .ThenBy(e => e.Priority)
                            .ToArray();
                    });

                // Abort means the worker failed; pd.Error holds its exception, and that
                // exception's text becomes ErrMsg.
                if (pd.DialogResult == DialogResult.Abort)
                {
                    // エラー発生
                    Logging.Error
                    (
                        pd.Error
                        , Properties.Resources.LogMsgOperationCompletedWithError
                        , Properties.Resources.ProcNameMLCLAccessPresumeRequest
                    );

                    ErrMsg = pd.Error.ToString();
                    return MLCLErrCode.NG;
                }
                else if (pd.DialogResult == DialogResult.Cancel)
                {
                    // キャンセルされた
                    Logging.Info
                    (
                        Properties.Resources.LogMsgOperationCancelled
                        , Properties.Resources.ProcNameMLCLAccessPresumeRequest
                    );

                    // On this path Results stays null, so no partial results are returned.
                    return MLCLErrCode.Cancelled;
                }

                // pd.Result carries the sorted array that the worker assigned to arg.Result.
                Results = (MLCLPresumeResult[])pd.Result;
                if (cancelled)
                {
                    // 途中でキャンセルされた（それまでの結果は返却する）
                    Logging.Info
                    (
                        Properties.Resources.LogMsgOperationCancelled
                        , Properties.Resources.ProcNameMLCLAccessPresumeRequest
                    );

                    // Unlike the dialog-level cancel, this path returns Cancelled and also puts
                    // the partial, already sorted results in Results.
                    return MLCLErrCode.Cancelled;
                }

                Logging.Info
                (
                    Properties.Resources.LogMsgOperationCompleted
                    , Properties.Resources.ProcNameMLCLAccessPresumeRequest
                );

                return MLCLErrCode.OK;
            }
            catch (Exception ex)
            {
                Logging.Error
                (
                    ex
                    , Properties.Resources.LogMsgOperationCompletedWithError
                    , Properties.Resources.ProcNameMLCLAccessPresumeRequest
                );

                ErrMsg = ex.ToString();
                return MLCLErrCode.NG;
            }
        }

        /// <summary>
        /// Release resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after the real dispose keeps the finalizer from running
            // Dispose(false) later.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Release resources
        /// </summary>
        /// <param name="disposing">true: called from Dispose, false: called from destructor</param>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // This releases the locator that Init initialized and that the other APIs draw
                    // their models from.
                    ServiceLocator.Instance.Dispose();
                }

                // The flag is set on both paths, so any later call does nothing.
                _disposed = true;
            }
        }

        /// <summary> Dispose済みフラグ </summary>
        bool _disposed;
    }
}
