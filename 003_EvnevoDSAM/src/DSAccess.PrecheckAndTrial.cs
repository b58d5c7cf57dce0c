/*
 * Provides the calls an external application makes for precheck findings and trial information.
 * The download and upload methods convert between the server's PrecheckResult JSON and the
 * BPS_FindingsHead/BPS_FindingsBody structures, field for field in each direction. The trial
 * methods send requests through the option REST client, and DoProgress runs a caller-supplied
 * worker under a ProgressForm. Every public method reports through an int code plus errorMessage
 * rather than by throwing. Caught exceptions become 901 with the full exception text, and server
 * results are returned as their integer ErrCode. All calls share the instance's _ctx, and the
 * precheck methods require it to be authenticated.
 */
using Microsoft.Win32;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Extensions;
using Evnevo.DSAM.Forms;
using Evnevo.DSAM.Mgrs;
using Evnevo.DSAM.Models;
using Evnevo.DSAM.Utilities;
using Evnevo.DSAM.Web;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Assemblies;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Web;
using System.Windows.Forms;

namespace Evnevo.DSAM
{
    public partial class DSAccess : IDSAccess
    {
        #region 抗精アプリが参照するクラス
         /// <summary>
         /// 事前チェック所見の取得処理を行います
         /// </summary>
         /// <param name="BatchProc">バッチ処理区分</param>
         /// <param name="head">事前チェック用ヘッダ情報</param>
         /// <param name="body">事前チェック用所見情報</param>
         /// <param name="errorMessage">サーバからのメッセージ</param>
         /// <returns>エラーコード（0:正常終了、900-:異常終了、300:ログイン失敗、301:タイムアウトエラー)</returns>
        public int BPsDownloadPrecheckFindings(int BatchProc, out BPS_FindingsHead head, out BPS_FindingsBody[] body, out string errorMessage)
        {
            // Out parameters are set first so that every return path, including the 903 exit,
            // leaves them defined. Head starts as an empty instance, while body stays null until
            // the success path assigns it.
            errorMessage = null;
            head = new BPS_FindingsHead();
            body = null;

            // Without an authenticated context the method returns 903 before any server call, and
            // body is still null.
            if (!_ctx.IsAuthenticated)
            {
                return 903;
            }

            List<BPS_FindingsBody> bo = new List<BPS_FindingsBody>();

            try
            {
                var logdatas = new SafeList<LogMgr.stLogData>();

                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                // Runs the ServicePointManagerConfig setup before the REST client is created, as
                // BPsUpdatePrecheckFindings also does.
                ServicePointManagerConfig.Inst().Setup();
                SimpleResultOp op = ClientFactory.CreateBatchPrintRestClient().GetPrecheckIndication(_ctx, BatchProc, ref logdatas);
                // The JSON is parsed only for a successful result with a non-empty payload.
                // Otherwise head keeps its defaults and body ends as an empty array.
                if (op.ErrCode == DsamResultCode.Success && !String.IsNullOrEmpty(op.Result))
                {
                    var data = JsonUtil.Deserialize<PrecheckResult>(op.Result);
                    head.BatchProc = data.batch_proc_clss;
                    head.ExecDate = data.exec_date;
                    head.ExecTime = data.exec_time;
                    head.PrevResp = data.pre_rsp_code;
                    head.Count = data.count;

                    // Each server indication becomes one body entry, kept in server order.
                    // uni_k_cd is explicitly cast to int.
                    foreach (var indication in data.IndicationList)
                    {
                        BPS_FindingsBody bodyData = new BPS_FindingsBody();
                        bodyData.UniKCd = (int)indication.uni_k_cd;
                        bodyData.MA1JCode = indication.ma1_kny_cd;
                        bodyData.KnyName = indication.kny_nm;
                        bodyData.EdDate = indication.kimatsu_date;
                        bodyData.OrderKind = indication.order_type;
                        bodyData.ProcKbn = indication.proc_clss;
                        bodyData.ReportKind = indication.rpt_type;
                        bodyData.FindingCode = indication.indc_cd;
                        bodyData.OrgMessage = indication.message;
                        bo.Add(bodyData);
                    }
                }
                // Body is an empty array, not null, whenever the call got this far, even when the
                // server reported an error.
                body = bo.ToArray();
                // errorMessage receives op.Result in every case, so on success it holds the JSON
                // payload itself.
                errorMessage = op.Result;
                return (int)op.ErrCode;
            }
            catch (Exception ex)
            {
                // Deserialization failures also land here. Head may then be partly filled, and
                // body is still null because ToArray was never reached.
                errorMessage = ex.ToString();
                return 901;
            }
        }

