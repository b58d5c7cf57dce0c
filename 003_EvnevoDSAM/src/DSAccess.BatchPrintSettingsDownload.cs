/*
 * Downloads batch-print data from the REST service into DSAccess caches and into per-period order
 * states. BPsDownloadSettings and BPsDownloadReportSettings each show a ProgressForm that runs a
 * worker method. The worker writes _SBSSettings or _RepSettings and reports a SimpleResult through
 * e.Result, which the caller reads once the dialog closes with OK. The target for report settings
 * reaches its worker only through the _target field, set just before RunWorker.
 * BPsDownloadStateAndCount calls the service directly in batches of 100 client codes, joining each
 * period's journal counts with its order statuses, client details from GetKanyosakiInfo and the
 * handling class from _JSettingsMap.
 */
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Forms;
using Evnevo.DSAM.Mgrs;
using Evnevo.DSAM.Utilities;
using Evnevo.DSAM.Web;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Evnevo.DSAM
{
    public partial class DSAccess : IDSAccess
    {
        #region バッチプリント関連

        /// <summary>
        /// Fills OrderStateList with one BPS_OrderState per accounting period the service returns
        /// for the given codes. Entries already added stay in the list when a later batch fails or
        /// a client lookup returns an error, so callers should check the code before using the
        /// list.
        /// </summary>
        private int BPsDownloadStateAndCount(List<string> UniKCdList, out List<BPS_OrderState> OrderStateList, out string errorMessage)
        {
            errorMessage = null;
            OrderStateList = new List<BPS_OrderState>();

            try
            {
                var addLogList = new SafeList<LogMgr.stLogData>();

                // The authentication check runs after the list is created, so an unauthenticated
                // call returns 903 with an empty, non-null list.
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                ServicePointManagerConfig.Inst().Setup();

                var clt = ClientFactory.CreateBatchPrintRestClient();
                var res = new SimpleResultOp();

                // startIndex and endIndex are inclusive bounds of the current batch of at most
                // limitCount codes. Example with 250 codes: the batches are 0–99, 100–199 and
                // 200–249, the last with rangeCount 50. With an empty list the loop never runs,
                // and the result comes from the freshly constructed SimpleResultOp.
                int startIndex = 0;
                int endIndex = 0;
                int rangeCount = 0;
                int limitCount = 100;

                while (startIndex < UniKCdList.Count)
                {
                    endIndex = startIndex + (limitCount - 1);
                    if (endIndex >= UniKCdList.Count)
                    {
                        endIndex = UniKCdList.Count - 1;
                    }
                    rangeCount = endIndex - startIndex + 1;

                    // All codes of one batch travel as a single comma-separated string in one
                    // request.
                    string uniKCds = string.Join(",", UniKCdList.GetRange(startIndex, rangeCount).ToArray());

                    res = clt.GetBatchPrintSWKMonth(_ctx, uniKCds, "", "", ref addLogList);

                    // Parsing needs both a zero code and a non-empty body. A zero code with an
                    // empty body adds nothing, and paging moves on to the next batch.
                    if (((int)res.ErrCode == 0) && !string.IsNullOrEmpty(res.Result))
                    {
                        // 月次作成情報
                        var obj = JsonUtil.Deserialize<IEnumerable<OrderStatesAndSwkCounts>>(res.Result);
                        // The outer loop runs per client, the inner one per period in
                        // SWKMonthList, so a client with several periods yields several entries.
                        foreach (OrderStatesAndSwkCounts info in obj)
                        {
                            foreach (SwkCountsUnit swk in info.SWKMonthList)
                            {
                                var BP_State = new BPS_OrderState();
                                BP_State.UniKCd = info.uni_k_cd;
                                BP_State.StDate = swk.kai_day_s;
                                BP_State.EdDate = swk.kai_day_e;

                                // StDate and EdDate are yyyymmdd integers split arithmetically.
                                // Example: for a value ending in 0416, /100 % 100 gives month 4, %
                                // 100 gives day 16, and / 10000 leaves the year.
                                int StDate_Year = BP_State.StDate / 10000;
                                int StDate_Month = BP_State.StDate / 100 % 100;
                                int StDate_Day = BP_State.StDate % 100;
                                int EdDate_Year = BP_State.EdDate / 10000;
                                int EdDate_Month = BP_State.EdDate / 100 % 100;
                                int EdDate_Day = BP_State.EdDate % 100;

                                //期首：年をまたいでいない際は、StDateの年をセット
                                BP_State.Year = StDate_Year;

                                //終了日が月末でなく、開始日＞終了日、かつ開始月が12月の場合は翌年とする
                                var dt = new DateTime(EdDate_Year, EdDate_Month, 1, new GregorianCalendar());
                                // The first day of the end month, plus one month, minus one day,
                                // gives that month's last day: 30 for April, or 29 for February in
                                // a leap year. An end month outside 1–12 makes the DateTime
                                // constructor throw, ending the whole call with 901.
                                dt = dt.AddMonths(1);
                                dt = dt.AddDays(-1);
                                int lastDayOfMonth = dt.Day;
                                // Example: a period starting on the 16th of December and ending on
                                // the 15th of a 31-day month has 15 ≠ 31, 16 > 15 and start month
                                // 12, so Year becomes the start year plus one. A period ending on
                                // its month's last day keeps the start year.
                                if ((EdDate_Day != lastDayOfMonth)
                                    && (StDate_Day > EdDate_Day)
                                    && (StDate_Month == 12))
                                {
                                    BP_State.Year++;
                                }

                                //1〜12月、決算、ダミーの順に仕訳件数をセット
                                BP_State.SwkCount = new int[14];
                                // Slot i holds swk_count_(i+1) for i 0–11. The 14 slots must stay
                                // aligned with BPState, whose slot 12 is also the settlement value
                                // but whose slot 13 holds the analysis status instead of the dummy
                                // count.
                                BP_State.SwkCount[0] = swk.swk_count_1;
                                BP_State.SwkCount[1] = swk.swk_count_2;
                                BP_State.SwkCount[2] = swk.swk_count_3;
                                BP_State.SwkCount[3] = swk.swk_count_4;
                                BP_State.SwkCount[4] = swk.swk_count_5;
                                BP_State.SwkCount[5] = swk.swk_count_6;
                                BP_State.SwkCount[6] = swk.swk_count_7;
                                BP_State.SwkCount[7] = swk.swk_count_8;
                                BP_State.SwkCount[8] = swk.swk_count_9;
                                BP_State.SwkCount[9] = swk.swk_count_10;
                                BP_State.SwkCount[10] = swk.swk_count_11;
                                BP_State.SwkCount[11] = swk.swk_count_12;
                                BP_State.SwkCount[12] = swk.swk_count_ksan;
                                BP_State.SwkCount[13] = swk.swk_count_dummy;

                                //取込状態
                                BP_State.BPState = new int[14];

                                // Statuses come from the BatchPrintList entry whose start and end
                                // both equal this period's. With no match, BPState stays all 0
                                // from array creation; with several matches, the last one wins.
                                foreach (OrderStatesUnit state in info.BatchPrintList)
                                {
                                    if ((state.kai_day_s == swk.kai_day_s)
                                        && (state.kai_day_e == swk.kai_day_e))
                                    {
                                        //月次にセット
                                        BP_State.BPState[0] = AdjustServerState(state.order_status_1);
                                        BP_State.BPState[1] = AdjustServerState(state.order_status_2);
                                        BP_State.BPState[2] = AdjustServerState(state.order_status_3);
                                        BP_State.BPState[3] = AdjustServerState(state.order_status_4);
                                        BP_State.BPState[4] = AdjustServerState(state.order_status_5);
                                        BP_State.BPState[5] = AdjustServerState(state.order_status_6);
                                        BP_State.BPState[6] = AdjustServerState(state.order_status_7);
                                        BP_State.BPState[7] = AdjustServerState(state.order_status_8);
                                        BP_State.BPState[8] = AdjustServerState(state.order_status_9);
                                        BP_State.BPState[9] = AdjustServerState(state.order_status_10);
                                        BP_State.BPState[10] = AdjustServerState(state.order_status_11);
                                        BP_State.BPState[11] = AdjustServerState(state.order_status_12);
                                        BP_State.BPState[12] = AdjustServerState(state.order_status_ksan);
                                        //分析
                                        BP_State.BPState[13] = AdjustServerState(state.order_status_analys);
                                    }
                                }

                                //法人個人区分などは顧問先情報から取得して設定する
                                KanyosakiInfo kanyoInfo;
                                // Looked up once per period, so a client with several periods is
                                // fetched several times. A non-zero result returns at once with
                                // that call's code and message, skipping the remaining periods and
                                // batches.
                                int iResult = GetKanyosakiInfo(BP_State.UniKCd, out kanyoInfo, out errorMessage);
                                if (iResult != 0)
                                {
                                    return iResult;
                                }

                                //取得した情報を項目に保存する
                                BP_State.KshCode = kanyoInfo.KshCode;
                                BP_State.KnyCd = kanyoInfo.KnyCd;
                                BP_State.KnyName = kanyoInfo.KnyName;
                                BP_State.HojinKojinKubun = kanyoInfo.HojinKojinKubun;

                                //事業所設定から取得する
                                BPS_JigyoshoSettings jigyosho = _JSettingsMap[(long)BP_State.UniKCd];
                                // The code is converted to long for the _JSettingsMap lookup, with
                                // no presence check. If that lookup throws, the catch below turns
                                // it into 901.
                                BP_State.ShidoKubun = jigyosho.HandlingClass;

                                OrderStateList.Add(BP_State);
                            }
                        }

                    }

                    // A non-zero code stops paging. Otherwise startIndex advances by limitCount,
                    // which can step past Count and end the loop.
                    if ((int)res.ErrCode != 0)
                    {
                        break;
                    }

                    startIndex += limitCount;
                }

                // After the last batch, errorMessage is that call's Result text. For a successful
                // call this is the JSON response body, not an error.
                errorMessage = res.Result;
                return (int)res.ErrCode;
            }
            catch (Exception ex)
            {
                // Exceptions, including date or JSON failures, return 901 with the exception text.
                // OrderStateList keeps the entries already added.
                errorMessage = ex.ToString();
                return 901;
            }
        }

        private int AdjustServerState(int state)
        {
            // 帳票生成エラーの分はデスクトップにしか無い区分なので
            // 帳票生成失敗の値にしておく
            if (state == 12)
            {
                state = 9;
            }

            // Every value other than 12 is returned unchanged.
            return state;
        }

        /// <summary>
        /// バッチプリントで使う印字別帳票設定を取得する
        /// </summary>
        public int BPsDownloadReportSettings(int Target, out BPS_ReportSettings[] RepSettings, out string errorMessage)
        {
            // RepSettings is null unless the dialog ends with OK, so the 903 and 901 paths both
            // leave it null.
            errorMessage = null;
            RepSettings = null;
            // BPsDownloadReportSettingsProc has no other input for this choice. Target 2 maps to 0
            // and every other value, 0 and 1 included, maps to 1. The field is set before the
            // authentication check, so even a 903 call changes it.
            _target = Target == 2 ? 0 : 1;

            if (!_ctx.IsAuthenticated)
            {
                return 903;
            }

            ProgressForm dlg = null;
            try
            {
                // The dialog runs BPsDownloadReportSettingsProc as its worker with cancelling
                // disabled. The outcome is read from DialogResult and Result once RunWorker
                // returns.
                dlg = new ProgressForm();
                dlg.ParentWnd = _parentWnd;
                dlg.CanCancel = false;
                dlg.ReportProgressMessage("印字別帳票設定情報を取得中です。しばらくお待ちください...");
                dlg.Text = _progressWndText;
                dlg.RunWorker(new DoWorkEventHandler(BPsDownloadReportSettingsProc));

                switch (dlg.DialogResult)
                {
                    case DialogResult.OK:
                        // RepSettings receives _RepSettings whatever the worker's code is. The
                        // worker replaces _RepSettings only on a zero code with a non-empty body,
                        // so after a server error or empty reply this is the array from an earlier
                        // successful call, or the field's starting value.
                        RepSettings = _RepSettings;
                        var res = dlg.Result as ResultBase;
                        errorMessage = res.ErrMessage;
                        return (int)res.ErrCode;

                    case DialogResult.Abort:
                        // Abort carries the worker's exception in dlg.Error. It is wrapped, thrown
                        // and then caught below as 901.
                        throw new DsamException("別スレッドの処理で例外が発生しました", dlg.Error);
                }

                // Any DialogResult other than OK or Abort ends here and also becomes 901.
                throw new InvalidOperationException("想定外のダイアログ結果です");
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return 901;
            }
            finally
            {
                // Runs after the returns inside the switch as well, so once created the form is
                // disposed on every path.
                if (dlg != null) dlg.Dispose();
            }
        }

        private void BPsDownloadReportSettingsProc(Object sender, DoWorkEventArgs e)
        {
            // This check is outside the try, so a wrong sender is not turned into a SimpleResult;
            // the exception leaves the worker.
            if ((sender is ProgressForm) == false)
            {
                throw new ArgumentException("sender");
            }

            var ret = new List<BPS_ReportSettings>();

            try
            {
                var addLogList = new SafeList<LogMgr.stLogData>();

                ServicePointManagerConfig.Inst().Setup();

                var clt = ClientFactory.CreateBatchPrintRestClient();
                // Uses _target as set by BPsDownloadReportSettings just before RunWorker; no
                // argument carries it.
                var res = clt.GetPrintReport(_ctx, _target, 0, ref addLogList);

                // _RepSettings is replaced only when the code is 0 and the body is non-empty.
                // Otherwise it keeps its earlier value while e.Result still reports the code.
                if (((int)res.ErrCode == 0) && !string.IsNullOrEmpty(res.Result))
                {
                    var objs = JsonUtil.Deserialize<IEnumerable<PrintReport>>(res.Result);

                    foreach (PrintReport report in objs)
                    {
                        // DispDateTime is 0 whenever day_print is 0, whatever day_type holds, and
                        // day_type otherwise. Example: day_print 1 with day_type 3 gives 3, and
                        // day_print 0 with day_type 3 gives 0. This matches how
                        // BPsUpdateReportSettings splits the value when uploading.
                        var info = new BPS_ReportSettings
                        {
                            Report = report.tyohyo,
                            PaperSize = report.paper_size,
                            PaperOrient = report.paper_orientation,
                            LeftMgn1 = report.margin_left1,
                            TopMgn1 = report.margin_top1,
                            LeftMgn2 = report.margin_left2,
                            TopMgn2 = report.margin_top2,
                            DispDateTime = (report.day_print == 0) ? 0 : report.day_type,
                            DispPageNo = report.pagenum_print,
                            DispJCode = report.knycd_print,
                            DispJName = report.knynm_print,
                            DispSCode = report.kikcd_print,
                            DispSName = report.kiknm_print,
                            OutputHojo = report.SL_print,
                            OutputChukanSwk = report.half_ksanswk_print,
                            OutputKessanSwk = report.ksanswk_print,
                            OutputOnlyKsnSwk = report.ksanonly_print
                        };

                        ret.Add(info);
                    }

                    // A new array replaces the old one rather than merging, so reports missing
                    // from this reply disappear from the cache.
                    _RepSettings = ret.ToArray();
                }

                // On success ErrMessage holds the response body, which BPsDownloadReportSettings
                // passes back as errorMessage.
                e.Result = new SimpleResult() { ErrCode = res.ErrCode, ErrMessage = res.Result };
            }
            catch (System.Exception ex)
            {
                // Worker exceptions become DsamResultCode.ClientException here, not 901. The
                // caller returns that code cast to int.
                e.Result = new SimpleResult() { ErrCode = DsamResultCode.ClientException, ErrMessage = ex.ToString() };
            }
        }

        /// <summary>
        /// バッチプリントで使う各種設定を取得する
        /// </summary>
        public int BPsDownloadSettings(out string errorMessage)
        {
            // Only a code and message come back. The downloaded values go into _SBSSettings, where
            // BPsGetSettings and BPsGetReportAvail read them.
            errorMessage = null;

            if (!_ctx.IsAuthenticated)
            {
                return 903;
            }

            ProgressForm dlg = null;
            try
            {
                dlg = new ProgressForm();
                dlg.ParentWnd = _parentWnd;
                dlg.CanCancel = false;
                dlg.ReportProgressMessage("各種設定情報を取得中です。しばらくお待ちください...");
                dlg.Text = _progressWndText;
                dlg.RunWorker(new DoWorkEventHandler(BPsDownloadSettingsProc));

                switch (dlg.DialogResult)
                {
                    // When this returns, the worker has already written _SBSSettings. A non-zero
                    // code means the fields were left as before, unless an exception interrupted
                    // the worker partway.
                    case DialogResult.OK:
                        var res = dlg.Result as ResultBase;
                        errorMessage = res.ErrMessage;
                        return (int)res.ErrCode;

                    case DialogResult.Abort:
                        // Abort wraps the worker's exception and is caught below as 901. Any other
                        // dialog result also falls through to 901.
                        throw new DsamException("別スレッドの処理で例外が発生しました", dlg.Error);
                }

                throw new InvalidOperationException("想定外のダイアログ結果です");
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return 901;
            }
            finally
            {
                if (dlg != null) dlg.Dispose();
            }
        }

        private void BPsDownloadSettingsProc(Object sender, DoWorkEventArgs e)
        {
            if ((sender is ProgressForm) == false)
            {
                throw new ArgumentException("sender");
            }

            try
            {
                var addLogList = new SafeList<LogMgr.stLogData>();

                ServicePointManagerConfig.Inst().Setup();

                var clt = ClientFactory.CreateBatchPrintRestClient();
                // One call returns both the upper-level permissions and the lower-level selections
                // in a single RengokaiShokokaiSettings body.
                var res = clt.GetSocietyBatchPrint(_ctx, ref addLogList);

                // _SBSSettings changes only for a zero code with a non-empty body. Any other reply
                // leaves every cached field as it was.
                if (((int)res.ErrCode == 0) && !string.IsNullOrEmpty(res.Result))
                {
                    var ret = JsonUtil.Deserialize<RengokaiShokokaiSettings>(res.Result);

                    //連合会設定
                    if (ret.RengoBatchPrint != null)
                    {
                        // This block must run before the ShokokaiBatchPrint block, because
                        // R_BatchPrint and R_Report there are masked with the Allow flags set
                        // here. Each Allow flag is true only when its server value is exactly 1.
                        _SBSSettings.R_Settings_Enabled = true;
                        _SBSSettings.AllowMotocho = ret.RengoBatchPrint.GL_output == 1;
                        _SBSSettings.AllowGetKes = ret.RengoBatchPrint.BPB_output == 1;
                        _SBSSettings.AllowAoiro = ret.RengoBatchPrint.BRFS_output == 1;
                        _SBSSettings.AllowKakutei = ret.RengoBatchPrint.ITR_output == 1;
                        _SBSSettings.AllowShohizei = ret.RengoBatchPrint.CTR_output == 1;
                        _SBSSettings.AllowBunseki = ret.RengoBatchPrint.AR_output == 1;
                        _SBSSettings.AllowSBP = ret.RengoBatchPrint.shokokai_batchprint == 1;
                        _SBSSettings.AllowWebKaku = ret.RengoBatchPrint.staff_use_wkts == 1;
                    }
                    else
                    {
                        // With no RengoBatchPrint section, all permissions are cleared. That
                        // forces every R_Report flag below to false and makes step c in
                        // BPsGetReportAvail drop every monthly row.
                        _SBSSettings.R_Settings_Enabled = false;
                        _SBSSettings.AllowMotocho = false;
                        _SBSSettings.AllowGetKes = false;
                        _SBSSettings.AllowAoiro = false;
                        _SBSSettings.AllowKakutei = false;
                        _SBSSettings.AllowShohizei = false;
                        _SBSSettings.AllowBunseki = false;
                        _SBSSettings.AllowSBP = false;
                        _SBSSettings.AllowWebKaku = false;
                    }

                    //組合設定
                    if (ret.ShokokaiBatchPrint != null)
                    {
                        _SBSSettings.S_Settings_Enabled = true;
                        // R_BatchPrint needs the server switch and at least one of the six report
                        // permissions; AllowSBP and AllowWebKaku do not count. Example:
                        // rengo_select_batchprint 1 with only AllowAoiro true gives true, and with
                        // all six false it gives false.
                        _SBSSettings.R_BatchPrint = ((ret.ShokokaiBatchPrint.rengo_select_batchprint == 1)
                            && (_SBSSettings.AllowMotocho || _SBSSettings.AllowGetKes || _SBSSettings.AllowAoiro || _SBSSettings.AllowKakutei || _SBSSettings.AllowShohizei || _SBSSettings.AllowBunseki));
                        // Each R_Report flag is the server selection ANDed with its group
                        // permission, so rengo_GL_month 1 with GL_output 0 gives false. The index
                        // order is GL month, GL ksan, BPB month, BPB ksan, BRFS, AR, ITR, CTR, the
                        // same order BPsSetSettings sends.
                        _SBSSettings.R_Report[0] = ((ret.ShokokaiBatchPrint.rengo_GL_month == 1) && _SBSSettings.AllowMotocho);
                        _SBSSettings.R_Report[1] = ((ret.ShokokaiBatchPrint.rengo_GL_ksan == 1) && _SBSSettings.AllowMotocho);
                        _SBSSettings.R_Report[2] = ((ret.ShokokaiBatchPrint.rengo_BPB_month == 1) && _SBSSettings.AllowGetKes);
                        _SBSSettings.R_Report[3] = ((ret.ShokokaiBatchPrint.rengo_BPB_ksan == 1) && _SBSSettings.AllowGetKes);
                        _SBSSettings.R_Report[4] = ((ret.ShokokaiBatchPrint.rengo_BRFS == 1) && _SBSSettings.AllowAoiro);
                        _SBSSettings.R_Report[5] = ((ret.ShokokaiBatchPrint.rengo_AR == 1) && _SBSSettings.AllowBunseki);
                        _SBSSettings.R_Report[6] = ((ret.ShokokaiBatchPrint.rengo_ITR == 1) && _SBSSettings.AllowKakutei);
                        _SBSSettings.R_Report[7] = ((ret.ShokokaiBatchPrint.rengo_CTR == 1) && _SBSSettings.AllowShohizei);

                        _SBSSettings.R_Busu[0] = ret.ShokokaiBatchPrint.rengo_printnum_GL_month;
                        _SBSSettings.R_Busu[1] = ret.ShokokaiBatchPrint.rengo_printnum_GL_ksan;
                        _SBSSettings.R_Busu[2] = ret.ShokokaiBatchPrint.rengo_printnum_BPB_month;
                        _SBSSettings.R_Busu[3] = ret.ShokokaiBatchPrint.rengo_printnum_BPB_ksan;
                        _SBSSettings.R_Busu[4] = ret.ShokokaiBatchPrint.rengo_printnum_BRFS;
                        _SBSSettings.R_Busu[5] = ret.ShokokaiBatchPrint.rengo_printnum_AR;
                        _SBSSettings.R_Busu[6] = ret.ShokokaiBatchPrint.rengo_printnum_ITR;
                        _SBSSettings.R_Busu[7] = ret.ShokokaiBatchPrint.rengo_printnum_CTR;

                        // A copy count of 0 becomes 1, and other values, negative ones included,
                        // stay as sent. Example: received counts 0 and 3 become 1 and 3. The loop
                        // covers every element of R_Busu through LINQ Count().
                        for (int i = 0; i < _SBSSettings.R_Busu.Count(); i++)
                        {
                            if (_SBSSettings.R_Busu[i] == 0)
                            {
                                _SBSSettings.R_Busu[i] = 1;
                            }
                        }

                        // S_Report flags are taken as sent, without any Allow mask. This matches
                        // the non-monthly path of BPsGetReportAvail, which also ignores the
                        // permissions.
                        _SBSSettings.S_BatchPrint = ret.ShokokaiBatchPrint.shokokai_select_batchprint == 1;
                        _SBSSettings.S_Report[0] = ret.ShokokaiBatchPrint.shokokai_GL_month == 1;
                        _SBSSettings.S_Report[1] = ret.ShokokaiBatchPrint.shokokai_BPB_month == 1;
                        _SBSSettings.S_Report[2] = ret.ShokokaiBatchPrint.shokokai_TaxList_month == 1;
                        _SBSSettings.S_Report[3] = ret.ShokokaiBatchPrint.shokokai_GL_ksan == 1;
                        _SBSSettings.S_Report[4] = ret.ShokokaiBatchPrint.shokokai_BPB_ksan == 1;
                        _SBSSettings.S_Report[5] = ret.ShokokaiBatchPrint.shokokai_BRFS == 1;
                        _SBSSettings.S_Report[6] = ret.ShokokaiBatchPrint.shokokai_AR == 1;
                        _SBSSettings.S_Report[7] = ret.ShokokaiBatchPrint.shokokai_FS == 1;
                        _SBSSettings.S_Report[8] = ret.ShokokaiBatchPrint.shokokai_TaxList_ksan == 1;
                        _SBSSettings.S_Report[9] = ret.ShokokaiBatchPrint.shokokai_CF_ksan == 1;
                        _SBSSettings.S_Report[10] = ret.ShokokaiBatchPrint.shokokai_CF == 1;
                        _SBSSettings.S_Report[11] = ret.ShokokaiBatchPrint.shokokai_ITR == 1;
                        _SBSSettings.S_Report[12] = ret.ShokokaiBatchPrint.shokokai_CTR == 1;
                        _SBSSettings.NewPageByMonth = ret.ShokokaiBatchPrint.ledger_manthofnewpage == 1;
                        // KamokuOption stays an integer, and BPsSetSettings sends it back
                        // unchanged as ledger_target_kamoku.
                        _SBSSettings.KamokuOption = ret.ShokokaiBatchPrint.ledger_target_kamoku;

                        _SBSSettings.Motocho_Print_Hak = ret.ShokokaiBatchPrint.GL_Hakusi == 1;
                        _SBSSettings.Motocho_Print_SP1 = ret.ShokokaiBatchPrint.GL_ExclusiveSheet1 == 1;
                        _SBSSettings.Motocho_KisuuPageStart = ret.ShokokaiBatchPrint.GL_KisuuPageStart == 1;

                        _SBSSettings.Aoiro_Print_Hak = ret.ShokokaiBatchPrint.brfs_Hakusi == 1;
                        _SBSSettings.Aoiro_Print_OCR = ret.ShokokaiBatchPrint.brfs_OCR == 1;
                        // The OCR paper type stays an integer. The monthly path of
                        // BPsGetReportAvail treats 0 as one layout and any other value as the
                        // other.
                        _SBSSettings.Aoiro_Print_OCR_Paper = ret.ShokokaiBatchPrint.brfs_OCR_type;

                        _SBSSettings.Shisanhyo_Print_A4Y = ret.ShokokaiBatchPrint.bspl_A4Y == 1;
                        _SBSSettings.Shisanhyo_Print_A3Y = ret.ShokokaiBatchPrint.bspl_A3Y == 1;

                        _SBSSettings.Suiihyo_Print_A4Y = ret.ShokokaiBatchPrint.bt_A4Y == 1;
                        _SBSSettings.Suiihyo_Print_A3Y = ret.ShokokaiBatchPrint.bt_A3Y == 1;

                        // Only sheet 1 is a 1/0 flag. Sheets 2–13 and the type, unit and sign
                        // settings below are copied as integers.
                        _SBSSettings.GH_Sheet1 = ret.ShokokaiBatchPrint.BPBX_out_sheet1 == 1;
                        _SBSSettings.GH_Sheet2 = ret.ShokokaiBatchPrint.BPBX_out_sheet2;
                        _SBSSettings.GH_Sheet3 = ret.ShokokaiBatchPrint.BPBX_out_sheet3;
                        _SBSSettings.GH_Sheet4 = ret.ShokokaiBatchPrint.BPBX_out_sheet4;
                        _SBSSettings.GH_Sheet5 = ret.ShokokaiBatchPrint.BPBX_out_sheet5;
                        _SBSSettings.GH_Sheet6 = ret.ShokokaiBatchPrint.BPBX_out_sheet6;
                        _SBSSettings.GH_Sheet7 = ret.ShokokaiBatchPrint.BPBX_out_sheet7;
                        _SBSSettings.GH_Sheet8 = ret.ShokokaiBatchPrint.BPBX_out_sheet8;
                        _SBSSettings.GH_Sheet9 = ret.ShokokaiBatchPrint.BPBX_out_sheet9;
                        _SBSSettings.GH_Sheet10 = ret.ShokokaiBatchPrint.BPBX_out_sheet10;
                        _SBSSettings.GH_Sheet11 = ret.ShokokaiBatchPrint.BPBX_out_sheet11;
                        _SBSSettings.GH_Sheet12 = ret.ShokokaiBatchPrint.BPBX_out_sheet12;
                        _SBSSettings.GH_Sheet13 = ret.ShokokaiBatchPrint.BPBX_out_sheet13;
                        _SBSSettings.GH_BSType = ret.ShokokaiBatchPrint.BPBX_bstype;
                        _SBSSettings.GH_PLType = ret.ShokokaiBatchPrint.BPBX_pltype;
                        // The end-total, monochrome and sales-ratio switches are read as 1/0
                        // flags, so any value other than 1 becomes false.
                        _SBSSettings.GH_Sheet9_EndTotal = ret.ShokokaiBatchPrint.BPBX_sheet9_EndTotal == 1;
                        _SBSSettings.GH_PLType2 = ret.ShokokaiBatchPrint.BPBX_pltype2;
                        _SBSSettings.GH_AmtUnit = ret.ShokokaiBatchPrint.BPBX_AmtUnit;
                        _SBSSettings.GH_MinKigo = ret.ShokokaiBatchPrint.BPBX_sign;
                        _SBSSettings.GH_Monochrome = ret.ShokokaiBatchPrint.BPBX_color_mode == 1;
                        _SBSSettings.GH_UriageTaihi = ret.ShokokaiBatchPrint.BPBX_uriagetaihi == 1;

                        _SBSSettings.KS_Sheet1 = ret.ShokokaiBatchPrint.FS_out_cover == 1;
                        _SBSSettings.KS_Sheet2 = ret.ShokokaiBatchPrint.FS_out_BS == 1;
                        _SBSSettings.KS_Sheet3 = ret.ShokokaiBatchPrint.FS_out_PL == 1;
                        _SBSSettings.KS_Sheet4 = ret.ShokokaiBatchPrint.FS_out_SGandA == 1;
                        _SBSSettings.KS_Sheet5 = ret.ShokokaiBatchPrint.FS_out_manufacture == 1;
                        _SBSSettings.KS_Sheet6 = ret.ShokokaiBatchPrint.FS_out_SS == 1;
                        _SBSSettings.KS_Sheet7 = ret.ShokokaiBatchPrint.FS_out_note == 1;
                        _SBSSettings.KS_Sheet8 = ret.ShokokaiBatchPrint.FS_out_sealing == 1;
                        _SBSSettings.KS_KmkAlign = ret.ShokokaiBatchPrint.FS_subjectname_align;
                        _SBSSettings.KS_AmountUnit = ret.ShokokaiBatchPrint.FS_money_unit;
                        _SBSSettings.KS_BS_Format = ret.ShokokaiBatchPrint.FS_BS_dispform;
                        _SBSSettings.KS_KH_Style = ret.ShokokaiBatchPrint.FS_SS_dispform;

                        _SBSSettings.TS_Item1 = ret.ShokokaiBatchPrint.TaxList_out_sales == 1;
                        _SBSSettings.TS_Item2 = ret.ShokokaiBatchPrint.TaxList_out_purchase == 1;
                        _SBSSettings.TS_Item3 = ret.ShokokaiBatchPrint.TaxList_out_etc == 1;
                        _SBSSettings.TS_DispHojoKmk = ret.ShokokaiBatchPrint.TaxList_disp_sub == 1;
                        _SBSSettings.TS_DispTaishogai = ret.ShokokaiBatchPrint.TaxList_disp_notapply == 1;
                        _SBSSettings.TS_NewPageByItem = ret.ShokokaiBatchPrint.TaxList_itemnewpage == 1;

                        _SBSSettings.CF_DispMethod = ret.ShokokaiBatchPrint.CF_disptype;
                        _SBSSettings.CF_AmountUnit = ret.ShokokaiBatchPrint.CF_moneyunit;
                        _SBSSettings.CF_UseShuseiSwk = ret.ShokokaiBatchPrint.CF_use_adjust == 1;

                        _SBSSettings.KT_ColorMode = ret.ShokokaiBatchPrint.ITR_color_mode;
                        _SBSSettings.KT_OutputHikae = ret.ShokokaiBatchPrint.ITR_copy == 1;
                        _SBSSettings.KT_HikaeOrder = ret.ShokokaiBatchPrint.ITR_copy_order;
                        _SBSSettings.KT_PrintTsusanmae = ret.ShokokaiBatchPrint.ITR_before_amount == 1;

                        _SBSSettings.TX_HojinIppyo = ret.ShokokaiBatchPrint.CTR_style_corp1;
                        _SBSSettings.TX_HojinNihyo = ret.ShokokaiBatchPrint.CTR_style_corp2;
                        _SBSSettings.TX_KojinIppyo = ret.ShokokaiBatchPrint.CTR_style_person1;
                        _SBSSettings.TX_KojinNihyo = ret.ShokokaiBatchPrint.CTR_style_person2;
                    }
                    else
                    {
                        // Without a ShokokaiBatchPrint section, every selection and option is
                        // reset. Copy counts become 0 here, not the minimum of 1 applied when the
                        // section is present, and the Allow flags set above are left as they are.
                        _SBSSettings.S_Settings_Enabled = false;

                        _SBSSettings.R_BatchPrint = false;
                        _SBSSettings.R_Report[0] = false;
                        _SBSSettings.R_Report[2] = false;
                        _SBSSettings.R_Report[1] = false;
                        _SBSSettings.R_Report[3] = false;
                        _SBSSettings.R_Report[4] = false;
                        _SBSSettings.R_Report[5] = false;
                        _SBSSettings.R_Report[6] = false;
                        _SBSSettings.R_Report[7] = false;
                        _SBSSettings.R_Busu[0] = 0;
                        _SBSSettings.R_Busu[1] = 0;
                        _SBSSettings.R_Busu[2] = 0;
                        _SBSSettings.R_Busu[3] = 0;
                        _SBSSettings.R_Busu[4] = 0;
                        _SBSSettings.R_Busu[5] = 0;
                        _SBSSettings.R_Busu[6] = 0;
                        _SBSSettings.R_Busu[7] = 0;
                        _SBSSettings.S_BatchPrint = false;
                        _SBSSettings.S_Report[0] = false;
                        _SBSSettings.S_Report[1] = false;
                        _SBSSettings.S_Report[2] = false;
                        _SBSSettings.S_Report[3] = false;
                        _SBSSettings.S_Report[4] = false;
                        _SBSSettings.S_Report[5] = false;
                        _SBSSettings.S_Report[6] = false;
                        _SBSSettings.S_Report[7] = false;
                        _SBSSettings.S_Report[8] = false;
                        _SBSSettings.S_Report[9] = false;
                        _SBSSettings.S_Report[10] = false;
                        _SBSSettings.S_Report[11] = false;
                        _SBSSettings.S_Report[12] = false;
                        _SBSSettings.NewPageByMonth = false;
                        _SBSSettings.KamokuOption = 0;

                        _SBSSettings.Motocho_Print_Hak = false;
                        _SBSSettings.Motocho_Print_SP1 = false;
                        _SBSSettings.Motocho_KisuuPageStart = false;

                        _SBSSettings.Aoiro_Print_Hak = false;
                        _SBSSettings.Aoiro_Print_OCR = false;
                        _SBSSettings.Aoiro_Print_OCR_Paper = 0;

                        _SBSSettings.Shisanhyo_Print_A4Y = false;
                        _SBSSettings.Shisanhyo_Print_A3Y = false;

                        _SBSSettings.Suiihyo_Print_A4Y = false;
                        _SBSSettings.Suiihyo_Print_A3Y = false;

                        _SBSSettings.GH_Sheet1 = false;
                        _SBSSettings.GH_Sheet2 = 0;
                        _SBSSettings.GH_Sheet3 = 0;
                        _SBSSettings.GH_Sheet4 = 0;
                        _SBSSettings.GH_Sheet5 = 0;
                        _SBSSettings.GH_Sheet6 = 0;
                        _SBSSettings.GH_Sheet7 = 0;
                        _SBSSettings.GH_Sheet8 = 0;
                        _SBSSettings.GH_Sheet9 = 0;
                        _SBSSettings.GH_Sheet10 = 0;
                        _SBSSettings.GH_Sheet11 = 0;
                        _SBSSettings.GH_Sheet12 = 0;
                        _SBSSettings.GH_Sheet13 = 0;
                        _SBSSettings.GH_BSType = 0;
                        _SBSSettings.GH_PLType = 0;
                        _SBSSettings.GH_Sheet9_EndTotal = false;
                        _SBSSettings.GH_PLType2 = 0;
                        _SBSSettings.GH_AmtUnit = 0;
                        _SBSSettings.GH_MinKigo = 0;
                        _SBSSettings.GH_Monochrome = false;
                        _SBSSettings.GH_UriageTaihi = false;

                        _SBSSettings.KS_Sheet1 = false;
                        _SBSSettings.KS_Sheet2 = false;
                        _SBSSettings.KS_Sheet3 = false;
                        _SBSSettings.KS_Sheet4 = false;
                        _SBSSettings.KS_Sheet5 = false;
                        _SBSSettings.KS_Sheet6 = false;
                        _SBSSettings.KS_Sheet7 = false;
                        _SBSSettings.KS_Sheet8 = false;
                        _SBSSettings.KS_KmkAlign = 0;
                        _SBSSettings.KS_AmountUnit = 0;
                        _SBSSettings.KS_BS_Format = 0;
                        _SBSSettings.KS_KH_Style = 0;

                        _SBSSettings.TS_Item1 = false;
                        _SBSSettings.TS_Item2 = false;
                        _SBSSettings.TS_Item3 = false;
                        _SBSSettings.TS_DispHojoKmk = false;
                        _SBSSettings.TS_DispTaishogai = false;
                        _SBSSettings.TS_NewPageByItem = false;

                        _SBSSettings.CF_DispMethod = 0;
                        _SBSSettings.CF_AmountUnit = 0;
                        _SBSSettings.CF_UseShuseiSwk = false;

                        _SBSSettings.KT_ColorMode = 0;
                        _SBSSettings.KT_OutputHikae = false;
                        _SBSSettings.KT_HikaeOrder = 0;
                        _SBSSettings.KT_PrintTsusanmae = false;

                        _SBSSettings.TX_HojinIppyo = 0;
                        _SBSSettings.TX_HojinNihyo = 0;
                        _SBSSettings.TX_KojinIppyo = 0;
                        _SBSSettings.TX_KojinNihyo = 0;
                    }
                }

                // As in the report-settings worker, ErrMessage is the raw response body on
                // success.
                e.Result = new SimpleResult() { ErrCode = res.ErrCode, ErrMessage = res.Result };
            }
            catch (Exception ex)
            {
                // Exceptions, including a failed deserialization, become ClientException. Fields
                // written before the failure keep their new values, so the cache can be partly
                // updated.
                e.Result = new SimpleResult() { ErrCode = DsamResultCode.ClientException, ErrMessage = ex.ToString() };
            }
        }

        #endregion
    }
}
