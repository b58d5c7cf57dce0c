/*
 * Tests for the DSAM client side. The REST client is driven against a local HttpListener or
 * against a port where nothing listens, and its result codes, decryption and log entries are
 * checked. Clinic and tax entities are traced through their models into the info structs.
 * Encrypted client rows are read back, and the SafeList is enumerated while it grows. Enc and Dec
 * use the same common password as the client, so the test server can read the query values and
 * encrypt its answer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Evnevo.DSAM;
using Evnevo.DSAM.ClinicEntities;
using Evnevo.DSAM.ClinicModels;
using Evnevo.DSAM.ClinicWeb;
using Evnevo.DSAM.Constants;
using Evnevo.IACC.PassProtect;
using Xunit;

namespace Evnevo.Tests.DSAM
{
    public class DsamBuildTests
    {
        // The common password is a placeholder in the code (the real one is hidden); client and stand-ins share it.
        const string CommonPassword = "AES_COMMON_PASSWORD_PLACEHOLDER";

        /// <summary>
        /// The error text out parameter is dropped, so both helpers return whatever the library
        /// call returns.
        /// </summary>
        static string Enc(string s) { string e; return Protect.EncryptStringAES(s, CommonPassword, out e); }
        static string Dec(string s) { string e; return Decode.DecryptStringAES(s, CommonPassword, out e); }

        static int FreePort()
        {
            // Port 0 lets the OS choose a free loopback port. Stopping the listener releases it,
            // so a test can bind it again, or aim the client at it knowing nothing listens there.
            var l = new TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public async Task OptionAuthSendsEveryQueryValueEncryptedAndDecryptsTheResult()
        {
            int port = FreePort();
            var listener = new HttpListener();
            // The client gets the same base address, so its OptionAuth request arrives under /api/
            // and matches this prefix.
            listener.Prefixes.Add($"http://127.0.0.1:{port}/api/");
            listener.Start();
            NameValueCollection seen = null;
            string path = null;
            // The server answers exactly one request on a worker thread. GetContext blocks until
            // the client connects, and path and seen are only read after the task has been
            // awaited.
            var server = Task.Run(() =>
            {
                var ctx = listener.GetContext();
                path = ctx.Request.Url.AbsolutePath;
                seen = ctx.Request.QueryString;
                // a user class of 1 for the right password, 112 otherwise
                bool ok = Dec(seen["Password"]) == "secret";
                // Result is itself encrypted inside the JSON, so the plain text asserted later
                // proves the client decrypted it. A wrong password gives ErrCode 112.
                var body = ok
                    ? "{\"ErrCode\":\"0\",\"Result\":\"" + Enc("{\"UserClassification\":1}") + "\"}"
                    : "{\"ErrCode\":\"112\",\"Result\":\"" + Enc("wrong password") + "\"}";
                var bytes = Encoding.UTF8.GetBytes(body);
                ctx.Response.ContentType = "application/json";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                // Closing the response ends the body, so the client's read can finish.
                ctx.Response.Close();
            });
            try
            {
                var client = new RestClientOp($"http://127.0.0.1:{port}/api/", 10000);
                var logs = new SafeList<Evnevo.DSAM.Mgrs.LogMgr.stLogData>();
                // MRAuth is synchronous. By the time it returns, the handler has closed the
                // response, and awaiting the server task then surfaces any exception thrown on the
                // server thread.
                var result = client.MRAuth(12345, "user1", "secret", "SER-1", "MR1", ref logs);
                await server;

                Assert.Equal("/api/OptionAuth/", path);
                // no value travels in plain text, and each decrypts to what was passed
                Assert.NotEqual("12345", seen["KikCd"]);
                Assert.Equal("12345", Dec(seen["KikCd"]));
                Assert.Equal("user1", Dec(seen["UserId"]));
                Assert.Equal("secret", Dec(seen["Password"]));
                Assert.Equal("SER-1", Dec(seen["Serial"]));
                Assert.Equal("MR1", Dec(seen["ProductCd"]));
                Assert.Equal(DsamResultCode.Succeeded, result.ErrCode);
                Assert.Equal("{\"UserClassification\":1}", result.Result);
                // A single call adds exactly one log entry.
                Assert.Single(logs);
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void RestClientTurnsAnUnreachableServerIntoAClientError()
        {
            // No listener is bound on this port, so the connection fails. MRAuth turns that into a
            // ClientException result carrying a non-empty message instead of throwing.
            var client = new RestClientOp($"http://127.0.0.1:{FreePort()}/api/", 5000);
            var logs = new SafeList<Evnevo.DSAM.Mgrs.LogMgr.stLogData>();
            var result = client.MRAuth(1, "u", "p", "s", "MR1", ref logs);
            Assert.Equal(DsamResultCode.ClientException, result.ErrCode);
            Assert.False(string.IsNullOrEmpty(result.Result));
        }

        [Fact]
        public void LoggedAddressesCarryNoPassword()
        {
            var client = new RestClientOp($"http://127.0.0.1:{FreePort()}/api/", 5000);
            var logs = new SafeList<Evnevo.DSAM.Mgrs.LogMgr.stLogData>();
            client.MRAuth(1, "u", "p", "s", "MR1", ref logs);
            // Both calls fail to connect yet still log, giving two entries. Each logged processURI
            // is checked for the absence of a Password= pair.
            client.MAAuth(1, "u", "p", "s", ref logs);
            Assert.Equal(2, logs.Count);
            Assert.All(logs, l => Assert.DoesNotContain("Password=", l.processURI));
        }

        [Fact]
        public void Mr2DayTotalsGoFromEntityThroughModelIntoTheComStruct()
        {
            var entity = new BHD_MR2
            {
                Date = 20240301, Lock = 1, IAccDataNo = 7,
                DenSerNoList = new List<DenSerNoList> { new DenSerNoList { DenSerNo = 11 }, new DenSerNoList { DenSerNo = 12 } },
                SinryoDayKei = 20, ShaJitusu3 = 5, ShaShunyu10 = 123456789012, KokShunyu5 = 4500, EtcShunyu2 = 300, TeikiKensinsu = 9,
            };
            // The model ID keeps the year and month of Date, so 20240301 becomes 202403.
            var model = entity.ToBHDModel();
            Assert.Equal(202403, model.ID);
            var info = model.ToBHDInfoList(new ObservableCollection<BHDModelMr2> { model }).Single();

            Assert.Equal(20240301, info.Nengetsu);
            Assert.Equal(1, info.MeisaiLock);
            Assert.Equal(7, info.TorikomiIAccDataNo);
            // TorikomiDenSerNo is a fixed run of twenty slots: the two serial numbers 11 and 12,
            // then 18 zeros.
            Assert.Equal(new[] { 11, 12 }.Concat(new int[18]), info.TorikomiDenSerNo);
            Assert.Equal(20, info.SinryoDayKei);
            Assert.Equal(5, info.ShaJitusu3);
            // ShaShunyu10 is beyond the int range. The value must reach the decimal field without
            // truncation.
            Assert.Equal(123456789012m, info.ShaShunyu10);
            Assert.Equal(4500m, info.KokShunyu5);
            Assert.Equal(300, info.EtcShunyu2);
            Assert.Equal(9, info.TeikiKensinsu);
        }

        [Fact]
        public void Mr2MonthListDayBecomesOneKomaAndOneInfoRow()
        {
            var day = new MRMonthMr2
            {
                Date = 20240315, Lock = 1, BatchFlg = 1, IAccDataNo = 3,
                DenSerNoList = new List<DenSerNoList> { new DenSerNoList { DenSerNo = 5 } },
                DataList = new List<ClinicDataMr2> { new ClinicDataMr2 { Memo = "m", NinShosin = 4, GenShaho = 1200, CardItem2 = 80 } },
            };
            // The month model takes ID 202403 from 20240315, while each day's koma keeps the full
            // date. The int BatchFlg of 1 becomes true in the model and 1 again in the info row.
            var model = day.ToMRModel();
            Assert.Equal(202403, model.ID);
            Assert.True(model.BatchFlg);
            var koma = Assert.Single(model.Koma);
            Assert.Equal(20240315, koma.ID);

            var info = Assert.Single(model.ToMRInfoArray());
            Assert.Equal(20240315, info.Nengappi);
            Assert.Equal(1, info.BatchFlg);
            Assert.Equal(1, info.MeisaiLock);
            Assert.Equal(3, info.TorikomiIAccDataNo);
            Assert.Equal(4, info.NinShosin);
            Assert.Equal(1200m, info.GenShaho);
            Assert.Equal(80m, info.CardItem2);
            Assert.Equal(5, info.TorikomiDenSerNo[0]);
        }

        [Fact]
        public void TaxListRowKeepsItsTransferDatesAndAmounts()
        {
            var dd = new DD
            {
                Date = 20240401, Lock = 0, IAccDataNo = 2, SocialDate = 20240621, NationalDate = 20240625,
                MedicService = 150000, NationalPay = 8000, SeniorBusiness = 40,
            };
            // SocialDate and NationalDate map to ShahoFurikomibi and KokuhoFurikomibi.
            // MedicService, NationalPay and SeniorBusiness map to the three decimal amounts
            // asserted below.
            var model = dd.ToDDModel();
            var info = model.ToDDInfoList(new ObservableCollection<DDModel> { model }).Single();

            Assert.Equal(20240401, info.Nengetsu);
            Assert.Equal(0, info.MeisaiLock);
            Assert.Equal(20240621, info.ShahoFurikomibi);
            Assert.Equal(20240625, info.KokuhoFurikomibi);
            Assert.Equal(150000m, info.ShinryoHoshuKakuteigaku);
            Assert.Equal(8000m, info.KokuhoShiharaigaku);
            Assert.Equal(40m, info.KokiKoreishaJimushorihiKasankin);
            // the entity → model → entity way back gives the same row
            var back = model.ToDD();
            Assert.Equal(20240621, back.SocialDate);
            Assert.Equal(150000, back.MedicService);
        }

        // A client code without a hyphen is kept as it is, in the master list row and in the one-client answer;
        // reading the row must not fail (one such client would fail the whole master download).
        [Fact]
        public void ClientCodeWithoutHyphenIsKept()
        {
            // Every field is encrypted as the master list delivers it, and ToKanyo decrypts them.
            // KshCode A0099 has no hyphen and must come back unchanged.
            var row = new Evnevo.DSAM.Web.EncryptedKanyo
            {
                UniKCd = Enc("9009"), KnyCd = Enc("K009"), KnyName = Enc("白川医院"), KshCode = Enc("A0099"), KshName = Enc(""),
                HojinKojinKubun = Enc("1"), KimatsuDate = Enc("331"), SchemaVersion = Enc(""), Bikou = Enc(""), RegistryData = Enc("0"),
                TabKaiLinkData = Enc("0"), TabKaiLinkStatus = Enc("0"), TabKaiLinkFirst = Enc("0"), TabKaiLastImportDate = Enc("0"),
                TabKaiLastImportTime = Enc("0"), MrType = Enc("0"),
            };
            Assert.Equal("A0099", row.ToKanyo().KshCode);
            // The one-client answer carries SbrCd and MlType in addition to the master row fields,
            // and it must keep the same code.
            var data = new Evnevo.DSAM.Web.GetKanyoDataResult
            {
                KnyCd = Enc("K009"), KnyName = Enc("白川医院"), KshCode = Enc("A0099"), KshName = Enc(""), HojinKojinKubun = Enc("1"),
                KimatsuDate = Enc("331"), SchemaVersion = Enc(""), Bikou = Enc(""), RegistryData = Enc("0"), TabKaiLinkData = Enc("0"),
                TabKaiLinkStatus = Enc("0"), TabKaiLinkFirst = Enc("0"), TabKaiLastImportDate = Enc("0"), TabKaiLastImportTime = Enc("0"),
                MrType = Enc("0"), SbrCd = Enc("0"), MlType = Enc("0"),
            };
            Assert.Equal("A0099", data.ToKanyo().KshCode);
        }

        // The job's log list is read while entries are still being added to it (here by the reader itself).
        [Fact]
        public void LogListCanBeReadWhileItGrows()
        {
            var list = new SafeList<int> { 1, 2 };
            // The loop body ran exactly twice, because the list ends as 1, 2, 11, 12. The
            // enumeration therefore saw only the items present when it began and never reached the
            // added 11 and 12.
            foreach (var i in list) { list.Add(i + 10); }
            Assert.Equal(new[] { 1, 2, 11, 12 }, list);
        }
    }
}
