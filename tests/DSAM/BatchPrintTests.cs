using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using DsamWebApi;
using Evnevo.DSAM;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Utilities;
using Evnevo.DSAM.Web;
using Xunit;
using static Evnevo.Tests.DSAM.DsamWebApiTests;

namespace Evnevo.Tests.DSAM
{
    // The batch-print jobs against the batch-print API stand-in (BPWebApiUrl, served by stubs/DsamWebApi).
    public class BatchPrintTests : IClassFixture<DsamWebApiFixture>
    {
        readonly DsamWebApiFixture _fx;

        public BatchPrintTests(DsamWebApiFixture fx) { _fx = fx; }

        // The host's part: the session values, SetProxyInfo (loads Evnevo.DSAM.config), then the login
        // AuthenticateProc runs inside the progress dialog.
        static DSAccess Session(bool login = true)
        {
            var ds = new DSAccess();
            ds.SetKikCd(12345);
            ds.SetUserId("yamada");
            ds.SetPassword("pass1234");
            ds.SetAccSerialNumber("SER-0001");
            ds.SetProductCd("MA1");
            var proxy = new ProxyInfo { UseProxy = false };
            string err;
            Assert.Equal(0, ds.SetProxyInfo(ref proxy, out err));
            if (login)
            {
                Assert.Equal(DsamResultCode.Succeeded, Context(ds).Authenticate().ErrCode);
            }
            return ds;
        }

        // D18: the findings written for one batch process class are read back; another class has none.
        [Fact]
        public void PrecheckFindingsRoundTrip()
        {
            var ds = Session();
            var head = new BPS_FindingsHead { BatchProc = 2, ExecDate = 20240501, ExecTime = 93000, PrevResp = 1, Count = 2 };
            var body = new[]
            {
                new BPS_FindingsBody { UniKCd = 9001, MA1JCode = "J0001", KnyName = "北町医院", EdDate = 20240331, OrderKind = 1, ProcKbn = 2, ReportKind = 3, FindingCode = 101, OrgMessage = "期末残高が一致しません" },
                new BPS_FindingsBody { UniKCd = 9002, MA1JCode = "J0002", KnyName = "南町商店", EdDate = 20231231, OrderKind = 2, ProcKbn = 1, ReportKind = 5, FindingCode = 204, OrgMessage = "未処理の仕訳があります" },
            };
            string err;
            Assert.Equal(0, ds.BPsUpdatePrecheckFindings(2, head, body, body.Length, out err));

            BPS_FindingsHead readHead;
            BPS_FindingsBody[] readBody;
            Assert.Equal(0, ds.BPsDownloadPrecheckFindings(2, out readHead, out readBody, out err));
            Assert.Equal(head, readHead);
            Assert.Equal(body, readBody);

            Assert.Equal(0, ds.BPsDownloadPrecheckFindings(3, out readHead, out readBody, out err));
            Assert.Empty(readBody);
        }

        // Without a login the pre-check calls answer 903 and send nothing.
        [Fact]
        public void PrecheckNeedsLogin()
        {
            var ds = Session(login: false);
            string err;
            BPS_FindingsHead head;
            BPS_FindingsBody[] body;
            Assert.Equal(903, ds.BPsDownloadPrecheckFindings(7, out head, out body, out err));
            Assert.Equal(903, ds.BPsUpdatePrecheckFindings(7, new BPS_FindingsHead { BatchProc = 7 }, new BPS_FindingsBody[0], 0, out err));
            Assert.Equal(0, Session().BPsDownloadPrecheckFindings(7, out head, out body, out err));
            Assert.Empty(body);
        }

        // The jobs that run inside the progress dialog, whose form Mono cannot load (WPF): the test stores the
        // input as the host's call does (_BPrSettings) and runs the job's DoWork procedure as the form would.
        static readonly FieldInfo Settings = typeof(DSAccess).GetField("_BPrSettings", BindingFlags.NonPublic | BindingFlags.Instance);

        // D16: the general settings written by one session are what the next session downloads.
        [Fact]
        public void GeneralSettingsRoundTrip()
        {
            var settings = new BPR_GeneralSettings
            {
                OutputMotocho = true, OutputGetKes = false, OutputAoiro = true, OutputKakutei = true, OutputShohizei = false,
                OutputBunseki = true, RetentionDays = 45, AllowMemberBatchPrint = true, BannerText = "3月分は20日締め",
            };
            var writer = Session();
            Settings.SetValue(writer, settings);
            RunProc(writer, "BPrUpdateGeneralSettingsProc");

            var reader = Session();
            RunProc(reader, "BPrDownloadGeneralSettingsProc");
            Assert.Equal(settings, (BPR_GeneralSettings)Settings.GetValue(reader));
        }

