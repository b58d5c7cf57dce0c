/*
 * Runs the tablet-accounting client TabKaiAccess against a local stub server. Every call is a
 * Begin/End pair. Begin starts the request, and its completion is posted to the
 * SynchronizationContext of the thread that called Begin. Until that completion has run, End
 * returns ParameterError, and after that it hands out the result once. The tests install HostLoop
 * as that context, call Begin, then keep calling End while pumping the queue, up to 30 seconds.
 * The fixture's server records what the Send calls stored, and the tests read it back through Sent
 * and Posts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Evnevo.DSAM;
using Evnevo.DSAM.ComDef.TabletKaikei;
using Evnevo.DSAM.Constants;
using TabKaiApi;
using Xunit;

namespace Evnevo.Tests.DSAM
{
    // Starts the tablet-accounting API stand-in on a free port with the sample office 12345 of
    // stubs/TabKaiApi/data and writes Evnevo.DSAM.config next to the tests, as the host installs it.
    public sealed class TabKaiApiFixture : IDisposable
    {
        public readonly TabKaiApiServer Server;
        /// <summary>
        /// Used to read the receipt image the stub serves, to compare it with the saved file.
        /// </summary>
        public readonly string DataDir;
        readonly string _config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Evnevo.DSAM.config");

        public TabKaiApiFixture()
        {
            // The OS picks a free loopback port, which is freed again for the stub server to bind.
            var l = new TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            DataDir = Path.Combine(DsamWebApiFixture.RepoDir, "stubs", "TabKaiApi", "data");
            Server = new TabKaiApiServer(port, DataDir);
            Server.Start();
            File.WriteAllText(_config,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                $"<add key=\"TabkaiWebApiUrl\" value=\"{Server.BaseUrl}\" />" +
                "<add key=\"Timeout\" value=\"00:00:30\" />" +
                "</appSettings></configuration>");
        }

        public void Dispose()
        {
            Server.Dispose();
            File.Delete(_config);
        }
    }

    /// <summary>
    /// Each test opens its own TabKaiAccess and ends it with Term, because after Term the object
    /// refuses calls; all calls use office KikCd and the tablet login tab01/pass01.
    /// </summary>
    public class TabKaiAccessTests : IClassFixture<TabKaiApiFixture>
    {
        const int KikCd = 12345;
        readonly TabKaiApiFixture _fx;

        public TabKaiAccessTests(TabKaiApiFixture fx) { _fx = fx; }

        // The host's part: Init, and no proxy (the stand-in is local).
        static TabKaiAccess Open()
        {
            var tab = new TabKaiAccess();
            tab.Init("19");
            var proxy = new ProxyInfo { UseProxy = false };
            tab.SetProxyInfo(ref proxy);
            return tab;
        }

        // The host's window thread: what is posted to its synchronisation context waits in its queue
        // until the thread pumps its messages. (Mono's WinForms context posts every callback to one
        // hidden control owned by the first thread that used it, so a test thread cannot pump it.)
        sealed class HostLoop : SynchronizationContext
        {
            /// <summary>
            /// Posted callbacks wait here in order until Pump runs them on the pumping thread.
            /// </summary>
            readonly System.Collections.Concurrent.BlockingCollection<Tuple<SendOrPostCallback, object>> _queue =
                new System.Collections.Concurrent.BlockingCollection<Tuple<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state) { _queue.Add(Tuple.Create(d, state)); }

            /// <summary>
            /// Only Post is queued; Send runs the callback at once on the caller's thread.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state) { d(state); }

            /// <summary>
            /// Returning this means any copy taken of the context still feeds the same queue.
            /// </summary>
            public override SynchronizationContext CreateCopy() { return this; }

            public void Pump()
            {
                Tuple<SendOrPostCallback, object> m;
                // Waits up to 10 ms for one message and runs at most one per call, so the caller's
                // loop checks End between messages.
                if (_queue.TryTake(out m, 10)) { m.Item1(m.Item2); }
            }
        }

        // Begin on the host's thread, then End until the call has finished while the thread pumps its
        // messages: the completion is posted to the synchronisation context of the thread that called Begin.
        static int Call(Func<int> begin, Func<int> end)
        {
            // The previous context is restored in finally, leaving the test thread as it was.
            var old = SynchronizationContext.Current;
            var loop = new HostLoop();
            SynchronizationContext.SetSynchronizationContext(loop);
            try
            {
                int rc = begin();
                // A nonzero code from Begin means nothing started, so it is returned without
                // polling End.
                if (rc != 0) { return rc; }
                var until = DateTime.Now.AddSeconds(30);
                // The loop stops on any code other than ParameterError, or after 30 seconds; in
                // that case ParameterError is what Call returns.
                while ((rc = end()) == (int)DsamResultCode.ParameterError && DateTime.Now < until)
                {
                    loop.Pump();
                }
                return rc;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(old);
            }
        }

        static string Str(Dictionary<string, object> row, string key)
        {
            // Converts a stored value to text with the invariant culture, so a number and its
            // string compare alike: 20240401 gives "20240401".
            return Convert.ToString(row[key], System.Globalization.CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ReadsEachTabletList()
        {
            var tab = Open();
            string err = null;

            // The locals start as null because the lambdas capture them, and End assigns them only
            // through its out parameters.
            TabKaiAccountInfo[] accounts = null;
            // The order and values are those of the stub data for client 2001.
            Assert.Equal(0, Call(() => tab.BeginGetAccountList(KikCd, "tab01", "pass01", 1, 2001), () => tab.EndGetAccountList(out accounts, out err)));
            Assert.Equal(new[] { "みどり銀行 本店 普通", "さくら信金 駅前 当座" }, accounts.Select(a => a.TabkaiKozName));
            Assert.Equal(new[] { 9001, 9002 }, accounts.Select(a => a.TabkaiKozId));
            Assert.Equal(new[] { 101, 102 }, accounts.Select(a => a.TabkaiKmkId));

            AccKaikeiKikanInfo[] kikan = null;
            Assert.Equal(0, Call(() => tab.BeginGetKaikeiKikanList(KikCd, "tab01", "pass01", 1, 2001), () => tab.EndGetKaikeiKikanList(out kikan, out err)));
            Assert.Equal(20240101, kikan.Single().StartDate);
            Assert.Equal(20241231, kikan.Single().EndDate);

            TabKaiKamokuInfo[] kamoku = null;
            Assert.Equal(0, Call(() => tab.BeginGetKamokuList(KikCd, "tab01", "pass01", 1, 2001), () => tab.EndGetKamokuList(out kamoku, out err)));
            Assert.Equal(new[] { 131, 811 }, kamoku.Select(k => k.KmkCode));
            Assert.Equal("消耗品費", kamoku[1].Name);
            Assert.Equal(205, kamoku[1].TabkaiKmkId);

            TabKaiKisyuZandakaInfo[] zandaka = null;
            Assert.Equal(0, Call(() => tab.BeginGetKisyuZandakaList(KikCd, "tab01", "pass01", 1, 2001), () => tab.EndGetKisyuZandakaList(out zandaka, out err)));
            Assert.Equal(350000m, zandaka.Single().DRKin);
            Assert.Equal(9001, zandaka.Single().TabkaiKozId);

            // ZeroLinkData 1, ZeroLinkStatus 1, ZEROLinkFirst 1: the first link is done
            var state = new ProcessStateInfo();
            Assert.Equal(0, Call(() => tab.BeginGetProcessState(KikCd, "tab01", "pass01", 1, 2001), () => tab.EndGetProcessState(out state, out err)));
            Assert.Equal((int)Evnevo.DSAM.Constants.TabletKaikei.TabKaiRenkeiStatus.FirstLinkDone, state.TabKaiRenkeiStatus);
            Assert.Equal(20240410, state.TabKaiLastImportDate);
            Assert.Equal(93000, state.TabKaiLastImportTime);
            // Ends the access object; after this, Begin calls return SystemProblem.
            tab.Term();
        }

        [Fact]
        public void JournalListHoldsTheEntriesOfTheYearRange()
        {
            var tab = Open();
            string err = null;
            TabKaiJournalInfo[] journals = null;
            // The year range 2024 to 2024 gives one entry; widening it to 2023 to 2025 gives
            // three, with event ids 501 to 503 in that order.
            Assert.Equal(0, Call(() => tab.BeginGetJournalList(KikCd, "tab01", "pass01", 1, 2001, 2024, 2024), () => tab.EndGetJournalList(out journals, out err)));
            var j = journals.Single();
            Assert.Equal(20240410, j.TorihikiDate);
            Assert.Equal(120000m, j.DRKin);
            Assert.Equal(10909m, j.CRShohizeiKin);
            Assert.Equal("山田商事", j.Torihikisaki);
            Assert.Equal(8, j.DRResId);

            Assert.Equal(0, Call(() => tab.BeginGetJournalList(KikCd, "tab01", "pass01", 1, 2001, 2023, 2025), () => tab.EndGetJournalList(out journals, out err)));
            Assert.Equal(new[] { 501, 502, 503 }, journals.Select(x => x.TabKaiEventId));
            tab.Term();
        }

        [Fact]
        public void EndBeforeTheCallHasFinishedIsAParameterError()
        {
            var tab = Open();
            TabKaiKamokuInfo[] kamoku;
            string err;
            // nothing begun
            Assert.Equal((int)DsamResultCode.ParameterError, tab.EndGetKamokuList(out kamoku, out err));

            var old = SynchronizationContext.Current;
            var loop = new HostLoop();
            SynchronizationContext.SetSynchronizationContext(loop);
            try
            {
                // Begin succeeds, but its completion is posted to this loop, and nothing pumps the
                // loop yet.
                Assert.Equal(0, tab.BeginGetKamokuList(KikCd, "tab01", "pass01", 1, 2001));
                // the completion waits for this thread's messages: not finished yet, and no second call meanwhile
                Thread.Sleep(500);
                // While the call is pending, End gives ParameterError and leaves kamoku null, and
                // a second Begin is refused with ParameterError.
                Assert.Equal((int)DsamResultCode.ParameterError, tab.EndGetKamokuList(out kamoku, out err));
                Assert.Null(kamoku);
                Assert.Equal((int)DsamResultCode.ParameterError, tab.BeginGetKamokuList(KikCd, "tab01", "pass01", 1, 2001));
                var until = DateTime.Now.AddSeconds(30);
                int rc;
                // Pumping now lets the posted completion run, after which End returns 0.
                while ((rc = tab.EndGetKamokuList(out kamoku, out err)) == (int)DsamResultCode.ParameterError && DateTime.Now < until)
                {
                    loop.Pump();
                }
                Assert.Equal(0, rc);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(old);
            }
            Assert.Equal(2, kamoku.Length);
            // the result is handed out once
            Assert.Equal((int)DsamResultCode.ParameterError, tab.EndGetKamokuList(out kamoku, out err));
            tab.Term();
        }

        [Fact]
        public void RefusalsAndFailuresAreSystemProblemsWithTheirReason()
        {
            var tab = Open();
            TabKaiKamokuInfo[] kamoku = null;
            string err = null;
            // A server refusal comes back from End as SystemProblem, with the server's message in
            // err and no list.
            Assert.Equal((int)DsamResultCode.SystemProblem, Call(() => tab.BeginGetKamokuList(KikCd, "tab01", "wrong", 1, 2001), () => tab.EndGetKamokuList(out kamoku, out err)));
            Assert.Equal("wrong password", err);
            Assert.Null(kamoku);
            Assert.Equal((int)DsamResultCode.SystemProblem, Call(() => tab.BeginGetKamokuList(KikCd, "tab01", "pass01", 1, 2999), () => tab.EndGetKamokuList(out kamoku, out err)));
            Assert.Equal("unknown client", err);

            // after Term the calls have no model to run on
            tab.Term();
            // After Term, Begin itself returns SystemProblem, so End is never reached.
            Assert.Equal((int)DsamResultCode.SystemProblem, tab.BeginGetKamokuList(KikCd, "tab01", "pass01", 1, 2001));
        }

        [Fact]
        public void ResourcesAreSavedToDisk()
        {
            var tab = Open();
            // A fresh temp folder for each run; the finally block deletes it with everything in
            // it.
            var dir = Path.Combine(Path.GetTempPath(), "tabkai-" + Guid.NewGuid().ToString("N"));
            var jpg = File.ReadAllBytes(Path.Combine(_fx.DataDir, "12345", "receipt7.jpg"));
            string err = null, path = null;
            try
            {
                var image = Path.Combine(dir, "img", "r7.jpg");
                // The img subfolder does not exist beforehand, so EndGetResourceImage must create
                // it; the saved bytes must equal the stub's receipt7.jpg.
                Assert.Equal(0, Call(() => tab.BeginGetResourceImage(KikCd, "tab01", "pass01", 1, 2001, 7), () => tab.EndGetResourceImage(image, out err)));
                Assert.Equal(jpg, File.ReadAllBytes(image));

                // data type 0: the image, saved as <title>.jpg
                Assert.Equal(0, Call(() => tab.BeginGetResourceData(KikCd, "tab01", "pass01", 1, 2001, 7), () => tab.EndGetResourceData(dir, "res7", out path, out err)));
                Assert.Equal(Path.Combine(dir, "res7.jpg"), path);
                Assert.Equal(jpg, File.ReadAllBytes(path));

                // otherwise a bank statement line, written out as text
                Assert.Equal(0, Call(() => tab.BeginGetResourceData(KikCd, "tab01", "pass01", 1, 2001, 8), () => tab.EndGetResourceData(dir, "res8", out path, out err)));
                Assert.Equal(Path.Combine(dir, "res8.txt"), path);
                var lines = File.ReadAllLines(path);
                // The first two lines are fixed as bank name, then account; the other lines are
                // checked only for being present.
                Assert.Equal("[金融機関名] みどり銀行", lines[0]);
                Assert.Equal("[口座] 普通預金", lines[1]);
                Assert.Contains("[取引日付] 2024/04/10", lines);
                Assert.Contains("[取引金額] ¥120,000 (入金)", lines);
                Assert.Contains("[取引内容] 振込／ヤマダシヨウジ", lines);

                // an image the tablet does not hold: the server's reason, no file
                Assert.Equal((int)DsamResultCode.SystemProblem, Call(() => tab.BeginGetResourceImage(KikCd, "tab01", "pass01", 1, 2001, 99), () => tab.EndGetResourceImage(Path.Combine(dir, "none.jpg"), out err)));
                Assert.Equal("unknown resource", err);
                Assert.False(File.Exists(Path.Combine(dir, "none.jpg")));
            }
            finally
            {
                if (Directory.Exists(dir)) { Directory.Delete(dir, true); }
                tab.Term();
            }
        }

        [Fact]
        public void SentListsAreStoredByTheTablet()
        {
            var tab = Open();
            string err = null;
            const int client = 2001;
            var kikan = new[] { new AccKaikeiKikanInfo { IAccDataNo = 3, StartDate = 20240401, EndDate = 20250331, ShinkoNendo = 1, TabKaiRenkeiTaisho = 1 } };
            // Each Send call stores the rows it received under a list name, which Sent returns;
            // Str compares field values as text whatever JSON type they arrived as.
            Assert.Equal(0, Call(() => tab.BeginSendKaikeiKikanList(KikCd, "tab01", "pass01", 1, client, kikan, 1), () => tab.EndSendKaikeiKikanList(out err)));
            var k = _fx.Server.Sent(KikCd, client, "KaiList").Single();
            Assert.Equal("20240401", Str(k, "kai_day_s"));
            Assert.Equal("20250331", Str(k, "kai_day_e"));

            var links = new[] { new AccKamokuLinkInfo { IAccDataNo = 3, LinkMotoKmkCode = 131, LinkSakiKmkCode = 101, ShukeiDosa = 1 } };
            Assert.Equal(0, Call(() => tab.BeginSendKamokuLinkList(KikCd, "tab01", "pass01", 1, client, links, 1), () => tab.EndSendKamokuLinkList(out err)));
            var l = _fx.Server.Sent(KikCd, client, "LinkList").Single();
            // Property names are sent under the server's field names, e.g. LinkMotoKmkCode as
            // LinkMoto_KMKT_Code.
            Assert.Equal("131", Str(l, "LinkMoto_KMKT_Code"));
            Assert.Equal("101", Str(l, "LinkSaki_KMKT_Code"));

            var kamoku = new[]
            {
                new AccKamokuInfo { IAccDataNo = 3, KmkCode = 131, Name = "普通預金", ShortName = "普預", Order = 1, KaisoLevel = 3 },
                new AccKamokuInfo { IAccDataNo = 3, KmkCode = 811, Name = "消耗品費", ShortName = "消耗", Order = 2, KaisoLevel = 3 },
            };
            Assert.Equal(0, Call(() => tab.BeginSendKamokuList(KikCd, "tab01", "pass01", 1, client, kamoku, 2), () => tab.EndSendKamokuList(out err)));
            // Both accounts arrive in the order sent.
            Assert.Equal(new[] { "131", "811" }, _fx.Server.Sent(KikCd, client, "KMKList").Select(r => Str(r, "KMKCode")));
            Assert.Equal("消耗品費", Str(_fx.Server.Sent(KikCd, client, "KMKList")[1], "Name"));

            var zandaka = new[] { new AccKisyuZandakaInfo { IAccDataNo = 3, KnjKmkCode = 131, DRKin = 250000m } };
            Assert.Equal(0, Call(() => tab.BeginSendKisyuZandakaList(KikCd, "tab01", "pass01", 1, client, zandaka, 1), () => tab.EndSendKisyuZandakaList(out err)));
            var z = _fx.Server.Sent(KikCd, client, "KisyuList").Single();
            Assert.Equal("131", Str(z, "Knj_KMKT_Code"));
            Assert.Equal(250000m, decimal.Parse(Str(z, "DRKin"), System.Globalization.CultureInfo.InvariantCulture));
            tab.Term();
        }

        [Fact]
        public void JournalListIsSentInChunksOf500()
        {
            var tab = Open();
            string err = null;
            const int client = 2001;
            // TorihikiDate is 20240400 + 1 + i % 30: i = 1 gives 20240402, i = 29 gives 20240430,
            // and i = 30 gives 20240401.
            var entries = Enumerable.Range(1, 1201).Select(i => new AccSiwakeInfo
            {
                IAccDataNo = 3, DenSerNo = i, GyoNo = 1, TorihikiDate = 20240400 + 1 + i % 30,
                DRKnjKmkCode = 811, CRKnjKmkCode = 131, DRKin = i * 100m, CRKin = i * 100m, Tekiyo = "仕訳" + i,
            }).ToArray();
            Assert.Equal(0, Call(() => tab.BeginSendJournalList(KikCd, "tab01", "pass01", 1, client, entries, entries.Length), () => tab.EndSendJournalList(out err)));
            // 1201 entries at TabKaiSplitSize 500: three requests (500, 500, 201), all of them stored
            Assert.Equal(3, _fx.Server.Posts(KikCd, client, "SendJournalList"));
            var sent = _fx.Server.Sent(KikCd, client, "SWKList");
            Assert.Equal(1201, sent.Count);
            // The serial numbers come back in order 1 to 1201, so the three chunks were stored in
            // the order sent, with none lost or repeated.
            Assert.Equal(Enumerable.Range(1, 1201).Select(i => i.ToString()), sent.Select(r => Str(r, "DENT_SerNo")));
            Assert.Equal("仕訳1201", Str(sent[1200], "Tekiyo"));
            tab.Term();
        }

        [Fact]
        public void ProcessUpdateIsReportedByTheProcessState()
        {
            var tab = Open();
            string err = null;
            const int client = 2002;
            var state = new ProcessStateInfo();
            // Client 2002 starts with no link done and condition 0.
            Assert.Equal(0, Call(() => tab.BeginGetProcessState(KikCd, "tab01", "pass01", 1, client), () => tab.EndGetProcessState(out state, out err)));
            Assert.Equal((int)Evnevo.DSAM.Constants.TabletKaikei.TabKaiRenkeiStatus.None, state.TabKaiRenkeiStatus);
            Assert.Equal(0, state.ProcessCondition);
            // BeginProcessUpdate with 2 sets the condition; the state then reports 2, and today's
            // date by this machine's clock as the last import date.
            Assert.Equal(0, Call(() => tab.BeginProcessUpdate(KikCd, "tab01", "pass01", 1, client, 2), () => tab.EndProcessUpdate(out err)));
            Assert.Equal(0, Call(() => tab.BeginGetProcessState(KikCd, "tab01", "pass01", 1, client), () => tab.EndGetProcessState(out state, out err)));
            Assert.Equal(2, state.ProcessCondition);
            Assert.Equal(int.Parse(DateTime.Now.ToString("yyyyMMdd")), state.TabKaiLastImportDate);
            tab.Term();
        }
    }
}
