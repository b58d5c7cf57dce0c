/*
 * Implements the batch-print operations of the COM-facing access class: per-report print settings,
 * printer groups, work PDFs, last print dates, monthly achievement records and order states. Slow
 * calls run on a ProgressForm worker: the public method stores its inputs in instance fields, the
 * worker reads them, calls the batch-print REST client, and leaves its output in other fields plus
 * a ResultBase in e.Result, which the public method copies out after the form closes. The
 * remaining calls go to the service synchronously. Printer groups are cached in _PrnGrpList,
 * filled on first read and patched on each update. Failures are mostly returned as an int code
 * with a message rather than thrown.
 */
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Forms;
using Evnevo.DSAM.Mgrs;
using Evnevo.DSAM.Utilities;
using Evnevo.DSAM.Web;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Evnevo.DSAM
{
    /// <summary>
    /// COM公開用のIDSAccessの実装です。
    /// </summary>
    public partial class DSAccess : IDSAccess
    {
        /// <summary>
        /// Returns NotInitialized without contacting the service when the context is not
        /// authenticated. Otherwise it returns the worker's code, with settings taken from
        /// _BPrRepSettings after the worker finishes.
        /// </summary>
        public int BPrDownloadReportSettings(int target, int tyohyo, out BPR_ReportSettings[] settings, out string errorMessage)
        {
            errorMessage = null;
            settings = null;
            // The worker gets no arguments, so the request values reach it only through these
            // fields, which must be set before RunWorker.
            _target = target;
            _tyohyo = tyohyo;

            if (!_ctx.IsAuthenticated)
            {
                return (int)DsamResultCode.NotInitialized;
            }

            ProgressForm progressForm = null;
            try
            {
                progressForm = new ProgressForm();
                progressForm.ParentWnd = _parentWnd;
                progressForm.CanCancel = false;
                progressForm.ReportProgressMessage("帳票別印字設定情報を取得中です。しばらくお待ちください...");
                progressForm.Text = _progressWndText;
                // _progresshide only minimizes the window; the form is still created and the
                // worker still runs.
                progressForm.WindowState = _progresshide? FormWindowState.Minimized : FormWindowState.Normal;
                // 重いので、別スレッドで処理する
                progressForm.RunWorker(new DoWorkEventHandler(BPrDownloadReportSettingsProc));

                // Abort carries the worker's exception and is rethrown, so the catch below turns
                // it into ClientException with the full exception text. A result other than OK or
                // Abort also lands there through InvalidOperationException.
                switch (progressForm.DialogResult)
                {
                    case DialogResult.Abort:
                        throw new DsamException("別スレッドの処理で例外が発生しました", progressForm.Error);
                    case DialogResult.OK:
                        var ret = progressForm.Result as ResultBase;
                        errorMessage = ret.ErrMessage;
                        // The worker assigns _BPrRepSettings only when the call succeeded with a
                        // non-empty body, so after any other outcome this hands back whatever the
                        // field held before, or null if it was never set.
                        settings = _BPrRepSettings;
                        return (int)ret.ErrCode;
                }
                throw new InvalidOperationException();
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return (int)DsamResultCode.ClientException;
            }
            finally
            {
                if (progressForm != null) progressForm.Dispose();
            }
        }

        /// <summary>
        /// Runs on the worker thread. It turns the JSON list of PrintReport into
        /// BPR_ReportSettings, mapping each integer flag to a bool with Convert.ToBoolean, so any
        /// non-zero value becomes true, and each tray's numeric traybottle to its string SourceBin.
        /// </summary>
        private void BPrDownloadReportSettingsProc(object sender, DoWorkEventArgs e)
        {
            List<BPR_ReportSettings> Settings_List = new List<BPR_ReportSettings>();
            try
            {
                SafeList<Mgrs.LogMgr.stLogData> logWriteData = new SafeList<Mgrs.LogMgr.stLogData>();

                ServicePointManagerConfig.Inst().Setup();
                var client = ClientFactory.CreateBatchPrintRestClient();
                var result = client.GetPrintReport(_ctx, _target, _tyohyo, ref logWriteData);

                if (result.ErrCode == DsamResultCode.Succeeded && !String.IsNullOrEmpty(result.Result))
                {
                    IEnumerable<PrintReport> prints = JsonUtil.Deserialize<IEnumerable<PrintReport>>(result.Result);
                    foreach (PrintReport print in prints)
                    {
                        List<BPR_PrinterTray> Tray_List = new List<BPR_PrinterTray>();

                        BPR_ReportSettings Setting;
                        foreach(PrinterTray tray in print.PrinterTrayList)
                        {
                            BPR_PrinterTray BPr_Tray = new BPR_PrinterTray
                            {
                                 PageID = tray.page_id,
                                 PrinterName = tray.printer,
                                 TrayName = tray.tray,
                                 SourceBin = tray.traybottle.ToString()
                            };
                            Tray_List.Add(BPr_Tray);
                        }

                        Setting = new BPR_ReportSettings
                        {
                            ReportKind = print.tyohyo,
                            LeftMargin1 = print.margin_left1,
                            TopMargin1 = print.margin_top1,
                            LeftMargin2 = print.margin_left2,
                            TopMargin2 = print.margin_top2,
                            PrintDate = Convert.ToBoolean(print.day_print),
                            PrintDateStyle = print.day_type,
                            PrintPageNo = Convert.ToBoolean(print.pagenum_print),
                            PrintClientCode = Convert.ToBoolean(print.knycd_print),
                            PrintClientName = Convert.ToBoolean(print.knynm_print),
                            PrintSocietyCode = Convert.ToBoolean(print.kikcd_print),
                            PrintSocietyName = Convert.ToBoolean(print.kiknm_print),
                            PrinterTrayArray = Tray_List.ToArray(),
                            PrintHojoMotocho = print.SL_print,
                            PrintChukanSwk = Convert.ToBoolean(print.half_ksanswk_print),
                            PrintKessanSwk = Convert.ToBoolean(print.ksanswk_print),
                            PrintOnlyKsnSwk = Convert.ToBoolean(print.ksanonly_print),
                            PaperType = print.paper_size,
                            PaperOrientation = print.paper_orientation
                        };

                        Settings_List.Add(Setting);

                    }
                    _BPrRepSettings = Settings_List.ToArray();
                }

                // The service body is passed back as ErrMessage whatever the code, so on success
                // the caller's errorMessage holds the raw JSON.
                e.Result = new SimpleResult { ErrCode = result.ErrCode, ErrMessage = result.Result };

            }
            catch (Exception ex)
            {
                // Only ex.Message is kept here, whereas the public method's own catch reports
                // ex.ToString().
                e.Result = new SimpleResultOp(DsamResultCode.ClientException, ex.Message);
            }
        }

        /// <summary>
        /// Stores the settings for the worker before the authentication check, then uploads them
        /// with the same progress-window steps as the download. errorMessage ends up as the service
        /// body or the exception text.
        /// </summary>
        public int BPrUpdateReportSettings(BPR_ReportSettings[] settings, out string errorMessage)
        {
            errorMessage = null;
            _BPrRepSettings = settings;

            if (!_ctx.IsAuthenticated)
            {
                return (int)DsamResultCode.NotInitialized;
            }

            ProgressForm progressForm = null;
            try
            {
                progressForm = new ProgressForm();
                progressForm.ParentWnd = _parentWnd;
                progressForm.CanCancel = false;
                progressForm.ReportProgressMessage("帳票別印字設定情報を更新中です。しばらくお待ちください...");
                progressForm.Text = _progressWndText;
                progressForm.WindowState = _progresshide ? FormWindowState.Minimized : FormWindowState.Normal;
                // 重いので、別スレッドで処理する
                progressForm.RunWorker(new DoWorkEventHandler(BPrUpdateReportSettingsProc));

                switch (progressForm.DialogResult)
                {
                    case DialogResult.Abort:
                        throw new DsamException("別スレッドの処理で例外が発生しました", progressForm.Error);
                    case DialogResult.OK:
                        var ret = progressForm.Result as ResultBase;
                        errorMessage = ret.ErrMessage;
                        return (int)ret.ErrCode;
                }
                throw new InvalidOperationException();
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return (int)DsamResultCode.ClientException;
            }
            finally
            {
                if (progressForm != null) progressForm.Dispose();
            }
        }

        /// <summary>
        /// Reverses the download mapping. Bools become 1 or 0, and SourceBin is parsed back to
        /// traybottle, with -1 when it is not a valid integer: "3" gives 3 and "" gives -1. The
        /// whole list is then sent as one JSON string.
        /// </summary>
        private void BPrUpdateReportSettingsProc(object sender, DoWorkEventArgs e)
        {
            try
            {
                SafeList<Mgrs.LogMgr.stLogData> logWriteData = new SafeList<Mgrs.LogMgr.stLogData>();

                List<PrintReport> reportList = new List<PrintReport>();
                // A null _BPrRepSettings or PrinterTrayArray makes foreach throw, and the catch
                // reports that as ClientException.
                foreach (BPR_ReportSettings setting in _BPrRepSettings)
                {
                    List<PrinterTray> trayList = new List<PrinterTray>();
                    foreach (BPR_PrinterTray tray in setting.PrinterTrayArray)
                    {
                        PrinterTray new_tray = new PrinterTray
                        {
                            page_id = tray.PageID,
                            printer = tray.PrinterName,
                            tray = tray.TrayName,
                            traybottle = Int32.TryParse(tray.SourceBin, out var No) ? No : -1
                        };
                        trayList.Add(new_tray);
                    }

                    PrintReport new_report = new PrintReport
                    {
                        tyohyo = setting.ReportKind,
                        margin_left1 = setting.LeftMargin1,
                        margin_top1 = setting.TopMargin1,
                        margin_left2 = setting.LeftMargin2,
                        margin_top2 = setting.TopMargin2,
                        day_print = Convert.ToInt32(setting.PrintDate),
                        day_type = setting.PrintDateStyle,
                        pagenum_print = Convert.ToInt32(setting.PrintPageNo),
                        knycd_print = Convert.ToInt32(setting.PrintClientCode),
                        knynm_print = Convert.ToInt32(setting.PrintClientName),
                        kikcd_print = Convert.ToInt32(setting.PrintSocietyCode),
                        kiknm_print = Convert.ToInt32(setting.PrintSocietyName),
                        PrinterTrayList = trayList,
                        SL_print = setting.PrintHojoMotocho,
                        half_ksanswk_print = Convert.ToInt32(setting.PrintChukanSwk),
                        ksanswk_print = Convert.ToInt32(setting.PrintKessanSwk),
                        ksanonly_print = Convert.ToInt32(setting.PrintOnlyKsnSwk),
                        paper_size = setting.PaperType,
                        paper_orientation = setting.PaperOrientation
                    };
                    reportList.Add(new_report);
                }

                string jsonString = JsonUtil.SerializeToString(reportList);

                ServicePointManagerConfig.Inst().Setup();
                var client = ClientFactory.CreateBatchPrintRestClient();
                var result = client.UpdatePrintReport(_ctx, jsonString, ref logWriteData);

                e.Result = new SimpleResult { ErrCode = result.ErrCode, ErrMessage = result.Result };

            }
            catch (Exception ex)
            {
                e.Result = new SimpleResultOp(DsamResultCode.ClientException, ex.Message);
            }
        }

        /// <summary>
        /// Runs synchronously with no progress window and no authentication check. It asks the IACC
        /// client for the PDF list of one order and maps each entry to BPR_PDFList.
        /// </summary>
        public int BPrDownloadWorkPDFList(int targetkikcd, int order_no, int? order_sub_no, out BPR_PDFList[] PDFList, out string errorMessage)
        {
            errorMessage = null;
            PDFList = null;

            try
            {
                ClientHelper<IACCClient> helper = new ClientHelper<IACCClient>(ClientFactory.CreateIACCClient);
                IEnumerable<ReportList> ReportLists = null;

                // ContinueIfSucceeded runs the deserialization only after a successful call. Any
                // non-zero code is returned as is, and PDFList stays null.
                var res = helper.Client.BatchPrintGetPdfList(out var ReportListJson, _ctx, targetkikcd, order_no, order_sub_no)
                    .ContinueIfSucceeded(()=>
                    {
                        ReportLists = JsonUtil.Deserialize<IEnumerable<ReportList>>(ReportListJson);
                    } );
                if ((int)res.ErrCode != 0)
                    return (int)res.ErrCode;

                // An empty list is treated as an error: the DsamException is caught below and
                // returned as ClientException with its text.
                if (ReportLists.Count() <= 0)
                {
                    throw new DsamException("ダウンロードファイルなし");
                }
                PDFList = ReportLists.Select(x => new BPR_PDFList { order_no = x.order_no, order_sub_no = x.order_sub_no, fileuri = x.fileuri, page_count = x.pdf_page_count }).ToArray();

                return (int)res.ErrCode;

            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return (int)DsamResultCode.ClientException;
            }
        }

        /// <summary>
        /// Saves one PDF into workarea under the file name from the URI path and returns that full
        /// path. For example, a URI whose path ends in /x/y.pdf is saved as y.pdf inside workarea.
        /// </summary>
        public int BPrDownloadWorkPDFUnit(string fileuri, string workarea, out string filepath, out string errorMessage)
        {
            errorMessage = null;
            filepath = null;

            try
            {
                SimpleResult res = new SimpleResult
                {
                    ErrCode = DsamResultCode.Succeeded,
                    ErrMessage = string.Empty
                };

                ClientHelper<IACCClient> helper = new ClientHelper<IACCClient>(ClientFactory.CreateIACCClient);
                Uri fileUri = new Uri(fileuri);
                string localpath = Path.Combine(workarea, Path.GetFileName(fileUri.LocalPath));

                
                // FileMode.Create creates or truncates the file before the download starts. An
                // existing file with that name is therefore emptied even when the service call
                // then fails and the method returns its code with filepath still null.
                using (FileStream fs = new FileStream(localpath, FileMode.Create, FileAccess.Write))
                {
                    res = helper.Client.BatchPrintDownloadData(_ctx, fileuri, out var pdfBytes);
                    if ((int)res.ErrCode != 0)
                        return (int)res.ErrCode;

                    fs.Write(pdfBytes, 0, pdfBytes.Length);

                }

                filepath = localpath;
  
                return (int)res.ErrCode;

            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return (int)DsamResultCode.ClientException;
            }
        }

        /// <summary>
        /// Fetches all printer groups synchronously with no authentication check. The _PrnGrpList
        /// cache is replaced only when the call succeeded with a non-empty body, so other outcomes
        /// keep the previous list.
        /// </summary>
        public int BPrDownloadAllPrnGrps(out string errorMessage)
        {
            errorMessage = "";
            int ret;

            try
            {
                SafeList<Mgrs.LogMgr.stLogData> logWriteData = new SafeList<Mgrs.LogMgr.stLogData>();

                ServicePointManagerConfig.Inst().Setup();
                var client = ClientFactory.CreateBatchPrintRestClient();
                var result = client.GetAllPrinterGroups(_ctx, ref logWriteData);
                if (result.ErrCode == DsamResultCode.Succeeded && !String.IsNullOrEmpty(result.Result))
                {
                    _PrnGrpList = new List<BPR_PrinterGroup>();

                    AllPrinterGroups groups = JsonUtil.Deserialize<AllPrinterGroups>(result.Result);
                    // Groups, printers and trays keep the service's order. UseGroup is true only
                    // when group_use_flg is exactly 1.
                    foreach (PrinterGroup group in groups.PrinterGroupList)
                    {
                        BPR_PrinterGroup BPr_Group = new BPR_PrinterGroup
                        {
                            GroupType = group.group_type,
                            UseGroup = (group.group_use_flg == 1),
                            Printers = new List<BPR_GrpPrinter>()
                        };

                        foreach (GrpPrinterTray printer in group.PrinterTrayList)
                        {
                            // State starts at 0 for every downloaded printer, and CopyPrinterGroup
                            // carries it over unchanged.
                            BPR_GrpPrinter BPr_Printer = new BPR_GrpPrinter
                            {
                                SeqNo = printer.order_no,
                                PrinterName = printer.printer,
                                Trays = new List<BPR_GrpPrinterTray>(),
                                TrayCount = printer.tray_count,
                                State = 0
                            };

                            foreach (GrpTray tray in printer.TrayList)
                            {
                                // A traybottle of -1 is stored as the string "256", and
                                // BPrUpdatePrinterGroup converts "256" back to -1, so the two
                                // mappings must stay in step.
                                BPR_GrpPrinterTray BPr_Tray = new BPR_GrpPrinterTray
                                {
                                    SeqNo = tray.order_no,
                                    ReportKind = tray.tyohyo,
                                    PageID = tray.page_id,
                                    TrayName = tray.tray,
                                    SourceBin = tray.traybottle == -1 ? "256" : tray.traybottle.ToString()
                                };
                                BPr_Printer.Trays.Add(BPr_Tray);
                            }

                            BPr_Group.Printers.Add(BPr_Printer);
                        }

                        _PrnGrpList.Add(BPr_Group);
                    }

                }

                // On failure the service body becomes the message; on success errorMessage stays
                // empty.
                if (result.ErrCode != DsamResultCode.Succeeded)
                {
                    errorMessage = result.Result;
                }

                ret = (int)result.ErrCode;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                ret = (int)DsamResultCode.ClientException;
            }

            return ret;
        }

        /// <summary>
        /// Serves a group from the _PrnGrpList cache, downloading all groups on first use. A
        /// download result of 117 is let through the same way as success. If the cache is still
        /// null afterwards, or no entry has the requested GroupType, the method returns Succeeded
        /// with printerGroup null.
        /// </summary>
        public int BPrGetPrinterGroup(int group, out BPR_PrinterGroup? printerGroup, out string errorMessage)
        {
            printerGroup = null;
            errorMessage = "";

            if (_PrnGrpList == null)
            {
                int res = BPrDownloadAllPrnGrps(out errorMessage);

                if ((res != (int)DsamResultCode.Succeeded) && (res != 117))
                {
                    return res;
                }
            }

            if (_PrnGrpList == null)
            {
                return (int)DsamResultCode.Succeeded;
            }

            // Only the first group with a matching GroupType is used; later ones with the same
            // type are ignored.
            foreach (BPR_PrinterGroup g in _PrnGrpList)
            {
                if (g.GroupType == group)
                {
                    // A copy is handed out, so the caller's edits do not reach the cache until
                    // they are passed back through BPrUpdatePrinterGroup.
                    printerGroup = CopyPrinterGroup(g);
                    break;
                }
            }

            return (int)DsamResultCode.Succeeded;
        }

        /// <summary>
        /// Updates the cache first and then sends the group to the service. Because the cache entry
        /// is replaced or appended before the request, it keeps the new group even when the request
        /// fails. Matching and group_type use the group argument, while the cached copy keeps
        /// printerGroup.GroupType.
        /// </summary>
        public int BPrUpdatePrinterGroup(int group, BPR_PrinterGroup printerGroup, out string errorMessage)
        {
            errorMessage = null;

            // With no cache yet, the list starts with only this group and nothing is downloaded. A
            // later BPrGetPrinterGroup then sees only groups added this way, because it downloads
            // only when the cache is null.
            if (_PrnGrpList == null)
            {
                _PrnGrpList = new List<BPR_PrinterGroup>();
                _PrnGrpList.Add(CopyPrinterGroup(printerGroup));
            }
            else
            {
                bool find = false;
                for (int i = 0; i < _PrnGrpList.Count; i++)
                {
                    BPR_PrinterGroup g = _PrnGrpList[i];
                    // Only the first matching entry is replaced; when none matches, the group is
                    // appended after the loop.
                    if (g.GroupType == group)
                    {
                        find = true;
                        _PrnGrpList[i] = CopyPrinterGroup(printerGroup);
                        break;
                    }
                }

                if (!find)
                {
                    _PrnGrpList.Add(CopyPrinterGroup(printerGroup));
                }
            }

            try
            {
                SafeList<Mgrs.LogMgr.stLogData> logWriteData = new SafeList<Mgrs.LogMgr.stLogData>();

                ServicePointManagerConfig.Inst().Setup();
                var client = ClientFactory.CreateBatchPrintRestClient();

                PrinterGroup new_group = new PrinterGroup
                {
                    group_type = group,
                    group_use_flg = (printerGroup.UseGroup ? 1 : 0),
                    PrinterTrayList = new List<GrpPrinterTray>()
                };
                foreach (BPR_GrpPrinter printer in printerGroup.Printers)
                {
                    GrpPrinterTray new_printer = new GrpPrinterTray
                    {
                        order_no = printer.SeqNo,
                        printer = printer.PrinterName,
                        tray_count = printer.TrayCount,
                        TrayList = new List<GrpTray>()
                    };
                    foreach (BPR_GrpPrinterTray tray in printer.Trays)
                    {
                        // "256" maps back to traybottle -1. Any other SourceBin goes through
                        // Int32.Parse, so a non-numeric value throws and the method returns
                        // ClientException.
                        GrpTray new_tray = new GrpTray
                        {
                            order_no = tray.SeqNo,
                            tyohyo = tray.ReportKind,
                            page_id = tray.PageID,
                            tray = tray.TrayName,
                            traybottle = tray.SourceBin == "256" ? -1 : Int32.Parse(tray.SourceBin)
                        };
                        new_printer.TrayList.Add(new_tray);
                    }
                    new_group.PrinterTrayList.Add(new_printer);
                }

                string jsonString = JsonUtil.SerializeToString(new_group);
                var result = client.UpdatePrinterGroup(_ctx, jsonString, ref logWriteData);

                if (result.ErrCode != DsamResultCode.Succeeded)
                {
                    errorMessage = result.Result;
                }

                return (int)result.ErrCode;

            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return (int)DsamResultCode.ClientException;
            }
        }

        /// <summary>
        /// Makes a deep copy: new Printers and Trays lists with each element rebuilt field by
        /// field, so the cached group and the caller's group share no lists.
        /// </summary>
        private BPR_PrinterGroup CopyPrinterGroup(BPR_PrinterGroup src)
        {
            BPR_PrinterGroup dst = new BPR_PrinterGroup
            {
                GroupType = src.GroupType,
                UseGroup = src.UseGroup,
                Printers = new List<BPR_GrpPrinter>()
            };

            foreach (BPR_GrpPrinter printer in src.Printers)
            {
                BPR_GrpPrinter new_printer = new BPR_GrpPrinter
                {
                    SeqNo = printer.SeqNo,
                    PrinterName = printer.PrinterName,
                    Trays = new List<BPR_GrpPrinterTray>(),
                    TrayCount = printer.TrayCount,
                    State = printer.State
                };
                foreach (BPR_GrpPrinterTray tray in printer.Trays)
                {
                    BPR_GrpPrinterTray new_tray = new BPR_GrpPrinterTray
                    {
                        SeqNo = tray.SeqNo,
                        ReportKind = tray.ReportKind,
                        PageID = tray.PageID,
                        TrayName = tray.TrayName,
                        SourceBin = tray.SourceBin
                    };
                    new_printer.Trays.Add(new_tray);
                }
                dst.Printers.Add(new_printer);
            }

            return dst;
        }

        /// <summary>
        /// Converts the per-office month lists into the service's shape and sends them
        /// synchronously. The conversion runs before the try, so a null array or month list throws
        /// out of the method instead of becoming ClientException.
        /// </summary>
        public int BPrUpdateLastPrintDate(BPR_JMonthPrintInfo[] printDateList, out string errorMessage)
        {
            errorMessage = "";
            int ret;

            JMonthPrintInfoList newlist = new JMonthPrintInfoList
            {
                JgsyList = new List<JMonthPrintInfo>()
            };

            foreach (BPR_JMonthPrintInfo printDate in printDateList)
            {
                JMonthPrintInfo new_jyusyo = new JMonthPrintInfo
                {
                    uni_k_cd = printDate.uni_k_cd,
                    MonthList = new List<MonthPrintInfo>()
                };

                foreach (BPR_MonthPrintInfo month in printDate.MonthPrintInfoList)
                {
                    MonthPrintInfo new_month = new MonthPrintInfo
                    {
                        year_month = month.YearMonth,
                        ksan_flg = month.KessanFlag,
                        last_print_date = month.LastPrintDate
                    };

                    new_jyusyo.MonthList.Add(new_month);
                }

                newlist.JgsyList.Add(new_jyusyo);
            }

            try
            {
                SafeList<Mgrs.LogMgr.stLogData> logWriteData = new SafeList<Mgrs.LogMgr.stLogData>();

                ServicePointManagerConfig.Inst().Setup();
                var client = ClientFactory.CreateBatchPrintRestClient();

                // Only JgsyList is serialized, so the request body is a JSON array rather than an
                // object wrapping it.
                string jsonString = JsonUtil.SerializeToString(newlist.JgsyList);
                var result = client.UpdateLastPrintDate(_ctx, jsonString, ref logWriteData);
                if (result.ErrCode != DsamResultCode.Succeeded)
                {
                    errorMessage = result.Result;
                }

                ret = (int)result.ErrCode;

            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                ret = (int)DsamResultCode.ClientException;
            }

            return ret;
        }

        /// <summary>
        /// Follows the same progress-window steps as the settings download. The year-month range
        /// reaches the worker through _From_YM and _To_YM, and achiveList is read from
        /// _BPrMonthAchieveInfo, which the worker assigns only on a successful non-empty response.
        /// </summary>
        public int BPrDownloadAchievement(string from_ym, string to_ym, out BPR_MonthAchieveInfo[] achiveList, out string errorMessage)
        {
            errorMessage = "";
            achiveList = null;
            _From_YM = from_ym;
            _To_YM = to_ym;

            if (!_ctx.IsAuthenticated)
            {
                return (int)DsamResultCode.NotInitialized;
            }

            ProgressForm progressForm = null;
            try
            {
                progressForm = new ProgressForm();
                progressForm.ParentWnd = _parentWnd;
                progressForm.CanCancel = false;
                progressForm.ReportProgressMessage("一括印刷実績情報を取得中です。しばらくお待ちください...");
                progressForm.Text = _progressWndText;
                progressForm.WindowState = _progresshide ? FormWindowState.Minimized : FormWindowState.Normal;
                // 重いので、別スレッドで処理する
                progressForm.RunWorker(new DoWorkEventHandler(BPrDownloadAchievementProc));

                switch (progressForm.DialogResult)
                {
                    case DialogResult.Abort:
                        throw new DsamException("別スレッドの処理で例外が発生しました", progressForm.Error);
                    case DialogResult.OK:
                        var ret = progressForm.Result as ResultBase;
                        errorMessage = ret.ErrMessage;
                        achiveList = _BPrMonthAchieveInfo;
                        return (int)ret.ErrCode;
                }
                throw new InvalidOperationException();
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return (int)DsamResultCode.ClientException;
            }
            finally
            {
                if (progressForm != null) progressForm.Dispose();
            }
        }

        private void BPrDownloadAchievementProc(object sender, DoWorkEventArgs e)
        {

            List<BPR_MonthAchieveInfo> MonthAchieveInfoList = new List<BPR_MonthAchieveInfo>();
            try
            {
                SafeList<Mgrs.LogMgr.stLogData> logWriteData = new SafeList<Mgrs.LogMgr.stLogData>();

                ServicePointManagerConfig.Inst().Setup();
                var client = ClientFactory.CreateBatchPrintRestClient();
                var result = client.GetPrintAchievement(_ctx, _From_YM, _To_YM, ref logWriteData);

                if (result.ErrCode == DsamResultCode.Succeeded && !String.IsNullOrEmpty(result.Result))
                {
                    // Each record's date texts are packed into numbers by parseYMD and
                    // parseYMDHMS. Empty dates become 0.
                    IEnumerable<MonthAchieveInfo> achieveInfo = JsonUtil.Deserialize<IEnumerable<MonthAchieveInfo>>(result.Result);
                    foreach (var info in achieveInfo)
                    {
                        //NOTE: AppServer接続時に問題が起きないよう、CreateInc, CreateDtm, UpdateInc, UpdateDtm, DeleteFlgなどのフィールドについては、
                        //　　推定時に使われないと考え、レスポンスからマッピングしていない
                        BPR_MonthAchieveInfo i = new BPR_MonthAchieveInfo
                        {
                            RCode = info.rengo_cd,
                            RName = info.rengo_nm,
                            SCode = info.shokokai_cd,
                            SName = info.shokokai_nm,
                            JCode = info.jigyosho_cd,
                            JName = info.jigyosho_nm,
                            Tel = info.tel,
                            KessanStartDate = parseYMD(info.ksan_ymd_s),
                            KessanEndDate = parseYMD(info.ksan_ymd_e),
                            JKubun = info.jigyosho_kb,
                            YearMonth = parseYMD(info.year_month),
                            KessanFlag = info.ksan_flg,
                            FirstSwkDate = parseYMD(info.first_swk_date),
                            LastPrintDate = parseYMD(info.last_print_date),
                            StoreDateTime = parseYMDHMS(info.store_datetime)
                        };
                        MonthAchieveInfoList.Add(i);
                    }
                    _BPrMonthAchieveInfo = MonthAchieveInfoList.ToArray();
                }

                e.Result = new SimpleResult { ErrCode = result.ErrCode, ErrMessage = result.Result };

            }
            catch (Exception ex)
            {
                e.Result = new SimpleResultOp(DsamResultCode.ClientException, ex.Message);
            }

        }

        /// <summary>
        /// Packs the first digits/digits/digits found in the text into year*10000 + month*100 +
        /// day, so "1/2/3" gives 10203; null or empty gives 0. Text without that pattern leaves the
        /// groups empty, Int64.Parse throws, and the worker's catch turns that into
        /// ClientException.
        /// </summary>
        private long parseYMD(string strYMD)
        {
            if (strYMD == null || strYMD == "")
            {
                return 0;
            }
            Match ma = Regex.Match(strYMD , @"(\d+)/(\d+)/(\d+)");
            return Int64.Parse(ma.Groups[1].Value) * 10000 +
                   Int64.Parse(ma.Groups[2].Value) * 100 +
                   Int64.Parse(ma.Groups[3].Value);
        }
        /// <summary>
        /// Uses the same packing with the time added: "1/2/3 4:5:6" gives 1*10000000000 +
        /// 2*100000000 + 3*1000000 + 4*10000 + 5*100 + 6 = 10203040506. Null or empty gives 0.
        /// </summary>
        private long parseYMDHMS(string strYMDHMS)
        {
            if (strYMDHMS == null || strYMDHMS == "")
            {
                return 0;
            }
            Match ma = Regex.Match(strYMDHMS, @"(\d+)/(\d+)/(\d+)\s+(\d+):(\d+):(\d+)");
            return Int64.Parse(ma.Groups[1].Value) * 10000000000 +
                   Int64.Parse(ma.Groups[2].Value) * 100000000 +
                   Int64.Parse(ma.Groups[3].Value) * 1000000 +
                   Int64.Parse(ma.Groups[4].Value) * 10000 +
                   Int64.Parse(ma.Groups[5].Value) * 100 +
                   Int64.Parse(ma.Groups[6].Value);
        }


        /// <summary>
        /// Loads order states for the given office codes into _orderStateMap through a
        /// progress-window worker. The codes reach the worker through _UniKCdList, and arraySize is
        /// not read. Unlike the other progress-window calls, this one does not apply _progresshide.
        /// </summary>
        public int BPsDownloadOrderStateInfo(int[] UniKCdList, int arraySize, out string errorMessage)
        {
            errorMessage = null;
            _UniKCdList = UniKCdList;

            if (!_ctx.IsAuthenticated)
            {
                return (int)DsamResultCode.NotInitialized;
            }

            ProgressForm progressForm = null;
            try
            {
                progressForm = new ProgressForm();
                progressForm.ParentWnd = _parentWnd;
                progressForm.CanCancel = false;
                progressForm.ReportProgressMessage("事業所情報を取得中です。しばらくお待ちください...");
                progressForm.Text = _progressWndText;
                // 重いので、別スレッドで処理する
                progressForm.RunWorker(new DoWorkEventHandler(BPsDownloadOrderStateInfoProc));

                switch (progressForm.DialogResult)
                {
                    case DialogResult.Abort:
                        throw new DsamException("別スレッドの処理で例外が発生しました", progressForm.Error);
                    case DialogResult.OK:
                        var ret = progressForm.Result as ResultBase;
                        errorMessage = ret.ErrMessage;
                        return (int)ret.ErrCode;
                }
                throw new InvalidOperationException();
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return (int)DsamResultCode.ClientException;
            }
            finally
            {
                if (progressForm != null) progressForm.Dispose();
            }
        }

        /// <summary>
        /// Rebuilds _orderStateMap, _JSettingsMap and the year range from scratch on each call.
        /// Settings are fetched one code at a time, and the first failure ends the run, returning
        /// that code and message.
        /// </summary>
        private void BPsDownloadOrderStateInfoProc(object sender, DoWorkEventArgs e)
        {
            // The worker must be started by a ProgressForm; any other sender throws before any
            // cached state is reset.
            if (!(sender is ProgressForm))
            {
                throw new ArgumentException(nameof(sender));
            }

            string errmsg = null;

            // These start values mean any year in the response narrows the range. If no states
            // come back, the range stays 9999 to 0.
            _yearMin = 9999;
            _yearMax = 0;

            _orderStateMap.Clear();
            _JSettingsMap.Clear();

            // Download Jigyosho settings and collect those with handlingType 0 or 1
            List<string> handlingType2 = new List<string>();
            int ret;
            foreach (int UniKCd in _UniKCdList)
            {
                BPS_JigyoshoSettings jSettings;
                ret = BPsDownloadJigyoshoSettings(UniKCd, out jSettings, out errmsg);
                if (ret != (int)DsamResultCode.Succeeded)
                {
                    e.Result = new SimpleResult { ErrCode = (DsamResultCode)ret, ErrMessage = errmsg };
                    return;
                }
                if (jSettings.HandlingClass >= 0 && jSettings.HandlingClass <= 1)
                {
                    handlingType2.Add(UniKCd.ToString());
                }
            }

            // Download list of State and Book-Counter from the collected jigyosho.
            List<BPS_OrderState> list;
            // The selected codes go as strings in one request, and the returned list fills the map
            // below.
            ret = BPsDownloadStateAndCount(handlingType2, out list, out errmsg);
            if (ret != (int)DsamResultCode.Succeeded)
            {
                e.Result = new SimpleResult { ErrCode = (DsamResultCode)ret, ErrMessage = errmsg };
                return;
            }

            int lastUniKCd = 0;
            List<BPS_OrderState> stateList = new List<BPS_OrderState>();
            // Consecutive entries with the same UniKCd form one map entry, so the list is expected
            // to arrive grouped by UniKCd. For example, codes 5, 5, 7 give an entry for 5 with two
            // states and an entry for 7 with one.
            foreach (BPS_OrderState state in list)
            {
                // UniCodeが変わる時点で、保存する
                if (state.UniKCd != lastUniKCd)
                {
                    if (stateList.Count > 0)
                    {
                        // Stores the finished run under the previous code. The count check skips
                        // the empty list that exists before the first entry.
                        _orderStateMap.Add(lastUniKCd, stateList);
                        stateList = null;
                    }
                    stateList = new List<BPS_OrderState>();
                }

                // Collecting MIN and MAX of 業務年度
                if (state.Year < _yearMin)
                {
                    _yearMin = state.Year;
                }

                if (state.Year > _yearMax)
                {
                    _yearMax = state.Year;
                }

                stateList.Add(state);
                lastUniKCd = state.UniKCd;
            }

            // Last processing
            if (lastUniKCd != 0 && stateList.Count > 0)
            {
                // The loop stores a run only when the code changes, so the final run is added here
                // after the loop ends.
                _orderStateMap.Add(lastUniKCd, stateList);
            }

            e.Result = new SimpleResult { ErrCode = DsamResultCode.Succeeded, ErrMessage = errmsg };
            return;
        }
    }
}
