/*
 * Runs the sales import end to end against a local HTTP server that answers from a tab-separated
 * data file. The fixture starts that server, writes the part's config beside its assembly with the
 * two request URLs, and initializes the service locator once for every test in the class. Import
 * drives the model's event-based asynchronous call and blocks until the completion event. Rows
 * flattens the daily reports into one string per detail line, so a whole result compares in one
 * assertion. The cases cover range and shop filtering, server refusals mapped to error codes, and
 * cancellation.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Evnevo.QPAAM;
using Evnevo.QPAAM.Models.QOOpa;
using QOOpaStub;
using Xunit;

namespace Evnevo.Tests.QPAAM
{
    // Starts the sales stand-in on a free port, points Evnevo.QPAAM.config at it and initializes the
    // part once, as the host does.
    public sealed class QpaamFixture : IDisposable
    {
        public readonly QOOpaServer Server;
        readonly string _config;

        public QpaamFixture()
        {
            // Binding to port 0 makes the system pick a free port; the listener is stopped at once
            // so the server can bind that port.
            var l = new TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            string data = Path.GetTempFileName();
            // Lines hold users with passwords, shops per user, and sales giving user, shop, date,
            // name, kind, amount, tax, rate and tax handling, in the order Rows reads them back.
            // The sales on 20240331 and 20240501 sit just outside April.
            File.WriteAllText(data,
                "user\tu1\tpw1\n" +
                "tempo\tu1\t1\tMain\n" +
                "tempo\tu1\t2\tStation\n" +
                "user\tu2\tpw2\n" +
                "tempo\tu2\t7\tOther\n" +
                "sale\tu1\t1\t20240331\tBefore\t1\t100\t8\t8\t1\n" +
                "sale\tu1\t1\t20240401\tFood\t1\t10800\t800\t8\t1\n" +
                "sale\tu1\t2\t20240401\tGoods\t2\t2200\t200\t10\t2\n" +
                "sale\tu1\t2\t20240430\tFood\t1\t5400\t400\t8\t1\n" +
                "sale\tu1\t1\t20240501\tAfter\t1\t300\t30\t10\t1\n" +
                "sale\tu2\t7\t20240410\tOtherUser\t1\t999\t99\t10\t1\n", Encoding.UTF8);
            Server = new QOOpaServer(port, data);
            Server.Start();
            _config = Path.Combine(Path.GetDirectoryName(typeof(QOOpaModel).Assembly.Location), "Evnevo.QPAAM.config");
            // Written beside the model's assembly before the locator is initialized; one URL
            // serves the all-shops request and the other the single-shop one.
            File.WriteAllText(_config,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                $"<add key=\"QOOpaWebApiUrl_All\" value=\"http://127.0.0.1:{port}/api/UriageNippouAll\" />" +
                $"<add key=\"QOOpaWebApiUrl_Tempo\" value=\"http://127.0.0.1:{port}/api/UriageNippou\" />" +
                "</appSettings></configuration>");
            ServiceLocator.Instance.Initialize("TEST");
        }

        public void Dispose()
        {
            // Stops the server and removes the config written beside the assembly.
            Server.Dispose();
            File.Delete(_config);
        }
    }

    public class QpaamTests : IClassFixture<QpaamFixture>
    {
        /// <summary>
        /// The fixture parameter makes xUnit build the server and config before the first test and
        /// share them across the class.
        /// </summary>
        public QpaamTests(QpaamFixture fixture)
        {
        }

        /// <summary>
        /// Subscribes to completion and progress, starts the request, cancels it right away if
        /// asked, and waits up to 20 seconds for completion. The handlers come off in finally, so a
        /// later run does not also fire them if the locator hands back the same model.
        /// </summary>
        static GetUriageNippoCompletedEventArgs Import(string user, string password, bool tempo, int tempoId, int from, int to,
            ConcurrentBag<int> progress = null, bool cancel = false)
        {
            var model = ServiceLocator.Instance.GetInstance<IQOOpaModel>();
            var done = new ManualResetEvent(false);
            GetUriageNippoCompletedEventArgs result = null;
            EventHandler<GetUriageNippoCompletedEventArgs> onDone = (s, e) => { result = e; done.Set(); };
            // A concurrent bag, because the test reads it while progress events may still arrive
            // after completion.
            EventHandler<System.ComponentModel.ProgressChangedEventArgs> onProgress = (s, e) => progress?.Add(e.ProgressPercentage);
            model.GetUriageNippoCompleted += onDone;
            model.ProgressChanged += onProgress;
            try
            {
                model.GetUriageNippoAsync(user, password, tempo, tempoId, from, to);
                if (cancel)
                {
                    model.CancelAsync();
                }
                Assert.True(done.WaitOne(20000));
                // Once completion has fired the model must no longer be busy, or the next Import
                // could not start.
                Assert.False(model.IsBusy);
                return result;
            }
            finally
            {
                model.GetUriageNippoCompleted -= onDone;
                model.ProgressChanged -= onProgress;
            }
        }

        static string[] Rows(QOOpaToAcc r) =>
            r.UriageNippoList.SelectMany(n => n.UriageNippoShosaiList.Select(s =>
                $"{n.TorihikiHiduke} {s.TempoId} {s.TempoMeisho} {s.TorihikiMeisho} {s.DataKubun} {s.Kingaku} {s.ShohiZeigaku} {s.ShohizeiRitsu} {s.ZeiShori}")).ToArray();

        [Fact]
        public void ImportsTheSalesOfAllShopsOrOneShopInTheRange()
        {
            var progress = new ConcurrentBag<int>();
            // All of u1's shops for April: the 20240331 and 20240501 sales and u2's sale drop out,
            // leaving three lines on two dates, hence the count of 2.
            var all = Import("u1", "pw1", false, 0, 20240401, 20240430, progress);
            Assert.Null(all.Error);
            Assert.Equal(new[] { "20240401 1 Main Food 1 10800 800 8 1", "20240401 2 Station Goods 2 2200 200 10 2", "20240430 2 Station Food 1 5400 400 8 1" },
                Rows(all.QOOpaToAcc));
            Assert.Equal(2, all.QOOpaToAcc.UriageNippoListCount);
            // The body carries a Content-Length, so the download is reported up to 100 %.
            for (int i = 0; i < 100 && !progress.Contains(100); i++) Thread.Sleep(20);
            // Progress can still arrive after the completion event, so the loop above waits up to
            // 100 × 20 ms = 2 s for 100 before this check.
            Assert.Contains(100, progress);

            // Shop 2 only, April to May: shop 1's 20240501 sale is in range but belongs to another
            // shop, so the two shop-2 lines remain.
            var one = Import("u1", "pw1", true, 2, 20240401, 20240531);
            Assert.Equal(new[] { "20240401 2 Station Goods 2 2200 200 10 2", "20240430 2 Station Food 1 5400 400 8 1" }, Rows(one.QOOpaToAcc));
        }

        [Fact]
        public void ServerRefusalsAndEmptyRangesBecomeTheirErrorCodes()
        {
            GetUriageNippoErrorCode Code(GetUriageNippoCompletedEventArgs e)
            {
                Assert.False(e.Cancelled);
                // While Error is set, reading the result throws TargetInvocationException instead
                // of returning null.
                Assert.Throws<System.Reflection.TargetInvocationException>(() => e.QOOpaToAcc);
                return Assert.IsType<GetUriageNippoException>(e.Error).ErrorCode;
            }

            Assert.Equal(GetUriageNippoErrorCode.AuthError, Code(Import("u1", "wrong", false, 0, 20240401, 20240430)));
            // Shop 7 belongs to another user.
            Assert.Equal(GetUriageNippoErrorCode.InvalidTempo, Code(Import("u1", "pw1", true, 7, 20240401, 20240430)));
            // u1 has no sales in 2023, so the empty range is reported as NoData rather than as an
            // empty result.
            Assert.Equal(GetUriageNippoErrorCode.NoData, Code(Import("u1", "pw1", false, 0, 20230101, 20231231)));
        }

        [Fact]
        public void CancelAsyncEndsTheRunAsCancelled()
        {
            // CancelAsync runs right after the start; the run must end as cancelled, with no
            // error.
            var e = Import("u1", "pw1", false, 0, 20240401, 20240430, cancel: true);
            Assert.True(e.Cancelled);
            Assert.Null(e.Error);
            // The model is free for the next run.
            Assert.Null(Import("u1", "pw1", false, 0, 20240401, 20240401).Error);
        }
    }
}
