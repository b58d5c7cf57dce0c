/*
 * Implements IKCAccess for COM interop, wrapping each web operation with an initialization check,
 * start, completion and failure logging, and exception trapping. Init opens a trace log file under
 * the user's Personal folder, loads environment and proxy settings through EnvFacade, and marks
 * the object ready; every other operation returns eModuleNotInitialized until then. Each operation
 * builds a fresh WebFacade, returns its KCAMErrCode unchanged, and turns any thrown exception into
 * eExceptionOccurred with the exception text in exceptionMsg. Term and Dispose detach and close
 * the trace listener.
 */
namespace Evnevo.VCAM.ComInterface {
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.IO;
  using System.Runtime.InteropServices;
  using Evnevo.VCAM.ComDef;
  using Evnevo.VCAM.Env;
  using Evnevo.VCAM.Log;
  using MyTraceListener = Evnevo.MLCL.Log.MyTraceListener;
  using Evnevo.VCAM.Model;
  using Evnevo.VCAM.Web;
  using Evnevo.VCAM.Web.Param;

  /// <summary>
  /// ClassInterfaceType.None means no class interface is generated for COM, so COM clients reach
  /// these members only through the interfaces the class implements.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  public class KCAccess : IKCAccess {
    /// <summary>
    /// Guards Dispose so the listener cleanup runs at most once; it is set on every Dispose call,
    /// including the one from the finalizer.
    /// </summary>
    private bool _disposed;
    /// <summary>
    /// Set only after Init completes without an exception; every operation checks it before doing
    /// any work or logging.
    /// </summary>
    private bool _initialized;
    /// <summary>
    /// The trace listener Init creates and registers with Logging; null before Init, after a failed
    /// Init and after Dispose.
    /// </summary>
    private MyTraceListener _traceListener;

    #region IDisposable.

    public KCAccess() {
    }

    /// <summary>
    /// The finalizer passes false, so it never touches _traceListener; the listener is removed and
    /// closed only by an explicit Dispose or Term.
    /// </summary>
    ~KCAccess() {
      this.Dispose(false);
    }

    public void Dispose() {
      this.Dispose(true);
      // Dispose(true) has already released the listener, so the finalizer is skipped.
      GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing) {
      if (!this._disposed) {
        if (disposing) {
          // The listener is removed from Logging before it is disposed, so Logging no longer holds
          // it once it is closed.
          if (_traceListener != null) {
            // TraceListenerから自身を削除する.
            Logging.RemoveListener(_traceListener);
            // トレースログのオープン状態をDisposeにより解放する.
            _traceListener.Dispose();
            _traceListener = null;
          }
        }
      }
      // Set outside the if, so a repeated Dispose finds the flag set and does nothing.
      this._disposed = true;
    }
    #endregion IDisposable.

    /// <summary>
    /// Returns a new WebFacade on every call, so no facade instance is reused between operations,
    /// and each operation below makes exactly one facade call.
    /// </summary>
    private IWebFacade GetWebFacade() {
      return new WebFacade();
    }

    #region IKCAccess member.

