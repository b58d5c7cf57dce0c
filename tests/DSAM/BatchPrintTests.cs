using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using DsamWebApi;
using Evnevo.DSAM;
using Evnevo.DSAM.Constants;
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
    }
}
