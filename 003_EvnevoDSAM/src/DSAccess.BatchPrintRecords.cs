/*
 * Reads and updates batch-print data through remote services: it downloads print records,
 * downloads delivered PDF files to a folder, updates an order and its state, and adds print
 * records. Three public methods (download records, update order state, add record) first copy
 * their arguments into instance fields (_Findinfo, _Order, _PrtRecord, _update). They then start a
 * worker on a ProgressForm and read the worker's result back from the form, so those fields are
 * the only channel to the worker and must be set before RunWorker. Per-form statuses are packed
 * into the ReportMap digit string when downloading and unpacked by position when updating.
 * BPrDownloadWorkPDF runs directly on the caller's thread with no progress form.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Cryptography;
using Evnevo.DSAM.Forms;
using Evnevo.DSAM.Web;
using Evnevo.DSAM.Utilities;
using Evnevo.DSAM.Mgrs;
using Evnevo.DSAM.Constants;
using System.Collections.Concurrent;


namespace Evnevo.DSAM
{
    public partial class DSAccess : IDSAccess
    {
        /// <summary>
        /// 一括印刷実績情報レコードをダウンロードします。
        /// </summary>
        /// <param name="Findinfo">一括印刷の検索条件</param>
        /// <param name="PrtRecords">印刷実績情報レコード（配列）</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>結果</returns>
        public int BPrDownloadPrintRecords(BPR_FindInfo Findinfo, out BPR_PrintRecord[] PrtRecords, out string errorMessage)
        {
            // The outputs are cleared before anything else so every early return leaves them null;
            // _BPrPrtRecords is reset so records from an earlier call cannot leak into this one if
            // the worker fails before assigning it.
            errorMessage = null;
            PrtRecords = null;
            _BPrPrtRecords = null;
            // The worker reads _Findinfo on its own thread, so it must be assigned before
            // RunWorker is called.
            _Findinfo = Findinfo;

            // ログインしていない場合
            if (!_ctx.IsAuthenticated)
            {
                // Returns before any window or network work; errorMessage stays null in this case.
                return (int)DsamResultCode.NotLogin;
            }

            try
            {
                // Cancelling is disabled, and only the OK and Abort results are handled below; the
                // window is minimized rather than hidden when _progresshide is set.
                var f = new Evnevo.DSAM.Forms.ProgressForm();
                f.ParentWnd = _parentWnd;
                f.CanCancel = false;
                f.ReportProgressMessage("一括印刷実績情報を取得中です。しばらくお待ちください...");
                f.Text = _progressWndText;
                f.WindowState = _progresshide ? FormWindowState.Minimized : FormWindowState.Normal;

                // The code reads DialogResult and Result right after this call, so it depends on
                // RunWorker returning only once BPrDownloadPrintRecordsProc has finished.
                f.RunWorker(BPrDownloadPrintRecordsProc);//（ワーカー起動）

                var r = f.DialogResult;
                switch (r)
                {
                    case System.Windows.Forms.DialogResult.OK:

                        // Result carries whatever the worker put in e.Result. Both a service
                        // failure and an exception the worker caught itself arrive here as OK with
                        // a non-success code.
                        var result = f.Result as ResultBase;        //キャストして結果取得
                        errorMessage = result.ErrMessage;           //エラーメッセージ取得
                        // _BPrPrtRecords was filled by the worker. It is an empty array when the
                        // service returned no rows, and stays null if the worker caught an
                        // exception before assigning it.
                        PrtRecords = _BPrPrtRecords;                //クラス配列へ格納
                        return (int)result.ErrCode;                 //結果取得
                    case System.Windows.Forms.DialogResult.Abort:   //中断

                        // Abort carries an exception that escaped the worker; it is wrapped here
                        // and turned into Failed by the catch below.
                        throw new DsamException("別スレッドの処理で例外が発生しました", f.Error);
                }
                //メソッド内部のプログラムミス。ここに来ることはまずないと思われます。
                throw new InvalidOperationException();
            }
            catch (Exception ex)
            {
                //メッセージボックスは出さず、引数で返却
                errorMessage = ex.ToString();
                // Every exception becomes Failed, with the full ToString text (type, message and
                // stack) in errorMessage. This includes the wrapped worker error and the
                // InvalidOperationException raised for an unexpected dialog result.
                return (int)DsamResultCode.Failed; //異常
            }
        }

        /// <summary>
        /// 一括印刷実績情報レコードのダウンロード処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BPrDownloadPrintRecordsProc(object sender, DoWorkEventArgs e)
        {
            //BPrDownloadPrintRecords用処理
            List<BPR_PrintRecord> BPrPrtRecords = new List<BPR_PrintRecord>();
            // Any exception in this body is reported as ClientException through e.Result rather
            // than escaping the worker.
            try
            {
                // The log list is passed by reference to the client but is not read again in this
                // method.
                SafeList<Mgrs.LogMgr.stLogData> ListLogData = new SafeList<Mgrs.LogMgr.stLogData>();

                // The connection setup runs before each request made through the batch-print REST
                // client.
                ServicePointManagerConfig.Inst().Setup();
                var result = ClientFactory.CreateBatchPrintRestClient().GetBatchPrintAchieve(_ctx, _Findinfo, ref ListLogData);

                // Rows are parsed only on success with a non-empty body; a successful empty body
                // yields zero records with a Succeeded code.
                if ((result.ErrCode == DsamResultCode.Succeeded) && !string.IsNullOrEmpty(result.Result))
                {
                    // The body is a JSON array, and each element becomes one BPR_PrintRecord in
                    // server order.
                    var Pharse_BPAL = JsonUtil.Deserialize<IEnumerable<BPAList>>(result.Result);
                    foreach (var f in Pharse_BPAL)
                    {
                        // NumOfClients is fixed at 1 and all Total fields at 0. SCode is the text
                        // form of kik_cd. ReportMap joins 31 status values in a fixed order, which
                        // BPrUpdateOrder reads back by index 0 to 30. For example, statuses 0, 1,
                        // 0 followed by 28 zeros give "010" plus 28 zeros, and index 1 reads back
                        // as 1. The positions stay aligned only while each status prints as a
                        // single digit.
                        var tmp = new BPR_PrintRecord
                        {
                            OrderNo = f.order_no,
                            SeqNo = f.order_sub_no,
                            PrtNo = f.print_achieve,
                            DeleteMark = f.del_flg,
                            SCode = f.kik_cd.ToString(),
                            SName = f.kik_nm,
                            uni_k_cd = f.uni_k_cd,
                            JCode = f.kny_cd,
                            JName = f.kny_nm,
                            StDate = f.kai_day_s,
                            EdDate = f.kai_day_e,
                            TargetYear = f.target_year,
                            NumOfClients = 1,
                            NumOfMonths = f.month_count,
                            StartOfMonths = f.month_s,
                            EndOfMonths = f.month_e,
                            OrderDateTime = f.order_print_day,
                            PrintDateTime = f.print_day,
                            OrderKind = f.order_type,
                            OrderDetail = f.order_detail,
                            State = f.order_status,
                            State2 = f.order_status2,
                            OutputCount = f.output_count,
                            OrderCount = f.form_print_count,
                            ReportMap = f.form_status_reserve0.ToString()
                                         + f.form_status_GL_cover_shokokai.ToString()
                                         + f.form_status_GL_cover_jigyosho.ToString()
                                         + f.form_status_GL.ToString()
                                         + f.form_status_SL.ToString()
                                         + f.form_status_BSPL_A4Y.ToString()
                                         + f.form_status_BT_A4Y.ToString()
                                         + f.form_status_BRFS.ToString()
                                         + f.form_status_IEB.ToString()
                                         + f.form_status_MR.ToString()
                                         + f.form_status_TaxList.ToString()
                                         + f.form_status_FS.ToString()
                                         + f.form_status_CF.ToString()
                                         + f.form_status_BRFS_OCR.ToString()
                                         + f.form_status_IEB_OCR.ToString()
                                         + f.form_status_BSPL_A3Y.ToString()
                                         + f.form_status_BT_A3Y.ToString()
                                         + f.form_status_17.ToString()
                                         + f.form_status_18.ToString()
                                         + f.form_status_19.ToString()
                                         + f.form_status_20.ToString()
                                         + f.form_status_21.ToString()
                                         + f.form_status_22.ToString()
                                         + f.form_status_23.ToString()
                                         + f.form_status_24.ToString()
                                         + f.form_status_25.ToString()
                                         + f.form_status_26.ToString()
                                         + f.form_status_27.ToString()
                                         + f.form_status_28.ToString()
                                         + f.form_status_29.ToString()
                                         + f.form_status_30.ToString(),
                            TotalOfClients = 0,
                            TotalOfMonths = 0,
                            TotalOfOutputReports = 0,
                            TotalOfOrderReports = 0,
                            // 帳票別の拡張
                            PrintNum_reserve0 = f.printnum_reserve0,
                            PrintNum_GL_cover_shokokai = f.printnum_GL_cover_shokokai,
                            PrintNum_GL_cover_jigyosho = f.printnum_GL_cover_jigyosho,
                            PrintNum_GL = f.printnum_GL,
                            PrintNum_SL = f.printnum_SL,
                            PrintNum_BSPL_A4Y = f.printnum_BSPL_A4Y,
                            PrintNum_BT_A4Y = f.printnum_BT_A4Y,
                            PrintNum_BRFS = f.printnum_BRFS,
                            PrintNum_IEB = f.printnum_IEB,
                            PrintNum_MR = f.printnum_MR,
                            PrintNum_TaxList = f.printnum_TaxList,
                            PrintNum_FS = f.printnum_FS,
                            PrintNum_CF = f.printnum_CF,
                            PrintNum_BRFS_OCR = f.printnum_BRFS_OCR,
                            PrintNum_IEB_OCR = f.printnum_IEB_OCR,
                            PrintNum_BSPL_A3Y = f.printnum_BSPL_A3Y,
                            PrintNum_BT_A3Y = f.printnum_BT_A3Y,
                            PrintNum_17 = f.printnum_17,
                            PrintNum_18 = f.printnum_18,
                            PrintNum_19 = f.printnum_19,
                            PrintNum_20 = f.printnum_20,
                            PrintNum_21 = f.printnum_21,
                            PrintNum_22 = f.printnum_22,
                            PrintNum_23 = f.printnum_23,
                            PrintNum_24 = f.printnum_24,
                            PrintNum_25 = f.printnum_25,
                            PrintNum_26 = f.printnum_26,
                            PrintNum_27 = f.printnum_27,
                            PrintNum_28 = f.printnum_28,
                            PrintNum_29 = f.printnum_29,
                            PrintNum_30 = f.printnum_30,
                            /* 拡張部分ここまで */
                        };
                        // Records are kept in the order the service returned them.
                        BPrPrtRecords.Add(tmp);
                    }
                }

                // The array is stored on the instance for the calling thread to read. It is
                // assigned even when the call failed, giving an empty array.
                _BPrPrtRecords = BPrPrtRecords.ToArray();
                // ErrMessage takes result.Result whatever the code, so on success the caller's
                // errorMessage receives the response body.
                e.Result = new SimpleResult
                {
                    ErrCode = result.ErrCode,
                    ErrMessage = result.Result
                };

            }
            catch (Exception ex)
            {
                // Only ex.Message is passed on here, without the stack, and the form still closes
                // as OK; _BPrPrtRecords keeps the null set by the caller.
                e.Result = new SimpleResultOp(DsamResultCode.ClientException, ex.Message);
            }
        }

        /// <summary>
        /// 一括印刷の納品物をダウンロードします。
        /// </summary>
        /// <param name="pdfpath">格納フォルダ</param>
        /// <param name="targetkikcd">対象機関コード</param>
        /// <param name="order_no">オーダー番号</param>
        /// <param name="order_sub_no">連番</param>
        /// <param name="Filepath">出力先保存場所パス</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>結果</returns>
        public int BPrDownloadWorkPDF(string pdfpath,
                                        int targetkikcd,
                                        int order_no,
                                        int order_sub_no,
                                        out string[] Filepath,
                                        out string errorMessage)
        {
            //戻り値作成
            Filepath = null;
            // This method makes no login check and uses no progress form; it blocks the calling
            // thread for the list request and every file download.
            errorMessage = null;

            try
            {
                // The helper builds its client from the factory delegate passed in.
                var client = new ClientHelper<IACCClient>(() => ClientFactory.CreateIACCClient());
                var reportinfos = new List<string>();
                // Reportlists stays null until the ContinueIfSucceeded lambda deserializes the
                // list.
                IEnumerable<ReportList> Reportlists=null;

                string ReportListJson;
                // Arguments are evaluated left to right, so Reportlists is read for
                // ForEachIfSucceeded only after ContinueIfSucceeded has returned. The chain
                // therefore depends on that call having run its lambda by then.
                var r = client.Client.BatchPrintGetPdfList(    out ReportListJson
                                                            , _ctx
                                                            , targetkikcd
                                                            , order_no
                                                            , order_sub_no)
                    .ContinueIfSucceeded(()=> 
                    { 
                        // The list JSON is parsed into ReportList entries; each entry's fileuri
                        // names one file to download.
                        Reportlists = JsonUtil.Deserialize<IEnumerable<ReportList>>(ReportListJson);
                    }
                    )
                    .ForEachIfSucceeded(Reportlists, (f) =>//成功時、ダウンロード処理
                {
                    // The saved name is the last segment of the URI's local path, joined to
                    // pdfpath: a local path "/a/b/x.pdf" gives pdfpath\x.pdf. FileMode.Create
                    // overwrites an existing file, so two entries with the same file name end up
                    // in one file.
                    var uri = new Uri(f.fileuri);
                    var fileName = Path.Combine(pdfpath, Path.GetFileName(uri.LocalPath));//フォルダとファイル名を合成
                    //ファイル制御（新規or上書き、ファイル書き込みモード）
                    using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                    {
                        //ダウンロード処理
                        var result = new SimpleResult();
                        result.ErrCode = DsamResultCode.Succeeded;
                        result.ErrMessage = string.Empty;

                        byte[] buf;

                        //ダウンロード処理失敗時、このファイルをスキップ
                        if (client.Client.BatchPrintDownloadData(_ctx, f.fileuri, out buf).ErrCode != DsamResultCode.Succeeded)
                        {
                            // A failed download ends only this lambda call, so the file is left
                            // out of reportinfos and is not counted below.
                            return;
                        }

                        //成功時、ファイルへ書き込み
                        fs.Write(buf, 0, buf.Length);

                        //出力成功フルへ格納
                        reportinfos.Add(fileName);
                    }
                }
                );

                // A failure in the list request or during the loop returns its code with
                // errorMessage and Filepath both null.
                if (r.ErrCode != DsamResultCode.Succeeded)
                {
                    return (int)r.ErrCode;
                }

                //格納ファイル数が0の時は例外。
                if (reportinfos.Count <= 0)
                {
                    // Zero saved files covers both an empty list and every download failing. The
                    // exception is caught below and reported as Failed.
                    Filepath = null;
                    throw new DsamException("ダウンロードファイルなし");
                }
 
                // Paths are in the order the downloads succeeded.
                Filepath = reportinfos.ToArray();
                return (int)r.ErrCode;
            }
            catch (Exception ex)
            {
                // Any exception, including the no-files case and file I/O errors, becomes Failed
                // with the full exception text.
                errorMessage = ex.ToString();
                Filepath = null;
                return (int)DsamResultCode.Failed; //異常
            }
        }

        /// <summary>
        /// 一括印刷単票のステータスを変更する
        /// </summary>
        /// <param name="Order">オーダー情報レコード</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>結果</returns>
        public int BPrUpdateOrderState(BPR_Order Order, out string errorMessage)
        {
            errorMessage = null;
            // BPrUpdateOrderProc reads _Order on the worker thread, so it is set before the worker
            // starts.
            _Order = Order;

            // ログインしていない場合
            if (!_ctx.IsAuthenticated)
            {
                // The not-logged-in case returns before the progress form is created.
                return (int)DsamResultCode.NotLogin;
            }
            try
            {
                var f = new Evnevo.DSAM.Forms.ProgressForm();
                f.ParentWnd = _parentWnd;
                f.CanCancel = false;
                f.ReportProgressMessage("一括印刷依頼情報を更新中です。しばらくお待ちください...");
                f.Text = _progressWndText;
                f.WindowState = _progresshide ? FormWindowState.Minimized : FormWindowState.Normal;

                // The worker updates the order and then its state; the second call runs only if
                // the first succeeded.
                f.RunWorker(BPrUpdateOrderProc);//（ワーカー起動）

                var r = f.DialogResult;
                switch (r)
                {
                    case System.Windows.Forms.DialogResult.OK:

                        // A failure code from either worker step arrives here with the OK dialog
                        // result.
                        var result = f.Result as ResultBase;        //キャストして結果取得
                        errorMessage = result.ErrMessage;           //エラーメッセージ取得
                        return (int)result.ErrCode;                 //結果取得
                    case System.Windows.Forms.DialogResult.Abort:   //中断

                        // Abort carries an exception that escaped the worker, such as the
                        // ArgumentException for a wrong sender.
                        throw new DsamException("別スレッドの処理で例外が発生しました", f.Error);
                }
                //メソッド内部のプログラムミス。ここに来ることはまずないと思われます。
                throw new InvalidOperationException();
            }
            catch (Exception ex)
            {
                // Exceptions, including the wrapped worker error, become Failed with the full
                // exception text.
                errorMessage = ex.ToString();
                return (int)DsamResultCode.Failed; //異常
            }
        }

        /// <summary>
        /// 一括印刷単票のステータスを変更するための処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BPrUpdateOrderProc(object sender, DoWorkEventArgs e)
        {
            string errMessage = null;
            // The sender must be a ProgressForm; this exception is not caught inside this method.
            if (!(sender is ProgressForm))
            {
                throw new ArgumentException("sender");
            }
            // If this step fails, its code and message are returned and BPrUpdateState is not
            // called.
            var r = BPrUpdateOrder(_Order, out errMessage);
            if (r != (int)DsamResultCode.Succeeded)
            {
                e.Result = new Evnevo.DSAM.Web.SimpleResult { ErrCode = (DsamResultCode)r, ErrMessage = errMessage };
                return;
            }
            // The final result is that of BPrUpdateState alone once BPrUpdateOrder has succeeded.
            r = BPrUpdateState(_Order, out errMessage);
            e.Result = new Evnevo.DSAM.Web.SimpleResult { ErrCode = (DsamResultCode)r, ErrMessage = errMessage };
        }

        /// <summary>
        /// 一括印刷単票のステータスを変更する
        /// </summary>
        /// <param name="Order">オーダー情報レコード</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>結果</returns>
        private int BPrUpdateOrder(BPR_Order Order, out string errorMessage)
        {

            errorMessage = null;

            try
            {
                // The log list is passed by reference to the client and not read afterwards.
                SafeList<Mgrs.LogMgr.stLogData> ListLogData = new SafeList<Mgrs.LogMgr.stLogData>();
                // The request holds one order number with exactly one detail record, attached
                // below.
                BPOData bpo = new BPOData()
                {
                    order_no = Order.OrderNo
                };

                int n;
                // A non-numeric SCode such as "12a" sends kik_cd 0. ReportMap must hold at least
                // 31 characters; a shorter string throws IndexOutOfRangeException, which the catch
                // turns into Failed. GetNumericValue maps '5' to 5 and any non-digit character to
                // -1.
                BPODataList bpol = new BPODataList()
                {
                    order_sub_no = Order.SeqNo,
                    kik_cd = int.TryParse(Order.SCode, out n) ? n : 0,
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
                    printnum_30 = Order.PrintNum_30
                };
                // The detail list is set after construction so the order carries this single
                // detail record.
                bpo.BPODataList = new List<BPODataList> { bpol };

                //controlDataの作成
                var jsonicctringBPOData = JsonUtil.SerializeToString<BPOData>(bpo);

                // The connection setup runs before the REST update request, as in the download
                // worker.
                ServicePointManagerConfig.Inst().Setup();
                // The order is sent as a JSON string, serialized from bpo on the line above.
                var result = ClientFactory.CreateBatchPrintRestClient().UpdateBatchPrintOrder(_ctx, jsonicctringBPOData, ref ListLogData);

                // The response body is returned as errorMessage whether or not the update
                // succeeded.
                errorMessage = result.Result;
                return (int)result.ErrCode;
            }
            catch (Exception ex)
            {
                // Exceptions, including a short ReportMap or a serialization error, become Failed
                // with the full exception text.
                errorMessage = ex.ToString();
                return (int)DsamResultCode.Failed; //異常

            }
        }

        /// <summary>
        /// 一括印刷実績情報レコードを追加する（保存する）
        /// </summary>
        /// <param name="Order">オーダー情報レコードクラス</param>
        /// <param name="PrtRecord">印刷実績情報レコードクラス</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>結果</returns>
        public int BPrAddPrintRecord(BPR_Order Order, BPR_PrintRecord PrtRecord, bool bUpdate, out string errorMessage)
        {
            errorMessage = null;
            _Order = Order;
            _PrtRecord = PrtRecord;
            // All three arguments are passed to the worker through fields, so they must be set
            // before RunWorker.
            _update = bUpdate;

            // ログインしていない場合
            if (!_ctx.IsAuthenticated)
            {
                // The not-logged-in case returns before the progress form is created, leaving
                // errorMessage null.
                return (int)DsamResultCode.NotLogin;
            }
            try
            {
                var f = new Evnevo.DSAM.Forms.ProgressForm();
                f.ParentWnd = _parentWnd;
                f.CanCancel = false;
                f.ReportProgressMessage("一括印刷実績情報を更新中です。しばらくお待ちください...");
                f.Text = _progressWndText;
                f.WindowState = _progresshide ? FormWindowState.Minimized : FormWindowState.Normal;

                // BPrAddPrintRecordProgress forwards the stored fields to BPrAddPrintRecordProc on
                // the worker thread.
                f.RunWorker(BPrAddPrintRecordProgress);//（ワーカー起動）

                var r = f.DialogResult;
                switch (r)
                {
                    case System.Windows.Forms.DialogResult.OK:

                        // The code and message set by BPrAddPrintRecordProgress are returned here
                        // unchanged.
                        var result = f.Result as ResultBase;        //キャストして結果取得
                        errorMessage = result.ErrMessage;           //エラーメッセージ取得
                        return (int)result.ErrCode;                 //結果取得
                    case System.Windows.Forms.DialogResult.Abort:   //中断

                        // Abort means an exception escaped the worker; it is wrapped and then
                        // caught below.
                        throw new DsamException("別スレッドの処理で例外が発生しました", f.Error);
                }
                //メソッド内部のプログラムミス。ここに来ることはまずないと思われます。
                throw new InvalidOperationException();
            }
            catch (Exception ex)
            {
                // Exceptions become Failed with the full exception text.
                errorMessage = ex.ToString();
                return (int)DsamResultCode.Failed; //異常
            }
        }

        /// <summary>
        /// 一括印刷実績情報レコードを追加するための処理を行います。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BPrAddPrintRecordProgress(object sender, DoWorkEventArgs e)
        {
            try
            {
                string errMessage;
                // The stored fields are read here in the same order the public method assigned
                // them.
                var r = BPrAddPrintRecordProc(_Order, _PrtRecord, _update, out errMessage);
                e.Result = new SimpleResult { ErrCode = (DsamResultCode)r, ErrMessage = errMessage };
            }
            catch (Exception ex)
            {
                // An exception from BPrAddPrintRecordProc is reported as ClientException with its
                // message only, so the form still closes with OK.
                e.Result = new SimpleResultOp(DsamResultCode.ClientException, ex.Message);
            }
        }
    }
}
