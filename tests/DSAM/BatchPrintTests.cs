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
    }
}