         /// <summary>
         /// 事前チェック所見の実施状況を反映する
         /// </summary>
         /// <param name="BatchProc">バッチ処理区分</param>
         /// <param name="head">事前チェック用ヘッダ情報</param>
         /// <param name="body">事前チェック用所見情報</param>
         /// <param name="arraySize">配列のサイズ</param>
         /// <param name="errorMessage">サーバからのメッセージ</param>
         /// <returns>0:正常終了、900-:異常終了、300:ログイン失敗、301:タイムアウトエラー</returns>
        public int BPsUpdatePrecheckFindings(int BatchProc, BPS_FindingsHead head, BPS_FindingsBody[] body, int arraySize, out string errorMessage)
        {
            // The authentication check comes before anything is built, so an unauthenticated call
            // returns 903 without touching head or body.
            errorMessage = null;
            if (!_ctx.IsAuthenticated)
            {
                return 903;
            }

            try
            {
                var logdatas = new SafeList<LogMgr.stLogData>();

                // Rebuilds the same PrecheckResult shape the download method parses, mapping each
                // field in reverse. A downloaded head/body pair can therefore be edited and sent
                // back.
                var data = new PrecheckResult();
                data.batch_proc_clss = head.BatchProc;
                data.exec_date = head.ExecDate;
                data.exec_time = head.ExecTime;
                data.pre_rsp_code = head.PrevResp;
                // count is copied from head.Count as given; it is not recomputed from the number
                // of body entries.
                data.count = head.Count;
                data.IndicationList = new List<PrecheckFindings>();

                // Every element of body is sent. A null body throws here, and the catch turns that
                // into 901.
                foreach (var indication in body)
                {
                    var ind = new PrecheckFindings();
                    ind.uni_k_cd = indication.UniKCd;
                    ind.ma1_kny_cd = indication.MA1JCode;
                    ind.kny_nm = indication.KnyName;
                    ind.kimatsu_date = indication.EdDate;
                    ind.order_type = indication.OrderKind;
                    ind.proc_clss = indication.ProcKbn;
                    ind.rpt_type = indication.ReportKind;
                    ind.indc_cd = indication.FindingCode;
                    ind.message = indication.OrgMessage;

                    data.IndicationList.Add(ind);
                }

                // The serialized JSON string is passed to UpdatePrecheckIndication unchanged.
                var json = JsonUtil.SerializeToString<PrecheckResult>(data);

                ServicePointManagerConfig.Inst().Setup();
                var op = ClientFactory.CreateBatchPrintRestClient().UpdatePrecheckIndication(_ctx, json, ref logdatas);
                
                // As in the download method, errorMessage carries op.Result, whatever the outcome.
                errorMessage = op.Result;
                return (int)op.ErrCode;
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return 901;
            }
        }


        private string GetRCode(string SCode = "")
        {
            // Reads CODE under section LOGININFO from the ini file at this fixed path, passing an
            // empty string as the default value.
            IniFile ini = new IniFile(@"C:\KC_DATA\LoginInfo.dat");
            return ini.GetString("LOGININFO", "CODE", "");
        }

