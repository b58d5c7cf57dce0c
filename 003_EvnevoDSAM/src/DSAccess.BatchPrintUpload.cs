/*
 * Uploads batch-print orders to a server and answers queries about cached order state.
 * BPsDownloadJigyoshoSettings fetches per-UniKCd settings over REST and caches them in
 * _JSettingsMap. BPsUploadOrder copies its arguments into instance fields and runs
 * BPsUploadOrderProc under a progress dialog. That worker runs three stages in order: it uploads
 * the order list and gets an order number, uploads each PDF zip with per-file page counts, and
 * then builds per-period status slots and sends them. When the status upload succeeds, the new
 * values are written back into _orderStateMap, which BPsGetOrderState later filters by date.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Web;
using System.Windows.Forms;
using System.Threading;
using System.Text.RegularExpressions;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Forms;
using Evnevo.DSAM.Mgrs;
using Evnevo.DSAM.Utilities;
using Evnevo.DSAM.Web;
using Console = System.Console;
using File = System.IO.File;

namespace Evnevo.DSAM
{
    public partial class DSAccess : IDSAccess
    {
        /// <summary>
        /// Maps each numeric flag in the response to a bool, where any value above zero counts as
        /// enabled, and caches the result under UniKCd. Returns 903 without calling the server when
        /// the context is not authenticated, 901 on any exception, and otherwise the server's
        /// result code.
        /// </summary>
        public int BPsDownloadJigyoshoSettings(long UniKCd, out BPS_JigyoshoSettings settings, out string errorMessage)
        {
            errorMessage = null;
            // settings is always a fresh object, so callers get a default-filled instance when the
            // call fails or the body is empty.
            settings = new BPS_JigyoshoSettings();

            if (!_ctx.IsAuthenticated) {
                errorMessage = null;
                return 903;
            }

            try {
                var logData = new SafeList<Evnevo.DSAM.Mgrs.LogMgr.stLogData>();
                // The same network setup runs before every client is created in this class's
                // server calls.
                ServicePointManagerConfig.Inst().Setup();
                var resultOp = ClientFactory.CreateBatchPrintRestClient().GetJigyoshoReport(_ctx, UniKCd, ref logData);
                // Only a successful call with a non-empty body is parsed; otherwise settings stays
                // default and nothing is cached.
                if (resultOp.ErrCode == DsamResultCode.Success && !string.IsNullOrEmpty(resultOp.Result)) {
                    var js = JsonUtil.Deserialize<JigyoshoSettings>(resultOp.Result);
                    settings.R_BatchPrint = js.rengo_batchprint > 0;
                    settings.AllowMotocho = js.GL_output > 0;
                    settings.AllowGetKes = js.BPB_output > 0;
                    settings.AllowAoiro = js.BRFS_output > 0;
                    settings.AllowKakutei = js.ITR_output > 0;
                    settings.AllowShohizei = js.CTR_output > 0;
                    settings.AllowBunseki = js.AR_output > 0;
                    settings.HandlingClass = js.handling_clss;
                    settings.ProvideOnlyKessan = js.ksn_only_flg > 0;
                    _JSettingsMap.Add(UniKCd, settings);
                }
                // The response body is handed back as errorMessage whatever the result code is.
                errorMessage = resultOp.Result;
                return (int) resultOp.ErrCode;
            } catch (Exception ex) {
                errorMessage = ex.ToString();
                return 901;
            }
        }

        /// <summary>
        /// The worker delegate takes no arguments, so the inputs are passed to it through instance
        /// fields. Stage tells the caller how far the worker got: 0 before it starts, 1 for the
        /// order upload, 2 for the PDF upload and 3 for the status upload.
        /// </summary>
        public int BPsUploadOrder(string KikCd, string KikName, BPS_Order[] Orders, int arraySize, string OrderPath,
            out int Stage, out string errorMessage)
        {
            errorMessage = null;
            this._KikCd = KikCd;
            this._KikName = KikName;
            this._Orders = Orders;
            this._OrderPath = OrderPath;
            // The shared stage counter is reset so that a failure before the worker starts reports
            // 0.
            _stage = 0;
            Stage = 0;

            if (!_ctx.IsAuthenticated) {
                return 903;
            } 
            ProgressForm fm = null;
            try {
                fm = new ProgressForm {
                    ParentWnd = this._parentWnd,
                    CanCancel = false
                };
                fm.ReportProgressMessage("一括印刷依頼情報をアップロード中です。しばらくお待ちください...");
                fm.Text = _progressWndText;
                // After RunWorker returns, the worker's SimpleResult is read from fm.Result, and
                // the dialog result tells whether the worker finished (OK) or threw (Abort).
                fm.RunWorker(BPsUploadOrderProc);

                var res = fm.Result as ResultBase;
                switch (fm.DialogResult) {
                case DialogResult.OK:
                    errorMessage = res.ErrMessage;
                    return (int)res.ErrCode;
                case DialogResult.Abort:
                    // The worker's exception is wrapped and then caught just below, so the caller
                    // receives 901 with the full exception text.
                    throw new DsamException("別スレッドの処理で例外が発生しました", fm.Error);
                }
                // Any other dialog result also reaches the catch and becomes 901.
                throw new InvalidOperationException();
            } catch (Exception ex) {
                errorMessage = ex.ToString();
                return 901;
            } finally {
                // Runs on both the normal path and the error path, so the caller always learns
                // which stage was reached after authentication.
                Stage = this._stage;
                if (fm != null) fm.Dispose();
            }
        }

        /// <summary>
        /// Each stage sets _stage before it starts. On the first nonzero code it puts a
        /// SimpleResult in e.Result and returns, so later stages never run after a failure. Stage 2
        /// sends the _order_no that stage 1 wrote, and stage 3 reads _orderStateMap for the
        /// existing states.
        /// </summary>
        private void BPsUploadOrderProc(object sender, DoWorkEventArgs e)
        {
            if (!(sender is ProgressForm))
                throw new ArgumentException("sender");

            string errorMessage = null;
            int errorCode;

            #region 第１段階：BP依頼アップロード
            this._stage = 1;
            //  依頼アップロード
            errorCode = BPsUploadBPOrder(this._KikCd, this._KikName, this._Orders, out this._order_no, out errorMessage);
            if (errorCode != 0) {
                e.Result = new SimpleResult {
                    ErrCode = (DsamResultCode)errorCode,
                    ErrMessage = errorMessage
                };
                return;
            }

            #endregion

            #region 第２段階：各種帳票アップロード

            this._stage = 2;
            // _OrderPath is concatenated without a separator, so it must end with a backslash; for
            // example "C:\work\" gives "C:\work\PDF".
            var pdfDir = _OrderPath + "PDF";
            // PageCount.lst is read as an INI file whose sections are the numeric zip suffixes and
            // whose keys are full PDF paths.
            var dirPC = new IniFile(pdfDir + @"\PageCount.lst");

            var files = Directory.GetFiles(pdfDir, "*.zip");
            // A PDF folder with no zip files is reported as a verification error rather than as
            // success.
            if (files.Count() == 0) {
                e.Result = new SimpleResult
                    { ErrCode = DsamResultCode.VerifyErr2, ErrMessage = DSAMMessages.Err_0003basedBP };
                return;
            }
            // Each zip is uploaded separately. _zipPath and _orderSubNoList are fields because
            // BPsUploadRepPdfFiles reads them rather than taking parameters.
            foreach (var zip in files) {
                this._zipPath = zip;
                var zipfileName = System.IO.Path.GetFileNameWithoutExtension(zip);

                // The trailing digits of the zip name become the sub-number. For example,
                // "Order12" gives "12", so _order_sub_no is 12 and the PDF folder is "PDF\S12".
                // Zips whose names do not end in digits are skipped without any error.
                string pattern = "[0-9]+$";
                Match m = Regex.Match(zipfileName, pattern);

                if (m.Success) {
                    var kbn = m.Value;
                    this._order_sub_no = int.Parse(kbn);
                    this._orderSubNoList = new List<OrderSubNoListUnit>();

                    var SPDFDir = pdfDir + @"\S" + kbn;
                    var filespdf = Directory.GetFiles(SPDFDir, "*.pdf");
                    // A matched zip whose S folder holds no PDFs aborts the whole upload.
                    if (filespdf.Count() == 0) {
                        e.Result = new SimpleResult
                            { ErrCode = DsamResultCode.VerifyErr2, ErrMessage = DSAMMessages.Err_0003basedBP };
                        return;
                    }
                    foreach (var concatedOutFile in filespdf) {
                        var section = kbn.ToString();
                        // The page count is looked up by the PDF's full path inside this
                        // sub-number's section; for example, section "12" with key
                        // "C:\work\PDF\S12\a.pdf".
                        var pc = dirPC.GetString(section, concatedOutFile, "");
                        // Only the bare file name is sent to the server; the full path is used
                        // just for the page-count lookup.
                        var fileName = System.IO.Path.GetFileName(concatedOutFile);
                        var orderSubNo = new OrderSubNoListUnit {
                            Order_sub_no = this._order_sub_no, 
                            Filename = fileName, 
                            Page_count = int.Parse(pc)
                        };
                        this._orderSubNoList.Add(orderSubNo);
                    }

                    // Uploads one zip per call; a failure stops the loop and leaves _stage at 2.
                    errorCode = BPsUploadRepPdfFiles(out errorMessage);
                    if (errorCode != 0) {
                        e.Result = new SimpleResult {
                            ErrCode = (DsamResultCode)errorCode,
                            ErrMessage = errorMessage
                        };
                        return;
                    }
                }
            }
            #endregion

            #region 第３段階：依頼状態アップロード
            this._stage = 3;

            //  依頼状態アップロード
            List<OrderStates> bprSendStateList = new List<OrderStates>();
            // Builds a 14-slot array for each order. Slots 0–11 feed order_status_1 to
            // order_status_12, slot 12 feeds order_status_ksan and slot 13 feeds
            // order_status_analys. A value of -1 marks a slot this order does not touch.
            foreach (var on in this._Orders) {
                // BPS_OrderState
                var BPOrderState = new int[14] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
                // The tens digit of OrderKind picks which slots to set. For kinds 1x and 2x, a
                // ones digit of 0 writes 4 and any other ones digit writes 9. For example, 11 sets
                // the monthly slots to 9 and 20 sets slot 12 to 4. Kind 3x always writes 4 to slot
                // 13, and any other tens digit leaves every slot at -1.
                var okind = on.OrderKind / 10;
                switch (okind) {
                    case 1: {
                        var stDate = on.StDate;
                        // Dates are yyyymmdd integers; for example, StDate 20230421 gives month 4
                        // and day 21.
                        var month = (stDate / 100) % 100;
                        var day = stDate % 100;

                        var edDate = on.EdDate;
                        var eyear = edDate / 10000;
                        var emonth = (edDate / 100) % 100;
                        var eday = edDate % 100;

                        // 会期の終了日が月末でなく、開始日が終了日より後なら一月ずらす.
                        var lastDayOfEndMonth = DateTime.DaysInMonth(eyear, emonth);
                        // Trace with StDate 20230421 and EdDate 20240420: the end day 20 is not
                        // April's last day (30) and 21 > 20, so monthOffset = 3 + 1 = 4. Month1 =
                        // 1 then maps to slot 1 + 4 - 1 = 4.
                        var monthOffset = month - 1;
                        if (eday != lastDayOfEndMonth && day > eday) {
                            monthOffset++;
                        }

                        // Each period month from Month1 to Month2 inclusive sets one slot, and a
                        // position past 11 wraps by subtracting 12 once. For example, with offset
                        // 4, month 9 gives 12, which wraps to slot 0.
                        for (var monthIndex = on.Month1; monthIndex <= on.Month2; monthIndex++) {
                            var pos = monthIndex + monthOffset - 1;
                            if (pos > 11) {
                                pos -= 12;
                            }
                            BPOrderState[pos] = (on.OrderKind % 10) == 0 ? 4 : 9;
                        }
                    }
                    break;
                case 2: // 年
                    BPOrderState[12] = (on.OrderKind % 10) == 0 ? 4 : 9;
                    break;
                case 3:
                    BPOrderState[13] = 4;
                    break;
                default:
                    break;
                }

                var bprBPState = new BPS_OrderState();
                // Finds the cached state for this order's period by UniKCd and matching start
                // date. If none matches, bprBPState stays a new BPS_OrderState.
                if (_orderStateMap.ContainsKey(on.UniKCd)) {
                    foreach (var bpState in _orderStateMap[on.UniKCd]) {
                        // dsa_web-jav3 では、orderstateテーブルの会期開始日と orderテーブルのそれはPKではないので
                        // この処理でとることがきるロジック的には今のままの参照は不可能.
                        // 会期開始日時(StDate)を比較するように修正
                        if (bpState.StDate == on.StDate) {
                            bprBPState = bpState;
                            break;
                        }
                    }
                }

                // Orders with the same UniKCd and identical start and end dates are merged into
                // one OrderStates entry, so several orders for one period are sent as a single
                // record.
                var bprs = (OrderStates)null;
                foreach (var state in bprSendStateList) {
                    // dsa_web-jav3 では、orderstateテーブルの会期開始日と orderテーブルのそれはPKではないので
                    // この処理でとることがきるロジック的には今のままの参照は不可能.
                    // 会期開始日時(StDate)を比較するように修正(2015/09/24)
                    if (state.uni_k_cd == on.UniKCd 
                        && state.kai_day_s == on.StDate && state.kai_day_e == on.EdDate) {
                        bprs = state;
                        break;
                    }
                }

                // A new entry copies all 14 slots. Untouched slots go out as -1, because
                // AdjustState returns -1 unchanged.
                if (bprs == null) {
                    bprs = new OrderStates();
                    bprs.uni_k_cd      = on.UniKCd;
                    bprs.kai_day_s     = on.StDate;
                    bprs.kai_day_e     = on.EdDate;
                    bprs.order_status_1   = AdjustState(bprBPState, 0,  BPOrderState[0]);
                    bprs.order_status_2   = AdjustState(bprBPState, 1,  BPOrderState[1]);
                    bprs.order_status_3   = AdjustState(bprBPState, 2,  BPOrderState[2]);
                    bprs.order_status_4   = AdjustState(bprBPState, 3,  BPOrderState[3]);
                    bprs.order_status_5   = AdjustState(bprBPState, 4,  BPOrderState[4]);
                    bprs.order_status_6   = AdjustState(bprBPState, 5,  BPOrderState[5]);
                    bprs.order_status_7   = AdjustState(bprBPState, 6,  BPOrderState[6]);
                    bprs.order_status_8   = AdjustState(bprBPState, 7,  BPOrderState[7]);
                    bprs.order_status_9   = AdjustState(bprBPState, 8,  BPOrderState[8]);
                    bprs.order_status_10  = AdjustState(bprBPState, 9,  BPOrderState[9]);
                    bprs.order_status_11  = AdjustState(bprBPState, 10, BPOrderState[10]);
                    bprs.order_status_12  = AdjustState(bprBPState, 11, BPOrderState[11]);
                    bprs.order_status_ksan = AdjustState(bprBPState, 12, BPOrderState[12]);
                    bprs.order_status_analys = AdjustState(bprBPState, 13, BPOrderState[13]);
                    bprSendStateList.Add(bprs);
                }
                else {
                    // For an entry that already exists, only the slots this order marked are
                    // overwritten, so a later order wins where two orders overlap.
                    if (BPOrderState[0] != -1) bprs.order_status_1 = AdjustState(bprBPState, 0,  BPOrderState[0]);
                    if (BPOrderState[1] != -1) bprs.order_status_2 = AdjustState(bprBPState, 1,  BPOrderState[1]);
                    if (BPOrderState[2] != -1) bprs.order_status_3 = AdjustState(bprBPState, 2,  BPOrderState[2]);
                    if (BPOrderState[3] != -1) bprs.order_status_4 = AdjustState(bprBPState, 3,  BPOrderState[3]);
                    if (BPOrderState[4] != -1) bprs.order_status_5 = AdjustState(bprBPState, 4,  BPOrderState[4]);
                    if (BPOrderState[5] != -1) bprs.order_status_6 = AdjustState(bprBPState, 5,  BPOrderState[5]);
                    if (BPOrderState[6] != -1) bprs.order_status_7 = AdjustState(bprBPState, 6,  BPOrderState[6]);
                    if (BPOrderState[7] != -1) bprs.order_status_8 = AdjustState(bprBPState, 7,  BPOrderState[7]);
                    if (BPOrderState[8] != -1) bprs.order_status_9 = AdjustState(bprBPState, 8,  BPOrderState[8]);
                    if (BPOrderState[9] != -1) bprs.order_status_10 = AdjustState(bprBPState, 9,  BPOrderState[9]);
                    if (BPOrderState[10] != -1) bprs.order_status_11 = AdjustState(bprBPState, 10, BPOrderState[10]);
                    if (BPOrderState[11] != -1) bprs.order_status_12 = AdjustState(bprBPState, 11, BPOrderState[11]);
                    if (BPOrderState[12] != -1) bprs.order_status_ksan = AdjustState(bprBPState, 12, BPOrderState[12]);
                    if (BPOrderState[13] != -1) bprs.order_status_analys = AdjustState(bprBPState, 13, BPOrderState[13]);
                }
            }
            // The stage's result is whatever BPsUpdateBPStates returns, passed through unchanged.
            errorCode = this.BPsUpdateBPStates(this._order_no, bprSendStateList, out errorMessage);

            #endregion

            e.Result = new SimpleResult {
                ErrCode = (DsamResultCode)errorCode,
                ErrMessage = errorMessage
            };
        }

        /// <summary>
        /// Returns state unchanged, except that 9 becomes 12 when the cached value at pos is
        /// already 10. For example, cached 10 with new 9 gives 12, cached 10 with new 4 gives 4,
        /// and new -1 gives -1.
        /// </summary>
        private int AdjustState(BPS_OrderState os, int pos, int state)
        {
            var order_state = state;
            if (state == 9 && os.BPState[pos] == 10)
                order_state = 12;
            return order_state;
        }
        
        /// <summary>
        /// Builds one BPODataList per order, serializes them all into a single JSON object and
        /// sends it in one REST call; the server's OrderNo comes back in orderNo. order_no inside
        /// the JSON is always 0.
        /// </summary>
        private int BPsUploadBPOrder(string KikCd, string KikName, BPS_Order[] orders, out int orderNo, out string errorMessage)
        {
            errorMessage = null;
            try {
                var logData = new SafeList<Evnevo.DSAM.Mgrs.LogMgr.stLogData>();
                BPOData data = new BPOData();
                data.BPODataList = new List<BPODataList>();

                foreach (var o in orders) {
                    data.order_no = 0;
                    var bpo = new BPODataList();
                    bpo.order_sub_no               = o.OrderSeqNo;

                    int KikCdint;
                    // A KikCd that does not parse as an int is sent as 0 instead of failing the
                    // upload.
                    if (int.TryParse(KikCd, out KikCdint)) {
                        bpo.kik_cd                 = KikCdint;
                    } else bpo.kik_cd              = 0;

                    bpo.kik_nm                     = KikName;
                    bpo.kny_cd                     = o.KshCode;
                    bpo.kny_nm                     = o.KnyName;
                    bpo.uni_k_cd                   = o.UniKCd;
                    bpo.complete_flg               = 0;
                    bpo.del_flg                    = 0;
                    bpo.kai_day_s                  = o.StDate;
                    bpo.kai_day_e                  = o.EdDate;
                    bpo.target_year                = o.Kessan;
                    bpo.month_count                = o.NumOfMonths;
                    bpo.month_s                    = o.Month1;
                    bpo.month_e                    = o.Month2;
                    // OrderDate (yyyymmdd) and OrderTime (hhmm) become "yyyy/MM/dd HH:mm"; for
                    // example, 20240105 and 930 give "2024/01/05 09:30".
                    bpo.order_print_day            = String.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}", o.OrderDate / 10000, (o.OrderDate / 100) % 100, o.OrderDate % 100, o.OrderTime / 100, o.OrderTime % 100);
                    bpo.print_day                  = "";
                    bpo.order_type                 = o.OrderKind;
                    bpo.order_detail               = o.OrderDetail;
                    bpo.order_status               = 0;
                    bpo.print_count                = 0;
                    bpo.output_count               = 0;
                    bpo.form_print_count           = o.NumOfReports;
                    // ReportMap is read as digit characters at indices 0–30, so it needs at least
                    // 31 characters. char.GetNumericValue returns -1 for a non-digit character, so
                    // that position is sent as -1.
                    bpo.form_status_reserve0       = (int)(char.GetNumericValue(o.ReportMap[0]));
                    bpo.form_status_GL_cover_shokokai = (int)(char.GetNumericValue(o.ReportMap[1]));
                    bpo.form_status_GL_cover_jigyosho = (int)(char.GetNumericValue(o.ReportMap[2]));
                    bpo.form_status_GL             = (int)(char.GetNumericValue(o.ReportMap[3]));
                    bpo.form_status_SL             = (int)(char.GetNumericValue(o.ReportMap[4]));
                    bpo.form_status_BSPL_A4Y       = (int)(char.GetNumericValue(o.ReportMap[5]));
                    bpo.form_status_BT_A4Y         = (int)(char.GetNumericValue(o.ReportMap[6]));
                    bpo.form_status_BRFS           = (int)(char.GetNumericValue(o.ReportMap[7]));
                    bpo.form_status_IEB            = (int)(char.GetNumericValue(o.ReportMap[8]));
                    bpo.form_status_MR             = (int)(char.GetNumericValue(o.ReportMap[9]));
                    bpo.form_status_TaxList        = (int)(char.GetNumericValue(o.ReportMap[10]));
                    bpo.form_status_FS             = (int)(char.GetNumericValue(o.ReportMap[11]));
                    bpo.form_status_CF             = (int)(char.GetNumericValue(o.ReportMap[12]));
                    bpo.form_status_BRFS_OCR       = (int)(char.GetNumericValue(o.ReportMap[13]));
                    bpo.form_status_IEB_OCR        = (int)(char.GetNumericValue(o.ReportMap[14]));
                    bpo.form_status_BSPL_A3Y       = (int)(char.GetNumericValue(o.ReportMap[15]));
                    bpo.form_status_BT_A3Y         = (int)(char.GetNumericValue(o.ReportMap[16]));
                    bpo.form_status_17             = (int)(char.GetNumericValue(o.ReportMap[17]));
                    bpo.form_status_18             = (int)(char.GetNumericValue(o.ReportMap[18]));
                    bpo.form_status_19             = (int)(char.GetNumericValue(o.ReportMap[19]));
                    bpo.form_status_20             = (int)(char.GetNumericValue(o.ReportMap[20]));
                    bpo.form_status_21             = (int)(char.GetNumericValue(o.ReportMap[21]));
                    bpo.form_status_22             = (int)(char.GetNumericValue(o.ReportMap[22]));
                    bpo.form_status_23             = (int)(char.GetNumericValue(o.ReportMap[23]));
                    bpo.form_status_24             = (int)(char.GetNumericValue(o.ReportMap[24]));
                    bpo.form_status_25             = (int)(char.GetNumericValue(o.ReportMap[25]));
                    bpo.form_status_26             = (int)(char.GetNumericValue(o.ReportMap[26]));
                    bpo.form_status_27             = (int)(char.GetNumericValue(o.ReportMap[27]));
                    bpo.form_status_28             = (int)(char.GetNumericValue(o.ReportMap[28]));
                    bpo.form_status_29             = (int)(char.GetNumericValue(o.ReportMap[29]));
                    bpo.form_status_30             = (int)(char.GetNumericValue(o.ReportMap[30]));
                    // RepCopies is indexed 0–30 in the same order as ReportMap, so both arrays
                    // must line up position by position.
                    bpo.printnum_reserve0          = o.RepCopies[0];
                    bpo.printnum_GL_cover_shokokai = o.RepCopies[1];
                    bpo.printnum_GL_cover_jigyosho = o.RepCopies[2];
                    bpo.printnum_GL                = o.RepCopies[3];
                    bpo.printnum_SL                = o.RepCopies[4];
                    bpo.printnum_BSPL_A4Y          = o.RepCopies[5];
                    bpo.printnum_BT_A4Y            = o.RepCopies[6];
                    bpo.printnum_BRFS              = o.RepCopies[7];
                    bpo.printnum_IEB               = o.RepCopies[8];
                    bpo.printnum_MR                = o.RepCopies[9];
                    bpo.printnum_TaxList           = o.RepCopies[10];
                    bpo.printnum_FS                = o.RepCopies[11];
                    bpo.printnum_CF                = o.RepCopies[12];
                    bpo.printnum_BRFS_OCR          = o.RepCopies[13];
                    bpo.printnum_IEB_OCR           = o.RepCopies[14];
                    bpo.printnum_BSPL_A3Y          = o.RepCopies[15];
                    bpo.printnum_BT_A3Y            = o.RepCopies[16];
                    bpo.printnum_17                = o.RepCopies[17];
                    bpo.printnum_18                = o.RepCopies[18];
                    bpo.printnum_19                = o.RepCopies[19];
                    bpo.printnum_20                = o.RepCopies[20];
                    bpo.printnum_21                = o.RepCopies[21];
                    bpo.printnum_22                = o.RepCopies[22];
                    bpo.printnum_23                = o.RepCopies[23];
                    bpo.printnum_24                = o.RepCopies[24];
                    bpo.printnum_25                = o.RepCopies[25];
                    bpo.printnum_26                = o.RepCopies[26];
                    bpo.printnum_27                = o.RepCopies[27];
                    bpo.printnum_28                = o.RepCopies[28];
                    bpo.printnum_29                = o.RepCopies[29];
                    bpo.printnum_30                = o.RepCopies[30];
                    data.BPODataList.Add(bpo);
                }

                var json = JsonUtil.SerializeToString(data);
                ServicePointManagerConfig.Inst().Setup();
                var restCmd = ClientFactory.CreateBatchPrintRestClient();
                var resultOp = restCmd.UpdateBatchPrintOrder(_ctx, json, ref logData);

                // The order number and response text are returned whatever the result code is.
                orderNo = resultOp.OrderNo;
                errorMessage = resultOp.Result;
                return (int)resultOp.ErrCode;
            }
            catch (Exception ex) {
                // Being an out parameter, orderNo must be set on this path too, and 0 is used when
                // no order number was received.
                orderNo = 0;
                errorMessage = ex.ToString();
                return 901;
            }
        }

        /// <summary>
        /// Sends the current _zipPath and _orderSubNoList together with _order_no, so those fields
        /// must be set before the call. The work runs on a new thread that is joined at once, so
        /// the call still blocks, and the thread passes its results back through the captured
        /// locals errmsg and errcode.
        /// </summary>
        private int BPsUploadRepPdfFiles(out string errorMessage)
        {
            errorMessage = null;

            try {
                string errmsg  = null;
                int    errcode = 0;

                var thread = new Thread(delegate () {
                    // The using disposes the client when the thread body ends; after an exception,
                    // ReleaseClient is called first.
                    using (var hclient = new ClientHelper<IACCClient>(ClientFactory.CreateIACCClient)) {
                        try {
                            // The zip bytes and the JSON are built once, outside the retry loop,
                            // so every attempt sends identical data.
                            var zipdata = File.ReadAllBytes(_zipPath);
                            var repJson   = JsonUtil.SerializeToString(_orderSubNoList);
                            // 再試行する場合、サーバ側で何件か作成されてしまう可能性がある.

                            for (int t = 3; t > 0; t--) {
                                // Up to three attempts, one second apart, with no sleep after the
                                // last one. The last attempt's message and code are the ones kept.
                                var resultOp = hclient.Client.BatchPrintSendData(_ctx, zipdata, _order_no, repJson);
                                errmsg = resultOp.ErrMessage;
                                errcode = (int)resultOp.ErrCode;

                                if (resultOp.ErrCode == DsamResultCode.Success)
                                    break;

                                if (t == 1) {
                                    break;
                                }

                                Thread.Sleep(1000);
                            }
                        }
                        catch (Exception ex) {
                            hclient.ReleaseClient();
                            errmsg = ex.ToString();
                            errcode = 901;
                        }
                    }
                });
                thread.Start();
                // Join makes the caller wait until the upload thread has finished, so errmsg and
                // errcode are final when they are read below.
                thread.Join();

                errorMessage = errmsg;
                return errcode;
            }
            catch (Exception ex) {
                errorMessage = ex.ToString();
                return 901;
            }
        }

        /// <summary>
        /// Sends every merged state in one request, trying up to three times. Only on success, each
        /// status that is not -1 is copied into the cached BPState of the _orderStateMap entry with
        /// the same UniKCd and start date. This lets AdjustState and BPsGetOrderState see the new
        /// values without a reload.
        /// </summary>
        private int BPsUpdateBPStates(int orderNo, List<OrderStates> orderStatesList, out string errorMessage)
        {
            errorMessage = null;

            try {
                var logData = new SafeList<Evnevo.DSAM.Mgrs.LogMgr.stLogData>();
                var orders = new OrderStatesList {BatchPrintList = orderStatesList};
                var strOrderStates = JsonUtil.SerializeToString(orders);

                ServicePointManagerConfig.Inst().Setup();
                var restClient = ClientFactory.CreateBatchPrintRestClient();
                // The loop always runs at least once, so resultOp is set before it is read below.
                SimpleResultOp resultOp = null;

                // 再試行する場合、サーバ側で何件か作成されてしまう可能性がある.
                for (int t = 3; t > 0; t--) {
                    resultOp = restClient.UpdateBatchPrintOrderStatus(_ctx, orderNo, strOrderStates, ref logData);
                    if (resultOp.ErrCode == DsamResultCode.Success)
                        break;

                    if (t == 1) {
                        break;
                    }

                    System.Threading.Thread.Sleep(1000);
                }

                if (resultOp.ErrCode == DsamResultCode.Success) {
                    foreach (var osl in orderStatesList) {
                        if (_orderStateMap.ContainsKey(osl.uni_k_cd)) {
                            foreach (var bpState in _orderStateMap[osl.uni_k_cd]) {
                                // Only the first cached entry whose start date matches is updated;
                                // the breaks below end the search.
                                if (bpState.StDate == osl.kai_day_s) {
                                    if (osl.order_status_1  != -1) bpState.BPState[0]  = osl.order_status_1;
                                    if (osl.order_status_2  != -1) bpState.BPState[1]  = osl.order_status_2;
                                    if (osl.order_status_3  != -1) bpState.BPState[2]  = osl.order_status_3;
                                    if (osl.order_status_4  != -1) bpState.BPState[3]  = osl.order_status_4;
                                    if (osl.order_status_5  != -1) bpState.BPState[4]  = osl.order_status_5;
                                    if (osl.order_status_6  != -1) bpState.BPState[5]  = osl.order_status_6;
                                    if (osl.order_status_7  != -1) bpState.BPState[6]  = osl.order_status_7;
                                    if (osl.order_status_8  != -1) bpState.BPState[7]  = osl.order_status_8;
                                    if (osl.order_status_9  != -1) bpState.BPState[8]  = osl.order_status_9;
                                    if (osl.order_status_10 != -1) bpState.BPState[9]  = osl.order_status_10;
                                    if (osl.order_status_11 != -1) bpState.BPState[10] = osl.order_status_11;
                                    if (osl.order_status_12 != -1) bpState.BPState[11] = osl.order_status_12;
                                    if (osl.order_status_ksan != -1) bpState.BPState[12] = osl.order_status_ksan;
                                    // For slot 13, this break both skips a -1 value and ends the
                                    // search.
                                    if (osl.order_status_analys == -1) break;
                                    bpState.BPState[13] = osl.order_status_analys;
                                    break;
                                }
                            }
                        }
                    }
                }

                // As in the other calls, the response text is returned whether or not the call
                // succeeded.
                errorMessage = resultOp.Result;
                return (int)resultOp.ErrCode;
            }
            catch (Exception ex) {
                errorMessage = ex.ToString();
                return 901;
            }
        }

        // 一括印刷状況取得に関する年度範囲
        public int BPsGetOrderStateYearBound(out int YearMin, out int YearMax, out string errorMessage)
        {
            // Reads the cached bounds _yearMin and _yearMax with no server call and always returns
            // 0.
            errorMessage = null;
            YearMin = this._yearMin;
            YearMax = this._yearMax;
            return 0;
        }

        // 一括印刷状態を取得する
        public int BPsGetOrderState(int UniKCd, int GetType, int date, out BPS_OrderState[] OrderState, out string errorMessage)
        {
            errorMessage = null;
            OrderState = null;

            if (!_orderStateMap.ContainsKey(UniKCd))
                return 4;
            
            var osColl = _orderStateMap[UniKCd];
            var osList = new List<BPS_OrderState>();
            
            var now = DateTime.Now;
            // Today as yyyymmdd, so it compares directly with StDate and EdDate; for example, 5
            // March 2024 gives 20240305.
            var nowDate = now.Year * 10000 + now.Month * 100 + now.Day;
            var lastMonth = now.AddMonths(-1);
            // Last month as yyyymm; for example, in January 2024 it gives 202312. The type 1 check
            // divides the period dates by 100 to match, so 20230401 becomes 202304.
            var lastMonthDate = lastMonth.Year * 100 + lastMonth.Month;
            
            foreach (var os in osColl) {
                if (GetType == 0 && (os.StDate <= nowDate && nowDate <= os.EdDate)) {
                    // 現在日で判定し直近の会期情報
                    osList.Add(os);
                }
                else if (GetType == 1 && (os.StDate/100 <= lastMonthDate && lastMonthDate <= os.EdDate/100)) {
                    // 先月を含む会期情報
                    osList.Add(os);
                }
                else if (GetType == 2 && os.Year == date) {
                    // 指定年度に、該当する会期情報　※年度数値 = 会期開始日の年
                    osList.Add(os);
                }
            }

            if (osList.Count == 0)
                return 4;
           
            OrderState = osList.ToArray();
            return 0;
        }
    }
}
