/*
 * Runs EV1 as a viewer through HostRun and drives it with commands written to the host's input.
 * The tests check the host's RECV lines, the server's recorded requests and the files left in the
 * home. Because a downloading viewer will not close, each test waits for both new images to be
 * cached before sending shutdown. The server is shared, so its counters are compared with values
 * read before each run.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using F = Evnevo.Tests.EV1.ViewerServerFixture;

namespace Evnevo.Tests.EV1
{
    // EV1 started by the host stand-in (stubs/Ma1Host), against the viewer's evidence server.
    [Collection("viewer")]
    public class ViewerTests
    {
        readonly F fx;

        public ViewerTests(F fixture) { fx = fixture; }

        /// <summary>
        /// Pairs each request name with its body by position via Zip, counting those whose API name
        /// matches and whose Pattern equals the given value; a body without Pattern gives null,
        /// which never matches. The lock on Requests is held while the lists are read.
        /// </summary>
        int Count(string api, int pattern)
        {
            lock (fx.Server.Requests)
                return fx.Server.Requests.Zip(fx.Server.RequestBodies, (n, b) => n == api && (int?)b["Pattern"] == pattern).Count(x => x);
        }

        // a viewer busy downloading refuses to close, so the tests let the image timer finish first
        static void WaitForImages(HostRun run)
        {
            // Polls every 200 ms for up to 30 s for both new images, then waits one more second.
            // It returns without failing on timeout, and the assertions that follow report the
            // missing file.
            var dir = run.CacheDir(F.Company, F.Nendo);
            var until = DateTime.Now.AddSeconds(30);
            while (!(File.Exists(Path.Combine(dir, F.New1 + ".JPG_")) && File.Exists(Path.Combine(dir, F.New2 + ".JPG_"))) && DateTime.Now < until)
                System.Threading.Thread.Sleep(200);
            System.Threading.Thread.Sleep(1000);
        }

        [Fact]
        public void ViewerShowsNewImagesSendsSuggestedEntriesAndFetchesTheRest()
        {
            // Baseline, since other tests may already have sent pattern-7 downloads to the shared
            // server.
            int pattern7 = Count("DownloadListEx", 7);
            using (var run = new HostRun(fx.Port, fx.NewHome(), fx.HostArgs()))
            {
                Assert.Equal("RECV STATUS StartOk 起動OK", run.WaitFor("RECV STATUS"));
                // the new images' suggested entries (the linked one and the attachment have none to send)
                var swk = run.WaitFor("RECV REQ_SEND_AUTO_SWK");
                // The 2 after the command is the number of entries sent, one for each new receipt.
                Assert.StartsWith("RECV REQ_SEND_AUTO_SWK 2 ", swk);
                // Each entry reads uuid:dent_no:amount:tekiyo; New1 was built with n = 2, giving
                // "2:2200:receipt2", and New2 with n = 3, giving 3300.
                Assert.Contains(F.New1 + ":2:2200:receipt2", swk);
                Assert.Contains(F.New2 + ":3:3300:receipt3", swk);
                Assert.DoesNotContain(F.Linked, swk);

                var dir = run.CacheDir(F.Company, F.Nendo);
                // the first answer carried one file; the image timer fetches the other by pattern 7
                WaitForImages(run);
                Assert.True(File.Exists(Path.Combine(dir, F.New1 + ".JPG_")), run.Log);
                Assert.True(File.Exists(Path.Combine(dir, F.New2 + ".JPG_")), run.Log);
                // At least one pattern-7 download happened during this run.
                Assert.True(Count("DownloadListEx", 7) > pattern7);
                Assert.True(Directory.GetFiles(Path.Combine(dir, "Thumb")).Length > 0);

                run.Send("shutdown");
                run.WaitFor("RECV VIEW_END");
                run.WaitFor("EXITED");
            }
        }

        [Fact]
        public void FeedbackReachesTheServerAndTheHostGetsItsStatus()
        {
            int before = fx.Server.Feedback.Count;
            using (var run = new HostRun(fx.Port, fx.NewHome(), fx.HostArgs("/REFER")))
            {
                run.WaitFor("RECV REQ_SEND_AUTO_SWK");
                WaitForImages(run);
                // Asks the host to send 60 feedback entries; the test expects the server to
                // receive them in two calls, one of 50 and one of 10.
                run.Send("feedback 60");
                Assert.Equal("RECV STATUS FeedbackEndOk フィードバック仕訳正常終了 更新件数=60", run.WaitFor("RECV STATUS Feedback"));
                Assert.Equal(before + 60, fx.Server.Feedback.Count);
                Assert.Equal(new[] { 50, 10 }, fx.Server.FeedbackCalls.Skip(fx.Server.FeedbackCalls.Count - 2).ToArray());
                // The last entry's tekiyo holds the command text itself.
                Assert.Equal("feedback 60", (string)fx.Server.Feedback.Last()["tekiyo"]);

                // REQ_END is answered with the end judgement
                run.Send("end");
                Assert.Equal("RECV END_JUDGE 1", run.WaitFor("RECV END_JUDGE"));
                run.Send("shutdown");
                run.WaitFor("RECV VIEW_END");
            }
        }

        [Fact]
        public void KeysFromTheHostMoveZoomAndDrawTheGuideLine()
        {
            using (var run = new HostRun(fx.Port, fx.NewHome(), fx.HostArgs()))
            {
                run.WaitFor("RECV REQ_SEND_AUTO_SWK");
                WaitForImages(run);
                // next image: the host is asked to narrow to its journal entries
                run.Send("keys Control, Right");
                Assert.Equal("RECV REQ_SWK_NARROW " + F.New2, run.WaitFor("RECV REQ_SWK_NARROW"));
                foreach (var keys in new[] { "Control, B", "Control, L", "Control, Shift, B" })
                    run.Send("keys " + keys);
                // The key commands produce no line to wait for, so a fixed pause lets the viewer
                // handle them before shutdown.
                System.Threading.Thread.Sleep(2000);
                run.Send("shutdown");
                run.WaitFor("RECV VIEW_END");
                run.WaitFor("EXITED");

                // the viewer keeps zoom, thumbnail size and guide line in EV1.ini
                var ini = File.ReadAllText(Path.Combine(run.Home, @"Evnevo\EV1\1.0", "EV1.ini"));
                Assert.Contains("SizeView=110", ini);
                Assert.Contains("SizeThumbnail=110", ini);
                Assert.Contains("SLineDisp=1", ini);
            }
        }
    }
}
