/*
 * Sends batch-print results and per-period order statuses to the batch-print REST service, and
 * reads and writes the general batch-print settings. Each public download or update method checks
 * authentication and then runs a worker procedure through a ProgressForm. The worker procedure
 * talks to the service and leaves its outcome in e.Result, which the caller turns into a return
 * code. Data passes between caller and worker through the fields _UniKCdList, _BPrOrderStateMap
 * and _BPrSettings. BPrUpdateState only finds cached statuses after BPrDownloadState has filled
 * _BPrOrderStateMap. Any exception is reported as code 901, and a missing login as 903.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Forms;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Forms;
using Evnevo.DSAM.Mgrs;
using Evnevo.DSAM.Utilities;
using Evnevo.DSAM.Web;

namespace Evnevo.DSAM
{
    /// <summary>カスタムアクション用ブリッジクラス</summary>
    public partial class DSAccess : IDSAccess
    {
        //=====================================================================
        // BatchPrint用メソッド

        #region 公開メソッド（バッチ印刷ステータス）

        /// <summary>
        /// バッチ印刷印刷ステータス管理データベース設定結果情報の一括登録・更新メソッド
        /// </summary>
        /// <param name="Order">同時印刷指示予約情報クラス</param>
        /// <param name="PrtRecord">同時印刷実施情報クラス</param>
        /// <param name="bUpdate">一括登録・更新通知フラグ</param>
        /// <param name="errorMessage">エラーメッセージ文字列:未エラー結果.Empty[""]</param>
        /// <returns>処理結果コード</returns>
        public int BPrAddPrintRecordProc(BPR_Order Order, BPR_PrintRecord PrtRecord, bool bUpdate, out string errorMessage)
        {
            // Only the catch block assigns a message, so a request that completes without an
            // exception leaves errorMessage as null, whatever code the service returns.
            errorMessage = null;                    // 初期化
            // Declared outside the try because it is created inside it and passed by ref to the
            // REST client, which can add access-log entries to it.
            SafeList<LogMgr.stLogData> logListObj;
            try
            {
                logListObj = new SafeList<LogMgr.stLogData>();
                // A single request object carries the order number, an optional order row,
                // optional period statuses and the achievement row, and it is serialized in one
                // call below.
                BPAData req = new BPAData();
                req.order_no = PrtRecord.OrderNo;
                // The order row and the period statuses are sent only when bUpdate is true.
                // Otherwise the request carries just the order number and the achievement row.
                if (bUpdate)
                {
                    // SCode falls back to 0 when it is not an integer. Each ReportMap character
                    // goes through char.GetNumericValue, so '0' to '9' become 0 to 9 and a
                    // non-digit becomes -1. ReportMap needs at least 31 characters, because a
                    // shorter string throws IndexOutOfRangeException, which the catch turns into
                    // 901.
                    BPODataList order = new BPODataList()
                    {
                        order_sub_no = Order.SeqNo,
                        kik_cd = int.TryParse(Order.SCode, out int iKCd) ? iKCd : 0,
                        kik_nm = Order.SName,
                        kny_cd = Order.JCode,
                        kny_nm = Order.JName,
                        uni_k_cd = Order.uni_k_cd,
                        complete_flg = Order.complete_flg,
                        del_flg = Order.DeleteMark,
                        kai_day_s = Order.StDate,
                        kai_day_e = Order.EdDate,
                        target_year = Order.TargetYear,
                        month_count = Order.NumOfMonths,
                        month_s = Order.StartOfMonths,
                        month_e = Order.EndOfMonths,
                        order_print_day = Order.OrderDateTime,
                        print_day = Order.PrintDateTime,
                        order_type = Order.OrderKind,
                        order_detail = Order.OrderDetail,
                        order_status = Order.State,
                        print_count = Order.PrintTimes,
                        output_count = Order.OutputCount,
                        form_print_count = Order.OrderCount,
                        form_status_reserve0 = (int)char.GetNumericValue(Order.ReportMap[0]),
                        form_status_GL_cover_shokokai = (int)char.GetNumericValue(Order.ReportMap[1]),
                        form_status_GL_cover_jigyosho = (int)char.GetNumericValue(Order.ReportMap[2]),
                        form_status_GL = (int)char.GetNumericValue(Order.ReportMap[3]),
                        form_status_SL = (int)char.GetNumericValue(Order.ReportMap[4]),
                        form_status_BSPL_A4Y = (int)char.GetNumericValue(Order.ReportMap[5]),
                        form_status_BT_A4Y = (int)char.GetNumericValue(Order.ReportMap[6]),
                        form_status_BRFS = (int)char.GetNumericValue(Order.ReportMap[7]),
                        form_status_IEB = (int)char.GetNumericValue(Order.ReportMap[8]),
                        form_status_MR = (int)char.GetNumericValue(Order.ReportMap[9]),
                        form_status_TaxList = (int)char.GetNumericValue(Order.ReportMap[10]),
                        form_status_FS = (int)char.GetNumericValue(Order.ReportMap[11]),
                        form_status_CF = (int)char.GetNumericValue(Order.ReportMap[12]),
                        form_status_BRFS_OCR = (int)char.GetNumericValue(Order.ReportMap[13]),
                        form_status_IEB_OCR = (int)char.GetNumericValue(Order.ReportMap[14]),
                        form_status_BSPL_A3Y = (int)char.GetNumericValue(Order.ReportMap[15]),
                        form_status_BT_A3Y = (int)char.GetNumericValue(Order.ReportMap[16]),
                        form_status_17 = (int)char.GetNumericValue(Order.ReportMap[17]),
                        form_status_18 = (int)char.GetNumericValue(Order.ReportMap[18]),
                        form_status_19 = (int)char.GetNumericValue(Order.ReportMap[19]),
                        form_status_20 = (int)char.GetNumericValue(Order.ReportMap[20]),
                        form_status_21 = (int)char.GetNumericValue(Order.ReportMap[21]),
                        form_status_22 = (int)char.GetNumericValue(Order.ReportMap[22]),
                        form_status_23 = (int)char.GetNumericValue(Order.ReportMap[23]),
                        form_status_24 = (int)char.GetNumericValue(Order.ReportMap[24]),
                        form_status_25 = (int)char.GetNumericValue(Order.ReportMap[25]),
                        form_status_26 = (int)char.GetNumericValue(Order.ReportMap[26]),
                        form_status_27 = (int)char.GetNumericValue(Order.ReportMap[27]),
                        form_status_28 = (int)char.GetNumericValue(Order.ReportMap[28]),
                        form_status_29 = (int)char.GetNumericValue(Order.ReportMap[29]),
                        form_status_30 = (int)char.GetNumericValue(Order.ReportMap[30]),
                        printnum_reserve0 = Order.PrintNum_reserve0,
                        printnum_GL_cover_shokokai = Order.PrintNum_GL_cover_shokokai,
                        printnum_GL_cover_jigyosho = Order.PrintNum_GL_cover_jigyosho,
                        printnum_GL = Order.PrintNum_GL,
                        printnum_SL = Order.PrintNum_SL,
                        printnum_BSPL_A4Y = Order.PrintNum_BSPL_A4Y,
                        printnum_BT_A4Y = Order.PrintNum_BT_A4Y,
                        printnum_BRFS = Order.PrintNum_BRFS,
                        printnum_IEB = Order.PrintNum_IEB,
                        printnum_MR = Order.PrintNum_MR,
                        printnum_TaxList = Order.PrintNum_TaxList,
                        printnum_FS = Order.PrintNum_FS,
                        printnum_CF = Order.PrintNum_CF,
                        printnum_BRFS_OCR = Order.PrintNum_BRFS_OCR,
                        printnum_IEB_OCR = Order.PrintNum_IEB_OCR,
                        printnum_BSPL_A3Y = Order.PrintNum_BSPL_A3Y,
                        printnum_BT_A3Y = Order.PrintNum_BT_A3Y,
                        printnum_17 = Order.PrintNum_17,
                        printnum_18 = Order.PrintNum_18,
                        printnum_19 = Order.PrintNum_19,
                        printnum_20 = Order.PrintNum_20,
                        printnum_21 = Order.PrintNum_21,
                        printnum_22 = Order.PrintNum_22,
                        printnum_23 = Order.PrintNum_23,
                        printnum_24 = Order.PrintNum_24,
                        printnum_25 = Order.PrintNum_25,
                        printnum_26 = Order.PrintNum_26,
                        printnum_27 = Order.PrintNum_27,
                        printnum_28 = Order.PrintNum_28,
                        printnum_29 = Order.PrintNum_29,
                        printnum_30 = Order.PrintNum_30,
                    };
                    // Always sent as a one-element list, since the service takes a list.
                    req.BPODataList = new List<BPODataList>() { order };
                    // Period statuses are attached only when OutputCount equals OrderCount. For
                    // example, 3 of 3 forms output adds them, while 2 of 3 sends the order row
                    // without them.
                    if (Order.OutputCount == Order.OrderCount)
                    {
                        var batchPrint = new OrderStates();
                        batchPrint.uni_k_cd = Order.uni_k_cd;
                        batchPrint.kai_day_s = Order.StDate;
                        batchPrint.kai_day_e = Order.EdDate;
                        // The ones digit of OrderKind picks the status written into each affected
                        // slot. OrderKind 10 gives 5 (STATUS_SKIP) and OrderKind 11 gives 10. Both
                        // values are end codes that AdjustState recognises.
                        const int STATUS_SKIP = 5;
                        int value = 10;
                        if ((Order.OrderKind % 10) == 0)
                        {
                            value = STATUS_SKIP;
                        }
                        int[] order_status_array;
                        {
                            // Fourteen slots: indexes 0 to 11 are months, 12 maps to
                            // order_status_ksan and 13 to order_status_analys. The value -1 marks
                            // a slot this order does not touch.
                            var tempList = Enumerable.Repeat(-1, 14);
                            order_status_array = tempList.ToArray();
                        }
                        // The tens digit of OrderKind picks the kind. 1 fills month slots, 2 fills
                        // slot 12, and 3 writes 0 into slot 13 regardless of the value above. Any
                        // other tens digit leaves all fourteen slots at -1.
                        switch (Order.OrderKind / 10)
                        {
                            case 1:
                                {
                                    // StDate and EdDate are decoded as yyyymmdd integers, for
                                    // example 20230415 becomes year 2023, month 4, day 15. dtosSY
                                    // and dtosEY feed only the end-of-month calculation below.
                                    int dtosSY = Order.StDate / (10000);
                                    int dtosSM = (Order.StDate / (100)) % 100;
                                    int dtosSD = (Order.StDate) % 100;
                                    int dtosEY = Order.EdDate / (10000);
                                    int dtosEM = (Order.EdDate / (100)) % 100;
                                    int dtosED = Order.EdDate % 100;
                                    // Finds the last day of the end month by taking its 1st,
                                    // adding a month and stepping back a day. EdDate 20240229
                                    // gives 1 Feb 2024, then 1 Mar, then 29.
                                    DateTime dt = new DateTime(dtosEY, dtosEM, 1, new GregorianCalendar());
                                    dt = dt.AddMonths(1).AddDays(-1);
                                    int dtosEdLastDay = dt.Day;
                                    // nOffset is the zero-based slot of period month 1, so a
                                    // period starting in April puts month 1 in slot 3.
                                    int nOffset = dtosSM - 1;

                                    // If the period does not end on a month end and the start day
                                    // is later than the end day, month 1 counts from the next
                                    // calendar month. For 20230415 to 20240414: 15 > 14 and 14 !=
                                    // 30, so nOffset goes from 3 to 4.
                                    if ((dtosED != dtosEdLastDay) && (dtosSD > dtosED))
                                    {
                                        nOffset = nOffset + 1;
                                    }
                                    for (int mon = Order.StartOfMonths; mon <= Order.EndOfMonths; mon++)
                                    {
                                        // Wraps past December once. With nOffset 4, period month 9
                                        // gives 12, which becomes slot 0 (January). nOffset is at
                                        // most 12, so a month of 12 or less never needs a second
                                        // wrap.
                                        int mon_pos = mon + nOffset - 1;
                                        if (mon_pos > 11)
                                        {
                                            mon_pos = mon_pos - 12;
                                        }
                                        order_status_array[mon_pos] = value;
                                    }
                                }
                                break;
                            case 2:
                                order_status_array[12] = value;
                                break;
                            case 3:
                                order_status_array[13] = 0;
                                break;
                        }

                        // Copies the fourteen slots into the named fields in order: indexes 0 to
                        // 11 go to order_status_1 to order_status_12.
                        batchPrint.order_status_1 = order_status_array[0];
                        batchPrint.order_status_2 = order_status_array[1];
                        batchPrint.order_status_3 = order_status_array[2];
                        batchPrint.order_status_4 = order_status_array[3];
                        batchPrint.order_status_5 = order_status_array[4];
                        batchPrint.order_status_6 = order_status_array[5];
                        batchPrint.order_status_7 = order_status_array[6];
                        batchPrint.order_status_8 = order_status_array[7];
                        batchPrint.order_status_9 = order_status_array[8];
                        batchPrint.order_status_10 = order_status_array[9];
                        batchPrint.order_status_11 = order_status_array[10];
                        batchPrint.order_status_12 = order_status_array[11];
                        batchPrint.order_status_ksan = order_status_array[12];
                        batchPrint.order_status_analys = order_status_array[13];

                        // Set only on this path. When counts differ or bUpdate is false,
                        // BatchPrintList is not assigned here.
                        req.BatchPrintList = new List<OrderStates>() { batchPrint };
                    }
                }

                // Get achievement
                BPADataList achv = new BPADataList()
                {
                    order_sub_no = PrtRecord.SeqNo,
                    print_achieve = PrtRecord.PrtNo,
                    kik_cd = int.TryParse(PrtRecord.SCode, out int iPrtKCd) ? iPrtKCd : 0,
                    kik_nm = PrtRecord.SName,
                    uni_k_cd = PrtRecord.uni_k_cd,
                    kny_cd = PrtRecord.JCode,
                    kny_nm = PrtRecord.JName,
                    del_flg = PrtRecord.DeleteMark,
                    kai_day_s = PrtRecord.StDate,
                    kai_day_e = PrtRecord.EdDate,
                    target_year = PrtRecord.TargetYear,
                    month_count = PrtRecord.NumOfMonths,
                    month_s = PrtRecord.StartOfMonths,
                    month_e = PrtRecord.EndOfMonths,
                    order_print_day = PrtRecord.OrderDateTime,
                    print_day = PrtRecord.PrintDateTime,
                    order_type = PrtRecord.OrderKind,
                    order_detail = PrtRecord.OrderDetail,
                    order_status = PrtRecord.State,
                    order_status2 = PrtRecord.State2,
                    output_count = PrtRecord.OutputCount,
                    form_print_count = PrtRecord.OrderCount,
                    form_status_reserve0 = (int)char.GetNumericValue(PrtRecord.ReportMap[0]),
                    form_status_GL_cover_shokokai = (int)char.GetNumericValue(PrtRecord.ReportMap[1]),
                    form_status_GL_cover_jigyosho = (int)char.GetNumericValue(PrtRecord.ReportMap[2]),
                    form_status_GL = (int)char.GetNumericValue(PrtRecord.ReportMap[3]),
                    form_status_SL = (int)char.GetNumericValue(PrtRecord.ReportMap[4]),
                    form_status_BSPL_A4Y = (int)char.GetNumericValue(PrtRecord.ReportMap[5]),
                    form_status_BT_A4Y = (int)char.GetNumericValue(PrtRecord.ReportMap[6]),
                    form_status_BRFS = (int)char.GetNumericValue(PrtRecord.ReportMap[7]),
                    form_status_IEB = (int)char.GetNumericValue(PrtRecord.ReportMap[8]),
                    form_status_MR = (int)char.GetNumericValue(PrtRecord.ReportMap[9]),
                    form_status_TaxList = (int)char.GetNumericValue(PrtRecord.ReportMap[10]),
                    form_status_FS = (int)char.GetNumericValue(PrtRecord.ReportMap[11]),
                    form_status_CF = (int)char.GetNumericValue(PrtRecord.ReportMap[12]),
                    form_status_BRFS_OCR = (int)char.GetNumericValue(PrtRecord.ReportMap[13]),
                    form_status_IEB_OCR = (int)char.GetNumericValue(PrtRecord.ReportMap[14]),
                    form_status_BSPL_A3Y = (int)char.GetNumericValue(PrtRecord.ReportMap[15]),
                    form_status_BT_A3Y = (int)char.GetNumericValue(PrtRecord.ReportMap[16]),
                    form_status_17 = (int)char.GetNumericValue(PrtRecord.ReportMap[17]),
                    form_status_18 = (int)char.GetNumericValue(PrtRecord.ReportMap[18]),
                    form_status_19 = (int)char.GetNumericValue(PrtRecord.ReportMap[19]),
                    form_status_20 = (int)char.GetNumericValue(PrtRecord.ReportMap[20]),
                    form_status_21 = (int)char.GetNumericValue(PrtRecord.ReportMap[21]),
                    form_status_22 = (int)char.GetNumericValue(PrtRecord.ReportMap[22]),
                    form_status_23 = (int)char.GetNumericValue(PrtRecord.ReportMap[23]),
                    form_status_24 = (int)char.GetNumericValue(PrtRecord.ReportMap[24]),
                    form_status_25 = (int)char.GetNumericValue(PrtRecord.ReportMap[25]),
                    form_status_26 = (int)char.GetNumericValue(PrtRecord.ReportMap[26]),
                    form_status_27 = (int)char.GetNumericValue(PrtRecord.ReportMap[27]),
                    form_status_28 = (int)char.GetNumericValue(PrtRecord.ReportMap[28]),
                    form_status_29 = (int)char.GetNumericValue(PrtRecord.ReportMap[29]),
                    form_status_30 = (int)char.GetNumericValue(PrtRecord.ReportMap[30]),
                    printnum_reserve0 = PrtRecord.PrintNum_reserve0,
                    printnum_GL_cover_shokokai = PrtRecord.PrintNum_GL_cover_shokokai,
                    printnum_GL_cover_jigyosho = PrtRecord.PrintNum_GL_cover_jigyosho,
                    printnum_GL = PrtRecord.PrintNum_GL,
                    printnum_SL = PrtRecord.PrintNum_SL,
                    printnum_BSPL_A4Y = PrtRecord.PrintNum_BSPL_A4Y,
                    printnum_BT_A4Y = PrtRecord.PrintNum_BT_A4Y,
                    printnum_BRFS = PrtRecord.PrintNum_BRFS,
                    printnum_IEB = PrtRecord.PrintNum_IEB,
                    printnum_MR = PrtRecord.PrintNum_MR,
                    printnum_TaxList = PrtRecord.PrintNum_TaxList,
                    printnum_FS = PrtRecord.PrintNum_FS,
                    printnum_CF = PrtRecord.PrintNum_CF,
                    printnum_BRFS_OCR = PrtRecord.PrintNum_BRFS_OCR,
                    printnum_IEB_OCR = PrtRecord.PrintNum_IEB_OCR,
                    printnum_BSPL_A3Y = PrtRecord.PrintNum_BSPL_A3Y,
                    printnum_BT_A3Y = PrtRecord.PrintNum_BT_A3Y,
                    printnum_17 = PrtRecord.PrintNum_17,
                    printnum_18 = PrtRecord.PrintNum_18,
                    printnum_19 = PrtRecord.PrintNum_19,
                    printnum_20 = PrtRecord.PrintNum_20,
                    printnum_21 = PrtRecord.PrintNum_21,
                    printnum_22 = PrtRecord.PrintNum_22,
                    printnum_23 = PrtRecord.PrintNum_23,
                    printnum_24 = PrtRecord.PrintNum_24,
                    printnum_25 = PrtRecord.PrintNum_25,
                    printnum_26 = PrtRecord.PrintNum_26,
                    printnum_27 = PrtRecord.PrintNum_27,
                    printnum_28 = PrtRecord.PrintNum_28,
                    printnum_29 = PrtRecord.PrintNum_29,
                    printnum_30 = PrtRecord.PrintNum_30
                }
                ;

                // The achievement row mirrors the order row, adds order_status2 and print_achieve,
                // and follows the same ReportMap rules. It is sent on every call, whether or not
                // bUpdate is true.
                req.BPADataList = new List<BPADataList>() { achv };

                // The whole request, including any optional lists, becomes one JSON string that is
                // passed to UpdateBatchPrintAchieve.
                string serializedData = JsonUtil.SerializeToString(req);

                // 戻り値が正常なら成否コード、不正なら例外('901')
                ServicePointManagerConfig.Inst().Setup();
                // The service's ErrCode is returned as an int unchanged, so service-side failures
                // reach the caller as their own codes and not as 901.
                return (int)ClientFactory.CreateBatchPrintRestClient()
                    .UpdateBatchPrintAchieve(_ctx, serializedData, ref logListObj).ErrCode;

            }
            catch (Exception ex)
            {
                // ToString keeps the exception type and stack trace as well as the message.
                errorMessage = ex.ToString();
                return 901;  // プロシージャ呼出失敗
            }
        }

        /// <summary>
        /// 顧問先情報取得メソッド
        /// </summary>
        /// <param name="UniKCdList">統一顧問先コードリスト</param>
        /// <param name="errorMessage">エラーメッセージ文字列:未エラー結果.Empty[""]</param>
        /// <returns>処理結果コード</returns>
        public int BPrDownloadState(int[] UniKCdList, out string errorMessage)
        {
            // Stays null unless the worker's result supplies a message or an exception is caught.
            errorMessage = null;                        // 初期化
            // Kept in a field because the worker procedure only receives sender and
            // DoWorkEventArgs. The field is written even when the authentication check below
            // returns 903.
            _UniKCdList = UniKCdList;

            // Returns 903 without opening the progress window or calling the service.
            if (!_ctx.IsAuthenticated)
            {
                return 903;
            }

            try
            {
                // The DialogResult is read as soon as RunWorker returns, so by then the worker has
                // to have finished and stored its result.
                using (var frm = new ProgressForm())
                {
                    frm.ParentWnd = _parentWnd;
                    // Cancel is disabled, so the worker's loop over client codes always runs until
                    // it finishes, breaks or throws.
                    frm.CanCancel = false;               // キャンセルボタンを無効化する	
                    frm.ReportProgressMessage("事業所情報を取得中です。しばらくお待ちください...");
                    frm.Text = _progressWndText;
                    frm.WindowState = (_progresshide) ? FormWindowState.Minimized : FormWindowState.Normal;
                    frm.RunWorker(BPrDownloadStateProc);

                    // OK carries the worker's SimpleResult: its ErrCode becomes the return value
                    // and its ErrMessage becomes errorMessage. On success, that message is the
                    // body of the last service response.
                    if (frm.DialogResult == DialogResult.OK)
                    {
                        // 戻り値が正常なら成否コード、不正なら例外('901')
                        var result = frm.Result as ResultBase;
                        errorMessage = result.ErrMessage;
                        return (int)result.ErrCode;
                    }
                    else if (frm.DialogResult == DialogResult.Abort)
                    {
                        // Abort means the worker raised an exception that got past its own catch.
                        // It is wrapped with frm.Error as the inner exception and caught below as
                        // 901.
                        throw new DsamException("別スレッドの処理で例外が発生しました", frm.Error);
                    }

                    // Any other DialogResult is treated as a failure and ends in 901 through the
                    // catch.
                    throw new InvalidOperationException();
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                // Any statuses the worker already added to _BPrOrderStateMap stay there even when
                // 901 is returned.
                return 901;  // プロシージャ呼出失敗
            }
        }

        /// <summary>
        /// 顧問先情報取得実行メソッド
        /// </summary>
        /// <param name="sender">処理待ち呼出元オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void BPrDownloadStateProc(object sender, DoWorkEventArgs e)
        {
            try
            {
                SafeList<LogMgr.stLogData> logListObj;
                logListObj = 
                    new SafeList<LogMgr.stLogData>();   // アクセスログ格納用リストオブジェクト

                ServicePointManagerConfig.Inst().Setup();

                // Cleared first so that codes from an earlier download do not stay in the map next
                // to the new ones.
                _BPrOrderStateMap.Clear();
                // An empty _UniKCdList leaves this default result in place and an empty map.
                e.Result = new SimpleResult();
                foreach (var cKCd in _UniKCdList)
                {
                    // One request per client code, with both optional filter arguments empty.
                    var result = ClientFactory.CreateBatchPrintRestClient()
                        .GetBatchPrintSWKMonth(_ctx, cKCd.ToString(), string.Empty, string.Empty, ref logListObj);
                    // Overwritten on every pass, so the caller sees the code and response body of
                    // the last request made.
                    e.Result = new SimpleResult() { ErrCode = result.ErrCode, ErrMessage = result.Result };
                    // Stops at the first failure or empty body. Codes already processed stay in
                    // the map and later codes are missing. An empty body with code 0 stops the
                    // loop while the reported code stays 0.
                    if ((int)result.ErrCode != 0 || string.IsNullOrEmpty(result.Result))
                    {
                        // Exit When 処理失敗
                        break;
                    }

                    // The body is a JSON array. Each element has a uni_k_cd and a BatchPrintList
                    // holding one status set per period.
                    var dataObj = JsonUtil.Deserialize<IEnumerable<OrderStatesAndSwkCounts>>(result.Result);
                    var cList = new List<OrderStates>();
                    foreach (var state in dataObj)
                    {
                        foreach (var monthState in state.BatchPrintList)
                        {
                            // The client code comes from the outer element and the period dates
                            // and statuses from the inner entry, so each copy stands alone.
                            OrderStates cBpm = new OrderStates()
                            {
                                uni_k_cd = state.uni_k_cd,
                                kai_day_s = monthState.kai_day_s,
                                kai_day_e = monthState.kai_day_e,
                                order_status_1 = monthState.order_status_1,
                                order_status_2 = monthState.order_status_2,
                                order_status_3 = monthState.order_status_3,
                                order_status_4 = monthState.order_status_4,
                                order_status_5 = monthState.order_status_5,
                                order_status_6 = monthState.order_status_6,
                                order_status_7 = monthState.order_status_7,
                                order_status_8 = monthState.order_status_8,
                                order_status_9 = monthState.order_status_9,
                                order_status_10 = monthState.order_status_10,
                                order_status_11 = monthState.order_status_11,
                                order_status_12 = monthState.order_status_12,
                                order_status_ksan = monthState.order_status_ksan,
                                order_status_analys = monthState.order_status_analys,
                            };
                            cList.Add(cBpm);
                        }
                    }
                    // All periods returned for this code are gathered into one list under that
                    // code.
                    _BPrOrderStateMap.Add(cKCd, cList);
                }

            }
            catch (Exception ex)
            {
                // Only the message is kept, not the stack trace. The map keeps whatever was added
                // before the exception.
                e.Result = new SimpleResultOp(DsamResultCode.ClientException, ex.Message);
            }
        }

        /// <summary>
        /// バッチ印刷 印刷ステータス管理データベース ステータス情報更新メソッド
        /// </summary>
        /// <param name="Order">同時印刷指示予約情報クラス</param>
        /// <param name="errorMessage">エラーメッセージ文字列:未エラー結果.Empty[""]</param>
        /// <returns>処理結果コード</returns>
        private int BPrUpdateState(BPR_Order Order, out string errorMessage)
        {
            // Stays null unless an exception is caught, just as in BPrAddPrintRecordProc.
            errorMessage = null;                    // 初期化
            SafeList<LogMgr.stLogData> logListObj;
            try
            {
                // 戻り値が正常なら成否コード、不正なら例外('901')
                logListObj = new SafeList<LogMgr.stLogData>();
                ServicePointManagerConfig.Inst().Setup();

                // A blank OrderStates is used when the map has no entry for the client or the
                // period. Its default values then become the keys sent below.
                OrderStates cBpo = new OrderStates();

                // Takes the first cached period whose start date equals Order.StDate. The end date
                // is not compared.
                if (_BPrOrderStateMap.ContainsKey(Order.uni_k_cd))
                {
                    foreach (var cBpm in _BPrOrderStateMap[Order.uni_k_cd])
                    {
                        if (cBpm.kai_day_s == Order.StDate)
                        {
                            cBpo = cBpm;
                            break;
                        }
                    }
                }

                // Uses the same fourteen-slot layout as BPrAddPrintRecordProc, with -1 meaning the
                // slot is left out of this change.
                int[] iStateArray = new int[] { -1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1 };
                switch (Order.OrderKind / 10)
                {
                    // Maps period months to slots with the same offset and wrap rules as
                    // BPrAddPrintRecordProc. It copies the cached status into each slot instead of
                    // writing a new value.
                    case 1:
                        {
                            // ORDER_MONTHLY の場合
                            int dtosSY = Order.StDate / (10000);
                            int dtosSM = (Order.StDate / (100)) % 100;
                            int dtosSD = (Order.StDate) % 100;
                            int dtosEY = Order.EdDate / (10000);
                            int dtosEM = (Order.EdDate / (100)) % 100;
                            int dtosED = Order.EdDate % 100;
                            DateTime dt = new DateTime(dtosEY, dtosEM, 1, new GregorianCalendar());
                            dt = dt.AddMonths(1).AddDays(-1);
                            int dtosEdLastDay = dt.Day;
                            int nOffset = dtosSM - 1;

                            if ((dtosED != dtosEdLastDay) && (dtosSD > dtosED))
                            {
                                nOffset = nOffset + 1;
                            }
                            for (int mon = Order.StartOfMonths; mon <= Order.EndOfMonths; mon++)
                            {
                                int mon_pos = mon + nOffset - 1;
                                if (mon_pos > 11)
                                {
                                    mon_pos = mon_pos - 12;
                                }
                                // BPrGetOrderState reads the cached field that matches the slot,
                                // so slot 4 reads order_status_5.
                                iStateArray[mon_pos] = BPrGetOrderState(cBpo, mon_pos);
                            }
                            break;
                        }
                    case 2:
                        // A tens digit of 2 carries over only the cached order_status_ksan. A
                        // digit other than 1, 2 or 3 leaves every slot at -1, so the update sends
                        // nothing but -1 statuses.
                        iStateArray[12] = cBpo.order_status_ksan;
                        break;
                    case 3:
                        iStateArray[13] = cBpo.order_status_analys;
                        break;
                }

                List<OrderStates> cList = new List<OrderStates>();
                // Client code and period dates come from the cached record, not from Order. Each
                // slot goes through AdjustState with Order.DeleteMark as the operation, and slots
                // still at -1 pass through unchanged.
                OrderStates cBpOrder = new OrderStates()
                {
                    uni_k_cd = cBpo.uni_k_cd,
                    kai_day_s = cBpo.kai_day_s,
                    kai_day_e = cBpo.kai_day_e,
                    order_status_1 = AdjustState(iStateArray[0], 0, Order.DeleteMark),
                    order_status_2 = AdjustState(iStateArray[1], 1, Order.DeleteMark),
                    order_status_3 = AdjustState(iStateArray[2], 2, Order.DeleteMark),
                    order_status_4 = AdjustState(iStateArray[3], 3, Order.DeleteMark),
                    order_status_5 = AdjustState(iStateArray[4], 4, Order.DeleteMark),
                    order_status_6 = AdjustState(iStateArray[5], 5, Order.DeleteMark),
                    order_status_7 = AdjustState(iStateArray[6], 6, Order.DeleteMark),
                    order_status_8 = AdjustState(iStateArray[7], 7, Order.DeleteMark),
                    order_status_9 = AdjustState(iStateArray[8], 8, Order.DeleteMark),
                    order_status_10 = AdjustState(iStateArray[9], 9, Order.DeleteMark),
                    order_status_11 = AdjustState(iStateArray[10], 10, Order.DeleteMark),
                    order_status_12 = AdjustState(iStateArray[11], 11, Order.DeleteMark),
                    order_status_ksan = AdjustState(iStateArray[12], 12, Order.DeleteMark),
                    order_status_analys = AdjustState(iStateArray[13], 13, Order.DeleteMark)
                };
                cList.Add(cBpOrder);
                // Wrapped in OrderStatesList so the JSON has a BatchPrintList array holding this
                // one entry.
                string JSONdata = JsonUtil.SerializeToString<OrderStatesList>(new OrderStatesList() { BatchPrintList = cList });

                // The service's ErrCode is returned unchanged. Only exceptions become 901.
                return (int)ClientFactory.CreateBatchPrintRestClient()
                    .UpdateBatchPrintOrderStatus(_ctx, 0, JSONdata, ref logListObj).ErrCode;
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return 901;  // プロシージャ呼出失敗
            }
        }

        /// <summary>
        /// 月毎のSWK状況情報取得メソッド
        /// </summary>
        /// <param name="os">結果状態情報構造体</param>
        /// <param name="month">取得対象月</param>
        /// <returns>取得対象月の印刷結果状態（-1:なし）</returns>
        private int BPrGetOrderState(OrderStates os, int month)
        {
            // A position outside 0 to 13 keeps -1, which callers treat as an untouched slot.
            int ret = -1;
            switch (month)
            {
                // Positions 0 to 11 read the month fields in order, one higher in the field name.
                // Position 12 reads the ksan field and 13 reads the analys field.
                case 0:
                    ret = os.order_status_1;
                    break;
                case 1:
                    ret = os.order_status_2;
                    break;
                case 2:
                    ret = os.order_status_3;
                    break;
                case 3:
                    ret = os.order_status_4;
                    break;
                case 4:
                    ret = os.order_status_5;
                    break;
                case 5:
                    ret = os.order_status_6;
                    break;
                case 6:
                    ret = os.order_status_7;
                    break;
                case 7:
                    ret = os.order_status_8;
                    break;
                case 8:
                    ret = os.order_status_9;
                    break;
                case 9:
                    ret = os.order_status_10;
                    break;
                case 10:
                    ret = os.order_status_11;
                    break;
                case 11:
                    ret = os.order_status_12;
                    break;
                case 12:
                    ret = os.order_status_ksan;
                    break;
                case 13:
                    ret = os.order_status_analys;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// バッチ印刷 月単位ステータスをバッチキャンセル状態/中断状態へ変更する
        /// </summary>
        /// <param name="os">結果状態情報構造体</param>
        /// <param name="pos">各項目の位置</param>
        /// <param name="ope">操作区分</param>
        /// <returns>月単位ステータス</returns>
        private int AdjustState(int os, int pos, int ope)
        {
            // The end and cancel codes come in pairs (0/4, 5/9, 10/12), and ope chooses the
            // direction between them.
            const int MONTHLY_END = 0;
            const int MONTHLY_CANCEL = 4;
            const int BUNDLE_END = 5;
            const int BUNDLE_CANCEL = 9;
            const int ANALYSIS_END = 10;
            const int ANALYSIS_CANCEL = 12;
            const int INIT = -1;

            int ret = os;
            // An untouched slot (-1) is returned unchanged for any ope, so it is never turned into
            // a cancel or end code.
            if (os == INIT)
            {
                return ret;
            }

            // Position 13 ignores the current value: ope 0 gives 4 and ope 1 gives 0. Any other
            // ope keeps the value.
            if (pos == 13)
            {
                if (ope == 0)
                {
                    ret = 4;
                }
                else if (ope == 1)
                {
                    ret = 0;
                }
            }
            else
            {
                // ope 0 turns an end code into its cancel code, for example 5 becomes 9. Values
                // that are not end codes, such as 7, are kept.
                if (ope == 0)
                {
                    switch (os)
                    {
                        case MONTHLY_END:       // ORDER_MONTHLY(月初～月末) 成功(0)
                            ret = MONTHLY_CANCEL;
                            break;
                        case BUNDLE_END:        // ORDER_BUNDLE(決算) 成功(5)
                            ret = BUNDLE_CANCEL;
                            break;
                        case ANALYSIS_END:      // ORDER_ANALYSIS(分析表) 成功(10)
                            ret = ANALYSIS_CANCEL;
                            break;
                    }
                }
                else if (ope == 1)
                {
                    // ope 1 does the reverse, for example 12 becomes 10. Values that are not
                    // cancel codes are kept, and so is any value when ope is neither 0 nor 1.
                    switch (os)
                    {
                        case MONTHLY_CANCEL:    // ORDER_MONTHLY(月初～月末) (4)
                            ret = MONTHLY_END;
                            break;
                        case BUNDLE_CANCEL:     // ORDER_BUNDLE(決算) (9)
                            ret = BUNDLE_END;
                            break;
                        case ANALYSIS_CANCEL:   // ORDER_ANALYSIS(分析表) (12)
                            ret = ANALYSIS_END;
                            break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// バッチ印刷管理情報取得メソッド
        /// </summary>
        /// <param name="settings">バッチ印刷全般設定構造体</param>
        /// <param name="errorMessage">エラーメッセージ文字列:未エラー結果.Empty[""]</param>
        /// <returns>処理結果コード</returns>
        public int BPrDownloadGeneralSettings(out BPR_GeneralSettings settings, out string errorMessage)
        {
            // settings is assigned before the authentication check, so callers receive a default
            // BPR_GeneralSettings even on 903 or 901.
            errorMessage = null;
            settings = new BPR_GeneralSettings();
            if (!_ctx.IsAuthenticated)
            {
                return 903;
            }

            try
            {
                // Follows the same progress-window flow as BPrDownloadState, but runs the settings
                // worker instead.
                using (var frm = new ProgressForm())
                {
                    frm.ParentWnd = _parentWnd;
                    frm.CanCancel = false;               // キャンセルボタンを無効化する
                    frm.ReportProgressMessage("印刷設定情報を取得中です。しばらくお待ちください...");
                    frm.Text = _progressWndText;
                    frm.WindowState = (_progresshide) ? FormWindowState.Minimized : FormWindowState.Normal;
                    frm.RunWorker(BPrDownloadGeneralSettingsProc);

                    if (frm.DialogResult == DialogResult.OK)
                    {
                        // 戻り値が正常なら成否コード、不正なら例外('901')
                        var result = frm.Result as ResultBase;
                        errorMessage = result.ErrMessage;
                        // Hands back the object the worker created. When the service returned a
                        // non-zero code or an empty body, it is that fresh default instance.
                        settings = _BPrSettings;

                        // On success the worker also puts the raw response body into errorMessage,
                        // just as in BPrDownloadState.
                        return (int)result.ErrCode;
                    }
                    else if (frm.DialogResult == DialogResult.Abort)
                    {
                        // The worker's exception becomes the inner exception and is turned into
                        // 901 by the catch below.
                        throw new DsamException("別スレッドの処理で例外が発生しました", frm.Error);
                    }

                    throw new InvalidOperationException();
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                // settings keeps the default instance assigned at the start of the method.
                return 901;  // プロシージャ呼出失敗
            }
        }

        /// <summary>
        /// バッチ印刷管理情報取得実行メソッド
        /// </summary>
        /// <param name="sender">処理待ち呼出元オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void BPrDownloadGeneralSettingsProc(object sender, DoWorkEventArgs e)
        {
            // Replaced before the try, so a failure leaves default values and not the settings
            // from an earlier call.
            _BPrSettings = new BPR_GeneralSettings();
            try
            {
                SafeList<LogMgr.stLogData> logListObj = new SafeList<LogMgr.stLogData>();

                ServicePointManagerConfig.Inst().Setup();
                var result = ClientFactory.CreateBatchPrintRestClient().GetRengoBatchPrint(_ctx, ref logListObj);
                // Parses only when the code is 0 and the body is not empty. Otherwise the default
                // settings stay and the service code is still reported.
                if ((int)result.ErrCode == 0 && !string.IsNullOrEmpty(result.Result))
                {
                    var dataObj = JsonUtil.Deserialize<GeneralSettings>(result.Result);
                    // The service sends flags as integers. Convert.ToBoolean turns any non-zero
                    // value into true, so both 1 and 2 read as enabled.
                    _BPrSettings.OutputMotocho = Convert.ToBoolean(dataObj.GL_output);
                    _BPrSettings.OutputGetKes = Convert.ToBoolean(dataObj.BPB_output);
                    _BPrSettings.OutputAoiro = Convert.ToBoolean(dataObj.BRFS_output);
                    _BPrSettings.OutputKakutei = Convert.ToBoolean(dataObj.ITR_output);
                    _BPrSettings.OutputShohizei = Convert.ToBoolean(dataObj.CTR_output);
                    _BPrSettings.OutputBunseki = Convert.ToBoolean(dataObj.AR_output);
                    _BPrSettings.RetentionDays = dataObj.save_period;
                    _BPrSettings.AllowMemberBatchPrint = Convert.ToBoolean(dataObj.shokokai_batchprint);
                    _BPrSettings.BannerText = dataObj.banner_text;
                }
                // ErrMessage holds the raw response body, which on success is the settings JSON
                // itself.
                e.Result = new SimpleResult() { ErrCode = result.ErrCode, ErrMessage = result.Result };
            }
            catch (Exception ex)
            {
                e.Result = new SimpleResultOp(DsamResultCode.ClientException, ex.Message);
            }
        }

        /// <summary>
        /// バッチ印刷管理情報更新メソッド
        /// </summary>
        /// <param name="settings">バッチ印刷全般設定構造体</param>
        /// <param name="errorMessage">エラーメッセージ文字列:未エラー結果.Empty[""]</param>
        /// <returns>処理結果コード</returns>
        public int BPrUpdateGeneralSettings(BPR_GeneralSettings settings, out string errorMessage)
        {
            // Stays null unless the worker's result supplies a message or an exception is caught.
            errorMessage = null;
            // Stored before the authentication check so the worker can read it. The worker uses
            // this same object, so changes made to it before the worker runs are what gets sent.
            _BPrSettings = settings;
            if (!_ctx.IsAuthenticated)
            {
                return 903;
            }

            try
            {
                // Uses the same progress-window flow as the download methods, with the update
                // worker.
                using (var frm = new ProgressForm())
                {
                    frm.ParentWnd = _parentWnd;
                    frm.CanCancel = false;               // キャンセルボタンを無効化する
                    frm.ReportProgressMessage("印刷設定情報を更新中です。しばらくお待ちください...");
                    frm.Text = _progressWndText;
                    frm.WindowState = (_progresshide) ? FormWindowState.Minimized : FormWindowState.Normal;
                    frm.RunWorker(BPrUpdateGeneralSettingsProc);

                    if (frm.DialogResult == DialogResult.OK)
                    {
                        // 戻り値が正常なら成否コード、不正なら例外('901')
                        var result = frm.Result as ResultBase;
                        errorMessage = result.ErrMessage;
                        // Returns the service's ErrCode from the worker's SimpleResult unchanged.
                        return (int)result.ErrCode;
                    }
                    else if (frm.DialogResult == DialogResult.Abort)
                    {
                        throw new DsamException("別スレッドの処理で例外が発生しました", frm.Error);
                    }

                    throw new InvalidOperationException();
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return 901;  // プロシージャ呼出失敗
            }
        }

        /// <summary>
        /// バッチ印刷管理情報更新実行メソッド
        /// </summary>
        /// <param name="sender">処理待ち呼出元オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void BPrUpdateGeneralSettingsProc(object sender, DoWorkEventArgs e)
        {
            try
            {
                SafeList<LogMgr.stLogData> logListObj = new SafeList<LogMgr.stLogData>();

                // Each bool becomes 1 or 0 through Convert.ToInt32, the reverse of the parsing in
                // BPrDownloadGeneralSettingsProc. RetentionDays and BannerText are sent as they
                // are.
                var jsonObject = new GeneralSettings
                {
                    GL_output = Convert.ToInt32(_BPrSettings.OutputMotocho),
                    BPB_output = Convert.ToInt32(_BPrSettings.OutputGetKes),
                    BRFS_output = Convert.ToInt32(_BPrSettings.OutputAoiro),
                    AR_output = Convert.ToInt32(_BPrSettings.OutputBunseki),
                    save_period = _BPrSettings.RetentionDays,
                    shokokai_batchprint = Convert.ToInt32(_BPrSettings.AllowMemberBatchPrint),
                    banner_text = _BPrSettings.BannerText,
                    ITR_output = Convert.ToInt32(_BPrSettings.OutputKakutei),
                    CTR_output = Convert.ToInt32(_BPrSettings.OutputShohizei),
                };

                // The settings object is serialized to JSON before the service setup and the REST
                // call.
                var Data = JsonUtil.SerializeToString(jsonObject);

                ServicePointManagerConfig.Inst().Setup();
                var result = ClientFactory.CreateBatchPrintRestClient()
                    .UpdateRengoBatchPrint(_ctx, Data, ref logListObj);
                // The service's code and response body go back to the caller through e.Result.
                e.Result = new SimpleResult() { ErrCode = result.ErrCode, ErrMessage = result.Result };
            }
            catch (Exception ex)
            {
                // A failure while building, serializing or sending the settings is reported as
                // ClientException with the message only.
                e.Result = new SimpleResultOp(DsamResultCode.ClientException, ex.Message);
            }
        }
        #endregion
    }
}
