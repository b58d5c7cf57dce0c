/*
 * Tests KdaClient's token login, its three record fetches and its error handling against a local
 * KDA server process. Each test instance writes a JSON data file with one user and three record
 * sets, starts a server on a free port over it, and stops it in Dispose along with the temp
 * folder. Client sets the keys the fetches filter by and the base URL, and Authenticate must
 * succeed before fetching, since the server checks the bearer token it stores. The last test runs
 * a fetch in a separate AppDomain whose config turns on file logging.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Evnevo.Diagnostics;
using Evnevo.Kda.Api.Client;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Evnevo.Tests.KdaClient
{
    // KdaClient as the host calls it, against the KDA server stand-in (stubs/KdaServer) started here
    // on a free 127.0.0.1 port over a data file written here.
    public class KdaClientTests : IDisposable
    {
        const string User = "ja7-user", Password = "pw-7";
        /// <summary>
        /// xunit creates a new instance for each test, so each test gets its own folder, data and
        /// server.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "kda-server-" + Guid.NewGuid().ToString("N"));
        readonly KdaServer.KdaServer server;
        readonly string url;

        public KdaClientTests()
        {
            Directory.CreateDirectory(dir);
            // An empty extra object leaves the default data unchanged.
            server = Start(new JObject(), out url);
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(dir, true);
        }

        KdaServer.KdaServer Start(JObject extra, out string baseUrl)
        {
            var data = new JObject
            {
                ["users"] = new JArray(new JObject { ["username"] = User, ["password"] = Password }),
                ["sets"] = new JArray(
                    Set(7, "K-1", 2024, 5000000000L, "黒毛 はな"),
                    Set(7, "K-2", 2024, 42, "交雑 さくら"),
                    Set(8, "K-1", 2024, 43, "other JA")),
            };
            // Merge lets a test add or override top-level keys such as maintenance.
            data.Merge(extra);
            // A fresh file name on each start, since a test may start a second server in the same
            // folder.
            var file = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(file, data.ToString());
            // Port 0 makes the OS pick a free port, which is released for the server to take.
            var probe = new TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var s = new KdaServer.KdaServer(port, file);
            s.Start();
            baseUrl = "http://127.0.0.1:" + port + "/";
            return s;
        }

        /// <summary>
        /// Builds one record set keyed by JA code, application number and year; kijun is also the
        /// first identification number, and the second record uses kijun + 1.
        /// </summary>
        static JObject Set(int ja, string kcode, int yr, long kijun, string name) => new JObject
        {
            ["jacode"] = ja, ["kcode"] = kcode, ["yr"] = yr,
            ["kijuns"] = new JArray(new JObject { ["target"] = 1, ["agri_code"] = ja, ["year"] = yr, ["nen0_ikusei"] = 12, ["nen30_kijun"] = kijun }),
            ["hiyoukeisans"] = new JArray(
                new JObject { ["agri_code"] = ja, ["sikibetu_no"] = kijun, ["name"] = name, ["ikusei_kin"] = 1234.5m, ["tensyu_riyu"] = 2 },
                new JObject { ["agri_code"] = ja, ["sikibetu_no"] = kijun + 1, ["name"] = name + "2" }),
            ["genkas"] = new JArray(new JObject { ["agri_code"] = ja, ["sikibetu_no"] = kijun, ["name"] = name, ["syoukyaku_kikan"] = 6, ["tensyu_riyu"] = "売却" }),
        };

        Evnevo.Kda.Api.Client.KdaClient Client(string baseUrl, string password = Password)
        {
            // JaCode 7, K-1 and 2024 select the first set; tests vary only the password here.
            var client = new Evnevo.Kda.Api.Client.KdaClient { UserId = User, Password = password, JaCode = 7, KCode = "K-1", Year = 2024 };
            // InitializeUrl must report Success before any other call on the client.
            Assert.Equal(ResultValue.Success, client.InitializeUrl(baseUrl));
            return client;
        }

        [Fact]
        public void AuthenticateGetsABearerTokenOrTheServersError()
        {
            var client = Client(url);
            Assert.Equal(ResultValue.Success, client.Authenticate());
            // The token is 32 characters and valid for 3600 seconds, and ErrorCode stays 0 on
            // success.
            Assert.Equal(32, client.KdaToken.AccessToken.Length);
            Assert.Equal(3600, client.KdaToken.ExpiresIn);
            Assert.Equal(0, client.ErrorCode);

            var wrong = Client(url, "pw-8");
            // A wrong password maps to Unauthorized, with the server's error number 3 and its
            // message, and no token is kept.
            Assert.Equal(ResultValue.Unauthorized, wrong.Authenticate());
            Assert.Equal(3, wrong.ErrorCode);
            Assert.Equal("利用者「ja7-user」が見つかりません。", wrong.ErrorMessage);
            Assert.Null(wrong.KdaToken.AccessToken);
        }

        [Fact]
        public void FetchesReturnTheRecordsOfTheKeysAsked()
        {
            var client = Client(url);
            Assert.Equal(ResultValue.Success, client.Authenticate());

            Assert.Equal(ResultValue.Success, client.GetKijun(out var kijuns));
            var kijun = Assert.Single(kijuns);
            Assert.Equal(7, kijun.JaCode);
            Assert.Equal(12, kijun.Nen0_Ikusei);
            // 5000000000 exceeds int, so Nen30_Kijun must carry a long.
            Assert.Equal(5000000000L, kijun.Nen30_Kijun);

            Assert.Equal(ResultValue.Success, client.GetKeisan(out var keisans));
            // Both calculation records come back in order, numbered kijun and kijun + 1.
            Assert.Equal(new[] { 5000000000L, 5000000001L }, keisans.Select(k => k.Sikibetu_No));
            Assert.Equal(new[] { "黒毛 はな", "黒毛 はな2" }, keisans.Select(k => k.Name));
            Assert.Equal(1234.5m, keisans[0].Ikusei_Kin);
            // Tensyu_Riyu is a short on the calculation record but a string on the cost record
            // below.
            Assert.Equal((short)2, keisans[0].Tensyu_Riyu);

            Assert.Equal(ResultValue.Success, client.GetGenka(out var genkas));
            var genka = Assert.Single(genkas);
            Assert.Equal((short)6, genka.Syokyaku_Kikan);
            Assert.Equal("売却", genka.Tensyu_Riyu);

            // Another application number, JA code or year holds other records or none.
            client.KCode = "K-2";
            Assert.Equal(ResultValue.Success, client.GetKijun(out kijuns));
            // K-2 under JA 7 holds the second set; the JA 8 set also uses K-1 but is filtered out
            // by JaCode.
            Assert.Equal(42, Assert.Single(kijuns).Nen30_Kijun);
            client.KCode = "K-1";
            client.Year = 2023;
            Assert.Equal(ResultValue.Success, client.GetKeisan(out keisans));
            // A year with no set answers Success with a null array rather than an empty one.
            Assert.Null(keisans);
        }

        [Fact]
        public void FetchBeforeAuthenticatingIsRefused()
        {
            var client = Client(url);
            // Without Authenticate there is no token, so the server refuses and the out array is
            // null.
            Assert.Equal(ResultValue.Unauthorized, client.GetKijun(out var kijuns));
            Assert.Null(kijuns);
            Assert.Equal(ResultValue.Unauthorized, client.GetGenka(out var genkas));
            Assert.Null(genkas);
        }

        [Fact]
        public void MaintenanceAnswersItsErrorDetail()
        {
            // A second server in maintenance mode, disposed at the end of the using block.
            using (Start(new JObject { ["maintenance"] = true }, out var maintenanceUrl))
            {
                var client = Client(maintenanceUrl);
                // 503 is none of the statuses the client names.
                Assert.Equal(ResultValue.OtherError, client.Authenticate());
                // The error number and message come from the server's error body even though the
                // status maps to OtherError.
                Assert.Equal(2, client.ErrorCode);
                Assert.Equal("現在システムメンテナンス中のためご利用できません。", client.ErrorMessage);
            }
        }

        [Fact]
        public void AFailedRequestIsLogged()
        {
            // The port is taken and released at once, so nothing listens there and the request
            // cannot connect.
            var probe = new TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            var closed = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();

            // A host process of its own, whose .config carries the <log4net> section SrTrace reads.
            var log = Path.Combine(dir, "host.log");
            var config = Path.Combine(dir, "host.config");
            // The appender writes INFO and above to host.log with the level and logger name first,
            // the form the final assertion expects.
            File.WriteAllText(config, @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <configSections>
    <section name=""log4net"" type=""log4net.Config.Log4NetConfigurationSectionHandler, log4net"" />
  </configSections>
  <log4net>
    <appender name=""File"" type=""log4net.Appender.FileAppender"">
      <file value=""" + log + @""" />
      <layout type=""log4net.Layout.PatternLayout""><conversionPattern value=""%-5level %logger - %message%newline"" /></layout>
    </appender>
    <root><level value=""INFO"" /><appender-ref ref=""File"" /></root>
  </log4net>
</configuration>");
            // The new AppDomain reads this file as its own config, so the logging set up there
            // stays out of the test runner's domain.
            var host = AppDomain.CreateDomain("host", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = config,
            });
            try
            {
                // Values cross the domain boundary only through SetData and GetData; the callback
                // is static, so it needs nothing from this instance.
                host.SetData("url", closed);
                host.DoCallBack(FetchInHost);
                Assert.Equal(ResultValue.OtherError, (ResultValue)host.GetData("result"));
                Assert.Equal(log, (string)host.GetData("log"));
            }
            finally
            {
                // Unloading in finally releases the domain even when an assertion fails; the log
                // is read only afterwards.
                AppDomain.Unload(host);
            }

            // The failed connection is logged at ERROR by SrTrace, with the method name and the
            // WebException type.
            Assert.StartsWith("ERROR Evnevo.Diagnostics.SrTrace - KdaClient.GetKijun:System.Net.WebException", File.ReadAllText(log));
        }

        /// <summary>
        /// Runs in the host domain; the fetch is sent without authenticating, since nothing listens
        /// at the target.
        /// </summary>
        static void FetchInHost()
        {
            var domain = AppDomain.CurrentDomain;
            var client = new Evnevo.Kda.Api.Client.KdaClient { JaCode = 7, KCode = "K-1", Year = 2024 };
            client.InitializeUrl((string)domain.GetData("url"));
            domain.SetData("result", client.GetKijun(out _));
            // Reading GetLogFileName here confirms that SrTrace picked up the file appender from
            // the host's config.
            domain.SetData("log", SrTrace.GetLogFileName());
        }
    }
}