    public KCAMErrCode Init(
        string productSymbol,
        bool useProxy, bool useSystemProxy, string proxyHost, int proxyPort, string proxyUserId, string proxyPassword, out string exceptionMsg) {
      // exceptionMsg is assigned first so every return path, including the already-initialized
      // one, leaves it defined and empty unless an exception is caught.
      exceptionMsg = string.Empty;

      // A second Init returns without creating another listener, so the existing log and settings
      // stay as they are.
      if (this._initialized == true) {
        return KCAMErrCode.eModuleAlreadyInitialized;
      }

      try {
        #region トレースログファイル

        Logging.SetSourceLevel(SourceLevels.Off);
        // Builds the log path from the Personal folder, a fixed folder name joined to
        // productSymbol with a literal backslash, and VCAMTraceLog.txt; for productSymbol ABC the
        // file sits in an ABC subfolder of that fixed folder.
        var traceListener = new MyTraceListener(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Evnevo" + @"\" + productSymbol), "VCAMTraceLog.txt"));
        traceListener.Name = "VCAMTraceLog";
        // AutoFlush makes each written entry go to the file at once instead of waiting for an
        // explicit flush.
        traceListener.AutoFlush = true;
        // The field is set before AddListener so the catch below can undo the registration if a
        // later step throws.
        _traceListener = traceListener;
        Logging.AddListener(_traceListener);
        #endregion

        // _initialized is set only after InitialLoad returns, so if it throws the object stays
        // uninitialized and Init can be called again.
        EnvFacade.Inst.InitialLoad(productSymbol, useProxy, useSystemProxy, proxyHost, proxyPort, proxyUserId, proxyPassword);
        _initialized = true;
        Logging.Info(Resources.LogMsgOperationCompleted, Resources.ProcNameKCAMAccessInit);
        return KCAMErrCode.sSucceeded;
      }
      catch (Exception ex) {
        // Undoes the listener setup so a retried Init starts from scratch instead of registering a
        // second listener on the same file.
        if (_traceListener != null) {
          Logging.RemoveListener(_traceListener);
          _traceListener.Dispose();
          _traceListener = null;
        }
        // The full exception text, stack trace included, goes back to the caller; this path does
        // not log it, since the listener has just been removed.
        exceptionMsg = ex.ToString();
        return KCAMErrCode.eExceptionOccurred;
      }
    }

    /// <summary>
    /// Term and Dispose do the same work, and calling both is harmless because of the _disposed
    /// guard.
    /// </summary>
    public void Term() {
      this.Dispose();
    }

    /// <summary>
    /// 認証.
    /// </summary>
    /// <param name="accountProperty">利用者IDとパスワード</param>
    /// <param name="authToken">認証トークン</param>
    /// <param name="userUniCd">利用者内部コード</param>
    /// <param name="exceptionMsg">捕捉した例外の内容</param>
    /// <returns>エラーコード</returns>
    public KCAMErrCode Authenticate(ref KCAccountProperty accountProperty, out string authToken, ref long userUniCd, out string exceptionMsg) {
      // Both out values are set at the start so the early return for an uninitialized module hands
      // back empty strings.
      authToken = string.Empty;
      exceptionMsg = string.Empty;

      if (this._initialized == false) {
        return KCAMErrCode.eModuleNotInitialized;
      }

      // Holds the facade's result, which is returned unchanged whether it is success or a failure
      // code; only exceptions are mapped to eExceptionOccurred.
      var retval = KCAMErrCode.sSucceeded;

      try {
        #region 認証.

        Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameAuth);
        var account = new KCAccount();
        // The user ID and password struct from the caller is loaded into a KCAccount through
        // ImportProperty for the facade.
        account.ImportProperty(accountProperty);
        // userUniCd is passed by ref straight through, and authToken is filled by the facade's out
        // parameter.
        retval = this.GetWebFacade().Authenticate(account, ref userUniCd, out authToken);
        // A failure is logged with the operation name only; the specific code reaches the caller
        // through the return value.
        if (retval != KCAMErrCode.sSucceeded) {
          Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameAuth);
        }
        else {
          Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameAuth);
        }