        // D16: BPrUpdatePrinterGroup sends one group; another session's BPrGetPrinterGroup downloads all groups
        // and finds it by type (the "256" source bin travels as -1); an unknown type gives no group.
        [Fact]
        public void PrinterGroupRoundTrip()
        {
            var tray = new BPR_GrpPrinterTray { SeqNo = 1, ReportKind = 3, PageID = 2, TrayName = "トレイ1", SourceBin = "256" };
            var printer = new BPR_GrpPrinter { SeqNo = 1, PrinterName = "PR-01", TrayCount = 1, Trays = new List<BPR_GrpPrinterTray> { tray } };
            var group = new BPR_PrinterGroup { GroupType = 4, UseGroup = true, Printers = new List<BPR_GrpPrinter> { printer } };
            string err;
            Assert.Equal(0, Session().BPrUpdatePrinterGroup(4, group, out err));
            Assert.Equal(0, Session().BPrUpdatePrinterGroup(5, new BPR_PrinterGroup { GroupType = 5, Printers = new List<BPR_GrpPrinter>() }, out err));

            var reader = Session();
            BPR_PrinterGroup? read;
            Assert.Equal(0, reader.BPrGetPrinterGroup(4, out read, out err));
            Assert.True(read.Value.UseGroup);
            var p = Assert.Single(read.Value.Printers);
            Assert.Equal(new object[] { 1, "PR-01", 1 }, new object[] { p.SeqNo, p.PrinterName, p.TrayCount });
            Assert.Equal(tray, Assert.Single(p.Trays));
            Assert.Equal(0, reader.BPrGetPrinterGroup(6, out read, out err));
            Assert.Null(read);
        }

