using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using DsamWebApi;
using Evnevo.DSAM;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Utilities;
using Evnevo.DSAM.Web;
using Xunit;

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
                var ctx = (DsamContext)typeof(DSAccess).GetField("_ctx", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ds);
                Assert.Equal(DsamResultCode.Succeeded, ctx.Authenticate().ErrCode);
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

        static void RunProc(DSAccess ds, string proc)
        {
            typeof(DSAccess).GetMethod(proc, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(ds, new object[] { null, new DoWorkEventArgs(null) });
        }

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

        // D16: the PDFs of an order, sent over SOAP as BPsUploadRepPdfFiles sends a sub-order's zip, are listed
        // with their page counts (all, or one sub-order) and downloaded (one by URI, or a sub-order's all) equal
        // to those sent; an order with no PDFs gives no list.
        [Fact]
        public void WorkPdfsRoundTrip()
        {
            var ds = Session();
            var pdfs = new Dictionary<string, byte[]>
            {
                { "S1_9001.pdf", System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 first") },
                { "S1_9002.pdf", System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 second") },
                { "S2_9001.pdf", System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 third") },
            };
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
                var units = pdfs.Keys.Where(f => f.StartsWith("S" + sub)).Select(f => new OrderSubNoListUnit { Order_sub_no = sub, Filename = f, Page_count = f.Length }).ToList();
                using (var client = new ClientHelper<IACCClient>(ClientFactory.CreateIACCClient))
                {
                    Assert.Equal(DsamResultCode.Succeeded, client.Client.BatchPrintSendData(Context(ds), zip.ToArray(), 77, JsonUtil.SerializeToString(units)).ErrCode);
                }
            }

            string err;
            BPR_PDFList[] list;
            Assert.Equal(0, ds.BPrDownloadWorkPDFList(12345, 77, null, out list, out err));
            Assert.Equal(new[] { 1, 1, 2 }, list.Select(l => l.order_sub_no));
            Assert.All(list, l => Assert.Equal(77, l.order_no));
            Assert.Equal(new[] { 11, 11, 11 }, list.Select(l => l.page_count));
            Assert.Equal(0, ds.BPrDownloadWorkPDFList(12345, 77, 2, out list, out err));
            var work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dsam-bp-" + Guid.NewGuid().ToString("N"))).FullName;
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

        static DsamContext Context(DSAccess ds)
        {
            return (DsamContext)typeof(DSAccess).GetField("_ctx", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ds);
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

        static BPR_Order[] DownloadOrders(DSAccess ds, int from, int to)
        {
            typeof(DSAccess).GetField("_Findinfo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ds, new BPR_FindInfo { SCodeFrom = from, SCodeTo = to, SName = "", OrderdayFrom = "", OrderdayTo = "", PrintdayFrom = "", PrintdayTo = "", ShidoKbn = "" });
            RunProc(ds, "BPrDownloadOrdersProc");
            return (BPR_Order[])typeof(DSAccess).GetField("_BPrOrders", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ds);
        }
    }
}
