/*
 * Runs EV1 in its delete, store and get modes through HostRun against the shared viewer fixture.
 * Each test starts from a fresh home seeded by MakeCache, waits for the host's STATUS line and its
 * EXITED line, and then inspects the cache folder or the server's recorded store requests. The
 * server is shared by the whole "viewer" collection, so request counts are compared with a value
 * taken before the run.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using F = Evnevo.Tests.EV1.ViewerServerFixture;

namespace Evnevo.Tests.EV1
{
    // The delete, store and get modes, started by the host stand-in over a viewer folder that holds
    // the cache of one company and year (as an earlier viewer run leaves it).
    [Collection("viewer")]
    public class SyncModeTests
    {
        readonly F fx;

        /// <summary>
        /// xUnit passes in the one fixture instance shared by the "viewer" collection.
        /// </summary>
        public SyncModeTests(F fixture) { fx = fixture; }

        /// <summary>
        /// Creates the cache folder for the fixture's company and year (company number, then year
        /// in "N" form) with an empty Thumb folder and a four-byte file for Linked with the ".JPG_"
        /// ending. EV1.ini is written one level up, outside the company folder, and the cache
        /// folder's path is returned.
        /// </summary>
        static string MakeCache(string home)
        {
            var dir = Path.Combine(home, @"Evnevo\EV1\1.0", F.Company.ToString(), F.Nendo.ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Thumb"));
            File.WriteAllBytes(Path.Combine(dir, F.Linked + ".JPG_"), new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
            File.WriteAllText(Path.Combine(home, @"Evnevo\EV1\1.0", "EV1.ini"), "[EV1]\nSizeView=120\n");
            return dir;
        }

        [Fact]
        public void DeleteEmptiesTheCacheAndKeepsTheSettings()
        {
            var home = fx.NewHome();
            var dir = MakeCache(home);
            using (var run = new HostRun(fx.Port, home, fx.HostArgs("/DFILE")))
            {
                // The count in the status line is 1, matching the single file MakeCache wrote.
                Assert.Equal("RECV STATUS CleanUpEndOk イメージ削除正常終了 削除件数=1", run.WaitFor("RECV STATUS CleanUp"));
                run.WaitFor("EXITED");
                // The whole company folder is removed, while EV1.ini beside it survives.
                Assert.False(Directory.Exists(Path.Combine(home, @"Evnevo\EV1\1.0", F.Company.ToString())));
                Assert.True(File.Exists(Path.Combine(home, @"Evnevo\EV1\1.0", "EV1.ini")));
                // the delete mode asks the host for nothing
                Assert.DoesNotContain(run.Lines, l => l.StartsWith("RECV REQ_"));
            }
        }

        [Fact]
        public void StoreAsksTheServerForEachCachedCompany()
        {
            var home = fx.NewHome();
            MakeCache(home);
            // Taken before the run because earlier tests on the same server may already have
            // stored requests.
            int before = fx.Server.StoreRequests.Count;
            using (var run = new HostRun(fx.Port, home, fx.HostArgs("/SSTORE")))
            {
                Assert.Equal("RECV STATUS SyncEndOk データ同期（格納）正常終了", run.WaitFor("RECV STATUS Sync"));
                run.WaitFor("EXITED");
                Assert.Equal(before + 1, fx.Server.StoreRequests.Count);
                // The last request names the cached company in UniCCd and carries Require 1.
                Assert.Equal(F.Company, (long)fx.Server.StoreRequests.Last()["UniCCd"]);
                Assert.Equal(1, (int)fx.Server.StoreRequests.Last()["Require"]);
            }
        }

        [Fact]
        public void StoreWithARefusedLoginReportsTheError()
        {
            var home = fx.NewHome();
            MakeCache(home);
            int before = fx.Server.StoreRequests.Count;
            // The second HostArgs argument replaces the fixture password with one the server's
            // accounts.json does not hold.
            using (var run = new HostRun(fx.Port, home, fx.HostArgs("/SSTORE", "wrong")))
            {
                var status = run.WaitFor("RECV STATUS Sync");
                Assert.StartsWith("RECV STATUS SyncEndErr データ同期（格納）異常終了 eApiAuthenticationFailure", status);
                run.WaitFor("EXITED");
                // The failed login leaves the server's store list unchanged.
                Assert.Equal(before, fx.Server.StoreRequests.Count);
            }
        }

        [Fact]
        public void GetFillsTheCacheWithTheImagesNotYetThere()
        {
            var home = fx.NewHome();
            var dir = MakeCache(home);
            // Passes 50 as FirstGetFileCount instead of the default 1.
            using (var run = new HostRun(fx.Port, home, fx.HostArgs("/SGET"), 50))
            {
                // The count is 4, covering all of the fixture's files, Linked included: its
                // four-byte cached file is replaced by the server's image, as the loop below
                // checks byte for byte.
                Assert.Equal("RECV STATUS SyncEndOk データ同期（取得）正常終了 取得件数=4", run.WaitFor("RECV STATUS Sync"));
                run.WaitFor("EXITED");
                foreach (var uuid in new[] { F.Linked, F.New1, F.New2, F.Attach })
                    Assert.Equal(File.ReadAllBytes(Path.Combine(fx.DataDir, uuid + ".jpg")), File.ReadAllBytes(Path.Combine(dir, uuid + ".JPG_")));
                // The get also writes DsSyohyo.xml into the cache folder, and it names New2.
                Assert.Contains(F.New2, File.ReadAllText(Path.Combine(dir, "DsSyohyo.xml")));
            }
            // a second run finds nothing new
            using (var run = new HostRun(fx.Port, home, fx.HostArgs("/SGET"), 50))
            {
                Assert.Equal("RECV STATUS SyncEndOk データ同期（取得）正常終了 取得件数=0", run.WaitFor("RECV STATUS Sync"));
            }
        }
    }
}