        #endregion
      }
      catch (Exception ex) {
        // The exception text is both returned to the caller and written to the trace log.
        exceptionMsg = ex.ToString();
        Logging.Error(ex.ToString());
        return KCAMErrCode.eExceptionOccurred;
      }

      return retval;
    }

    /// <summary>
    /// 認証解除.
    /// </summary>
    /// <param name="authToken">認証トークン</param>
    /// <param name="exceptionMsg">捕捉した例外の内容</param>
    /// <returns>エラーコード</returns>
    public KCAMErrCode DeAuthenticate(string authToken, out string exceptionMsg) {
      // Same wrapper as Authenticate: check initialization, call the facade once with the token,
      // log the outcome, and map only exceptions to eExceptionOccurred.
      exceptionMsg = string.Empty;

      if (this._initialized == false) {
        return KCAMErrCode.eModuleNotInitialized;
      }

      var retval = KCAMErrCode.sSucceeded;

      try {
        #region 認証解除.

        Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameDeAuth);
        // The token is passed as given; no null or empty check is made here.
        retval = this.GetWebFacade().DeAuthenticate(authToken);
        if (retval != KCAMErrCode.sSucceeded) {
          Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameDeAuth);
        }
        else {
          Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameDeAuth);
        }

        #endregion
      }
      catch (Exception ex) {
        exceptionMsg = ex.ToString();
        Logging.Error(ex.ToString());
        return KCAMErrCode.eExceptionOccurred;
      }

      return retval;
    }

    /// <summary>
    /// 単一証憑ダウンロード.
    /// </summary>
    /// <param name="authToken">認証トークン</param>
    /// <param name="renkeiInternalCode">連携内部コード</param>
    /// <param name="shoruiInternalCode">証憑内部コード</param>
    /// <param name="uuid">UUID</param>
    /// <param name="directoryPath">保存先ディレクトリパス</param>
    /// <param name="exceptionMsg">捕捉した例外の内容</param>
    /// <returns>エラーコード</returns>
    public KCAMErrCode DownloadUuidImage(string authToken, int renkeiInternalCode, int shoruiInternalCode, string uuid, string directoryPath, out string exceptionMsg) {
      // The facade's DownloadUuidFile does the work with directoryPath as the target; this method
      // hands back only its code.
      exceptionMsg = string.Empty;

      if (this._initialized == false) {
        return KCAMErrCode.eModuleNotInitialized;
      }

      var retval = KCAMErrCode.sSucceeded;

      try {
        #region 証憑のダウンロード.

        Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameDownload);
        // The log entries use the shared download operation name, so the log does not tell this
        // call apart from the two list downloads.
        retval = this.GetWebFacade().DownloadUuidFile(authToken, renkeiInternalCode, shoruiInternalCode, uuid, directoryPath);
        if (retval != KCAMErrCode.sSucceeded) {
          Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameDownload);
        }
        else {
          Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameDownload);
        }

        #endregion
      }
      catch (Exception ex) {
        exceptionMsg = ex.ToString();
        Logging.Error(ex.ToString());
        return KCAMErrCode.eExceptionOccurred;
      }

      return retval;
    }

    /// <summary>
    /// 一括証憑ダウンロード.
    /// </summary>
    /// <param name="authToken">認証トークン</param>
    /// <param name="renkeiInternalCode">連携内部コード</param>
    /// <param name="pattern">取得条件</param>
    /// <param name="nendoId">年度ID</param>
    /// <param name="uuids">UUIDリスト</param>
    /// <param name="nendoUuids">年度IDとUUIDのリスト</param>
    /// <param name="kakunoFlag">格納フラグ</param>
    /// <param name="directoryPath">保存先ディレクトリパス</param>
    /// <param name="maxGetFileData">最大取得件数</param>
    /// <param name="arrayImage">取得した証憑</param>
    /// <param name="exceptionMsg">捕捉した例外の内容</param>
    /// <returns>エラーコード</returns>
    public KCAMErrCode DownloadNotattachImage(string authToken, int renkeiInternalCode, int pattern, string nendoId, List<string> uuids, List<NendoUuid> nendoUuids, int kakunoFlag, string directoryPath, int maxGetFileData, out EvidenceImage[] arrayImage, out string exceptionMsg) {
      // arrayImage starts as null and stays null on the uninitialized return; on other paths it
      // holds whatever the facade's out parameter assigned.
      arrayImage = null;
      exceptionMsg = string.Empty;

      if (this._initialized == false) {
        return KCAMErrCode.eModuleNotInitialized;
      }

      var retval = KCAMErrCode.sSucceeded;

      try {
        #region 証憑のダウンロード.

        Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameDownload);
        // All filter arguments, pattern, nendoId, uuids, nendoUuids, kakunoFlag and
        // maxGetFileData, go to DownloadListFile unchecked; empty lists or a zero limit are left
        // for the facade to interpret.
        retval = this.GetWebFacade().DownloadListFile(authToken, renkeiInternalCode, pattern, nendoId, uuids, nendoUuids, kakunoFlag, directoryPath, maxGetFileData, out arrayImage);
        if (retval != KCAMErrCode.sSucceeded) {
          Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameDownload);
        }
        else {
          Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameDownload);
        }

        #endregion
      }
      catch (Exception ex) {
        exceptionMsg = ex.ToString();
        Logging.Error(ex.ToString());
        return KCAMErrCode.eExceptionOccurred;
      }

      return retval;
    }

      /// <summary>
       /// 会計事務所のナレッジストア状態取得.
       /// </summary>
       /// <param name="authToken">認証トークン</param>
       /// <param name="renkeiInternalCode">連携内部コード</param>
       /// <param name="require">問合せ条件</param>
       /// <param name="result">処理結果</param>
       /// <param name="exceptionMsg">捕捉した例外の内容</param>
       /// <returns>エラーコード</returns>
      public KCAMErrCode RequireStoreState(string authToken, int renkeiInternalCode, int require, out string result, out string exceptionMsg)
      {
          // result starts empty so an uninitialized call returns an empty string; otherwise it
          // carries the facade's RequireMA1StoreState output.
          result = string.Empty;
          exceptionMsg = string.Empty;

          if (this._initialized == false)
          {
              return KCAMErrCode.eModuleNotInitialized;
          }

          var retval = KCAMErrCode.sSucceeded;

          try
          {
              #region ナレッジストア状態取得.

              Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameStore);
              // require is forwarded as the query condition without validation.
              retval = this.GetWebFacade().RequireMA1StoreState(authToken, renkeiInternalCode, require, out result);
              if (retval != KCAMErrCode.sSucceeded)
              {
                  Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameStore);
              }
              else
              {
                  Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameStore);
              }

              #endregion
          }
          catch (Exception ex)
          {
              exceptionMsg = ex.ToString();
              Logging.Error(ex.ToString());
              return KCAMErrCode.eExceptionOccurred;
          }

          return retval;
      }

      /// <summary>
      /// 一括証憑ダウンロード(直近ファイル).
      /// </summary>
      /// <param name="authToken">認証トークン</param>
      /// <param name="renkeiInternalCode">連携内部コード</param>
      /// <param name="pattern">取得条件</param>
      /// <param name="nendoId">年度ID</param>
      /// <param name="uuids">UUIDリスト</param>
      /// <param name="directoryPath">保存先ディレクトリパス</param>
      /// <param name="maxGetFileData">最大取得件数</param>
      /// <param name="arrayImage">取得した証憑</param>
      /// <param name="exceptionMsg">捕捉した例外の内容</param>
      /// <returns>エラーコード</returns>
      public KCAMErrCode DownloadNotattachImageEx(string authToken, int renkeiInternalCode, int pattern, string nendoId, List<string> uuids, string directoryPath, int maxGetFileData, out EvidenceImageEx[] arrayImage, out string exceptionMsg)
      {
          // Same flow as DownloadNotattachImage but without nendoUuids or kakunoFlag, calling
          // DownloadListExFile and returning EvidenceImageEx items.
          arrayImage = null;
          exceptionMsg = string.Empty;

          if (this._initialized == false)
          {
              return KCAMErrCode.eModuleNotInitialized;
          }

          var retval = KCAMErrCode.sSucceeded;

          try
          {
              #region 証憑のダウンロード.

              Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameDownload);
              retval = this.GetWebFacade().DownloadListExFile(authToken, renkeiInternalCode, pattern, nendoId, uuids, directoryPath, maxGetFileData, out arrayImage);
              if (retval != KCAMErrCode.sSucceeded)
              {
                  Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameDownload);
              }
              else
              {
                  Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameDownload);
              }

              #endregion
          }
          catch (Exception ex)
          {
              exceptionMsg = ex.ToString();
              Logging.Error(ex.ToString());
              return KCAMErrCode.eExceptionOccurred;
          }

          return retval;
      }

      /// <summary>
      /// 企業納税者番号_連携用ID取得.
      /// </summary>
      /// <param name="authToken">認証トークン</param>
      /// <param name="riyoshaInternalCode">利用者内部コード</param>
      /// <param name="renkeiInternalCode1">連携内部コード1</param>
      /// <param name="renkeiInternalCode2">連携内部コード2</param>
      /// <param name="renkeiCheck">連携確認</param>
      /// <param name="uniCCd">企業納税者番号</param>
      /// <param name="status">状態</param>
      /// <param name="exceptionMsg">捕捉した例外の内容</param>
      /// <returns>エラーコード</returns>
      public KCAMErrCode RequireConnectID(string authToken, long riyoshaInternalCode, int renkeiInternalCode1, int renkeiInternalCode2, int renkeiCheck, out int uniCCd, out int status, out string exceptionMsg) {
          // uniCCd and status default to zero, which is what an uninitialized call returns.
          uniCCd = 0;
          status = 0;
          exceptionMsg = string.Empty;

          if (this._initialized == false) {
              return KCAMErrCode.eModuleNotInitialized;
          }

          var retval = KCAMErrCode.sSucceeded;

          try {
              #region 会社連携用IDを取得.

              Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameConnectID);
              // riyoshaInternalCode is a long, the same type as the userUniCd filled by
              // Authenticate, while the two renkei codes are ints; all five inputs go to
              // GetConnectID in order.
              retval = this.GetWebFacade().GetConnectID(authToken, riyoshaInternalCode, renkeiInternalCode1, renkeiInternalCode2, renkeiCheck, out uniCCd, out status);
              if (retval != KCAMErrCode.sSucceeded) {
                  Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameConnectID);
              }
              else {
                  Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameConnectID);
              }

              #endregion
          }
          catch (Exception ex) {
              exceptionMsg = ex.ToString();
              Logging.Error(ex.ToString());
              return KCAMErrCode.eExceptionOccurred;
          }

          return retval;
      }

      /// <summary>
      /// 連携用IDを付け替える
      /// </summary>
      /// <param name="authToken">認証トークン.</param>
      /// <param name="renkeiInternalCode">連携内部コード.</param>
      /// <param name="srcNendoId">変更前のID</param>
      /// <param name="dstNendoId">変更後のID</param>
      /// <param name="result">処理結果</param>
      /// <param name="exceptionMsg">捕捉した例外の内容</param>
      /// <returns>エラーコード</returns>
      public KCAMErrCode ReplaceNendoID(string authToken, int renkeiInternalCode, string srcNendoId, string dstNendoId, out int result, out string exceptionMsg) {
          // result defaults to 0 for the uninitialized return.
          result = 0;
          exceptionMsg = string.Empty;

          if (this._initialized == false) {
              return KCAMErrCode.eModuleNotInitialized;
          }

          var retval = KCAMErrCode.sSucceeded;

          try {
              #region データ付け替え指示を行う.

              Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameReplaceDattID);
              // The year IDs are handed to the facade's ReplaceDattID, and the log uses the
              // ReplaceDattID operation name.
              retval = this.GetWebFacade().ReplaceDattID(authToken, renkeiInternalCode, srcNendoId, dstNendoId, out result);
              if (retval != KCAMErrCode.sSucceeded) {
                  Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameReplaceDattID);
              }
              else {
                  Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameReplaceDattID);
              }

              #endregion
          }
          catch (Exception ex) {
              exceptionMsg = ex.ToString();
              Logging.Error(ex.ToString());
              return KCAMErrCode.eExceptionOccurred;
          }

          return retval;
      }

      /// <summary>
      /// 会計事務所データに連携された年度付け替えの一覧を返す
      /// </summary>
      /// <param name="authToken">認証トークン.</param>
      /// <param name="renkeiInternalCode">連携内部コード.</param>
      /// <param name="arrayNendo">変更一覧</param>
      /// <param name="exceptionMsg">捕捉した例外の内容</param>
      /// <returns>エラーコード</returns>
      public KCAMErrCode GetNendoLinkList(string authToken, int renkeiInternalCode, out NendoLinkImage[] arrayNendo, out string exceptionMsg) {
          // arrayNendo is null on the uninitialized return and otherwise is whatever GetNendoLink
          // assigns.
          arrayNendo = null;
          exceptionMsg = string.Empty;

          if (this._initialized == false) {
              return KCAMErrCode.eModuleNotInitialized;
          }

          var retval = KCAMErrCode.sSucceeded;

          try {
              Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameGetNendoLink);
              retval = this.GetWebFacade().GetNendoLink(authToken, renkeiInternalCode, out arrayNendo);
              if (retval != KCAMErrCode.sSucceeded) {
                  Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameGetNendoLink);
              }
              else {
                  Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameGetNendoLink);
              }
          }
          catch (Exception ex) {
              exceptionMsg = ex.ToString();
              Logging.Error(ex.ToString());
              return KCAMErrCode.eExceptionOccurred;
          }

          return retval;
      }

      /// <summary>
      /// 連携している仕訳をフィードバックする.
      /// </summary>
      /// <param name="authToken">認証トークン.</param>
      /// <param name="renkeiInternalCode">連携内部コード.</param>
      /// <param name="shiwakes">連携情報と会計ソフト情報</param>
      /// <param name="result">処理結果</param>
      /// <param name="exceptionMsg">捕捉した例外の内容</param>
      /// <returns>エラーコード</returns>
      public KCAMErrCode FeedbackShiwakeList(string authToken, int renkeiInternalCode, List<FBShiwakeWithKaikeiInfo> shiwakes, out int result, out string exceptionMsg) {
          result = 0;
          exceptionMsg = string.Empty;

          if (this._initialized == false) {
              return KCAMErrCode.eModuleNotInitialized;
          }

          // A null or empty list returns sSucceeded at once, before any facade call or log entry,
          // with result left at 0.
          if (shiwakes == null || shiwakes.Count == 0) {
              return KCAMErrCode.sSucceeded;
          }

          var retval = KCAMErrCode.sSucceeded;

          try {
              #region 連携している仕訳をフィードバックする.

              Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameFeedbackShiwake);
              // The list is passed as is; result comes from the facade's out parameter.
              retval = this.GetWebFacade().FeedbackShiwake(authToken, renkeiInternalCode, shiwakes, out result);
              if (retval != KCAMErrCode.sSucceeded) {
                  Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameFeedbackShiwake);
              }
              else {
                  Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameFeedbackShiwake);
              }

              #endregion
          }
          catch (Exception ex) {
              exceptionMsg = ex.ToString();
              Logging.Error(ex.ToString());
              return KCAMErrCode.eExceptionOccurred;
          }

          return retval;
      }

      /// <summary>
      /// 宛先情報に遷移しますか？の確認
      /// </summary>
      /// <param name="authToken">認証トークン.</param>
      /// <param name="renkeiInternalCode">連携内部コード.</param>
      /// <param name="result">問い合わせ結果 true 継続を促す折り返しあり</param>
      /// <param name="count">継続回数,&gt;0 未確認・未入力件数あり</param>
      /// <param name="exceptionMsg">捕捉した例外の内容</param>
      /// <returns>エラーコード</returns>
      public KCAMErrCode RequireInvoice(string authToken, int renkeiInternalCode, out bool result, out int count, out string exceptionMsg) {
          result = false;
          count = 0;
        // Defaults give result false and count 0 for the uninitialized return.
        exceptionMsg = string.Empty;

          if (this._initialized == false) {
              return KCAMErrCode.eModuleNotInitialized;
          }

          var retval = KCAMErrCode.sSucceeded;

          try {
              #region インボイスに関する照会を行う.

              Logging.Info(Resources.LogMsgStartingOperation, Resources.OperationNameInvoice);
              // exceptionMsg is passed to the facade as an out parameter, so it can carry the
              // facade's message even when no exception occurs, and the int renkeiInternalCode
              // widens to the facade's long parameter.
              retval = this.GetWebFacade().RequireInvoiceLinkage(authToken, renkeiInternalCode, out result, out count, out exceptionMsg);
              if (retval != KCAMErrCode.sSucceeded) {
                  Logging.Error(Resources.LogMsgOperationFailed, Resources.OperationNameInvoice);
              }
              else {
                  Logging.Info(Resources.LogMsgOperationCompleted, Resources.OperationNameInvoice);
              }

              #endregion
          }
          catch (Exception ex) {
              // A caught exception replaces any facade message in exceptionMsg.
              exceptionMsg = ex.ToString();
              Logging.Error(ex.ToString());
              return KCAMErrCode.eExceptionOccurred;
          }

          return retval;
      }
    #endregion IKCAccess member.
  }
}
