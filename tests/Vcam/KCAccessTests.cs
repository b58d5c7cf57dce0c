/*
 * Tests KCAccess end to end over HTTP against the shared evidence server, each test building a
 * fresh IKCAccess with fx.NewAccess and, where a token is needed, logging in with fx.Login. Beyond
 * the returned KCAMErrCode and out values, the tests read what the server recorded (Requests,
 * StoreRequests, Connections, Replacements, FeedbackCalls, Feedback) to count the client's
 * requests. Those records keep growing over every test that uses the fixture, so counts are taken
 * as differences from a value read just before the call. The time-out test rewrites the shared
 * config file and puts the saved text back in finally, so later tests reach the fixture's server
 * again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Evnevo.VCAM.ComDef;
using Evnevo.VCAM.ComInterface;
using Evnevo.VCAM.Model;
using Evnevo.VCAM.Web.Param;
using Xunit;
using F = Evnevo.Tests.Vcam.EvidenceServerFixture;

namespace Evnevo.Tests.Vcam
{
    /// <summary>
    /// Joining the collection hands the constructor the one EvidenceServerFixture and its already
    /// running server instead of a new one per class.
    /// </summary>
    [Collection("evidence server")]
    public class KCAccessTests
    {
        readonly F fx;

        public KCAccessTests(F fixture) { fx = fixture; }

        /// <summary>
        /// A new folder per call keeps files downloaded by one test from satisfying another test's
        /// File.Exists or byte checks; the folders are not removed afterwards.
        /// </summary>
        static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "vcam-out-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void InitIsNeededOnceBeforeEveryCall()
        {
            string ex, token;
            long user = 0;
            var account = new KCAccountProperty { UserId = F.UserId, Password = F.Password };
            // A bare KCAccess is used here, not fx.NewAccess, because the test must call
            // Authenticate before Init has run.
            using (IKCAccess kc = new KCAccess())
            {
                Assert.Equal(KCAMErrCode.eModuleNotInitialized, kc.Authenticate(ref account, out token, ref user, out ex));
                Assert.Equal(KCAMErrCode.sSucceeded, kc.Init("VCAMTEST", false, false, "", 0, "", "", out ex));
                // A second Init is refused rather than starting over, and the instance stays
                // usable, as the next Authenticate shows.
                Assert.Equal(KCAMErrCode.eModuleAlreadyInitialized, kc.Init("VCAMTEST", false, false, "", 0, "", "", out ex));
                // the URL of the config file is used: the stand-in answers
                Assert.Equal(KCAMErrCode.sSucceeded, kc.Authenticate(ref account, out token, ref user, out ex));
            }
        }

        [Fact]
        public void AuthenticateGivesTokenThatDeAuthenticateEnds()
        {
            using (var kc = fx.NewAccess())
            {
                string token, ex;
                long user = 0;
                var account = new KCAccountProperty { UserId = F.UserId, Password = F.Password };
                Assert.Equal(KCAMErrCode.sSucceeded, kc.Authenticate(ref account, out token, ref user, out ex));
                // The user code is written into the ref argument from accounts.json (90001 for
                // this account).
                Assert.Equal(F.UserUniCd, user);
                Assert.False(string.IsNullOrEmpty(token));

                Assert.Equal(KCAMErrCode.sSucceeded, kc.DeAuthenticate(token, out ex));
                // the ended token is refused (errCode 40 -> 20040)
                NendoLinkImage[] links;
                Assert.Equal(KCAMErrCode.eApiNullToken, kc.GetNendoLinkList(token, F.UniCCd, out links, out ex));

                var wrong = new KCAccountProperty { UserId = F.UserId, Password = "x" };
                Assert.Equal(KCAMErrCode.eApiAuthenticationFailure, kc.Authenticate(ref wrong, out token, ref user, out ex));
                // A refused login leaves the token as an empty string, not null.
                Assert.Equal("", token);
                var unknown = new KCAccountProperty { UserId = "nobody", Password = F.Password };
                // An unknown user ID gets its own code, separate from the wrong-password case.
                Assert.Equal(KCAMErrCode.eApiUnknownUserId, kc.Authenticate(ref unknown, out token, ref user, out ex));
            }
        }

        [Fact]
        public void AnswerThatStallsInItsBodyEndsInTimeOut()
        {
            // The same Evnevo.VCAM.dll.config the fixture pointed at its server; saved holds the
            // fixture's text so finally can restore it.
            var config = typeof(KCAccess).Assembly.Location + ".config";
            var saved = File.ReadAllText(config);
            // Port 0 lets the system choose a free port, read back from LocalEndpoint below.
            var stall = new TcpListener(System.Net.IPAddress.Loopback, 0);
            stall.Start();
            TcpClient peer = null;
            try
            {
                // a server that sends the headers and the start of the body, then nothing more
                stall.BeginAcceptTcpClient(ar =>
                {
                    // The accepted client is kept in peer so finally can close it; while it stays
                    // open the client sees neither the rest of the body nor the end of the stream.
                    peer = stall.EndAcceptTcpClient(ar);
                    var s = peer.GetStream();
                    // The request is read once and thrown away before the answer is written; one
                    // Read of up to 8192 bytes is enough for this small request.
                    s.Read(new byte[8192], 0, 8192);
                    // Content-Length announces 100 bytes but only the 11 bytes of {"errCode":
                    // follow, so the reader waits for 89 more that never come.
                    var head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: 100\r\n\r\n{\"errCode\":");
                    s.Write(head, 0, head.Length);
                }, null);
                var port = ((IPEndPoint)stall.LocalEndpoint).Port;
                // Only the URLs are redirected to the stalling port; the Timeout setting drops
                // from 100000 to 2000 only where the config holds exactly that text.
                File.WriteAllText(config, Regex.Replace(saved, @"http://127\.0\.0\.1:\d+/", $"http://127.0.0.1:{port}/")
                    .Replace("key=\"Timeout\" value=\"100000\"", "key=\"Timeout\" value=\"2000\""));
                using (var kc = fx.NewAccess())
                {
                    // Running the call on the thread pool lets the test bound its own wait: 30 s
                    // is far longer than the 2 s time-out, so a failed Wait means the client never
                    // gave up on the body.
                    var call = Task.Run(() =>
                    {
                        var account = new KCAccountProperty { UserId = F.UserId, Password = F.Password };
                        string token, ex;
                        long user = 0;
                        return kc.Authenticate(ref account, out token, ref user, out ex);
                    });
                    Assert.True(call.Wait(30000), "Authenticate still waits for the body");
                    Assert.Equal(KCAMErrCode.eTimeOut, call.Result);
                }
            }
            finally
            {
                // The config goes back first, then the socket and listener are shut, even when an
                // assertion above failed.
                File.WriteAllText(config, saved);
                peer?.Close();
                stall.Stop();
            }
        }

        [Fact]
        public void DownloadUuidImageSavesTheFile()
        {
            using (var kc = fx.NewAccess())
            {
                var token = fx.Login(kc);
                var dir = NewFolder();
                string ex;
                // BigUuids[1] is the kind 2 image; the saved bytes must match the server's file
                // exactly.
                Assert.Equal(KCAMErrCode.sSucceeded, kc.DownloadUuidImage(token, F.UniCCd, F.UniKCd, F.BigUuids[1], dir, out ex));
                Assert.Equal(File.ReadAllBytes(Path.Combine(fx.DataDir, F.BigUuids[1] + ".jpg")), File.ReadAllBytes(Path.Combine(dir, F.BigUuids[1] + ".jpg")));
                // another company's evidence is not found
                Assert.Equal(KCAMErrCode.eApiFileNotFound, kc.DownloadUuidImage(token, F.UniCCd, F.UniKCd, "other-1", dir, out ex));
            }
        }

        [Fact]
        public void DownloadNotattachImageExPattern1LoopsToTheEnd()
        {
            using (var kc = fx.NewAccess())
            {
                var token = fx.Login(kc);
                var dir = NewFolder();
                string ex;
                EvidenceImageEx[] images;
                // Requests holds every request of every earlier test, so only the increase caused
                // by this call is counted.
                int before = fx.Server.Requests.Count(r => r == "DownloadListEx");
                // 800 KB of Base64 each, 1 MB per answer: every new image listed, the first with its file;
                // the next call finds none left (errCode 73) and ends the loop
                Assert.Equal(KCAMErrCode.sSucceeded, kc.DownloadNotattachImageEx(token, F.UniCCd, 1, F.Nendo, new List<string>(), dir, 1, out images, out ex));
                Assert.Equal(2, fx.Server.Requests.Count(r => r == "DownloadListEx") - before);
                // The images come back in the order of evidence.json: big-1, big-2, big-3.
                Assert.Equal(F.BigUuids, images.Select(i => i.Uuid).ToArray());
                // pairing numbers go to kind 1 only, in order
                Assert.Equal(new short[] { 1, 0, 2 }, images.Select(i => i.JunNo).ToArray());
                // 1000 is dr_kingaku of the first item, set by the fixture as 1000 * (0 + 1).
                Assert.Equal(1000, images[0].Shiwakes.Single().dr_kingaku);
                Assert.Equal(File.ReadAllBytes(Path.Combine(fx.DataDir, F.BigUuids[0] + ".jpg")), File.ReadAllBytes(Path.Combine(dir, F.BigUuids[0] + ".jpg")));
                // big-2 gets no file from the pattern 1 call, so the file checked at the end of
                // this test can only have come from the pattern 7 call.
                Assert.False(File.Exists(Path.Combine(dir, F.BigUuids[1] + ".jpg")));

                // uuids the caller already has are left out; with none left the answer is "no new" (20073)
                Assert.Equal(KCAMErrCode.sSucceeded, kc.DownloadNotattachImageEx(token, F.UniCCd, 1, F.Nendo, F.BigUuids.Take(2).ToList(), dir, 1, out images, out ex));
                // Leaving out big-1 and big-2 leaves big-3 as the only new image.
                Assert.Equal(F.BigUuids[2], images.Single().Uuid);
                Assert.Equal(KCAMErrCode.eApiFileNotFound, kc.DownloadNotattachImageEx(token, F.UniCCd, 1, F.Nendo, F.BigUuids.ToList(), dir, 1, out images, out ex));
                // When nothing new is left, the out array is null, not an empty array.
                Assert.Null(images);

                // pattern 7: exactly the listed images, in one call, with their files
                Assert.Equal(KCAMErrCode.sSucceeded, kc.DownloadNotattachImageEx(token, F.UniCCd, 7, F.Nendo, new List<string> { F.BigUuids[1] }, dir, 1, out images, out ex));
                Assert.Equal(F.BigUuids[1], images.Single().Uuid);
                // big-2 is kind 2, so it gets no pairing number in pattern 7 either.
                Assert.Equal(0, images[0].JunNo);
                Assert.Equal(File.ReadAllBytes(Path.Combine(fx.DataDir, F.BigUuids[1] + ".jpg")), File.ReadAllBytes(Path.Combine(dir, F.BigUuids[1] + ".jpg")));
            }
        }

        [Fact]
        public void DownloadNotattachImageGetsTheYearsImages()
        {
            using (var kc = fx.NewAccess())
            {
                var token = fx.Login(kc);
                var dir = NewFolder();
                string ex;
                EvidenceImage[] images;
                // Empty exclusion lists and 0 ask for every image of last year; other-1 belongs to
                // another company and is not returned.
                Assert.Equal(KCAMErrCode.sSucceeded, kc.DownloadNotattachImage(token, F.UniCCd, 1, F.OldNendo, new List<string>(), new List<NendoUuid>(), 0, dir, 1, out images, out ex));
                // Sorted before comparing, because this test does not rely on the order of the
                // answer.
                Assert.Equal(new[] { "old-1", "old-2" }, images.Select(i => i.Uuid).OrderBy(u => u).ToArray());
                Assert.True(File.Exists(Path.Combine(dir, "old-1.jpg")));
            }
        }

        [Fact]
        public void RequireStoreStateIsRecordedAndAnswered()
        {
            using (var kc = fx.NewAccess())
            {
                var token = fx.Login(kc);
                string result, ex;
                // StoreRequests grows over all tests, so the check is one more than before.
                int before = fx.Server.StoreRequests.Count;
                Assert.Equal(KCAMErrCode.sSucceeded, kc.RequireStoreState(token, F.UniCCd, 3, out result, out ex));
                Assert.Equal(before + 1, fx.Server.StoreRequests.Count);
                // The recorded request carries the state passed in, 3.
                Assert.Equal(3, (int)fx.Server.StoreRequests.Last()["Require"]);
                // the state, then the server's time
                var parts = result.Split(',');
                Assert.Equal("3", parts[0]);
                // An answer such as "3,<time>" splits into the state echoed back and a time that
                // must parse as a DateTime.
                Assert.True(DateTime.TryParse(parts[1], out _));
            }
        }

        [Fact]
        public void RequireConnectIDConnectsThenRestores()
        {
            using (var kc = fx.NewAccess())
            {
                var token = fx.Login(kc);
                string ex;
                int uniCCd, status;
                // A former code of 0 means a plain new connection; the connection code comes back
                // unchanged.
                Assert.Equal(KCAMErrCode.sSucceeded, kc.RequireConnectID(token, F.UserUniCd, 3001, 0, 0, out uniCCd, out status, out ex));
                Assert.Equal(3001, uniCCd);
                Assert.True(fx.Server.Connections.ContainsKey(3001));
                // a new code with the former one given restores the former connection
                Assert.Equal(KCAMErrCode.sSucceeded, kc.RequireConnectID(token, F.UserUniCd, 3999, 3001, 0, out uniCCd, out status, out ex));
                Assert.Equal(3001, uniCCd);
                // Status 1 marks the restored case; the status of the first call is not checked.
                Assert.Equal(1, status);
            }
        }

        [Fact]
        public void ReplaceNendoIDMovesTheYearsEvidence()
        {
            using (var kc = fx.NewAccess())
            {
                var token = fx.Login(kc);
                string ex;
                int count;
                // Using the other company moves only other-1, its one image of this year, so count
                // is 1 and the UniCCd evidence counted by other tests stays where it was.
                Assert.Equal(KCAMErrCode.sSucceeded, kc.ReplaceNendoID(token, F.OtherCCd, F.Nendo, "NENDO-NEW", out count, out ex));
                Assert.Equal(1, count);
                // The server logs each move as "company:old->new", here
                // "2002:NENDO-2026->NENDO-NEW".
                Assert.Contains(F.OtherCCd + ":" + F.Nendo + "->NENDO-NEW", fx.Server.Replacements);
            }
        }

        [Fact]
        public void GetNendoLinkListListsTheCompanysYears()
        {
            using (var kc = fx.NewAccess())
            {
                var token = fx.Login(kc);
                string ex;
                NendoLinkImage[] links;
                Assert.Equal(KCAMErrCode.sSucceeded, kc.GetNendoLinkList(token, F.UniCCd, out links, out ex));
                // Five links: the three big images of this year and the two of last year; other-1
                // is another company's.
                Assert.Equal(5, links.Length);
                Assert.Equal(2, links.Count(l => l.NendoId == F.OldNendo));
            }
        }

        [Fact]
        public void FeedbackShiwakeListIsSentInChunksOf50()
        {
            using (var kc = fx.NewAccess())
            {
                var token = fx.Login(kc);
                string ex;
                int count;
                // 120 entries, each carrying KishuDate, so the sent values can be checked on the
                // server's side.
                var shiwakes = Enumerable.Range(1, 120).Select(i => new FBShiwakeWithKaikeiInfo { dent_no = i, gyo_no = 1, KishuDate = 20260401 }).ToList();
                int calls = fx.Server.FeedbackCalls.Count;
                Assert.Equal(KCAMErrCode.sSucceeded, kc.FeedbackShiwakeList(token, F.UniCCd, shiwakes, out count, out ex));
                Assert.Equal(120, count);
                // FeedbackCalls holds the size of each request: 120 entries split into 50, 50 and
                // 20.
                Assert.Equal(new[] { 50, 50, 20 }, fx.Server.FeedbackCalls.Skip(calls).ToArray());
                // The last stored entry is number 120 with its KishuDate, so entries keep their
                // order and their fields across the chunks.
                Assert.Equal(120, (int)fx.Server.Feedback.Last()["dent_no"]);
                Assert.Equal(20260401, (int)fx.Server.Feedback.Last()["KishuDate"]);
            }
        }

        [Fact]
        public void RequireInvoicePagesWhileMoreIsAnnounced()
        {
            using (var kc = fx.NewAccess())
            {
                var token = fx.Login(kc);
                string ex;
                bool notify;
                int count;
                // InvoiceUpload requests are counted as a difference, since other tests may have
                // sent some before.
                int before = fx.Server.Requests.Count(r => r == "InvoiceUpload");
                Assert.Equal(KCAMErrCode.sSucceeded, kc.RequireInvoice(token, F.UniKCd, out notify, out count, out ex));
                Assert.True(notify);
                // 25 is the count invoice.json gives for UniKCd 801, reached after three requests
                // in all.
                Assert.Equal(25, count);
                Assert.Equal(3, fx.Server.Requests.Count(r => r == "InvoiceUpload") - before);
            }
        }
    }
}