        // D17/D16: the PDFs of an order, each sub-order's zip sent over SOAP by BPsUploadRepPdfFiles (the second step
        // of BPsUploadOrder's procedure), are listed with their page counts (all, or one sub-order) and downloaded
        // (one by URI, or a sub-order's all) equal to those sent; an order with no PDFs gives no list.
        [Fact]
        public void WorkPdfsRoundTrip()
        {
            var ds = Session();
            var work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dsam-bp-" + Guid.NewGuid().ToString("N"))).FullName;
            var pdfs = new Dictionary<string, byte[]>
            {
                { "S1_9001.pdf", System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 first") },
                { "S1_9002.pdf", System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 second") },
                { "S2_9001.pdf", System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 third") },
            };
            var type = typeof(DSAccess);
            foreach (var sub in new[] { 1, 2 })
            {
                var zip = new MemoryStream();
                using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
                {
                    foreach (var pdf in pdfs.Where(f => f.Key.StartsWith("S" + sub)))
                    {
                        using (var s = archive.CreateEntry(pdf.Key).Open()) { s.Write(pdf.Value, 0, pdf.Value.Length); }
                    }
                }
                var path = Path.Combine(work, $"order{sub}.zip");
                File.WriteAllBytes(path, zip.ToArray());
                type.GetField("_zipPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ds, path);
                type.GetField("_order_no", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ds, 77);
                type.GetField("_orderSubNoList", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ds,
                    pdfs.Keys.Where(f => f.StartsWith("S" + sub)).Select(f => new OrderSubNoListUnit { Order_sub_no = sub, Filename = f, Page_count = f.Length }).ToList());
                var args = new object[] { null };
                Assert.Equal(0, (int)type.GetMethod("BPsUploadRepPdfFiles", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ds, args));
            }

            string err;
            BPR_PDFList[] list;
            Assert.Equal(0, ds.BPrDownloadWorkPDFList(12345, 77, null, out list, out err));
            Assert.Equal(new[] { 1, 1, 2 }, list.Select(l => l.order_sub_no));
            Assert.All(list, l => Assert.Equal(77, l.order_no));
            Assert.Equal(new[] { 11, 11, 11 }, list.Select(l => l.page_count));
            Assert.Equal(0, ds.BPrDownloadWorkPDFList(12345, 77, 2, out list, out err));
            try
            {
                string path;
                Assert.Equal(0, ds.BPrDownloadWorkPDFUnit(Assert.Single(list).fileuri, work, out path, out err));
                Assert.Equal(pdfs["S2_9001.pdf"], File.ReadAllBytes(path));

                string[] paths;
                Assert.Equal(0, ds.BPrDownloadWorkPDF(work, 12345, 77, 1, out paths, out err));
                Assert.Equal(2, paths.Length);
                Assert.All(paths, f => Assert.Equal(pdfs[Path.GetFileName(f)], File.ReadAllBytes(f)));
            }
            finally { Directory.Delete(work, true); }

            Assert.NotEqual(0, ds.BPrDownloadWorkPDFList(12345, 78, null, out list, out err));
        }

        // D16: the last print dates BPrUpdateLastPrintDate sends are the print records BPrDownloadAchievement
        // reads for the year-months asked (its DoWork procedure, as the form runs it; dates as yyyymmdd).
        [Fact]
        public void PrintRecordsRoundTrip()
        {
            var ds = Session();
            Func<string, int, string, BPR_MonthPrintInfo> month = (ym, ksan, last) => new BPR_MonthPrintInfo { YearMonth = ym, KessanFlag = ksan, LastPrintDate = last };
            string err;
            Assert.Equal(0, ds.BPrUpdateLastPrintDate(new[]
            {
                new BPR_JMonthPrintInfo { uni_k_cd = 9001, MonthPrintInfoList = new[] { month("2024/03/01", 1, "2024/04/15"), month("2024/04/01", 0, "2024/05/02") } },
                new BPR_JMonthPrintInfo { uni_k_cd = 9002, MonthPrintInfoList = new[] { month("2024/04/01", 0, "2024/05/01") } },
            }, out err));
            // a later print of the same month replaces its date
            Assert.Equal(0, ds.BPrUpdateLastPrintDate(new[] { new BPR_JMonthPrintInfo { uni_k_cd = 9002, MonthPrintInfoList = new[] { month("2024/04/01", 0, "2024/05/20") } } }, out err));

            var fields = typeof(DSAccess);
            fields.GetField("_From_YM", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ds, "2024/04");
            fields.GetField("_To_YM", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ds, "2024/06");
            RunProc(ds, "BPrDownloadAchievementProc");
            var read = (BPR_MonthAchieveInfo[])fields.GetField("_BPrMonthAchieveInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ds);
            Assert.Equal(new[] { "9001 20240401 0 20240502", "9002 20240401 0 20240520" },
                read.Select(r => $"{r.JCode} {r.YearMonth} {r.KessanFlag} {r.LastPrintDate}").OrderBy(r => r));
        }

        // D16: report settings written for two report kinds are read back per kind (BPrUpdateReportSettingsProc,
        // BPrDownloadReportSettingsProc, as the form runs them); a second write of a kind replaces it.
        [Fact]
        public void ReportSettingsRoundTrip()
        {
            var ds = Session();
            var type = typeof(DSAccess);
            var settings = type.GetField("_BPrRepSettings", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<int, int, BPR_ReportSettings> report = (kind, margin) => new BPR_ReportSettings
            {
                ReportKind = kind, LeftMargin1 = margin, TopMargin1 = 12, PrintDate = true, PrintDateStyle = 2, PrintHojoMotocho = 1, PaperType = 9,
                PrinterTrayArray = new[] { new BPR_PrinterTray { PageID = 1, PrinterName = "PR-01", TrayName = "トレイ2", SourceBin = "7" } },
            };
            settings.SetValue(ds, new[] { report(3, 10), report(5, 20) });
            RunProc(ds, "BPrUpdateReportSettingsProc");
            settings.SetValue(ds, new[] { report(5, 25) });
            RunProc(ds, "BPrUpdateReportSettingsProc");

            var reader = Session();
            type.GetField("_tyohyo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(reader, 5);
            RunProc(reader, "BPrDownloadReportSettingsProc");
            var read = Assert.Single((BPR_ReportSettings[])settings.GetValue(reader));
            Assert.Equal(new object[] { 5, 25, 12, true, 2, 1, 9 },
                new object[] { read.ReportKind, read.LeftMargin1, read.TopMargin1, read.PrintDate, read.PrintDateStyle, read.PrintHojoMotocho, read.PaperType });
            Assert.Equal(new[] { "1 PR-01 トレイ2 7" }, read.PrinterTrayArray.Select(t => $"{t.PageID} {t.PrinterName} {t.TrayName} {t.SourceBin}"));
        }

        // D16: orders sent as BPrUpdateOrderState sends them (BPrUpdateOrder, the first step of its DoWork) take
        // the office's next order numbers; a second send of an order replaces its row; BPrDownloadOrders (its
        // DoWork procedure) reads the rows back, only those of the branch codes asked.
        [Fact]
        public void OrdersRoundTrip()
        {
            var ds = Session();
            var type = typeof(DSAccess);
            var update = type.GetMethod("BPrUpdateOrder", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<string, int, string, BPR_Order> order = (scode, state, map) => new BPR_Order
            {
                SeqNo = 1, SCode = scode, SName = "支部" + scode, JCode = "J0001", JName = "北町医院", uni_k_cd = 9001, StDate = 20240401, EdDate = 20250331,
                TargetYear = "2024", NumOfMonths = 3, StartOfMonths = 1, EndOfMonths = 3, OrderKind = 10, State = state, PrintNum_GL = 2,
                ReportMap = map,
            };
            string map = "0001" + new string('0', 27), map2 = "00011" + new string('0', 26);
            Assert.Equal(0, (int)update.Invoke(ds, new object[] { order("501", 0, map), null }));
            Assert.Equal(0, (int)update.Invoke(ds, new object[] { order("502", 0, map), null }));
            var read = DownloadOrders(ds, 501, 502);
            Assert.Equal(2, read.Length);
            Assert.Equal(read[0].OrderNo + 1, read[1].OrderNo);

            var changed = order("501", 3, map2);
            changed.OrderNo = read[0].OrderNo;
            Assert.Equal(0, (int)update.Invoke(ds, new object[] { changed, null }));
            var row = Assert.Single(DownloadOrders(Session(), 501, 501));
            Assert.Equal(new object[] { read[0].OrderNo, 1, "501", "支部501", "J0001", 9001, 20240401, 20250331, "2024", 3, 10, 3, 2, map2 },
                new object[] { row.OrderNo, row.SeqNo, row.SCode, row.SName, row.JCode, row.uni_k_cd, row.StDate, row.EdDate, row.TargetYear, row.NumOfMonths, row.OrderKind, row.State, row.PrintNum_GL, row.ReportMap });
        }

        // D16: BPrAddPrintRecord's procedure sends a print record with its order; a fully output monthly order
        // also sets the state of its months (April-June of a fiscal year from April: order_status_4..6, 5 = skip).
        // BPrDownloadPrintRecords (its DoWork procedure) reads the record back; BPrDownloadState reads the states,
        // where a later closing order of the same period adds its state and leaves the months' states.
        [Fact]
        public void PrintRecordAndStateRoundTrip()
        {
            var ds = Session();
            var type = typeof(DSAccess);
            var map = "0001" + new string('0', 27);
            Func<int, BPR_Order> order = kind => new BPR_Order
            {
                OrderNo = 900, SeqNo = 1, SCode = "601", SName = "支部601", JCode = "J0101", JName = "東町医院", uni_k_cd = 9101, StDate = 20240401, EdDate = 20250331,
                TargetYear = "2024", NumOfMonths = 3, StartOfMonths = 1, EndOfMonths = 3, OrderKind = kind, State = 2, OutputCount = 2, OrderCount = 2, ReportMap = map,
            };
            var record = new BPR_PrintRecord
            {
                OrderNo = 900, SeqNo = 1, PrtNo = 1, SCode = "601", SName = "支部601", uni_k_cd = 9101, JCode = "J0101", JName = "東町医院",
                StDate = 20240401, EdDate = 20250331, TargetYear = "2024", PrintDateTime = "2024/07/01 10:00:00", ReportMap = map, PrintNum_GL = 2,
            };
            string err;
            Assert.Equal(0, ds.BPrAddPrintRecordProc(order(10), record, true, out err));

            type.GetField("_Findinfo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ds, new BPR_FindInfo { SCodeFrom = 601, SCodeTo = 601, SName = "", OrderdayFrom = "", OrderdayTo = "", PrintdayFrom = "", PrintdayTo = "", ShidoKbn = "" });
            RunProc(ds, "BPrDownloadPrintRecordsProc");
            var read = Assert.Single((BPR_PrintRecord[])type.GetField("_BPrPrtRecords", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ds));
            Assert.Equal(new object[] { 900, 1, 1, "601", "支部601", 9101, "J0101", 20240401, "2024/07/01 10:00:00", 2 },
                new object[] { read.OrderNo, read.SeqNo, read.PrtNo, read.SCode, read.SName, read.uni_k_cd, read.JCode, read.StDate, read.PrintDateTime, read.PrintNum_GL });

            Assert.Equal(0, ds.BPrAddPrintRecordProc(order(20), record, true, out err));
            type.GetField("_UniKCdList", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ds, new[] { 9101 });
            RunProc(ds, "BPrDownloadStateProc");
            var states = (Dictionary<int, List<OrderStates>>)type.GetField("_BPrOrderStateMap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ds);
            var s = Assert.Single(states[9101]);
            Assert.Equal(new[] { 20240401, 20250331, -1, -1, -1, 5, 5, 5, -1, -1, -1, -1, -1, -1, 5, -1 },
                new[] { s.kai_day_s, s.kai_day_e, s.order_status_1, s.order_status_2, s.order_status_3, s.order_status_4, s.order_status_5, s.order_status_6,
                    s.order_status_7, s.order_status_8, s.order_status_9, s.order_status_10, s.order_status_11, s.order_status_12, s.order_status_ksan, s.order_status_analys });
        }

        // D17: BPsSetSettings keeps the settings for BPsGetSettings and sends the society document, BPsUpdateReportSettings
        // the report settings. BPsDownloadSettings and BPsDownloadReportSettings read them back in procedures that begin
        // by requiring the progress form, which Mono cannot load (WPF), so the test reads through the calls they make.
        [Fact]
        public void SocietyAndReportSettingsAreSent()
        {
            var ds = Session();
            var mine = new BPS_Settings { R_BatchPrint = true, R_Report = new bool[8], R_Busu = new int[8], S_BatchPrint = true, S_Report = new bool[13], KamokuOption = 2, GH_Sheet2 = 4 };
            mine.R_Report[1] = true;
            mine.R_Busu[1] = 3;
            mine.S_Report[12] = true;
            string err;
            Assert.Equal(0, ds.BPsSetSettings(mine, out err));
            Assert.Equal(0, ds.BPsUpdateReportSettings(new[] { new BPS_ReportSettings { Report = 7, PaperSize = 9, LeftMgn1 = 15, DispDateTime = 2, DispJName = 1 } }, 1, out err));
            BPS_Settings kept;
            Assert.Equal(0, ds.BPsGetSettings(out kept, out err));
            Assert.Equal(new object[] { true, true, 3, true, 2 }, new object[] { kept.R_BatchPrint, kept.R_Report[1], kept.R_Busu[1], kept.S_Report[12], kept.KamokuOption });

            var ctx = Context(Session());
            var logs = new SafeList<Evnevo.DSAM.Mgrs.LogMgr.stLogData>();
            var client = ClientFactory.CreateBatchPrintRestClient();
            var doc = JsonUtil.Deserialize<RengokaiShokokaiSettings>(client.GetSocietyBatchPrint(ctx, ref logs).Result).ShokokaiBatchPrint;
            Assert.Equal(new[] { 1, 1, 3, 1, 1, 2, 4 }, new[] { doc.rengo_select_batchprint, doc.rengo_GL_ksan, doc.rengo_printnum_GL_ksan,
                doc.shokokai_select_batchprint, doc.shokokai_CTR, doc.ledger_target_kamoku, doc.BPBX_out_sheet2 });
            var report = Assert.Single(JsonUtil.Deserialize<List<PrintReport>>(client.GetPrintReport(ctx, 0, 7, ref logs).Result));
            Assert.Equal(new[] { 7, 9, 15, 1, 2, 1 }, new[] { report.tyohyo, report.paper_size, report.margin_left1, report.day_print, report.day_type, report.knynm_print });
        }

        // D17: the steps of BPsDownloadOrderStateInfo's procedure (which requires the progress form): each client's
        // settings (BPsDownloadJigyoshoSettings, kept for BPsGetJSettings), then its states per period joined with the
        // period's journal counts and the client's master row; a state of 12 (report failed) reads as 9.
        [Fact]
        public void OrderStatesJoinJournalCountsAndClientSettings()
        {
            var ds = Session();
            DownloadMasters(ds);
            string err;
            BPS_JigyoshoSettings js, cached;
            Assert.Equal(0, ds.BPsDownloadJigyoshoSettings(9001, out js, out err));
            Assert.Equal(new[] { true, true, false, true, false, true, false, true },
                new[] { js.R_BatchPrint, js.AllowMotocho, js.AllowGetKes, js.AllowAoiro, js.AllowKakutei, js.AllowShohizei, js.AllowBunseki, js.ProvideOnlyKessan });
            Assert.Equal(0, ds.BPsGetJSettings(9001, out cached, out err));
            Assert.Equal(js, cached);

            var type = typeof(DSAccess);
            var states = new List<OrderStates> { new OrderStates { uni_k_cd = 9001, kai_day_s = 20240101, kai_day_e = 20241231, order_status_1 = 4, order_status_2 = 12, order_status_3 = 9,
                order_status_4 = -1, order_status_5 = -1, order_status_6 = -1, order_status_7 = -1, order_status_8 = -1, order_status_9 = -1, order_status_10 = -1,
                order_status_11 = -1, order_status_12 = -1, order_status_ksan = -1, order_status_analys = -1 } };
            Assert.Equal(0, (int)type.GetMethod("BPsUpdateBPStates", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ds, new object[] { 1, states, null }));
            var args = new object[] { new List<string> { "9001" }, null, null };
            Assert.Equal(0, (int)type.GetMethod("BPsDownloadStateAndCount", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ds, args));
            var s = Assert.Single((List<BPS_OrderState>)args[1]);
            Assert.Equal(new object[] { 9001, 2024, 20240101, 20241231, "K001", "青空商店", 1 }, new object[] { s.UniKCd, s.Year, s.StDate, s.EdDate, s.KnyCd, s.KnyName, s.ShidoKubun });
            Assert.Equal(new[] { 4, 9, 9, -1 }, s.BPState.Take(4));
            Assert.Equal(new[] { 31, 28, 40, 35, 0 }, s.SwkCount.Take(5));
        }

        // D17: BPsUploadBPOrder (the first step of BPsUploadOrder's procedure) sends an order's rows and gets the office's
        // next order number; BPrDownloadOrders reads the rows back with their report map and copies.
        [Fact]
        public void UploadedOrderTakesTheNextOrderNumber()
        {
            var ds = Session();
            var upload = typeof(DSAccess).GetMethod("BPsUploadBPOrder", BindingFlags.NonPublic | BindingFlags.Instance);
            var map = "0001" + new string('0', 27);
            Func<int, BPS_Order> order = seq => new BPS_Order
            {
                UniKCd = 9001, StDate = 20240101, EdDate = 20241231, KshCode = "0012-0034", KnyCd = "K001", KnyName = "青空商店", OrderSeqNo = seq, Kessan = "2024",
                NumOfMonths = 3, Month1 = 1, Month2 = 3, OrderDate = 20240415, OrderTime = 930, OrderKind = 10, OrderDetail = "", NumOfReports = 1, ReportMap = map,
                RepCopies = Enumerable.Range(0, 31).Select(i => i == 3 ? 2 : 0).ToArray(),
            };
            var first = new object[] { "701", "支部701", new[] { order(1), order(2) }, 0, null };
            Assert.Equal(0, (int)upload.Invoke(ds, first));
            var second = new object[] { "701", "支部701", new[] { order(1) }, 0, null };
            Assert.Equal(0, (int)upload.Invoke(ds, second));
            Assert.Equal((int)first[3] + 1, (int)second[3]);

            var rows = DownloadOrders(ds, 701, 701);
            Assert.Equal(new[] { $"{first[3]} 1", $"{first[3]} 2", $"{second[3]} 1" }, rows.Select(r => $"{r.OrderNo} {r.SeqNo}"));
            Assert.All(rows, r => Assert.Equal(new object[] { "701", 9001, map, 2 }, new object[] { r.SCode, r.uni_k_cd, r.ReportMap, r.PrintNum_GL }));
        }

        static BPR_Order[] DownloadOrders(DSAccess ds, int from, int to)
        {
            typeof(DSAccess).GetField("_Findinfo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ds, new BPR_FindInfo { SCodeFrom = from, SCodeTo = to, SName = "", OrderdayFrom = "", OrderdayTo = "", PrintdayFrom = "", PrintdayTo = "", ShidoKbn = "" });
            RunProc(ds, "BPrDownloadOrdersProc");
            return (BPR_Order[])typeof(DSAccess).GetField("_BPrOrders", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ds);
        }
    }
}
