/*
 * Drives KTLAccess end to end against a local KTL server process. KtlFixture picks a free port,
 * seeds a user file and writes the client's config before starting the server, and xunit's class
 * fixture shares that one server with every test in KtlTests. Each test builds a context with
 * Context, collects data through MAUpdate calls, sends it with UpdateKTLDataInfo or
 * UpdateMinkakuDataInfo, then checks what the server stored or the code it returned. Tests use
 * different years so their stored records do not mix.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Evnevo.KTLWebAPI.Client;
using Evnevo.KTLWebAPI.Client.KTLStructs;
using KtlStub;
using Xunit;

namespace Evnevo.Tests.KTL
{
    // Starts the KTL stand-in on a free port with a fresh data folder, writes
    // Evnevo.KTLWebAPI.Client.config next to the program (three URLs have no setter).
    public sealed class KtlFixture : IDisposable
    {
        /// <summary>
        /// Stored records are read back through Server to check what the client sent.
        /// </summary>
        public readonly KtlServer Server;
        public readonly string Base, Data;
        readonly string _config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Evnevo.KTLWebAPI.Client.config");

        public KtlFixture()
        {
            int port = FreePort();
            Base = $"http://127.0.0.1:{port}/";
            Data = Path.Combine(Path.GetTempPath(), "ktl-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Data);
            // Tab-separated rows matching the values Context passes to SetKikCd, SetUserId and
            // SetPassword; both users share 1234.
            File.WriteAllText(Path.Combine(Data, "users.tsv"), "1234\tuser01\tpass01\n1234\tuser02\tpass02\n");
            // Written before any test creates a KTLAccess.
            File.WriteAllText(_config, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                $"<add key=\"GetWktprintdatalistUrl\" value=\"{Base}ktl/GetWktprintdatalist\" />" +
                $"<add key=\"GetWktPdf3Url\" value=\"{Base}ktl/GetWktPdf3\" />" +
                $"<add key=\"WebMinkakuUrl\" value=\"{Base}web/minkaku\" /></appSettings></configuration>");
            Server = new KtlServer(port, Data);
            Server.Start();
        }

        /// <summary>
        /// Binds port 0 so the OS assigns a free port, reads it, then releases it for the server to
        /// bind.
        /// </summary>
        public static int FreePort()
        {
            var l = new TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Dispose()
        {
            // The server is stopped before the config and data folder it uses are removed.
            Server.Dispose();
            File.Delete(_config);
            Directory.Delete(Data, true);
        }
    }

    public class KtlTests : IClassFixture<KtlFixture>
    {
        readonly KtlFixture f;

        public KtlTests(KtlFixture fixture)
        {
            f = fixture;
        }

        // The context as the host sets it.
        KTLAccess Context(string user = "user01", string password = "pass01", int year = 2024)
        {
            // Sets every URL the tests call plus the login fields; InItAllList last starts with
            // empty collected data.
            var ktl = new KTLAccess();
            ktl.SetWebKTLUrl(f.Base + "web/ktl");
            ktl.SetWebApiKTLUrl(f.Base + "ktl/UpdateKTLData");
            ktl.SetGetWktdatalistUrl(f.Base + "ktl/GetWktdatalist");
            ktl.SetWebMinkakuApiCheckUrl(f.Base + "minkaku/Check");
            ktl.SetWebMinkakuApiRenUrl(f.Base + "minkaku/Ren");
            ktl.SetWebMinkakuApiMemberUrl(f.Base + "minkaku/Member");
            ktl.SetWebMinkakuApiSubGroupUrl(f.Base + "minkaku/SubGroup");
            ktl.SetKikCd(1234);
            ktl.SetUserId(user);
            ktl.SetPassword(password);
            ktl.SetYear(year);
            ktl.SetUserCode("U1");
            ktl.InItAllList();
            return ktl;
        }

        static MemberInfo Member(long code, int branch = 3, string name = "Taro") =>
            new MemberInfo { AgriCode = 12, BranchCode = branch, memberCode = code, memberName = name, memberKana = "TARO", BirthDay = 19700102, address1 = "A1", address2 = "A2", DataID = "D" + code };

        /// <summary>
        /// A non-zero code fails with the code and error text, so the server's reason shows.
        /// </summary>
        static void Ok(int code, string err) => Assert.True(code == 0, $"code {code}: {err}");

        /// <summary>
        /// Collects member data only and sends it; only the send code is returned.
        /// </summary>
        int Upload(KTLAccess ktl, MemberInfo member)
        {
            ktl.MAUpdateMemberInfo(member, out string err);
            int rc = ktl.UpdateKTLDataInfo(out err);
            return rc;
        }

        [Fact]
        public void CollectedDataReachesTheServerAsGivenAndInItAllListClearsIt()
        {
            var ktl = Context();
            string err;
            Ok(ktl.MAUpdateMemberInfo(Member(700), out err), err);
            var kamoku = new[] { new KamokuDetailInfo { code = 1, Name = "Cash", kishu = 1.5m }, new KamokuDetailInfo { code = 2 }, new KamokuDetailInfo { code = 3 } };
            // Only the first Size entries are taken.
            Ok(ktl.MAUpdateKamokuDetailListInfo(kamoku, 2, out err, 4, 5), err);
            Ok(ktl.MAUpdateYatoiDetailInfo(new[] { new YatoiDetailInfo() }, 1, new YatoiInfo(), out err), err);
            Ok(ktl.MAUpdateKashidaoreInfo(new KashidaoreInfo(), out err, 7), err);
            // A second member call replaces the first.
            Ok(ktl.MAUpdateMemberInfo(Member(701), out err), err);
            var rc = ktl.UpdateKTLDataInfo(out err);
            Ok(rc, err);
            // The server's success message comes back through err: five sections.
            Assert.Equal("stored 5 sections", err);

            var stored = f.Server.Stored("ktl", 1234, 2024, 701);
            // Each section carries the Form and Type given to its MAUpdate call (0 when none); the
            // yatoi call yields a second section for YatoiInfo, and the replacing member section
            // comes last.
            Assert.Equal(new[] { "MAUpdateKamokuDetailListInfo 4 5", "MAUpdateYatoiDetailInfo 0 0", "MAUpdateYatoiInfo 0 0", "MAUpdateKashidaoreInfo 0 7", "MAUpdateMemberInfo 0 0" },
                stored.Sections.Select(s => $"{s.Name} {s.Form} {s.Type}"));
            // Section data is the array's JSON; read back, only the first two entries arrived and
            // unset fields keep their defaults.
            var sent = (KamokuDetailInfo[])new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(KamokuDetailInfo[])).ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(stored.Sections[0].Data)));
            Assert.Equal(new[] { (1, "Cash", 1.5m), (2, (string)null, 0m) }, sent.Select(k => (k.code, k.Name, k.kishu)));
            Assert.Equal(("user01", "U1", 12, 3), (stored.UserId, stored.UserCode, stored.AgriCode, stored.BranchCode));
            // Records are keyed by institution, year and member code, and the replaced member 700
            // left nothing.
            Assert.Null(f.Server.Stored("ktl", 1234, 2024, 700));

            // InItAllList empties what was collected, so the next send carries only the new
            // member.
            ktl.InItAllList();
            Ok(ktl.MAUpdateMemberInfo(Member(702), out err), err);
            Ok(ktl.UpdateKTLDataInfo(out err), err);
            Assert.Single(f.Server.Stored("ktl", 1234, 2024, 702).Sections);
            // Without a member the server has nothing to store it under (RequestDataNotFound).
            ktl.InItAllList();
            Assert.Equal(1100, ktl.UpdateKTLDataInfo(out err));
        }
        [Fact]
        public void ListsAnswerWhatWasSentForTheYearAndCodes()
        {
            string err;
            // Three members for 2030 under two users and one for 2031, uploaded out of code order.
            Ok(Upload(Context(year: 2030), Member(11)), "");
            Ok(Upload(Context(year: 2030), Member(10)), "");
            Ok(Upload(Context("user02", "pass02", 2030), Member(12, branch: 4)), "");
            Ok(Upload(Context(year: 2031), Member(13)), "");
            var ktl = Context(year: 2030);

            Ok(ktl.GetWktdatalist(2030, 12, 3, out WKTDataList[] list, out err), err);
            // Filtered by year, agri and branch code and sorted by code: 10 before 11, the branch
            // 4 and 2031 records left out.
            Assert.Equal(new long[] { 10, 11 }, list.Select(d => d.Code));
            var today = DateTime.Now;
            // UpdateDate is the day of upload packed as year×10000 + month×100 + day.
            Assert.All(list, d => Assert.Equal(today.Year * 10000 + today.Month * 100 + today.Day, d.UpdateDate));

            Ok(ktl.GetWktprintdatalist(2030, 12, "", out WKTPrintDataList[] print, out err), err);
            // JCode joins the agri code as 4 digits, the branch as 3 and the member code: 12, 3
            // and 10 give 001200310. An empty user id lists every user; naming user02 keeps its
            // one record.
            Assert.Equal(new[] { "001200310", "001200311", "001200412" }, print.Select(p => p.JCode));
            Ok(ktl.GetWktprintdatalist(2030, 12, "user02", out print, out err), err);
            Assert.Equal(new[] { "001200412" }, print.Select(p => p.JCode));

            // Minkaku: the member data goes to the member URL, the rest to the registration URL.
            ktl.MAUpdateMemberInfo(Member(20, name: "Hanako"), out err);
            ktl.MAUpdateShinkokuInfo(new ShinkokuInfo { Name = "Hanako" }, out err);
            ktl.MAUpdateFamilyInfo(new[] { new FamilyInfo { Name = "Jiro" } }, 1, out err);
            // Both groups are sent in one UpdateMinkakuDataInfo call.
            Ok(ktl.UpdateMinkakuDataInfo(out err), err);
            Assert.Equal(new[] { "MAUpdateMemberInfo", "MAUpdateFamilyInfo" }, f.Server.Stored("member", 1234, 2030, 20).Sections.Select(s => s.Name));
            Assert.Equal(new[] { "MAUpdateShinkokuInfo" }, f.Server.Stored("ren", 1234, 2030, 20).Sections.Select(s => s.Name));
            // The members list returns the member fields as stored: JCode, name, kana, birthday,
            // both address lines and DataID.
            Ok(ktl.GetWktMembersDatalist(2030, out WKTMembersDataList[] members, out err), err);
            var m = Assert.Single(members);
            Assert.Equal(("001200320", "Hanako", "TARO", 19700102, "A1", "A2", "D20"), (m.JCode, m.Name, m.Kana, m.Birthday, m.Addr1, m.Addr2, m.DataID));
        }

        [Fact]
        public void PdfIsWrittenToThePathAndRefusalsKeepTheirCodes()
        {
            // Year 2040 keeps this member apart from the other tests' records.
            var ktl = Context(year: 2040);
            string err;
            ktl.MAUpdateShinkokuInfo(new ShinkokuInfo(), out err);
            // The shinkoku section collected first goes out with the member in the same upload.
            Ok(Upload(ktl, Member(30)), "");
            string pdf = Path.Combine(f.Data, "out.pdf");
            // On success the PDF is written to the given path; the server's document names the
            // year, JCode and each stored section.
            Ok(ktl.GetWktPdf3(2040, 12, "001200330", "user01", "101", pdf, out err), err);
            string text = File.ReadAllText(pdf, Encoding.ASCII);
            Assert.StartsWith("%PDF-1.4", text);
            Assert.EndsWith("%%EOF\n", text);
            Assert.Contains("(KTL 2040 001200330)", text);
            Assert.Contains("(MAUpdateShinkokuInfo)", text);

            File.Delete(pdf);
            // A non-numeric form value is refused with 1152, and no file is written.
            Assert.Equal(1152, ktl.GetWktPdf3(2040, 12, "001200330", "user01", "1x", pdf, out err));
            // An unknown JCode gives 1100, the code the upload without a member also returned.
            Assert.Equal(1100, ktl.GetWktPdf3(2040, 12, "001200399", "user01", "1", pdf, out err));
            Assert.False(File.Exists(pdf));
        }

        [Fact]
        public void ChecksAndSubGroupAnswerDecodedMessages()
        {
            var ktl = Context(year: 2050);
            // Code 0, with the server's message returned through err.
            Assert.Equal(0, ktl.GetCheckAPI(2050, out string err));
            Assert.Equal("connected for 2050", err);
            Assert.Equal(0, ktl.InsertSubGroup(2050, out err));
            Assert.Equal("registered", err);
            // Once registered, the server refuses the second one (FileAlreadyExists).
            Assert.Equal(9, ktl.InsertSubGroup(2050, out err));
            Assert.Equal("already registered", err);
        }

        [Fact]
        public void WebPageWithoutUrlIsABadUrl()
        {
            var ktl = Context();
            ktl.SetWebKTLUrl("");
            // -1 marks a URL that cannot be used, whether empty or malformed.
            Assert.Equal(-1, ktl.OpenWebKTL(out string err));
            ktl.SetWebApiKTLUrl("not a url");
            Assert.Equal(-1, ktl.UpdateKTLDataInfo(out err));
        }

        [Fact]
        public void RefusedLoginsUnreachableServersAndProxiesGiveTheirCodes()
        {
            string err;
            // 2 is a refused login, for a wrong password and an unknown user alike; the list comes
            // back empty, not null.
            Assert.Equal(2, Context(password: "wrong").GetCheckAPI(2024, out err));
            Assert.Equal(2, Context("nobody").GetWktdatalist(2024, 12, 3, out WKTDataList[] list, out err));
            Assert.Empty(list);
            var other = Context();
            other.SetKikCd(999);
            // A wrong institution code gives 1.
            Assert.Equal(1, other.UpdateKTLDataInfo(out err));

            var ktl = Context();
            // A port with nothing listening gives 901 and a non-empty error text.
            ktl.SetWebMinkakuApiCheckUrl($"http://127.0.0.1:{KtlFixture.FreePort()}/minkaku/Check");
            Assert.Equal(901, ktl.GetCheckAPI(2024, out err));
            Assert.NotEqual("", err);
            // A path the server does not serve gives 801.
            ktl.SetWebMinkakuApiCheckUrl(f.Base + "minkaku/Nowhere");
            Assert.Equal(801, ktl.GetCheckAPI(2024, out err));

            // The proxy named in the INI carries the requests (Mono never proxies loopback URLs, so the
            // API is named by a host name the proxy alone answers for).
            var proxy = new TcpListener(System.Net.IPAddress.Loopback, 0);
            proxy.Start();
            string ini = Path.Combine(f.Data, "OnlineUpdate.ini");
            // The INI names the proxy address, port and user in its NetConn section.
            File.WriteAllText(ini, $"[NetConn]\r\nProxyUsed=1\r\nProxyBrowserUsed=0\r\nProxyAddress=127.0.0.1\r\nProxyPort={((System.Net.IPEndPoint)proxy.LocalEndpoint).Port}\r\nProxyUserID=proxyuser\r\n", Encoding.ASCII);
            string requestLine = null;
            // A one-shot listener: it accepts a single connection, reads the request line and
            // headers, consumes the body and replies with a fixed JSON success.
            var served = new Thread(() =>
            {
                using (var c = proxy.AcceptTcpClient())
                using (var s = c.GetStream())
                {
                    var reader = new StreamReader(s, Encoding.ASCII);
                    requestLine = reader.ReadLine();
                    int length = 0;
                    // Headers end at the blank line; Content-Length is kept so the body can be
                    // read before replying.
                    for (string h; (h = reader.ReadLine()) != ""; )
                    {
                        if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(h.Substring(15).Trim());
                    }
                    reader.Read(new char[length], 0, length);
                    byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: 26\r\nConnection: close\r\n\r\n{\"Code\":\"0\",\"Message\":\"\"}");
                    s.Write(answer, 0, answer.Length);
                }
            });
            served.Start();
            var proxied = Context();
            proxied.SetWebMinkakuApiCheckUrl("http://ktl.test/minkaku/Check");
            proxied.SetProxyInfo(ini);
            // SetProxyInfo reads the INI; code 0 comes from the listener's fixed reply.
            Assert.Equal(0, proxied.GetCheckAPI(2024, out err));
            // Waits up to 10 seconds for the listener thread, so requestLine is set before it is
            // checked.
            served.Join(10000);
            proxy.Stop();
            // Through a proxy the request line carries the absolute URL, with year added as a
            // query parameter.
            Assert.Equal("POST http://ktl.test/minkaku/Check?year=2024 HTTP/1.1", requestLine);
        }
    }
}
