/*
 * Exercises the MLCL component against a local journal API server. The fixture starts that server
 * on a free port. Its Init rewrites the component's config file beside its assembly with a base
 * URL and SplitSize1 of 2, then calls MLCLAccess.Init. Send uploads entries through SendResults,
 * then polls the server's recorded blocks under a lock on Blocks until every entry of that call
 * has arrived. One fixture and one server serve all tests of the class, so entries from earlier
 * tests stay on the server; the helpers therefore match entries by their own ids or remarks.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Evnevo.MLCL;
using Evnevo.MLCL.ComDef;
using Evnevo.MLCL.Models.MLCL;
using MlAccStub;
using Xunit;

namespace Evnevo.Tests.MLCL
{
    // Starts the journal API stand-in on a free port; each test points Evnevo.MLCL.config at a base
    // URL and initializes the component through MLCLAccess.Init, as the host does.
    public sealed class MlclFixture : IDisposable
    {
        public readonly MlAccServer Server;
        public readonly int Port;
        /// <summary>
        /// The file sits next to the MLCLAccess assembly, where the component reads its settings.
        /// Dispose deletes it.
        /// </summary>
        readonly string _config = Path.Combine(Path.GetDirectoryName(typeof(MLCLAccess).Assembly.Location), "Evnevo.MLCL.config");

        public MlclFixture()
        {
            Port = FreePort();
            Server = new MlAccServer(Port);
            Server.Start();
        }

        /// <summary>
        /// Binds port 0, reads the assigned port and releases it at once. The port is free only at
        /// that moment; the refused-connection case uses a fresh one that nothing listens on.
        /// </summary>
        public static int FreePort()
        {
            var l = new TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public MLCLAccess Init(string baseUrl)
        {
            // Overwrites the config on every call, so each Init picks up the given base URL.
            // SplitSize1 = 2 sets the block size checked in the upload test.
            File.WriteAllText(_config,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                $"<add key=\"MlAccWebApiUrl\" value=\"{baseUrl}\" /><add key=\"SplitSize1\" value=\"2\" />" +
                "</appSettings></configuration>");
            var ml = new MLCLAccess();
            // Init must report OK with an empty message, or the test fails here before any request
            // is made.
            Assert.Equal(MLCLErrCode.OK, ml.Init("TEST", MLCLLogLv.Lv1, out string err));
            Assert.Equal("", err);
            return ml;
        }

        public string Url => $"http://127.0.0.1:{Port}/api/";

        public void Dispose()
        {
            Server.Dispose();
            File.Delete(_config);
        }
    }

    public class MlclTests : IClassFixture<MlclFixture>
    {
        readonly MlclFixture f;
        /// <summary>
        /// Static, so every test's entries share one owner and one passbook id; the passbook list
        /// given to SendResults uses the same pair.
        /// </summary>
        static readonly Guid Owner = Guid.NewGuid(), Passbook = Guid.NewGuid();

        public MlclTests(MlclFixture fixture)
        {
            f = fixture;
        }

        /// <summary>
        /// Builds an entry with the same amount on the debit and credit sides. Passing a passbook
        /// id other than Passbook leaves the entry with no matching passbook record.
        /// </summary>
        static MLCLSwkInfo Swk(string remark, string dr, string cr, long kin, Guid? passbook = null) => new MLCLSwkInfo
        {
            DatId = Guid.NewGuid(), OwnerId = Owner, PassbookId = passbook ?? Passbook, DealingType = 2,
            DealingRemarks = remark, DRKnjKmkName = dr, CRKnjKmkName = cr, DRKin = kin, CRKin = kin, TorihikiDate = 20240410,
        };

        // Sends through SendResults and waits until the stand-in holds all entries of the call.
        MlAccJournalEntry[][] Send(MLCLAccess ml, params MLCLSwkInfo[] swks)
        {
            // The period start here is expected back as KishuDate on every uploaded entry.
            var data = new MLCLDataInfo { KishuDate = 20240401, KimatsuDate = 20250331, Gyoshu = 7 };
            var passbooks = new[] { new MLCLPassbookInfo { OwnerSid = Owner, PassbookSid = Passbook, PassbookName = "Main", AccountNo = "1234567", OfflineBankCode = 9 } };
            Assert.Equal(MLCLErrCode.OK, ml.SendResults(ref data, passbooks, 1, swks, swks.Length, out string err));
            var ids = swks.Select(s => s.DatId).ToList();
            // Up to 500 polls 20 ms apart, about ten seconds, before giving up with
            // TimeoutException.
            for (int i = 0; i < 500; i++)
            {
                lock (f.Server.Blocks)
                {
                    // A block belongs to this call if any of its entries has one of the call's
                    // ids. Matching blocks are copied while the lock is held.
                    var blocks = f.Server.Blocks.Where(b => ids.Contains(b[0].DatId) || b.Any(e => ids.Contains(e.DatId))).Select(b => b.ToArray()).ToArray();
                    // Returns only when the matched blocks hold exactly as many entries as were
                    // sent.
                    if (blocks.Sum(b => b.Length) == swks.Length)
                    {
                        return blocks;
                    }
                }
                Thread.Sleep(20);
            }
            throw new TimeoutException("the entries did not reach the stand-in");
        }

        [Fact]
        public void SendResultsUploadsEntriesInBlocksOfSplitSize1WithOneSendUnit()
        {
            var ml = f.Init(f.Url);
            var swks = new[] { Swk("S1", "A", "B", 1), Swk("S2", "A", "B", 2), Swk("S3", "A", "B", 3), Swk("S4", "A", "B", 4), Swk("S5", "A", "B", 5, Guid.NewGuid()) };
            // No Term here: it aborts an upload worker still finishing its last response.
            var blocks = Send(ml, swks);

            // With SplitSize1 at 2, five entries go up as 2 + 2 + 1.
            Assert.Equal(new[] { 2, 2, 1 }, blocks.Select(b => b.Length));
            var all = blocks.SelectMany(b => b).ToArray();
            Assert.Equal(swks.Select(s => s.DatId), all.Select(e => e.DatId));
            // SendAddNo numbers the entries from 1 to 5 across blocks in sending order, while
            // every block shares one non-empty SendUnitId.
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, all.Select(e => e.SendAddNo));
            Assert.Single(all.Select(e => e.SendUnitId).Distinct());
            Assert.NotEqual(Guid.Empty, all[0].SendUnitId);
            // Entry, passbook and company data are merged; an entry whose passbook is not given is
            // sent with blank passbook fields.
            Assert.Equal(new long[] { 1, 2, 3, 4, 5 }, all.Select(e => e.DRKin));
            Assert.All(all, e => Assert.Equal(20240401, e.KishuDate));
            Assert.All(all.Take(4), e => Assert.Equal(("Main", "1234567", 9L), (e.PassbookName, e.AccountNo, e.OfflineBankCode)));
            // The fifth entry was given a new passbook id, so its passbook fields come back blank
            // and zero.
            Assert.Equal(("", "", 0L), (all[4].PassbookName, all[4].AccountNo, all[4].OfflineBankCode));
        }

        [Fact]
        public void PresumeRequestAnswersCandidatesFromSentEntriesSortedBySeqNumThenPriority()
        {
            var ml = f.Init(f.Url);
            // These four sent entries are the history from which the presume candidates below are
            // drawn.
            Send(ml, Swk("P-GAS", "水道光熱費", "普通預金", 1), Swk("P-GAS", "水道光熱費", "普通預金", 2), Swk("P-GAS", "通信費", "現金", 3),
                Swk("P-RENT", "地代家賃", "普通預金", 4));
            // PresumeRequest is called on the IMLCLModel taken from ServiceLocator after Init, not
            // on MLCLAccess.
            var model = ServiceLocator.Instance.GetInstance<IMLCLModel>();
            var requests = new[]
            {
                new MLCLPresumeRequest { SeqNum = 3, DealingType = 2, DealingRemarks = "P-NONE" },
                new MLCLPresumeRequest { SeqNum = 1, DealingType = 2, DealingRemarks = "P-GAS" },
                new MLCLPresumeRequest { SeqNum = 2, DealingType = 2, DealingRemarks = "P-RENT" },
            };
            // The first argument, 2, is the most candidates kept per request row.
            model.PresumeRequest(2, requests, out MLCLPresumeResult[] results, 0);

            // P-GAS: 水道光熱費 ×2 and 普通預金 ×2 (tie, by name), 現金/通信費 ×1 cut by MaxCount 2.
            Assert.Equal(new[] { "1 1 普通預金", "1 2 水道光熱費", "2 1 地代家賃", "2 2 普通預金", "3 0 " },
                results.Select(r => $"{r.SeqNum} {r.Priority} {r.KmkName}"));
            Assert.All(results, r => Assert.Equal(0, r.PresumeErrorCode));
            // One presume id per request row, shared by its candidates.
            Assert.Equal(results[0].PresumeId, results[1].PresumeId);
            // Three distinct ids for the three request rows.
            Assert.Equal(3, results.Select(r => new Guid(r.PresumeId)).Distinct().Count());
            Assert.DoesNotContain(Guid.Empty, results.Select(r => new Guid(r.PresumeId)));
        }

        [Fact]
        public void PresumeRequestFailuresGiveOneEmptyRowPerRequestWithTheErrorCode()
        {
            var requests = new[]
            {
                new MLCLPresumeRequest { SeqNum = 2, DealingRemarks = "X" },
                new MLCLPresumeRequest { SeqNum = 1, DealingRemarks = "Y" },
            };
            // Runs one PresumeRequest against the given URL and calls Term. It checks that every
            // row is empty and returns the distinct error codes; each case expects exactly one.
            int[] Codes(string url, int maxCount)
            {
                var ml = f.Init(url);
                ServiceLocator.Instance.GetInstance<IMLCLModel>().PresumeRequest(maxCount, requests, out MLCLPresumeResult[] results, 0);
                ml.Term();
                // Rows come back sorted by SeqNum, although the requests were given as 2, 1.
                Assert.Equal(new[] { 1, 2 }, results.Select(r => r.SeqNum));
                Assert.All(results, r => Assert.Equal((0, "", Guid.Empty), (r.Priority, r.KmkName, new Guid(r.PresumeId))));
                return results.Select(r => r.PresumeErrorCode).Distinct().ToArray();
            }

            // The server's errcode (2: GetMaxNum below 1), an HTTP status, and 800 + the
            // WebExceptionStatus of a refused connection (ConnectFailure = 2).
            Assert.Equal(new[] { 2 }, Codes(f.Url, 0));
            // A path under the server that it does not serve gives the HTTP status 404 as the
            // code.
            Assert.Equal(new[] { 404 }, Codes($"http://127.0.0.1:{f.Port}/api/none/", 3));
            // A freshly freed port has no listener, so the connection is refused.
            Assert.Equal(new[] { 802 }, Codes($"http://127.0.0.1:{MlclFixture.FreePort()}/api/", 3));
        }
    }
}
