/*
 * Uploads journal entries built from passbook transactions to the MlAcc web API on background
 * workers, and asks the same API for account title candidates synchronously. SendResults packs its
 * arguments into a SendResultsParam and starts an AbortableBackgroundWorker, which it keeps in
 * _workers keyed by its hash code. OnSendResults runs on that worker: it merges each entry with
 * its passbook and the shared data info, then posts the entries in blocks sized by
 * IAppSettingModel.SplitSize1. OnSendResultsCompleted logs the outcome and removes and disposes
 * the worker, while Dispose detaches and aborts any worker still registered. PresumeRequest turns
 * exceptions from the API call into one placeholder result per request, each carrying an error
 * code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Reflection;
using Evnevo.MLCL.ComDef;
using Evnevo.MLCL.Log;
using Evnevo.MLCL.Models.Settings;
using Evnevo.MLCL.Properties;
using Evnevo.MLCL.Utilities;
using Evnevo.MLCL.Utilities.ExtensionMethods;

namespace Evnevo.MLCL.Models.MLCL
{
  /// <summary>
  /// MLCLコンポーネント
  /// </summary>
  public class MLCLModel : IMLCLModel, IDisposable
  {
    /// <summary>
    /// Upload workers keyed by GetHashCode. An entry is added when a send starts and removed in
    /// OnSendResultsCompleted, so whatever remains is what Dispose must stop.
    /// </summary>
    private Dictionary<int, AbortableBackgroundWorker> _workers;
    private bool _disposed;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MLCLModel()
    {
      _workers = new Dictionary<int, AbortableBackgroundWorker>();
      _disposed = false;
    }

    /// <summary>
    /// デストラクタ
    /// </summary>
    ~MLCLModel()
    {
      // The finalizer path passes false, so the workers, which are managed objects, are left alone
      // and only the disposed flag is set.
      Dispose(false);
    }

    /// <summary>
    /// 会計情報を出力
    /// </summary>
    /// <remarks>非同期で動作します</remarks>
    public void SendResults(ref MLCLDataInfo dataInfo, MLCLPassbookInfo[] passbookInfos, MLCLSwkInfo[] swkInfos)
    {
      // The three inputs travel to the worker as one object because RunWorkerAsync accepts a
      // single argument, which is read back from DoWorkEventArgs.Argument.
      var param = new SendResultsParam();
      param.DataInfo = dataInfo;
      param.PassbookInfos = passbookInfos;
      param.SwkInfos = swkInfos;

      var bw = new AbortableBackgroundWorker();

      bw.DoWork += OnSendResults;
      bw.RunWorkerCompleted += OnSendResultsCompleted;

      // Registering before RunWorkerAsync guarantees the worker is in the map before its completed
      // handler can try to remove it.
      _workers[bw.GetHashCode()] = bw;

      // Returns at once. Upload errors are not thrown to the caller; they reach
      // OnSendResultsCompleted through RunWorkerCompletedEventArgs.Error and are only logged.
      bw.RunWorkerAsync(param);
    }

    /// <summary>
    /// 科目推定
    /// </summary>
    /// <param name="maxCount">科目数の上限</param>
    /// <param name="presumeRequests">推定リクエスト</param>
    /// <param name="presumeResults">推定結果</param>
    /// <param name="requestingServiceId">リクエスト元サービスのID</param>
    public void PresumeRequest(int maxCount, MLCLPresumeRequest[] presumeRequests, out MLCLPresumeResult[] presumeResults, int requestingServiceId)
    {
      // The out parameter must be assigned on every path, and it is replaced by the final sorted
      // array at the end of the using block.
      presumeResults = null;

      // MLCLPresumeRequest -> MlAccGetAccountsCandidateParam -> API -> MlAccGetAccountsCandidateResult
      // -> List<MLCLPresumeResult> -> MLCLPresumeResult[]
      var webParam = new MlAccGetAccountsCandidateParam();

      // リクエスト元サービスのID
      webParam.RequestingServiceId = requestingServiceId;

      // 科目数の上限
      webParam.GetMaxNum = maxCount;

      //MlAccPresumeRequestを新規作成し、リストに追加
      var presumelist = new List<MlAccPresumeRequest>();
      // The list is attached first and filled afterwards. The same list is reused later to build
      // error placeholders, so those follow the sorted request order.
      webParam.PresumeList = presumelist;

      // 推定リクエスト
      // 推定リクエストのシーケンス番号順に処理する
      foreach (MLCLPresumeRequest pr in presumeRequests.OrderBy(e => e.SeqNum))
      {
        var p = new MlAccPresumeRequest();
        p.SeqNum = pr.SeqNum;
        p.DealingType = pr.DealingType;
        p.DealingRemarks = pr.DealingRemarks;

        presumelist.Add(p);
      }

      using (var webClient = new MlAccWebApiClient())
      {
        MlAccGetAccountsCandidateResult webResult = null;
        // Zero means success; any nonzero value set in a catch below marks the whole call as
        // failed.
        var errorCode = 0;
  
        try
        {
          webResult = webClient.GetAccountsCandidate(webParam);
        }
        catch (MlAccWebApiException webEx)
        {
          // サーバ側エラーは、サーバ側で設定されたステータスコードを使用する

          errorCode = webEx.ErrorCode;

          Logging.Error(webEx, Resources.LogMsgOperationCompletedWithError, MethodBase.GetCurrentMethod().Name);
        }
        catch (WebException webEx)
        {
          // 通信エラーが発生した場合、プロトコルエラーであればHTTPステータスコードを、
          // それ以外は800に例外のステータスを加えた値をエラーコードとして設定する
          if (webEx.Status == WebExceptionStatus.ProtocolError)
          {
            // The server's HTTP status is used as is; for example, a 503 reply becomes error code
            // 503.
            errorCode = (int)(webEx.Response as HttpWebResponse).StatusCode;
          }
          else
          {
            // Non-HTTP failures map into the 800 range by enum value; for example,
            // WebExceptionStatus.ConnectFailure (2) gives 802.
            errorCode = 800 + (int)webEx.Status;
          }

          Logging.Error(webEx, Resources.LogMsgOperationCompletedWithError, MethodBase.GetCurrentMethod().Name);
        }
        catch(Exception ex)
        { 
          // Any other exception gets 899, the same code used below when the call returns null
          // without an exception.
          errorCode = 899;

          Logging.Error(ex, Resources.LogMsgOperationCompletedWithError, MethodBase.GetCurrentMethod().Name); 
        }

        // Rows collect here in any order and are sorted by SeqNum, then Priority, at the end; for
        // example, rows (2,2),(1,1),(2,1) come out as (1,1),(2,1),(2,2).
        var tmpResults = new List<MLCLPresumeResult>();

        // 通信エラー時は、全リクエストの科目が空の状態になるように作る
        if (errorCode != 0
        || webResult == null)
        {
          // Each request gets exactly one row, with empty KmkName and Priority 0, so callers can
          // still match every SeqNum to an error code.
          foreach (var presumeRequest in presumelist)
          {
            MLCLPresumeResult result = default(MLCLPresumeResult);

            // 推定リクエストのシーケンス番号から取得
            result.SeqNum = presumeRequest.SeqNum;
            // 科目推定エラーコードに設定
            result.PresumeErrorCode = errorCode != 0 ? errorCode : 899;
            // 優先順位を0
            result.Priority = 0;
            // 科目名を空
            result.KmkName = string.Empty;
            // 推定IDを空
            var place = Guid.Empty;
            result.PresumeId = place.ToByteArray();

            tmpResults.Add(result);
          }
        }// 通信エラーがない場合は、推定結果を配列に入れて返す
        else
        {
          // On success, a request with N candidates yields N rows sharing its SeqNum and
          // PresumeId, and one with no candidates yields a single empty row, so each SeqNum
          // returned by the service appears at least once.
          foreach (MlAccPresumeResult tmp1 in webResult)
          {
            if (tmp1.PresumeResultList != null
            && tmp1.PresumeResultList.Count > 0)
            {
              foreach (MlAccCandidate candidate in tmp1.PresumeResultList)
              {
                MLCLPresumeResult result = default(MLCLPresumeResult);

                result.SeqNum = tmp1.SeqNum;
                result.Priority = candidate.Priority;
                result.KmkName = candidate.KmkName;
                var place = tmp1.PresumeId;
                result.PresumeId = place.ToByteArray();
                result.PresumeErrorCode = 0;

                tmpResults.Add(result);
              }
            }// 科目候補が０件の場合は、科目名が空の「該当なし」の状態を構築する
            else
            {
              MLCLPresumeResult result = default(MLCLPresumeResult);

              result.SeqNum = tmp1.SeqNum;
              result.Priority = 0;
              result.KmkName = string.Empty;
              result.PresumeId = tmp1.PresumeId.ToByteArray();
              result.PresumeErrorCode = 0;

              tmpResults.Add(result);
            }
          }
        }

        // 配列に変換（シーケンス番号、優先順位の順序で並び変え）
        presumeResults
          = tmpResults
              .OrderBy(e => e.SeqNum).ThenBy(e => e.Priority)
              .ToArray();
      }
    }

    /// <summary>
    /// オブジェクトを破棄します
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// オブジェクトの破棄を行います
    /// </summary>
    /// <param name="disposing"></param>
    protected virtual void Dispose(bool disposing)
    {
      // The flag makes repeated Dispose calls do nothing.
      if (!_disposed)
      {
        if (disposing)
        {
          if (_workers != null)
          {
            foreach (var bw in _workers.Values)
            {
              // Each worker is cleaned up in its own try, so a failure on one still lets the rest
              // be stopped and disposed.
              try
              {
                // Handlers are detached first so an aborted worker no longer runs
                // OnSendResultsCompleted, which would log it and remove it from _workers while
                // this loop is enumerating that map.
                bw.DoWork -= OnSendResults;
                bw.RunWorkerCompleted -= OnSendResultsCompleted;

                if (bw.IsBusy)
                {
                  bw.Abort();
                }

                bw.Dispose();
              }
              catch { }
            }
          }
        }

        _disposed = true;
      }
    }

    /// <summary>
    /// 一括送信処理を行います
    /// </summary>
    /// <remarks>このメソッドは非同期で動作する</remarks>
    private void OnSendResults(object sender, DoWorkEventArgs e)
    {
      Logging.Info(Resources.LogMsgStartingOperation, Resources.ProcNameMLCLModelSendResults);

      // The cast yields null for any other argument type, so this handler works only with workers
      // started by SendResults.
      var param = e.Argument as SendResultsParam;

      MLCLDataInfo dataInfo = param.DataInfo;

      // Passbooks are indexed by owner and passbook ids in GUID "D" form joined with "|", the same
      // key built for each entry below. A duplicate pair makes ToDictionary throw, which fails the
      // whole send before anything is posted.
      var pbDictionary
        = param.PassbookInfos
               .ToDictionary(e1 => e1.OwnerSid.ToString("D") + "|" + e1.PassbookSid.ToString("D"), e1 => e1);

      MLCLSwkInfo[] swkInfos = param.SwkInfos;

      // 出力仕訳情報
      if (swkInfos.Length > 0)
      {
        // Reached only when there is at least one entry; an empty array sends nothing and creates
        // no web client.
        var journalEntries = new List<MlAccJournalEntry>();

        // 1回に送信する仕訳情報に割り当てる処理単位のキー
        var unitId = Guid.NewGuid();
        // 1回に送信する仕訳情報に割り当てる追番
        var addNo = 0;

        foreach (MLCLSwkInfo swkInfo in swkInfos)
        {
          // addNo counts from 1 across all entries of this call and is not reset per block; with
          // 250 entries, the last one carries SendAddNo 250 whichever block it is posted in.
          addNo++;

          var journalEntry = new MlAccJournalEntry();

          MLCLPassbookInfo pbInfo;

          // 通帳情報は仕訳情報と同時に取得しているのでこの辞書に無いのはおかしい
          if (!pbDictionary.TryGetValue(swkInfo.OwnerId.ToString("D") + "|" + swkInfo.PassbookId.ToString("D"), out pbInfo))
          {
            // A missing passbook is only logged. The entry is still sent, with blank passbook text
            // fields and zero type and bank code.
            Logging.Info(Resources.LogMsgPassbookInfoNotFound);

            journalEntry.PassbookName = string.Empty;
            journalEntry.AccountDisplayName = string.Empty;
            journalEntry.PassbookType = 0;
            journalEntry.IndustryCode = string.Empty;
            journalEntry.CompanyCode = string.Empty;
            journalEntry.BranchCode = string.Empty;
            journalEntry.ServiceCode = string.Empty;
            journalEntry.GoodsCode = string.Empty;
            journalEntry.AccountNo = string.Empty;
            journalEntry.CompanyName = string.Empty;
            journalEntry.BranchName = string.Empty;
            journalEntry.ServiceName = string.Empty;
            journalEntry.AccountKindName = string.Empty;
            journalEntry.OfflineBankCode = 0;
          }
          else
          {
            journalEntry.PassbookName = pbInfo.PassbookName;
            journalEntry.AccountDisplayName = pbInfo.AccountDisplayName;
            journalEntry.PassbookType = pbInfo.PassbookType;
            journalEntry.IndustryCode = pbInfo.IndustryCode;
            journalEntry.CompanyCode = pbInfo.CompanyCode;
            journalEntry.BranchCode = pbInfo.BranchCode;
            journalEntry.ServiceCode = pbInfo.ServiceCode;
            journalEntry.GoodsCode = pbInfo.GoodsCode;
            journalEntry.AccountNo = pbInfo.AccountNo;
            journalEntry.CompanyName = pbInfo.CompanyName;
            journalEntry.BranchName = pbInfo.BranchName;
            journalEntry.ServiceName = pbInfo.ServiceName;
            journalEntry.AccountKindName = pbInfo.AccountKindName;
            journalEntry.OfflineBankCode = pbInfo.OfflineBankCode;
          }

          journalEntry.DatId = swkInfo.DatId;
          journalEntry.OwnerId = swkInfo.OwnerId;
          journalEntry.PassbookId = swkInfo.PassbookId;
          journalEntry.IBMeisaiId = swkInfo.IBMeisaiId;
          journalEntry.AddNo = swkInfo.AddNo;
          journalEntry.DealingType = swkInfo.DealingType;
          journalEntry.DealingRemarks = swkInfo.DealingRemarks;
          journalEntry.TorihikiDate = swkInfo.TorihikiDate;
          journalEntry.DRKnjKmkName = swkInfo.DRKnjKmkName;
          journalEntry.DRHojKmkName = swkInfo.DRHojKmkName;
          journalEntry.DRBmnName = swkInfo.DRBmnName;
          journalEntry.DRKazeiKubun = swkInfo.DRKazeiKubun;
          journalEntry.DRKin = swkInfo.DRKin;
          journalEntry.DRShohizeiKin = swkInfo.DRShohizeiKin;
          journalEntry.DRZeishori = swkInfo.DRZeishori;
          journalEntry.DRShohizeiRate = swkInfo.DRShohizeiRate;
          journalEntry.DRJigyoBunrui = swkInfo.DRJigyoBunrui;
          journalEntry.CRKnjKmkName = swkInfo.CRKnjKmkName;
          journalEntry.CRHojKmkName = swkInfo.CRHojKmkName;
          journalEntry.CRBmnName = swkInfo.CRBmnName;
          journalEntry.CRKazeiKubun = swkInfo.CRKazeiKubun;
          journalEntry.CRKin = swkInfo.CRKin;
          journalEntry.CRShohizeiKin = swkInfo.CRShohizeiKin;
          journalEntry.CRZeishori = swkInfo.CRZeishori;
          journalEntry.CRShohizeiRate = swkInfo.CRShohizeiRate;
          journalEntry.CRJigyoBunrui = swkInfo.CRJigyoBunrui;
          journalEntry.Tekiyo = swkInfo.Tekiyo;
          journalEntry.Fusen1 = swkInfo.Fusen1;
          journalEntry.Fusen2 = swkInfo.Fusen2;
          journalEntry.TorihikiKubun = swkInfo.TorihikiKubun;
          journalEntry.Memo = swkInfo.Memo;
          journalEntry.PresumeId = swkInfo.PresumeId;
          journalEntry.PresumeStatus = swkInfo.PresumeStatus;
          journalEntry.RequestingServiceId = swkInfo.RequestingServiceId;

          // Company-level fields are identical for every entry, copied from the single data info
          // passed to SendResults.
          journalEntry.KishuDate = dataInfo.KishuDate;
          journalEntry.KimatsuDate = dataInfo.KimatsuDate;
          journalEntry.Kessanki = dataInfo.Kessanki;
          journalEntry.CostKomokuYN = dataInfo.CostKomokuYN;
          journalEntry.ChukanKessan = dataInfo.ChukanKessan;
          journalEntry.Gyoshu = dataInfo.Gyoshu;
          journalEntry.HojinKojinKubun = dataInfo.HojinKojinKubun;
          journalEntry.KaishahouTaiou = dataInfo.KaishahouTaiou;
          journalEntry.KojinSinkokuType = dataInfo.KojinSinkokuType;
          journalEntry.NpoDataType = dataInfo.NpoDataType;
          journalEntry.CarDataType = dataInfo.CarDataType;
          journalEntry.SaishinPostcode = dataInfo.SaishinPostcode;
          journalEntry.KaishaSetsuritsuDate = dataInfo.KaishaSetsuritsuDate;
          journalEntry.ShinkokuKubun = dataInfo.ShinkokuKubun;
          journalEntry.JigyoBunrui = dataInfo.JigyoBunrui;
          journalEntry.Zeishori = dataInfo.Zeishori;
          journalEntry.HasuShori = dataInfo.HasuShori;
          journalEntry.KazeiShiireKojo = dataInfo.KazeiShiireKojo;
          journalEntry.KeiriHoshiki = dataInfo.KeiriHoshiki;

          // Every entry in this call shares the one unitId, even when the entries go out in
          // separate blocks.
          journalEntry.SendUnitId = unitId;
          journalEntry.SendAddNo = addNo;

          journalEntries.Add(journalEntry);
        }

        using (var webClient = new MlAccWebApiClient())
        {
          // SplitSize1 is read at send time, so a settings reload affects the next send.
          var splitSizeSetting = ServiceLocator.Instance.GetInstance<IAppSettingModel>();

          // Blocks are posted in order on a single client. An exception from any call ends the
          // loop, leaving earlier blocks sent and later ones unsent, and it surfaces as the
          // worker's error.
          foreach (IEnumerable<MlAccJournalEntry> dataBlock in journalEntries.Chunk(splitSizeSetting.SplitSize1))
          {
            webClient.CreateVoucherJournalData(new MlAccCreateVoucherJournalDataParam(dataBlock));
          }
        }
      }
    }

    /// <summary>
    /// 一括送信処理が終了した時に呼び出されます
    /// </summary>
    private void OnSendResultsCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      var bw = sender as BackgroundWorker;

      if (e.Cancelled)
      {
        Logging.Info(Resources.LogMsgOperationCancelled, Resources.ProcNameMLCLModelSendResults);
      }
      else if (e.Error != null)
      {
        Logging.Error(e.Error, Resources.LogMsgOperationCompletedWithError, Resources.ProcNameMLCLModelSendResults);
      }
      else
      {
        Logging.Info(Resources.LogMsgOperationCompleted, Resources.ProcNameMLCLModelSendResults);
      }

      // Uses the same hash-code key as SendResults, so the map holds only workers that have not
      // yet completed.
      _workers.Remove(bw.GetHashCode());

      bw.DoWork -= OnSendResults;
      bw.RunWorkerCompleted -= OnSendResultsCompleted;
      // After this the worker is no longer referenced here, so Dispose will not touch it again.
      bw.Dispose();
    }

    private class SendResultsParam
    {
      public MLCLDataInfo DataInfo { get; set; }
      public MLCLPassbookInfo[] PassbookInfos { get; set; }
      public MLCLSwkInfo[] SwkInfos { get; set; }
    }
  }
}