         /// <summary>
         /// 別スレッドで処理。プログレスフォームを表示します。
         /// 結果がエラーの場合は474を除く、DSAccessから発生する例外をスローします
         /// </summary>
         /// <param name="parentWnd">親ウィンドウ</param>
         /// <param name="canCencel">キャンセルの可否</param>
         /// <param name="ProgressMsg">プログレスフォームに表示するメッセージ</param>
         /// <param name="WndText">プログレスフォームに表示するテキスト</param>
         /// <param name="handlerProc">サーバーとのコミュケーション処理を行うメソッド</param>
         /// <param name="errorMessage">サーバからのメッセージ</param>
         /// <returns>0:正常終了、900-:異常終了、300:ログイン失敗、301:タイムアウトエラー</returns>
        public int DoProgress(IWin32Window parentWnd, bool canCencel, string ProgressMsg, string WndText, DoWorkEventHandler handlerProc, out string errorMessage)
        {
            // DialogResult is read right after RunWorker returns, so this code expects RunWorker
            // to return only once the worker has finished.
            try
            {
                using (var p = new ProgressForm())
                {
                    p.ParentWnd = parentWnd;
                    p.CanCancel = canCencel;
                    p.ReportProgressMessage(ProgressMsg);
                    p.Text = WndText;
                    // When SetProgressWindowHide(true) was called, the form is shown minimized
                    // rather than not shown at all.
                    p.WindowState = (_progresshide ? FormWindowState.Minimized : FormWindowState.Normal);
                    p.RunWorker(new DoWorkEventHandler(handlerProc));
                    switch (p.DialogResult)
                    {
                        case DialogResult.OK:
                            // The handler must put a ResultExternal in e.Result. Any other type
                            // makes "as" yield null, and the next line's access throws, ending as
                            // 901.
                            var result = p.Result as ResultExternal;
                            errorMessage = result.ErrMessage;
                            return (int)result.ErrCode;
                        case DialogResult.Abort:
                            // The catch below converts this exception into 901 with its text, so
                            // the caller receives a code rather than the exception.
                            throw new DsamException("別スレッドの処理で例外が発生しました", p.Error);
                        default:
                            // Any DialogResult other than OK or Abort also ends as 901 through the
                            // catch.
                            throw new InvalidOperationException();
                    }
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return 901;
            }
        }

        /// <summary>
        /// The result type DoProgress expects the worker handler to store in e.Result.
        /// </summary>
        public class ResultExternal
        {
            public DsamResultCode ErrCode { get; set; }
            public string ErrMessage { get; set; }
        }

        /// <summary>
        /// Wraps a raw window handle as an IWin32Window, so a caller holding only a handle can
        /// supply the parent window for DoProgress.
        /// </summary>
        public class WindowWrapperExternal :IWin32Window
        {
            public WindowWrapperExternal(IntPtr handle)
            {
                _hwnd = handle;
            }

            private IntPtr _hwnd;

            public IntPtr Handle
            {
                get { return _hwnd; }
            }
        }

        /// <summary>
        /// 電話番号問合せのログIDを取得
        /// </summary>
        /// <param name="MA1TrialID">EDIコード</param>
        /// <param name="errorMessage">サーバーからのメッセージ</param>
        /// <returns>エラーコード（0:正常終了、900-:異常終了、300:ログイン失敗、301:タイムアウトエラー）</returns>
        public int GetMA1TrialInfo(string MA1TrialID, out string errorMessage)
        {
            // Unlike the precheck methods, this method neither checks _ctx.IsAuthenticated nor
            // runs the ServicePointManagerConfig setup.
            errorMessage = null;
            try
            {
                var logdatas = new SafeList<LogMgr.stLogData>();
                // MA1TrialID is passed through unchanged, and errorMessage receives the server's
                // Result text.
                var op = ClientFactory.CreateOptionRestClient().GetMA1TrialInfo(_ctx, MA1TrialID, ref logdatas);
                errorMessage = op.Result;
                return (int)op.ErrCode;
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return 901;
            }
        }

        /// <summary>
        /// 事前チェック試用情報登録を行う。
        /// </summary>
        /// <param name="tdf_cd">添付文書コード</param>
        /// <param name="shokokai_name">商工会名</param>
        /// <param name="jigyosyo_name">事業所名</param>
        /// <param name="version">バージョン情報</param>
        /// <param name="errorMessage">サーバーからのメッセージ</param>
        /// <returns>エラーコード（0:正常終了、900-:異常終了、300:ログイン失敗、301:タイムアウトエラー）</returns>
        public int RegMA1TrialInfo(int tdf_cd, string shokokai_name, string jigyosyo_name, string version, out string errorMessage)
        {
            errorMessage = null;
            try
            {
                // The same out variable receives the error text of both the MAC and OS lookups,
                // the second value overwriting the first.
                string macerr;
                string MacAddress = PCInfoMgr.GetPriorityMACAddress(out macerr);
                string titi = PCInfoMgr.GetPCName();
                string OS = PCInfoMgr.GetOSInfo(out macerr);

                // Combines the caller's values with this machine's MAC address, PC name and OS
                // information. Comment is always sent as an empty string.
                var _trialinfo = new TrialInfo
                {
                    tdf_cd = tdf_cd,
                    shokoka_name = shokokai_name,
                    jigyosyo_name = jigyosyo_name,
                    version = version,
                    MacAddress = MacAddress,
                    PcName = titi,
                    OS = OS,
                    Comment = "",
                };


                string jsontrial = JsonUtil.SerializeToString<TrialInfo>(_trialinfo);

                var logdatas = new SafeList<LogMgr.stLogData>();
                // The serialized TrialInfo goes to the option REST client, with no authentication
                // check beforehand.
                var op = ClientFactory.CreateOptionRestClient().RegMA1TrialInfo(_ctx, jsontrial, ref logdatas);

                errorMessage = op.Result;
                return (int)op.ErrCode;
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
