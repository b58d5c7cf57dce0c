/*
 * Tests the cloud client's term checks, club membership checks and prefecture lookup against a
 * local service that answers from a data file with a fixed server time. The fixture writes that
 * file, starts the service and points the client's URL setting at it through reflection. That
 * setting is shared by the whole process, so a test that redirects it must restore it. Each check
 * returns a status and fills end date, server date, days left and an error code as out values,
 * which the tests compare as tuples. Days left count whole days from the server time to midnight
 * of the end date, truncated toward zero.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Evnevo.Bk.SCloud.Client;
using SCloudSStub;
using Xunit;

namespace Evnevo.Tests.SCloud
{
    // Starts the SCloudS stand-in on a free port with a fixed server date (2024-04-01 10:30) and points
    // the client's SCloudSURL setting at it, as the host's config would.
    public sealed class SCloudFixture : IDisposable
    {
        readonly SCloudSServer server;
        /// <summary>
        /// Temporary data file for the service, deleted on dispose.
        /// </summary>
        readonly string data = Path.GetTempFileName();
        public readonly int Port;

        public SCloudFixture()
        {
            // Port 0 lets the system choose a free port, which is released at once for the service
            // to bind.
            var l = new TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            Port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            // Tab-separated records: the server's current time, term end dates by kind and serial,
            // customers with a prefecture (S-BAR's carrying a stop level), and contracts per
            // serial.
            File.WriteAllText(data,
                "now\t2024-04-01T10:30:00\n" +
                "term\tixnera\tS-OK\t20240430\n" +
                "term\tixnera\tS-OLD\t20240331\n" +
                "term\twbk\tS-OK\t20250331\n" +
                "term\tixnera\tS-BAR\t20250331\n" +
                "customer\tS-BAR\tC2\tShop\tSuzuki\t-\t-\t東京都\t0\t3\n" +
                // S-OK: the later contract (by start date) is the last one, whatever the line order.
                "deal\tS-OK\tS-OK-13\t13\t3\t20240401\t20250331\t2\n" +
                "deal\tS-OK\tS-OK-12\t12\t3\t20230401\t20240331\t1\n" +
                "deal\tS-OLD\tS-OLD\t12\t1\t20230401\t20240331\t1\n" +
                "deal\tS-OTHER\tS-OTHER\t13\t2\t20240401\t20241231\t1\n" +
                "customer\tS-OK\tC1\tExample Farm\tSato Hanako\t-\t-\t北海道\n", Encoding.UTF8);
            server = new SCloudSServer(Port, data);
            server.Start();
            SetUrl("http://127.0.0.1:" + Port + "/SCloudS.svc");
        }

        public static void SetUrl(string url)
        {
            // The settings class is internal to the client assembly, so it is found by name.
            // Default's indexer sets the value for this process without saving it.
            var settings = typeof(SCloudClient).Assembly.GetType("Evnevo.Bk.SCloud.Client.Properties.Settings");
            ((ApplicationSettingsBase)settings.GetProperty("Default").GetValue(null))["SCloudSURL"] = url;
        }

        public void Dispose()
        {
            server.Dispose();
            File.Delete(data);
        }
    }

    public class SCloudClientTests : IClassFixture<SCloudFixture>
    {
        readonly SCloudFixture fixture;
        /// <summary>
        /// xUnit builds a new test-class instance for each test, so the client and the out-value
        /// fields start fresh every time; only the fixture is shared.
        /// </summary>
        readonly ISCloudClient client = new SCloudClient();
        int end, server, days, errCode;
        string strRet;

        public SCloudClientTests(SCloudFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void TermChecksGiveTheDaysLeftFromEndAndServerDate()
        {
            // 2024-04-30 00:00 − 2024-04-01 10:30 = 28 days and 13.5 hours: 28 whole days.
            Assert.Equal(0, client.AuthenticateIxnera("S-OK", out end, out server, out days, out strRet, out errCode));
            // Status 0 with errCode 0 marks a valid term.
            Assert.Equal((20240430, 20240401, 28, 0), (end, server, days, errCode));
            // The club term is another record of the same serial: 364 days after 2024-04-01, less 10.5 hours: 363.
            Assert.Equal(0, client.AuthenticateEvnevoClub("S-OK", out end, out server, out days, out strRet, out errCode));
            Assert.Equal((20250331, 20240401, 363), (end, server, days));

            // Term over: refused, the end date and the negative days still given.
            Assert.Equal(-1, client.AuthenticateIxnera("S-OLD", out end, out server, out days, out strRet, out errCode));
            // 2024-03-31 00:00 − 2024-04-01 10:30 is −1 day 10.5 hours; truncation toward zero
            // gives −1, not −2.
            Assert.Equal((20240331, 20240401, -1), (end, server, days));
            // Unknown serial: no end date, no days.
            Assert.Equal(-1, client.AuthenticateEvnevoClub("S-OLD", out end, out server, out days, out strRet, out errCode));
            // errCode 2 marks a serial with no term of this kind; the server date is still filled
            // in.
            Assert.Equal((0, 20240401, 0, 2), (end, server, days, errCode));
            // A stopped customer (black list level 3).
            Assert.Equal(-1, client.AuthenticateIxnera("S-BAR", out end, out server, out days, out strRet, out errCode));
            // S-BAR has a valid term until 20250331, so the refusal comes from its customer record
            // alone.
            Assert.Equal(3, errCode);
        }

        [Fact]
        public void OnlineClubTakesTheLastContractAndItsNextSerial()
        {
            // The S-OK contracts are listed newest first, but the one starting 20240401 wins by
            // start date. Its id and version become Nextserial and NextserialVer.
            Assert.Equal(0, client.AuthenticateOnlineEvnevoClub("S-OK", out end, out server, out days, out strRet, out errCode));
            Assert.Equal((20250331, 20240401, 363, 0), (end, server, days, errCode));
            Assert.Equal(("S-OK-13", "13"), (client.Nextserial, client.NextserialVer));

            int syuKb;
            Assert.Equal(0, client.AuthenticateOnlineEvnevoClub2("S-OK", out end, out server, out days, out syuKb, out strRet, out errCode));
            // syuKb is 2 here and 1 for S-OLD, matching the last field of each serial's chosen
            // contract.
            Assert.Equal((20250331, 2, 0), (end, syuKb, errCode));

            // Withdrawn (KyJi 1) still counts as a member; the contract ended before the server date: errCode 2.
            Assert.Equal(0, client.AuthenticateOnlineEvnevoClub2("S-OLD", out end, out server, out days, out syuKb, out strRet, out errCode));
            // 2024-03-31 is before the server date, so days are −1 and errCode is 2, yet the
            // status stays 0 because the contract state still counts as a member.
            Assert.Equal((20240331, -1, 1, 2), (end, days, syuKb, errCode));
            // Any other contract state is not a member.
            Assert.Equal(1, client.AuthenticateOnlineEvnevoClub("S-OTHER", out end, out server, out days, out strRet, out errCode));
            // Status 1 with errCode 0: the contract is found and its end date given, but its state
            // is not a member one.
            Assert.Equal((20241231, 0), (end, errCode));
            // No contract: errCode 2, nothing handed on for the next session.
            var fresh = new SCloudClient();
            // A fresh client, because client already holds S-OK-13 from the calls above and would
            // hide whether anything was set.
            Assert.Equal(1, fresh.AuthenticateOnlineEvnevoClub("S-NONE", out end, out server, out days, out strRet, out errCode));
            Assert.Equal((0, 2), (end, errCode));
            Assert.Null(fresh.Nextserial);
            // The service refuses the call: errCode 3; syuKb keeps its default 2.
            Assert.Equal(1, client.AuthenticateOnlineEvnevoClub2("S-BAR", out end, out server, out days, out syuKb, out strRet, out errCode));
            // The server date still comes back although the call is refused.
            Assert.Equal((20240401, 2, 3), (server, syuKb, errCode));
        }

        [Fact]
        public void PrefectureOfTheRegisteredUser()
        {
            string tdf;
            Assert.Equal(0, client.GetOnlineEvnevoClubUserData_TDF("S-OK", out tdf, out strRet));
            // The prefecture comes from the customer record registered under the serial.
            Assert.Equal("北海道", tdf);
            Assert.Equal(0, client.GetOnlineEvnevoClubUserData_TDF("S-NONE", out tdf, out strRet));
            // An unknown serial still returns 0 but leaves tdf null, so callers must check tdf as
            // well as the status.
            Assert.Null(tdf);
        }

        [Fact]
        public void UnreachableServiceGivesMinusOne()
        {
            // A port freed right after binding has no listener, so every call fails to connect.
            var l = new TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int closed = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            SCloudFixture.SetUrl("http://127.0.0.1:" + closed + "/SCloudS.svc");
            try
            {
                Assert.Equal(-1, client.AuthenticateIxnera("S-OK", out end, out server, out days, out strRet, out errCode));
                // On a failed connection end stays 0 and errCode is −1, apart from the refusal
                // codes above.
                Assert.Equal((0, -1), (end, errCode));
                Assert.Equal(-1, client.AuthenticateOnlineEvnevoClub("S-OK", out end, out server, out days, out strRet, out errCode));
                string tdf;
                Assert.Equal(-1, client.GetOnlineEvnevoClubUserData_TDF("S-OK", out tdf, out strRet));
            }
            finally
            {
                // Restores the fixture's URL, since the setting is shared by every test in the
                // process.
                SCloudFixture.SetUrl("http://127.0.0.1:" + fixture.Port + "/SCloudS.svc");
            }
        }
    }
}
