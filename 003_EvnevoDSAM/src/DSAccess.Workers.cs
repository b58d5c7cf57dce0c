/*
 * Holds the shared state and the background procedures of DSAccess. Each procedure runs on a
 * ProgressForm worker, requires that form as its sender, and leaves a result object in e.Result.
 * ShowProcess reads that result back as an int code plus message and turns any failure into 901.
 * BuildMasterCacheProc refills the context's master-data store from six REST lists fetched in
 * parallel, under a shared timeout. UploadFileProc and DownloadFileProc run a server session as a
 * chain of steps, and on failure or cancellation they cancel the session and clean up local files.
 * SendFile and GetFile move single files in chunks. The files that DownloadFileProc publishes in
 * _dsamFiles are the ones UploadFileProc later sends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Evnevo.DSAM.Web;
using Evnevo.DSAM.Utilities;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Entities;
using Evnevo.DSAM.Forms;
using Evnevo.DSAM.Extensions;
using Evnevo.DSAM.Web.FileShareService;
using Evnevo.DSAM.Mgrs;

namespace Evnevo.DSAM
{
public partial class DSAccess : IDSAccess
{
#region 変数

    
    /// <summary>
    /// Context holding the credentials, authentication state, product code and master-data Service
    /// store. Every server call in the class passes it.
    /// </summary>
    private readonly DsamContext _ctx = new DsamContext();
    
    /// <summary>
    /// Default progress window title, replaced by SetProgressWindowText and passed to ShowProcess
    /// by DownloadOptionMaster.
    /// </summary>
    String _progressWndText = "データ同期";
    private string _filePath = string.Empty;
    private string _fileId = string.Empty;

    //V25.2.0.0‗eDSAM発番対応@260612
    private Dictionary<int, List<BPS_OrderState>> _orderStateMap = new Dictionary<int, List<BPS_OrderState>>();
    private Dictionary<long, BPS_JigyoshoSettings> _JSettingsMap = new Dictionary<long, BPS_JigyoshoSettings>();

    private int _yearMin = 9999;
    private string _pdfPath = string.Empty;
    private string _zipPath = string.Empty;

    private Dictionary<int, List<OrderStates>> _BPrOrderStateMap = new Dictionary<int, List<OrderStates>>();
    #endregion

    /// <summary>
    /// The ServicePointManager settings are process-wide, so they apply to every HTTP connection in
    /// the process, not only this instance. The unlimited connection limit keeps parallel requests
    /// to one host, such as the six master fetches, from queuing behind each other.
    /// </summary>
    public DSAccess()
	{
		//24/01/09 基盤_Jxx用修正：DefaultConnectionLimit_変更 Start
		System.Net.ServicePointManager.DefaultConnectionLimit = int.MaxValue;
		// Makes requests that carry a body send the Expect: 100-continue header and wait for the
		// server's go-ahead before sending the body.
		System.Net.ServicePointManager.Expect100Continue = true;
		//24/01/09 基盤_Jxx用修正：DefaultConnectionLimit_変更 End
        _SBSSettings.R_Settings_Enabled = false;
        _SBSSettings.S_Settings_Enabled = false;
        // These array sizes fix how many entries each setting holds: 8 for R_Busu and R_Report,
        // and 13 for S_Report.
        _SBSSettings.R_Busu = new Int32[8];
        _SBSSettings.R_Report = new bool[8];
        _SBSSettings.S_Report = new bool[13];
    }

	#region BuildMasterCacheProc

    /// <summary>
    /// Fetches six master lists concurrently on the thread pool, one callback each, and adds the
    /// converted items to _ctx.Service. The procedure signals success only if every call finished
    /// in time, threw nothing and reported success.
    /// </summary>
    private void BuildMasterCacheProc(Object sender, DoWorkEventArgs e)
    {
        var form = sender as ProgressForm;
        if (form == null) { throw new ArgumentException("sender"); }

        SafeList<LogMgr.stLogData> logdatas = new SafeList<LogMgr.stLogData>();
        SafeList<Exception> exceptions;
        SafeList<ResultBase> results;
        List<AutoResetEvent> eventHandles = new List<AutoResetEvent>();
        // timeoutLock and timedOut coordinate the workers with the waiting thread. After a
        // timeout, the flag is set and the store cleared under the lock. A worker finishing later
        // sees the flag under the same lock and adds nothing, so no partial data reappears after
        // the clear.
        var timeoutLock = new object();
        var timedOut = false;
        try
        {
            // マスタ更新実行
            var workerThreadWrapper = new List<WaitCallback>();

            exceptions = new SafeList<Exception>();
            results = new SafeList<ResultBase>();

            // 被保険者マスタ更新
            workerThreadWrapper.Add(new WaitCallback(arg =>
            {
                var eventHandle = (AutoResetEvent) arg;
                try
                {
                    // All six workers share logdatas and the credentials from _ctx, each passing
                    // its own REST call the same arguments.
                    var res = ClientFactory.CreateRestClient().GetKanyoList(_ctx.KikCd, _ctx.UserId, _ctx.Password, (int) _ctx.UserClass, ref logdatas);
                    // The lock covers the whole if statement, so checking timedOut and adding the
                    // items happen atomically relative to the timeout handler.
                    lock (timeoutLock)
                    if (res.ErrCode == 0 && !timedOut)
                    {
                        foreach (var item in res.KanyoList)
                        {
                            _ctx.Service.Add(item.ToKanyo());
                        }
                    }
                    // The result is recorded even when ErrCode is non-zero, so the check after the
                    // wait can report the failure.
                    results.Add(res);
                }
                catch (Exception ex)
                {
                    // The exception is kept for the rethrow after the wait and also logged with
                    // the method name. The finally block still signals, so WaitAll is not left
                    // waiting on this worker.
                    exceptions.Add(ex);
                    LogMgr.stLogData logdata = new LogMgr.stLogData()
                    {
                        processTime = DateTime.Now
                        , ErrorMessage = ex.Message
                        , ErrorMethod = "GetKanyoList"
                    };

                    logdatas.Add(logdata);
                }
                finally
                {
                    // Signalling in finally guarantees each callback sets its handle exactly once,
                    // whether it succeeded or threw.
                    eventHandle.Set();
                }
            }));
            // ユーザマスタ更新
            workerThreadWrapper.Add(new WaitCallback(arg =>
            {
                var eventHandle = (AutoResetEvent) arg;
                try
                {
                    // Same pattern as the GetKanyoList worker, this time for GetUserList and
                    // ToUser.
                    var res = ClientFactory.CreateRestClient().GetUserList(_ctx.KikCd, _ctx.UserId, _ctx.Password, (int) _ctx.UserClass, ref logdatas);
                    lock (timeoutLock)
                    if (res.ErrCode == 0 && !timedOut)
                    {
                        foreach (var item in res.UserList)
                        {
                            _ctx.Service.Add(item.ToUser());
                        }
                    }
                    results.Add(res);
                }
                catch (Exception ex)
                {
                    exceptions.Add(ex);
                    LogMgr.stLogData logdata = new LogMgr.stLogData()
                    {
                        processTime = DateTime.Now
                        , ErrorMessage = ex.Message
                        , ErrorMethod = "GetUserList"
                    };
                    logdatas.Add(logdata);
                }
                finally
                {
                    eventHandle.Set();
                }
            }));
            // 被保険者_ユーザマスタ更新
            workerThreadWrapper.Add(new WaitCallback(arg =>
            {
                var eventHandle = (AutoResetEvent) arg;
                try
                {
                    // Same pattern again for GetKanyoUserList. The later GetGroupList,
                    // GetTantoList and GetExclusionList workers differ only in the call and the
                    // converter.
                    var res = ClientFactory.CreateRestClient().GetKanyoUserList(_ctx.KikCd, _ctx.UserId, _ctx.Password, (int) _ctx.UserClass, ref logdatas);
                    lock (timeoutLock)
                    if (res.ErrCode == 0 && !timedOut)
                    {
                        foreach (var item in res.KanyoUserList)
                        {
                            _ctx.Service.Add(item.ToKanyoUser());
                        }
                    }
                    results.Add(res);
                }
                catch (Exception ex)
                {
                    exceptions.Add(ex);
                    LogMgr.stLogData logdata = new LogMgr.stLogData()
                    {
                        processTime = DateTime.Now
                        , ErrorMessage = ex.Message
                        , ErrorMethod = "GetKanyoUserList"
                    };
                    logdatas.Add(logdata);
                }
                finally
                {
                    eventHandle.Set();
                }
            }));
            // 被保険者グループマスタ更新
            workerThreadWrapper.Add(new WaitCallback(arg =>
            {
                var eventHandle = (AutoResetEvent) arg;
                try
                {
                    var res = ClientFactory.CreateRestClient().GetGroupList(_ctx.KikCd, _ctx.UserId, _ctx.Password, (int) _ctx.UserClass, ref logdatas);
                    lock (timeoutLock)
                    if (res.ErrCode == 0 && !timedOut)
                    {
                        foreach (var item in res.GroupList)
                        {
                            _ctx.Service.Add(item.ToGroup());
                        }
                    }
                    results.Add(res);
                }
                catch (Exception ex)
                {
                    exceptions.Add(ex);
                    LogMgr.stLogData logdata = new LogMgr.stLogData()
                    {
                        processTime = DateTime.Now
                        , ErrorMessage = ex.Message
                        , ErrorMethod = "GetGroupList"
                    };
                    logdatas.Add(logdata);
                }
                finally
                {
                    eventHandle.Set();
                }
            }));
            // 担当者マスタ更新
            workerThreadWrapper.Add(new WaitCallback(arg =>
            {
                var eventHandle = (AutoResetEvent) arg;
                try
                {
                    var res = ClientFactory.CreateRestClient().GetTantoList(_ctx.KikCd, _ctx.UserId, _ctx.Password, (int) _ctx.UserClass, ref logdatas);
                    lock (timeoutLock)
                    if (res.ErrCode == 0 && !timedOut)
                    {
                        foreach (var item in res.TantoList)
                        {
                            _ctx.Service.Add(item.ToTanto());
                        }
                    }
                    results.Add(res);
                }
                catch (Exception ex)
                {
                    exceptions.Add(ex);
                    LogMgr.stLogData logdata = new LogMgr.stLogData()
                    {
                        processTime = DateTime.Now
                        , ErrorMessage = ex.Message
                        , ErrorMethod = "GetTantoList"
                    };
                    logdatas.Add(logdata);
                }
                finally
                {
                    eventHandle.Set();
                }
            }));
            // 対象外マスタ更新
            workerThreadWrapper.Add(new WaitCallback(arg =>
            {
                var eventHandle = (AutoResetEvent) arg;
                try
                {
                    var res = ClientFactory.CreateRestClient().GetExclusionList(_ctx.KikCd, _ctx.UserId, _ctx.Password, (int) _ctx.UserClass, ref logdatas);
                    lock (timeoutLock)
                    if (res.ErrCode == 0 && !timedOut)
                    {
                        foreach (var item in res.ExclusionList)
                        {
                            _ctx.Service.Add(item.ToExclusion());
                        }
                    }
                    results.Add(res);
                }
                catch (Exception ex)
                {
                    exceptions.Add(ex);
                    LogMgr.stLogData logdata = new LogMgr.stLogData()
                    {
                        processTime = DateTime.Now
                        , ErrorMessage = ex.Message
                        , ErrorMethod = "GetExclusionList"
                    };
                    logdatas.Add(logdata);
                }
                finally
                {
                    eventHandle.Set();
                }
            }));

            // The store is cleared before any worker is queued, because workers start adding as
            // soon as they run. This keeps data from an earlier run out of the new cache.
            _ctx.Service.ClearAll();
            // 別スレ実行開始
            foreach (var item in workerThreadWrapper)
            {
                // Each worker gets its own AutoResetEvent as the state argument, which the
                // callback casts back and sets when done.
                var wait = new AutoResetEvent(false);
                eventHandles.Add(wait);
                ThreadPool.QueueUserWorkItem(item, wait);
            }
            var arr = eventHandles.ToArray();
            // Waits for all six handles for the configured Timeout plus 20 seconds. For example, a
            // Timeout of 60 seconds allows 80 seconds in total.
            if (!WaitHandle.WaitAll(arr, ConfigHelper.Default.Timeout.Add(new TimeSpan(0, 0, 20))))
            {
                // Workers still running after this point finish later without adding anything,
                // because of the flag.
                lock (timeoutLock) { timedOut = true; _ctx.Service.ClearAll(); }
                throw new TimeoutException("wait timeout");
            }

            // Any worker exception clears the whole store and is rethrown wrapped. Only the first
            // one is attached; the rest appear only in the log.
            if (exceptions.Count > 0)
            {
                _ctx.Service.ClearAll();
                throw new DsamException("別スレッドの処理で例外が発生しました", exceptions[0]);
            }

            // results is filled in completion order, so when several calls fail, which failure is
            // reported depends on timing. The store is cleared so a failed build leaves no partial
            // cache.
            var item1 = results.FirstOrDefault(item => item.ErrCode != DsamResultCode.Succeeded);
            if (item1 != null)
            {
                _ctx.Service.ClearAll();
                e.Result = item1;
                return;
            }

            // Reached only when all six calls returned without an exception and none reported a
            // failure.
            e.Result = new SimpleResult() {ErrCode = DsamResultCode.Succeeded, ErrMessage = string.Empty};
        }
        finally
        {
            // ログファイル出力を行う
            LogMgr logwriter = new LogMgr();
            // The log is written in finally, so the entries from failed, thrown or timed-out runs
            // are recorded as well.
            logwriter.WriteLog(_ctx.ProductCd, logdatas);
            // After a timeout the handles are left open, because late workers still call Set on
            // them, and Set on a closed handle would throw.
            if (!timedOut) eventHandles.ForEach(item => item.Close());
        }
    }

	#endregion

    #region UploadFileProc

    private void UploadFileProc(Object sender, DoWorkEventArgs e)
    {
        var form = sender as ProgressForm;
        if (form == null) { throw new ArgumentException("sender"); }
        // The form's Cancelable is passed to SendFile, which checks it before each file.
        Cancelable cancellationToken = form.Cancelable;

        // Files of type 2 or 3 larger than SplitSize are rejected before any server call, since,
        // as the message states, splitting is not supported for them. Nothing on the server needs
        // cancelling at this point.
        foreach (var item in _dsamFiles.Where(item => (item.FileType == 2 || item.FileType == 3)))
        {
            if (new FileInfo(item.FilePath).Length > ConfigHelper.Default.SplitSize)
            {
                throw new DsamException("財務データはファイル分割に未対応です。");
            }
        }

        // True while a server upload session is open and not completed. It is set once
        // UploadStartEx succeeds and cleared only after UploadEndEx with Update succeeds.
        var requireUploadEndCancel = false;
        string uploadId = null;
        var helper = new ClientHelper<IACCClient>(ClientFactory.CreateIACCClient);
        try
        {
            // Steps in order: start the session, send every file, update the insured-person record
            // with _kanyo, then end the session with Update. e.Result receives whatever result the
            // chain returns.
            e.Result =
                helper.Client.UploadStartEx(out uploadId, _ctx, _uniKCd, _syncMode)
                      .ContinueIfSucceeded(() => requireUploadEndCancel = true)
                      .ForEachIfSucceeded(_dsamFiles
                    , f =>
                      {
                          form.ReportProgressMessage("アップロード中です。しばらくお待ちください...");
                          // Each file is sent with _kanyo.UniKCd, while the session start and end
                          // use _uniKCd.
                          return SendFile(helper, cancellationToken, _ctx, _kanyo.UniKCd, uploadId, f.FilePath, (int) f.FileType);
                      }
                                         )
                      .ContinueIfSucceeded(() => { return helper.Client.KanyoDataUpdateEx(_ctx, uploadId, _kanyo); }) // 被保険者テーブル更新
                      .ContinueIfSucceeded(() =>
                      {
                          form.ReportProgressMessage("アップロード中です。しばらくお待ちください...");
                          return helper.Client.UploadEndEx(_ctx, _uniKCd, uploadId, UploadMode.Update);
                      })
                      .ContinueIfSucceeded(() => requireUploadEndCancel = false);

            // A step failed after the session opened, so the session is ended with Cancel. If that
            // cancel itself fails, its result replaces the original failure in e.Result.
            if (requireUploadEndCancel)
            {
                var res = helper.Client.UploadEndEx(_ctx, _uniKCd, uploadId, UploadMode.Cancel);
                if (res.ErrCode != DsamResultCode.Succeeded)
                {
                    e.Result = res;
                }
            }
        }
        catch (CancelledException)
        {
            // On user cancellation the server session is cancelled only if it was opened. e.Cancel
            // is set only when that cancel succeeds; otherwise the cancel's failure becomes the
            // result.
            helper.ReleaseClient();
            if (requireUploadEndCancel)
            {
                var res = helper.Client.UploadEndEx(_ctx, _uniKCd, uploadId, UploadMode.Cancel);
                if (res.ErrCode != DsamResultCode.Succeeded)
                {
                    e.Result = res;
                    return;
                }
            }
            e.Cancel = true;
        }
        catch (Exception)
        {
            // For any other exception, a cancel is attempted even if UploadStartEx never gave an
            // uploadId. Errors from that cancel are swallowed, and the original exception is
            // rethrown.
            helper.ReleaseClient();
            try
            {
                helper.Client.UploadEndEx(_ctx, _uniKCd, uploadId, UploadMode.Cancel);

            }
            catch { }
            throw;
        }
        finally
        {
            // The client helper is disposed on every path.
            helper.Dispose();
        }
    }

    #endregion
    #region DownloadFileProc

    private void DownloadFileProc(Object sender, DoWorkEventArgs e)
    {
        var form = sender as ProgressForm;
        if (form == null) { throw new ArgumentException("sender"); }
        Cancelable cancellationToken = form.Cancelable;

        // Cleared first, so a failed download never leaves an earlier file list in place for
        // UploadFileProc.
        _dsamFiles = null;
        var requireSyncCancel = false;
        // Each run downloads into a fresh temp subfolder. It is deleted on every failure path but
        // kept on success, because _dsamFiles points into it.
        var workPath = CreateTempSubDirectory();
        var helper = new ClientHelper<IACCClient>(ClientFactory.CreateIACCClient);
        try
        {
            string dsamFileJson;
            var dsamFileInfos = new List<DsamFileInfo>();
            IEnumerable<DsamFile> dsamFiles = null;
            var res =
                helper.Client.GetFileListEx(out dsamFileJson, _ctx, _uniKCd, _syncMode)
                      .ContinueIfSucceeded(() =>
                      {
                          // In Modeless mode requireSyncCancel stays false, so a failure there
                          // never calls SyncCancelEx.
                          if(_syncMode != SyncMode.Modeless) requireSyncCancel = true;
                          dsamFiles = JsonUtil.Deserialize<IEnumerable<DsamFile>>(dsamFileJson);
                      })
                      .ForEachIfSucceeded(dsamFiles
                    , f =>
                      {
                          form.ReportProgressMessage("ダウンロード中です。しばらくお待ちください...");
                          // Each downloaded file gets a random name inside workPath. The server's
                          // file type is kept alongside it in DsamFileInfo.
                          var destPath = Path.Combine(workPath, Path.GetRandomFileName());
                          var result = GetFile(helper, cancellationToken, _ctx, _uniKCd, f, destPath);
                          if (result.ErrCode == DsamResultCode.Succeeded)
                          {
                              // Only files that downloaded successfully are recorded.
                              dsamFileInfos.Add(new DsamFileInfo()
                              {
                                  FilePath = destPath
                                  , FileType = (int) f.IAccFileType
                              });
                          }
                          return result;
                      }
                                         )
                      .ContinueIfSucceeded(() => requireSyncCancel = false);

            // The chain stopped before completing while a sync was open, so the local files are
            // removed and the sync cancelled. A failing cancel replaces the result.
            if (requireSyncCancel)
            {
                if (Directory.Exists(workPath))
                    Directory.Delete(workPath, true);

                var resMode = helper.Client.SyncCancelEx(_ctx, _uniKCd);
                if (resMode.ErrCode != DsamResultCode.Succeeded)
                {
                    res = resMode;
                }
            }

            if (res.ErrCode != DsamResultCode.Succeeded)
            {
                if (Directory.Exists(workPath))
                    Directory.Delete(workPath, true);

                _dsamFiles = null;
                e.Result = res;
                return;
            }
            // A successful run that produced no files is treated as an error. The folder is
            // removed and a DsamException is thrown with e.Result left null.
            if (dsamFileInfos.Count <= 0)
            {
                if (Directory.Exists(workPath))
                    Directory.Delete(workPath, true);

                _dsamFiles = null;
                e.Result = null;
                throw new DsamException("ダウンロードファイルなし");
            }
            // The local paths and types are published for UploadFileProc, which iterates
            // _dsamFiles.
            _dsamFiles = dsamFileInfos.ToArray();
            e.Result = res;
        }
        catch (CancelledException)
        {
            helper.ReleaseClient();
            if (Directory.Exists(workPath))
                Directory.Delete(workPath, true);

            if (requireSyncCancel)
            {
                var resMode = helper.Client.SyncCancelEx(_ctx, _uniKCd);
                if (resMode.ErrCode != DsamResultCode.Succeeded)
                {
                    e.Result = resMode;
                    return;
                }
            }
            // As in the upload, e.Cancel is set only when no sync needed cancelling or the cancel
            // succeeded.
            e.Cancel = true;
        }
        catch (Exception)
        {
            helper.ReleaseClient();
            try
            {
                if (Directory.Exists(workPath))
                    Directory.Delete(workPath, true);
            }
            catch { }
            // Cleanup and the sync cancel are each attempted independently and their errors
            // swallowed, so the original exception is the one rethrown.
            try
            {
                if (requireSyncCancel)
                    helper.Client.SyncCancelEx(_ctx, _uniKCd);
            }
            catch { }
            throw;
        }
        finally
        {
            helper.Dispose();
        }
    }

    #endregion

	#region AuthenticateProc

	private void AuthenticateProc(Object sender, DoWorkEventArgs e)
	{
		var form = sender as ProgressForm;
		if (form == null) { throw new ArgumentException("sender"); }

        // If authentication returns null or a non-success AuthResult, that result is left as the
        // worker's result and the MAC check is skipped.
        e.Result = this._ctx.Authenticate();
        if (e.Result == null || (e.Result as AuthResult).ErrCode != DsamResultCode.Succeeded) return;

        //MAC認証処理
        ResultBaseOp op = this._ctx.MacAddressMatch();
        e.Result = new AuthResult()
        {
            ErrCode = op.ErrCode
            ,
            ErrMessage = op.Result
            ,
            UserClassification = (e.Result as AuthResult).UserClassification
        };
    }

	#endregion

	#region CancelSynchroModeProc

	private void CancelSynchroModeProc(Object sender, DoWorkEventArgs e)
	{
		var form = sender as ProgressForm;
		if (form == null) { throw new ArgumentException("sender"); }

        // The using block disposes the client helper once SyncCancelEx returns or throws.
        using (var helper = new ClientHelper<IACCClient>(ClientFactory.CreateIACCClient))
        {
            e.Result = helper.Client.SyncCancelEx(_ctx, _uniKCd);
        }
    }

	#endregion

	private String CreateTempSubDirectory()
    {
        var path = Path.GetTempPath();
        // Tries check0, check1 and so on under the system temp folder and creates the first one
        // that does not exist. For example, with check0 and check1 present it creates check2.
        for (var count = 0; count < int.MaxValue; ++count)
        {
            var newPath = Path.Combine(path, "check" + count);
            if (!Directory.Exists(newPath))
            {
                Directory.CreateDirectory(newPath);
                return newPath;
            }
        }
        throw new DsamException("一時フォルダー作成処理に失敗");
    }

    private static SimpleResult SendFile(ClientHelper<IACCClient> helper, Cancelable cancellationToken, DsamContext ctx, long uniKCd, String uploadId, String filePath, int fileType)
    {
        // Cancellation is checked once per file, before the file is opened.
        if (cancellationToken.IsCancellationRequested)
        {
            cancellationToken.ThrowCancelledException();
        }

        #region zip解凍検証対応
        FileStream fs=null;
        VerifyUtil vu = null;
        string verifypath ="";
        try
        {
            // For file type 1 with DecompressVerify on, a copy of each sent chunk is written to a
            // verify file. That copy is checked after the last chunk.
            if (ConfigHelper.Default.DecompressVerify && fileType == 1)
            {
                vu = new VerifyUtil(ctx);
                vu.MakeDecompessVerifyFilePath(filePath, out verifypath);
                fs = new FileStream(verifypath, FileMode.Create, FileAccess.Write);
            }
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                var result = new SimpleResult() { ErrCode = DsamResultCode.Succeeded, ErrMessage = string.Empty };

                var fileSize = fileStream.Length;
                // fileCount is the chunk count rounded up. For example, 2,500,000 bytes with a
                // SplitSize of 1,000,000 gives 2 with a remainder of 500,000, so 3 chunks.
                var fileCount = fileSize / ConfigHelper.Default.SplitSize;
                fileCount = fileSize % ConfigHelper.Default.SplitSize > 0 ? fileCount + 1 : fileCount;
                var idx = 1;

                foreach (var chunk in fileStream.IterateChunk(ConfigHelper.Default.SplitSize))
                {
                    // Each chunk is sent through ForceRetry with SendFileRetryCount retries. It
                    // carries the total size and chunk count as int and the 1-based chunk index
                    // idx.
                    result = helper.ForceRetry(
                        client =>
                        client.SendFileEx2(cancellationToken, ctx, uniKCd, uploadId, fileType, (int) fileSize, (int) fileCount, idx, chunk)
                        , ConfigHelper.Default.SendFileRetryCount);
                        // The first failing chunk ends the file. The remaining chunks are not
                        // sent, and the verify copy stays partial until finally closes it.
                        if (result.ErrCode != DsamResultCode.Succeeded)
                        return result;

                    if (ConfigHelper.Default.DecompressVerify && fileType == 1 && fs != null)
                    {
                        fs.Write(chunk, 0, chunk.Length);
                    }
                    ++idx;
                }

                if (ConfigHelper.Default.DecompressVerify && fileType == 1)
                {
                    if (fs != null) { fs.Close(); }
                    // The verification result replaces the last send result as the value returned.
                    result = vu.ExecDecompressVerify(verifypath);
                }

                // idx above 1 means at least one chunk was sent. A zero-length file yields no
                // chunks and ends in the exception.
                if (idx > 1)
                    return result;
                throw new DsamException("ファイル送信に失敗しました");
            }
        }
        catch (DsamException de)
        {
            throw de;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            // Closes the verify stream on every exit. Closing a FileStream that is already closed
            // has no effect.
            if (fs != null) { fs.Close(); }
        }
    #endregion 
    }

    private static SimpleResult GetFile(ClientHelper<IACCClient> helper, Cancelable cancellationToken, DsamContext ctx, long uniKCd, DsamFile file, string destPath)
    {
        if (cancellationToken.IsCancellationRequested)
        {
            cancellationToken.ThrowCancelledException();
        }
        // FileMode.Create overwrites any existing file at destPath.
        using (var fs = new FileStream(destPath, FileMode.Create, FileAccess.Write))
        {
            var result = new SimpleResult() { ErrCode = DsamResultCode.Succeeded, ErrMessage = string.Empty };
            // Chunks are fetched in ChunkFileIndex order, whatever their order in the list, and
            // appended one after another. The first failure returns at once, leaving a partial
            // file.
            foreach (var item in file.ChunkFileList.OrderBy(item => item.ChunkFileIndex))
            {
                byte[] bytes;
                result = helper.Client.GetFileURLDataEx2(cancellationToken, ctx, uniKCd, item.ChunkFileURL, out bytes);
                if (result.ErrCode != DsamResultCode.Succeeded)
                    return result;
                fs.Write(bytes, 0, bytes.Length);
            }
            return result;
        }
    }

    private static int ShowProcess(DoWorkEventHandler doWork, IWin32Window parent, string text, string message, bool canCancel, out string errorMessage)
    {
        ProgressForm frm = null;
        try
        {
            frm = new ProgressForm();
            frm.ParentWnd = parent;
            frm.Text = text;
            frm.ReportProgressMessage(message);
            frm.CanCancel = canCancel;
            frm.RunWorker(doWork);


            // The result types are tested in order: ResultBaseOp, then ResultBase, then
            // FssRestReturn. A null result makes GetType throw, which ends as 901.
            switch (frm.DialogResult)
            {
                case DialogResult.OK:
                    if (typeof(ResultBaseOp).IsAssignableFrom(frm.Result.GetType()))
                    {
                        var resultMacMach = (frm.Result as ResultBaseOp);
                        errorMessage = resultMacMach.Result;
                        return (int)resultMacMach.ErrCode;
                    }
                    if (typeof(ResultBase).IsAssignableFrom(frm.Result.GetType()))
                    {
                        var result = frm.Result as ResultBase;
                        errorMessage = result.ErrMessage;
                        return (int) result.ErrCode;
                    }
                    if (typeof(FssRestReturn).IsAssignableFrom(frm.Result.GetType())) {
                        var result = frm.Result as FssRestReturn;
                        errorMessage = result.ErrMessage;
                        return result.ErrCode;
                    }
                    throw new InvalidOperationException();
                case DialogResult.Abort:
                    // A worker exception arrives as Abort and is wrapped. Like every other
                    // exception in this method, the catch turns it into 901 with its text.
                    throw new DsamException("別スレッドの処理で例外が発生しました", frm.Error);
            }
            // Any DialogResult other than OK or Abort also ends as 901 through the catch.
            throw new InvalidOperationException();
        }
        catch (Exception ex)
        {
            errorMessage = ex.ToString();
            return 901;
        }
        finally
        {
            // The form is disposed whether the method returned normally or through the catch.
            if (frm != null) { frm.Dispose(); }
        }
    }

    private static int ShowProcess(DoWorkEventHandler doWork, IWin32Window parent, string text, string message, out string errorMessage)
    {
        // Overload that runs the worker with cancelling disabled.
        return ShowProcess(doWork, parent, text, message, false, out errorMessage);
    }

    /// <summary>
    /// プロダクトコード設定
    /// </summary>
    public void SetProductCd(String ProductCd)
    {
        // The product code is later passed to LogMgr.WriteLog when BuildMasterCacheProc writes its
        // log.
        _ctx.ProductCd = ProductCd;
    }

    /// <summary>
    /// シリアルコード設定
    /// </summary>
    public void SetSerial(String Serial)
    {
        _ctx.Serial = Serial;
    }

    /// <summary>
    /// 進捗画面のタイトルの変更
    /// </summary>
    /// <param name="Text">変更後のタイトル</param>
    public void SetProgressWindowText(String Text)
    {
        _progressWndText = Text;
    }

    /// <summary>
    /// 進捗ウィンドウの非表示
    /// </summary>
    /// <param name="bHide">非表示にする場合はtrue</param>
    //V26.2.0.0‗⑲792‗ω260618‗Add.S
    public void SetProgressWindowHide(bool bHide)
    {
        // Read by DoProgress, which shows its progress form minimized when this flag is true.
        _progresshide = bHide;
    }
    //V26.2.0.0‗⑲792‗ω260618‗Add.E

    #region オプションマスタ

    /// <summary>
    /// オプションマスタを取得
    /// </summary>
    public int DownloadOptionMaster(out String errorMessage)
    {
        try
        {
            // Returns 903 without showing any form when the context is not authenticated.
            if (!_ctx.IsAuthenticated) { errorMessage = null; return  903; }

            // オプションマスタを取得
            return ShowProcess(GetOptionMasterProc, _parentWnd, _progressWndText, "最新の同期情報を取得中です。しばらくお待ちください...", out errorMessage);
        }
        catch (Exception ex)
        {
            errorMessage = ex.ToString();
            return 901;
        }
    }

    #endregion
  }
}
