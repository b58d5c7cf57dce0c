/*
 * Integration tests for the clinic operations of DSAccess, run against the Web API server held by
 * a shared xUnit fixture. Each test builds sessions with Session, takes the client's lock through
 * the option REST client, and downloads month, commit, tax or pay data into XML files. It then
 * reads and changes records through the MA* methods, saves, uploads from the saved files, releases
 * the lock and checks the rows the fixture's server now holds. The fixture is shared by the class,
 * so server changes made by one test stay visible to later ones, and every test that takes the
 * lock releases it before it ends. InStubRoot points the file-path environment variable at a fresh
 * folder, so the clinic files of one test never meet those of another.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using DsamWebApi;
using Evnevo.DSAM;
using Evnevo.DSAM.ClinicEntities;
using Evnevo.DSAM.ClinicModels;
using Evnevo.DSAM.ClinicStructs;
using Evnevo.DSAM.ClinicWeb;
using Evnevo.DSAM.Extensions;
using Evnevo.DSAM.Mgrs;
using Evnevo.DSAM.Utilities;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Web;
using Xunit;
using static Evnevo.Tests.DSAM.DsamWebApiTests;

namespace Evnevo.Tests.DSAM
{
    // The clinic jobs against the main Web API stand-in (sample office 12345, client 9001, whose clinic rows
    // are in stubs/DsamWebApi/data/12345.clinic.json).
    public class ClinicTests : IClassFixture<DsamWebApiFixture>
    {
        /// <summary>
        /// The client code used for every clinic call and every server-row lookup in this class;
        /// the fixture's data for office 12345 holds its rows.
        /// </summary>
        const long Client = 9001;
        /// <summary>
        /// The one fixture instance for the class; its Server exposes the stored clinic rows the
        /// tests read back after an upload.
        /// </summary>
        readonly DsamWebApiFixture _fx;

        /// <summary>
        /// xUnit creates the fixture once and passes the same instance to the constructor of every
        /// test in the class.
        /// </summary>
        public ClinicTests(DsamWebApiFixture fx) { _fx = fx; }

        // The host's part: the session values, SetProxyInfo (loads Evnevo.DSAM.config), then the login
        // AuthenticateProc runs inside the progress dialog.
        static DSAccess Session(string userId, string password, bool login = true)
        {
            // Each call makes a new DSAccess, so two sessions share nothing but what the server
            // records, such as who holds a client's lock.
            var ds = new DSAccess();
            ds.SetKikCd(12345);
            ds.SetUserId(userId);
            ds.SetPassword(password);
            ds.SetAccSerialNumber("SER-0001");
            ds.SetProductCd("MA1");
            ds.SetAccSymbol("AccMed");
            var proxy = new ProxyInfo { UseProxy = false };
            string err;
            // SetProxyInfo takes the proxy settings by ref and returns 0 on success; any other
            // code fails the test before a session is returned.
            Assert.Equal(0, ds.SetProxyInfo(ref proxy, out err));
            // With login false the session still carries the user id and password, which the
            // clinic REST calls send, so lock and data calls can still be made with it.
            if (login)
            {
                // Context comes from DsamWebApiTests through the static using; both checks must
                // report Succeeded, and the MAC address check runs only after authentication.
                var ctx = Context(ds);
                Assert.Equal(DsamResultCode.Succeeded, ctx.Authenticate().ErrCode);
                Assert.Equal(DsamResultCode.Succeeded, ctx.MacAddressMatch().ErrCode);
            }
            return ds;
        }

        /// <summary>
        /// Sends a clinic exclusion request with SyncMode 1 in its JSON body. The first holder gets
        /// Succeeded, a repeat by the holder gets LockedMyself and any other user gets WriteLocked,
        /// as AClientHasOneLockHolder shows.
        /// </summary>
        static SimpleResultOp Lock(DSAccess ds)
        {
            // The log list is passed by ref as the client requires; its entries are never read
            // here.
            var logs = new SafeList<Evnevo.DSAM.Mgrs.LogMgr.stLogData>();
            return ClientFactory.CreateOptionRestClient().SendClinicExclusion(Context(ds), Client, "{\"SyncMode\":1}", ref logs);
        }

        // Runs a test with the Windows API stand-in's folders below a fresh temporary root, then removes it.
        static void InStubRoot(Action<string> body)
        {
            // The "N" format gives 32 hex digits with no hyphens, so each run gets a distinct
            // folder name and no leftover files from another run.
            var root = Path.Combine(Path.GetTempPath(), "dsam-clinic-" + Guid.NewGuid().ToString("N"));
            // The previous value is kept, possibly null, so the process environment is put back
            // after the test.
            var oldRoot = Environment.GetEnvironmentVariable("WINAPI_STUB_ROOT");
            // The clinic folder that FileMgr.GetCommonPath returns then lies below this root, as
            // MonthDataRoundTrip asserts.
            Environment.SetEnvironmentVariable("WINAPI_STUB_ROOT", root);
            try
            {
                body(root);
            }
            finally
            {
                // This runs in finally, so the variable is restored even when an assertion inside
                // the body throws; setting it back to null removes it.
                Environment.SetEnvironmentVariable("WINAPI_STUB_ROOT", oldRoot);
                // The body may never create the root, so the delete is guarded; the recursive
                // delete also removes every clinic file the test wrote.
                if (Directory.Exists(root)) { Directory.Delete(root, true); }
            }
        }

        [Fact]
        public void AClientHasOneLockHolder()
        {
            // This session logs in fully; the second is built without login so the test can use
            // both at once.
            var yamada = Session("yamada", "pass1234");
            // suzuki's contract refuses his login (Auth/ 104), but the clinic calls carry his credentials
            var suzuki = Session("suzuki", "pass5678", login: false);

            // The order matters: the first lock succeeds, the same user asking again is told it
            // already holds the client, and only then does the other user get WriteLocked.
            Assert.Equal(DsamResultCode.Succeeded, Lock(yamada).ErrCode);
            Assert.Equal(DsamResultCode.LockedMyself, Lock(yamada).ErrCode);
            Assert.Equal(DsamResultCode.WriteLocked, Lock(suzuki).ErrCode);

            // while yamada holds the client, suzuki cannot write its data
            var logs = new SafeList<Evnevo.DSAM.Mgrs.LogMgr.stLogData>();
            // A write of one day's month row sent with the second user's credentials while the
            // first user holds the lock.
            var put = ClientFactory.CreateOptionRestClient().UpdateClinicMonthData(Context(suzuki), Client, "[{\"Date\":20240420,\"Lock\":1}]", ref logs);
            Assert.Equal(DsamResultCode.WriteLocked, put.ErrCode);
            // No row with that date exists on the server afterwards, so the refused write stored
            // nothing.
            Assert.DoesNotContain(_fx.Server.ClinicRows(12345, Client, "ClinicMonthList"), r => Convert.ToInt32(r["Date"]) == 20240420);

            // MACancelClinicData finds yamada's lock in the option exclusion list and releases it
            string err;
            // MACancelClinicData returns 0 on success; after it the lock is free, so the other
            // user's lock request succeeds next.
            Assert.Equal(0, yamada.MACancelClinicData(Client, out err));
            Assert.Equal(DsamResultCode.Succeeded, Lock(suzuki).ErrCode);
            // yamada holds nothing now: cancelling again leaves suzuki's lock alone
            Assert.Equal(0, yamada.MACancelClinicData(Client, out err));
            // The first user is now the outsider and gets WriteLocked, which shows the lock
            // changed hands.
            Assert.Equal(DsamResultCode.WriteLocked, Lock(yamada).ErrCode);
            // Releases the second user's lock so the later tests, which share the fixture, find
            // the client free.
            Assert.Equal(DsamResultCode.Succeeded, ClientFactory.CreateOptionRestClient().CancelExclusion(Context(suzuki), Client, SyncMode.Update, ref logs).ErrCode);
        }

        // MADownloadClinicData, MAGet/MAUpdateMRInfo, MAGetShinkobi, MASaveClinicData, MAUploadClinicData and MADeleteClinicData
        // (v1). The download and the upload run inside the progress dialog, which Mono cannot load (WPF): the
        // test runs what MADownloadOptionProc and MAUploadProc do there. The clinic folder lies under the shared
        // documents folder that shell32 (the Windows API stand-in) gives, here below a temporary root.
        [Fact]
        public void MonthDataRoundTrip()
        {
            InStubRoot(root =>
            {
                var ds = Session("yamada", "pass1234");
                var ctx = Context(ds);
                var logs = new SafeList<LogMgr.stLogData>();
                // The folder is asked for only after InStubRoot has set the environment variable,
                // so it falls below the temporary root.
                var folder = new FileMgr().GetCommonPath(Client, "AccMed");
                Assert.StartsWith(root, folder);

                // download: lock, the month list of April into the client's XML files
                Assert.Equal(DsamResultCode.Succeeded, Lock(ds).ErrCode);
                var rest = ClientFactory.CreateOptionRestClient();
                // The range is given as yyyyMMdd integers, first to last day of April.
                var month = rest.GetClinicMonthList(ctx, Client, 20240401, 20240430, ref logs);
                Assert.Equal(DsamResultCode.Succeeded, month.ErrCode);
                var mrMdl = new MRModel();
                mrMdl.SetXmlFolderPath(folder);
                ObservableCollection<MRModel> mrs;
                // LoadAll may leave the collection null when no month file exists yet, which the
                // next line turns into an empty collection.
                mrMdl.LoadAll(out mrs);
                if (mrs == null) { mrs = new ObservableCollection<MRModel>(); }
                // Server months are merged in date order. A month whose ID is not held locally is
                // added whole. For a month already held, only the Koma whose ID is absent locally
                // are added, so a local entry is kept over a server entry with the same ID.
                foreach (var webmonth in JsonUtil.Deserialize<IEnumerable<MRMonth>>(month.Result).OrderBy(m => m.Date))
                {
                    var webMR = webmonth.ToMRModel();
                    webMR.SetXmlFolderPath(folder);
                    var mror = mrs.FirstOrDefault(m => m.ID == webMR.ID);
                    if (mror == null) { mrs.Add(webMR); continue; }
                    foreach (var koma in webMR.Koma.Where(k => !mror.Koma.Any(l => l.ID == k.ID))) { mror.Koma.Add(koma); }
                }
                // SaveAll writes the merged months to XML in the client folder; the next assertion
                // checks that at least one file came out.
                mrMdl.SaveAll(mrs);
                Assert.NotEmpty(Directory.GetFiles(folder));

                // MAGetShinkobi: the server's MR lock date while no local day is locked
                string err;
                int shinkobi;
                // MAGetShinkobi returns 0 on success and gives the date through its out parameter;
                // with no local day locked yet it is the server's date from the data file.
                Assert.Equal(0, ds.MAGetShinkobi(Client, out shinkobi, out err));
                Assert.Equal(20240331, shinkobi);

                // the host reads a day, records the journal it made from it and saves
                MRInfo day;
                Assert.Equal(0, ds.MAGetMRInfo(Client, 20240405, out day, out err));
                Assert.Equal(20240405, day.Nengappi);
                // A day in May, outside the downloaded month, gives 905 instead of 0.
                Assert.Equal(905, ds.MAGetMRInfo(Client, 20240510, out day, out err));
                // The failed call still assigned the out parameter, so the April day is read again
                // before it is changed.
                Assert.Equal(0, ds.MAGetMRInfo(Client, 20240405, out day, out err));
                // The day is marked locked, given import number 3 and first slip number 555;
                // MAUpdateMRInfo takes the record by ref, and MASaveClinicData writes the change
                // to the files the upload below reads.
                day.MeisaiLock = 1;
                day.TorikomiIAccDataNo = 3;
                day.TorikomiDenSerNo[0] = 555;
                Assert.Equal(0, ds.MAUpdateMRInfo(Client, ref day, out err));
                Assert.Equal(0, ds.MASaveClinicData(Client, out err));
                // now the newest locked local day is later than the server's date
                Assert.Equal(0, ds.MAGetShinkobi(Client, out shinkobi, out err));
                // The locally locked April day is later than the server's March date, so it is now
                // the result: the later of the two wins.
                Assert.Equal(20240405, shinkobi);

                // upload: the lock is ours, the month list goes back, the lock is released
                bool mine;
                // CheckClinicExclusion reports through mine whether this session holds the
                // client's lock; the upload goes ahead only when it does.
                Assert.Equal(0, ds.CheckClinicExclusion(Client, out mine, out err));
                Assert.True(mine);
                var saved = new MRModel();
                saved.SetXmlFolderPath(folder);
                ObservableCollection<MRModel> savedColl;
                saved.LoadAll(out savedColl);
                // The months are read back from the saved files, not taken from memory, so the
                // upload shows what MASaveClinicData actually wrote; each record is turned into
                // the upload shape before being serialized as a JSON array.
                var listMAMonth = saved.ToMRInfoList(savedColl).Select(i => i.ToMAMonth()).ToList();
                Assert.Equal(DsamResultCode.Succeeded, rest.UpdateClinicMonthData(ctx, Client, JsonUtil.SerializeToString(listMAMonth), ref logs).ErrCode);
                // The lock is released only after the update succeeded, following the order of the
                // host's upload.
                Assert.Equal(DsamResultCode.Succeeded, rest.CancelExclusion(ctx, Client, SyncMode.Update, ref logs).ErrCode);

                // Single fails if the server holds no row or more than one row for that date.
                var row = _fx.Server.ClinicRows(12345, Client, "ClinicMonthList").Single(r => Convert.ToInt32(r["Date"]) == 20240405);
                Assert.Equal(1, Convert.ToInt32(row["Lock"]));
                Assert.Equal(3, Convert.ToInt32(row["IAccDataNo"]));
                // The stored row keeps nested lists as an ArrayList of string-keyed dictionaries,
                // hence the casts to reach the first slip number.
                Assert.Equal(555, Convert.ToInt32(((Dictionary<string, object>)((System.Collections.ArrayList)row["DenSerNoList"])[0])["DenSerNo"]));
                // the other user can take the client now
                Assert.Equal(DsamResultCode.Succeeded, Lock(Session("suzuki", "pass5678", login: false)).ErrCode);
                Assert.Equal(DsamResultCode.Succeeded, rest.CancelExclusion(Context(Session("suzuki", "pass5678", login: false)), Client, SyncMode.Update, ref logs).ErrCode);

                // MADeleteClinicData removes the local files
                Assert.Equal(0, ds.MADeleteClinicData(Client, out err));
                // After the delete the folder may be gone or left empty; both count as no files.
                Assert.Empty(Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0]);
            });
        }

        // The v2 forms: MADownloadClinicDataMr2's month work, MAGet/MAUpdateMRInfoMr2, MASaveClinicDataMr2 and
        // MAUploadClinicDataMr2's month work (the download and upload run inside the progress dialog).
        [Fact]
        public void Mr2MonthDataRoundTrip()
        {
            InStubRoot(root =>
            {
                var ds = Session("yamada", "pass1234");
                var ctx = Context(ds);
                var logs = new SafeList<LogMgr.stLogData>();
                var folder = new FileMgr().GetCommonPath(Client, "AccMed");

                Assert.Equal(DsamResultCode.Succeeded, Lock(ds).ErrCode);
                var rest = ClientFactory.CreateOptionRestClient();
                // The v2 month list for the same April range is read through its own endpoint and
                // model types.
                var month = rest.GetClinicMonthListMr2(ctx, Client, 20240401, 20240430, ref logs);
                Assert.Equal(DsamResultCode.Succeeded, month.ErrCode);
                var mrMdl = new MRModelMr2();
                mrMdl.SetXmlFolderPath(folder);
                ObservableCollection<MRModelMr2> mrs;
                mrMdl.LoadAll(out mrs);
                if (mrs == null) { mrs = new ObservableCollection<MRModelMr2>(); }
                // Unlike the v1 merge, months are not sorted first, and existing months gain only
                // the Koma whose Date is not present locally, so a local entry for a date is kept
                // over the server's.
                foreach (var webmonth in JsonUtil.Deserialize<IEnumerable<MRMonthMr2>>(month.Result))
                {
                    var webMR = webmonth.ToMRModel();
                    webMR.SetXmlFolderPath(folder);
                    var mror = mrs.FirstOrDefault(m => m.ID == webMR.ID);
                    if (mror == null) { mrs.Add(webMR); continue; }
                    foreach (var koma in webMR.Koma.Where(k => !mror.Koma.Any(l => l.Date == k.Date))) { mror.Koma.Add(koma); }
                }
                mrMdl.SaveAll(mrs);

                string err;
                MRInfoMr2 day;
                Assert.Equal(0, ds.MAGetMRInfoMr2(Client, 20240405, out day, out err));
                // The amounts come from the fixture's data file for that day.
                Assert.Equal(41000m, day.GenShaho);
                Assert.Equal(23000m, day.GenKokuho);
                // A June day lies outside the downloaded month, so the call gives a nonzero code.
                Assert.NotEqual(0, ds.MAGetMRInfoMr2(Client, 20240602, out day, out err));
                // A different April day is read for the change, so the untouched day can be
                // checked on the server afterwards.
                Assert.Equal(0, ds.MAGetMRInfoMr2(Client, 20240408, out day, out err));
                day.MeisaiLock = 1;
                day.TorikomiIAccDataNo = 4;
                day.TorikomiDenSerNo[0] = 777;
                // The update is by ref into the loaded months; MASaveClinicDataMr2 then writes
                // them to the files the upload reads.
                Assert.Equal(0, ds.MAUpdateMRInfoMr2(Client, ref day, out err));
                Assert.Equal(0, ds.MASaveClinicDataMr2(Client, out err));

                var saved = new MRModelMr2();
                saved.SetXmlFolderPath(folder);
                ObservableCollection<MRModelMr2> savedColl;
                saved.LoadAll(out savedColl);
                var list = saved.ToMRInfoList(savedColl).Select(i => i.ToMAMonth()).ToList();
                // list.SerializeToString is an extension method; it builds the JSON array the v2
                // update endpoint takes.
                Assert.Equal(DsamResultCode.Succeeded, rest.UpdateClinicMonthDataMr2(ctx, Client, list.SerializeToString(), ref logs).ErrCode);
                Assert.Equal(DsamResultCode.Succeeded, rest.CancelExclusion(ctx, Client, SyncMode.Update, ref logs).ErrCode);

                var row = _fx.Server.ClinicRows(12345, Client, "ClinicMonthListMr2").Single(r => Convert.ToInt32(r["Date"]) == 20240408);
                Assert.Equal(1, Convert.ToInt32(row["Lock"]));
                Assert.Equal(4, Convert.ToInt32(row["IAccDataNo"]));
                // The nested slip list comes back as an ArrayList of dictionaries, as in the v1
                // check.
                Assert.Equal(777, Convert.ToInt32(((Dictionary<string, object>)((System.Collections.ArrayList)row["DenSerNoList"])[0])["DenSerNo"]));
                var other = _fx.Server.ClinicRows(12345, Client, "ClinicMonthListMr2").Single(r => Convert.ToInt32(r["Date"]) == 20240405);
                // The day that was only read keeps Lock 0 on the server, so only the changed day's
                // lock went up.
                Assert.Equal(0, Convert.ToInt32(other["Lock"]));
            });
        }

        // GetClinicCommitList (the commit and tax part of MADownloadOptionProc), MAGet/MAUpdateBHDInfo,
        // MAGet/MAUpdateDDInfo, MASaveClinicData and MAUploadProc's commit and tax work. MADownloadClinicData sets
        // the term, the client and the folder before the progress dialog starts; the test sets them the same way.
        [Fact]
        public void CommitAndTaxListsRoundTrip()
        {
            InStubRoot(root =>
            {
                var ds = Session("yamada", "pass1234");
                var ctx = Context(ds);
                var logs = new SafeList<LogMgr.stLogData>();
                var folder = new FileMgr().GetCommonPath(Client, "AccMed");
                // The context is given the folder and the term directly; the term starts
                // mid-March, but the download covers whole months from March to June.
                ctx.OptionFolderPath = folder;
                ctx.SDate = 20240315;
                ctx.EDate = 20240630;
                // GetField looks the private field up by its exact name; a renamed field would
                // give null and SetValue would then throw, failing the test before any call.
                typeof(DSAccess).GetField("_uniKCd", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ds, Client);
                typeof(DSAccess).GetField("_syncMode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ds, SyncMode.Update);
                Assert.Equal(DsamResultCode.Succeeded, Lock(ds).ErrCode);
                // Downloads the commit and tax lists for the context's term and client into XML
                // files in the folder.
                ds.GetClinicCommitList(folder);

                // the term runs by whole months (March to June): August stays on the server
                string err;
                BHDInfo bhd;
                // March is inside the term and its record comes from the server already locked.
                Assert.Equal(0, ds.MAGetBHDInfo(Client, 20240301, out bhd, out err));
                Assert.Equal(1, bhd.MeisaiLock);
                Assert.Equal(180000m, bhd.IryoTandokuIppan);
                // August lies outside the March to June months, so no record is there and 905
                // comes back.
                Assert.Equal(905, ds.MAGetBHDInfo(Client, 20240801, out bhd, out err));
                Assert.Equal(0, ds.MAGetBHDInfo(Client, 20240401, out bhd, out err));
                Assert.Equal(6100m, bhd.KokuhobunSeikyuTensu);
                bhd.MeisaiLock = 1;
                bhd.TorikomiIAccDataNo = 5;
                bhd.TorikomiDenSerNo[0] = 888;
                // The April commit record gets lock 1, import number 5 and slip number 888 in
                // memory; MASaveClinicData below writes both lists to their files.
                Assert.Equal(0, ds.MAUpdateBHDInfo(Client, ref bhd, out err));

                DDInfo dd;
                Assert.Equal(0, ds.MAGetDDInfo(Client, 20240401, out dd, out err));
                Assert.Equal(20240620, dd.ShahoFurikomibi);
                Assert.Equal(198000m, dd.ShinryoHoshuKakuteigaku);
                Assert.Equal(87000m, dd.KokuhoShiharaigaku);
                dd.MeisaiLock = 1;
                dd.TorikomiIAccDataNo = 6;
                dd.TorikomiDenSerNo[0] = 999;
                Assert.Equal(0, ds.MAUpdateDDInfo(Client, ref dd, out err));
                // Saves the commit and tax changes together, so the files read below hold both
                // updates.
                Assert.Equal(0, ds.MASaveClinicData(Client, out err));

                // upload: both lists from the saved files go back, then the lock is released
                var bhdModel = new BHDModel();
                bhdModel.SetXmlFolderPath(folder);
                ObservableCollection<BHDModel> bhdColl;
                bhdModel.LoadAll(out bhdColl);
                // Each saved commit record is mapped to the upload shape. The date becomes a
                // yyyyMMdd integer, and a Lock of null or false becomes 0, only true becomes 1.
                // Each slip number is wrapped in its own list entry.
                var listBhd = bhdColl.Select(b => new MABHD
                {
                    Date = b.Date.ToInt(), Lock = b.Lock == true ? 1 : 0, IAccDataNo = b.IAccDataNo,
                    DenSerNoList = b.DenSerNoList.Select(n => new DenSerNoList { DenSerNo = n }).ToList(),
                }).ToList();
                var ddModel = new DDModel();
                ddModel.SetXmlFolderPath(folder);
                ObservableCollection<DDModel> ddColl;
                ddModel.LoadAll(out ddColl);
                // The tax records go through the same mapping as the commit records.
                var listDd = ddColl.Select(b => new MADD
                {
                    Date = b.Date.ToInt(), Lock = b.Lock == true ? 1 : 0, IAccDataNo = b.IAccDataNo,
                    DenSerNoList = b.DenSerNoList.Select(n => new DenSerNoList { DenSerNo = n }).ToList(),
                }).ToList();
                var rest = ClientFactory.CreateOptionRestClient();
                // Commit and tax go to separate endpoints, both before the lock is released.
                Assert.Equal(DsamResultCode.Succeeded, rest.UpdateClinicCommitData(ctx, Client, JsonUtil.SerializeToString(listBhd), ref logs).ErrCode);
                Assert.Equal(DsamResultCode.Succeeded, rest.UpdateClinicTaxData(ctx, Client, JsonUtil.SerializeToString(listDd), ref logs).ErrCode);
                Assert.Equal(DsamResultCode.Succeeded, rest.CancelExclusion(ctx, Client, SyncMode.Update, ref logs).ErrCode);

                var commit = _fx.Server.ClinicRows(12345, Client, "ClinicCommitList").Single(r => Convert.ToInt32(r["Date"]) == 20240401);
                Assert.Equal(1, Convert.ToInt32(commit["Lock"]));
                Assert.Equal(5, Convert.ToInt32(commit["IAccDataNo"]));
                Assert.Equal(888, Convert.ToInt32(((Dictionary<string, object>)((System.Collections.ArrayList)commit["DenSerNoList"])[0])["DenSerNo"]));
                // Only the import number and slip number of the tax row are checked; its lock is
                // not.
                var tax = _fx.Server.ClinicRows(12345, Client, "ClinicTaxList").Single(r => Convert.ToInt32(r["Date"]) == 20240401);
                Assert.Equal(6, Convert.ToInt32(tax["IAccDataNo"]));
                Assert.Equal(999, Convert.ToInt32(((Dictionary<string, object>)((System.Collections.ArrayList)tax["DenSerNoList"])[0])["DenSerNo"]));
            });
        }

        // A refused request of GetClinicCommitList is reported and leaves the saved commit and tax files as they were.
        [Fact]
        public void RefusedCommitListKeepsTheSavedFiles()
        {
            InStubRoot(root =>
            {
                var ds = Session("yamada", "pass1234");
                var ctx = Context(ds);
                var folder = new FileMgr().GetCommonPath(Client, "AccMed");
                ctx.OptionFolderPath = folder;
                ctx.SDate = 20240315;
                ctx.EDate = 20240630;
                typeof(DSAccess).GetField("_uniKCd", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ds, Client);
                typeof(DSAccess).GetField("_syncMode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ds, SyncMode.Update);
                // The first download runs with correct credentials and writes the commit and tax
                // files that become the saved state.
                ds.GetClinicCommitList(folder);
                var bhd = new BHDModel();
                bhd.SetXmlFolderPath(folder);
                var dd = new DDModel();
                dd.SetXmlFolderPath(folder);
                // The full text of both files is kept, so any rewrite by a later call, even one
                // with the same records, would be noticed.
                var saved = new[] { File.ReadAllText(bhd.FilePath), File.ReadAllText(dd.FilePath) };

                // Changing the context's private password makes the next server request fail
                // authentication.
                typeof(DsamContext).GetField("_password", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ctx, "wrong");
                // The refused request surfaces as a DsamException thrown from GetClinicCommitList.
                Assert.Throws<DsamException>(() => ds.GetClinicCommitList(folder));
                // Assert.Equal compares the two arrays element by element, so both files must be
                // unchanged.
                Assert.Equal(saved, new[] { File.ReadAllText(bhd.FilePath), File.ReadAllText(dd.FilePath) });
            });
        }

        // The pay lists of v2: MADownloadClinicDataMr2's quick (Kubun 1, SK) and storm (Kubun 2, SS) work,
        // MAGet/MAUpdateSKInfoMr2, MAGet/MAUpdateSSInfoMr2, MASaveClinicDataMr2 and MAUploadClinicDataMr2's pay work.
        [Fact]
        public void Mr2PayListsRoundTrip()
        {
            InStubRoot(root =>
            {
                var ds = Session("yamada", "pass1234");
                var ctx = Context(ds);
                var logs = new SafeList<LogMgr.stLogData>();
                var folder = new FileMgr().GetCommonPath(Client, "AccMed");
                Assert.Equal(DsamResultCode.Succeeded, Lock(ds).ErrCode);
                var rest = ClientFactory.CreateOptionRestClient();

                // download: the months of 2024-03-15 to 2024-06-30 start on 20240301 and 20240601
                var sk = rest.GetClinicKyuyoDataMr2(ctx, Client, 20240301, 20240601, 1, ref logs);
                Assert.Equal(DsamResultCode.Succeeded, sk.ErrCode);
                var skMdl = new SKModelMr2();
                skMdl.SetXmlFolderPath(folder);
                // The rows are sorted by date, converted to models and saved as a new collection,
                // so the file holds exactly what the server sent.
                skMdl.SaveAll(new ObservableCollection<SKModelMr2>(JsonUtil.Deserialize<IEnumerable<SK_MR2>>(sk.Result).OrderBy(c => c.Date).Select(c => c.ToSKModel())));
                // Kubun 2 asks the same endpoint for the storm list, which goes to its own model
                // and file.
                var ss = rest.GetClinicKyuyoDataMr2(ctx, Client, 20240301, 20240601, 2, ref logs);
                Assert.Equal(DsamResultCode.Succeeded, ss.ErrCode);
                var ssMdl = new SSModelMr2();
                ssMdl.SetXmlFolderPath(folder);
                ssMdl.SaveAll(new ObservableCollection<SSModelMr2>(JsonUtil.Deserialize<IEnumerable<SS_MR2>>(ss.Result).OrderBy(c => c.Date).Select(c => c.ToSSModel())));

                // April holds one row of each Kubun; July lies outside the term
                string err;
                SKInfoMr2 skInfo;
                Assert.Equal(0, ds.MAGetSKInfoMr2(Client, 20240301, out skInfo, out err));
                // The March quick row comes with slip number 401 already recorded.
                Assert.Equal(401, skInfo.TorikomiDenSerNo[0]);
                // July lies outside the downloaded months, so 905 comes back.
                Assert.Equal(905, ds.MAGetSKInfoMr2(Client, 20240701, out skInfo, out err));
                Assert.Equal(0, ds.MAGetSKInfoMr2(Client, 20240401, out skInfo, out err));
                Assert.Equal(920000m, skInfo.SikyuItem1);
                Assert.Equal("4月給与", skInfo.Memo);
                SSInfoMr2 ssInfo;
                Assert.Equal(0, ds.MAGetSSInfoMr2(Client, 20240401, out ssInfo, out err));
                Assert.Equal(2, ssInfo.Zinin);
                Assert.Equal(25000m, ssInfo.KoujoItem3);
                // The storm list has no March row, so 905 comes back here although the quick list
                // has one; April is read again after the failed call.
                Assert.Equal(905, ds.MAGetSSInfoMr2(Client, 20240301, out ssInfo, out err));
                Assert.Equal(0, ds.MAGetSSInfoMr2(Client, 20240401, out ssInfo, out err));

                // Only the quick record is locked; the storm record keeps its lock at 0, which the
                // server check at the end confirms.
                skInfo.MeisaiLock = 1;
                skInfo.TorikomiIAccDataNo = 7;
                skInfo.TorikomiDenSerNo[0] = 1001;
                Assert.Equal(0, ds.MAUpdateSKInfoMr2(Client, ref skInfo, out err));
                ssInfo.TorikomiIAccDataNo = 8;
                ssInfo.TorikomiDenSerNo[0] = 1002;
                Assert.Equal(0, ds.MAUpdateSSInfoMr2(Client, ref ssInfo, out err));
                // MASaveClinicDataMr2 writes both pay lists to the files that LoadAll reads below.
                Assert.Equal(0, ds.MASaveClinicDataMr2(Client, out err));

                // upload: each saved list goes back under its Kubun
                ObservableCollection<SKModelMr2> sks;
                skMdl.LoadAll(out sks);
                // Kubun is set by hand to 1 for the quick list and to 2 for the storm list,
                // because both uploads go to the same endpoint and the server tells the rows apart
                // by it.
                var listSk = sks.Select(m => new MASK_MR2
                {
                    Date = m.Date.ToInt(), Kubun = 1, Lock = m.Lock == true ? 1 : 0, IAccDataNo = m.IAccDataNo,
                    DenSerNoList = m.DenSerNoList.Select(n => new DenSerNoList { DenSerNo = n }).ToList(),
                }).ToList();
                ObservableCollection<SSModelMr2> sss;
                ssMdl.LoadAll(out sss);
                var listSs = sss.Select(m => new MASS_MR2
                {
                    Date = m.Date.ToInt(), Kubun = 2, Lock = m.Lock == true ? 1 : 0, IAccDataNo = m.IAccDataNo,
                    DenSerNoList = m.DenSerNoList.Select(n => new DenSerNoList { DenSerNo = n }).ToList(),
                }).ToList();
                Assert.Equal(DsamResultCode.Succeeded, rest.UpdateClinicKyuyoDataMr2(ctx, Client, listSk.SerializeToString(), ref logs).ErrCode);
                Assert.Equal(DsamResultCode.Succeeded, rest.UpdateClinicKyuyoDataMr2(ctx, Client, listSs.SerializeToString(), ref logs).ErrCode);
                Assert.Equal(DsamResultCode.Succeeded, rest.CancelExclusion(ctx, Client, SyncMode.Update, ref logs).ErrCode);

                var rows = _fx.Server.ClinicRows(12345, Client, "ClinicKyuyoListMr2");
                // After both uploads the server holds four pay rows in all, so the uploads updated
                // rows without adding new ones for April.
                Assert.Equal(4, rows.Count);
                var quick = rows.Single(r => Convert.ToInt32(r["Date"]) == 20240401 && Convert.ToInt32(r["Kubun"]) == 1);
                Assert.Equal(1, Convert.ToInt32(quick["Lock"]));
                Assert.Equal(7, Convert.ToInt32(quick["IAccDataNo"]));
                Assert.Equal(1001, Convert.ToInt32(((Dictionary<string, object>)((System.Collections.ArrayList)quick["DenSerNoList"])[0])["DenSerNo"]));
                var storm = rows.Single(r => Convert.ToInt32(r["Date"]) == 20240401 && Convert.ToInt32(r["Kubun"]) == 2);
                Assert.Equal(0, Convert.ToInt32(storm["Lock"]));
                Assert.Equal(8, Convert.ToInt32(storm["IAccDataNo"]));
                Assert.Equal(1002, Convert.ToInt32(((Dictionary<string, object>)((System.Collections.ArrayList)storm["DenSerNoList"])[0])["DenSerNo"]));
            });
        }

        static ImportedDateInfo[] Imported(int month, int date, int time)
        {
            // Builds twelve entries, one per month 1 to 12. Only the entry for the given month
            // gets the fetch date and time; the rest are zero. With month 0 no entry matches and
            // all are zero, and Imported(4, 20240410, 0) sets only the April entry.
            return Enumerable.Range(1, 12).Select(m => new ImportedDateInfo
            {
                TorihikiMonth = m,
                ShiwakeGetDate = m == month ? date : 0,
                ShiwakeGetTime = m == month ? time : 0,
            }).ToArray();
        }

        /// <summary>
        /// Fetches the auto journal list for April with the given data kind, changed-only flag and
        /// taken-in flag, and returns the slip numbers in the order the server sent them.
        /// </summary>
        static int[] AutoSwk(DSAccess ds, int kind, int diff, int stored, ImportedDateInfo[] imported)
        {
            AutoSwkInfoList[] list;
            int getDate, getTime;
            string err;
            Assert.Equal(0, ds.ClinicAutoSwkGetMr2(Client, kind, 20240401, 20240430, diff, imported, 12, out list, out getDate, out getTime, stored, "", out err));
            // The fetch date is reported as today in yyyyMMdd form.
            Assert.Equal(int.Parse(DateTime.Now.ToString("yyyyMMdd")), getDate);
            return list.Select(s => s.DenSerNo).ToArray();
        }

        [Fact]
        public void AutoJournalListIsFilteredAndTakenIn()
        {
            var ds = Session("yamada", "pass1234");
            // No month has a fetch date, so the changed-only filter has nothing to compare
            // against.
            var none = Imported(0, 0, 0);
            // April, data kind 1: 101 and 102 (103 is kind 2, 104 is in May)
            Assert.Equal(new[] { 101, 102 }, AutoSwk(ds, 1, 0, 1, none));
            // every kind
            Assert.Equal(new[] { 101, 102, 103 }, AutoSwk(ds, 0, 0, 1, none));
            // not yet taken in: 102 was
            Assert.Equal(new[] { 101, 103 }, AutoSwk(ds, 0, 0, 0, none));
            // changed since April's last fetch (2024-04-10 00:00:00): 101 was changed on 04-06
            Assert.Equal(new[] { 102, 103 }, AutoSwk(ds, 0, 1, 1, Imported(4, 20240410, 0)));

            // Fetches every kind, taken-in entries included, and picks slip 101; Single fails if
            // it is missing or repeated.
            var list = AutoSwkOf(ds, 101);
            Assert.Equal("窓口収入 4/5", list.Tekiyo);
            Assert.Equal(52000m, list.DRKin);
            Assert.Equal(Guid.Empty.ToByteArray(), list.DATT_Id);

            // the entries taken in are marked on the server and no longer come as new
            string err;
            // Marks slip 101 of data kind 1 as taken in with import number 1.
            var taken = new[] { new ImportedSwkInfo { DataKbn = 1, UniCd = 9001, IAccDataNo = 1, DenSerNo = 101 } };
            Assert.Equal(0, ds.ClinicAutoSwkUpdateMr2(Client, taken, 1, out err));
            // With the not-taken-in filter only 103 remains: 102 was already taken in and 101 is
            // now marked. This change stays on the shared server for later tests.
            Assert.Equal(new[] { 103 }, AutoSwk(ds, 0, 0, 0, none));
        }

        /// <summary>
        /// Reads the full list for April, every kind with taken-in entries included, and returns
        /// the one entry with the given slip number.
        /// </summary>
        static AutoSwkInfoList AutoSwkOf(DSAccess ds, int denSerNo)
        {
            AutoSwkInfoList[] list;
            int getDate, getTime;
            string err;
            Assert.Equal(0, ds.ClinicAutoSwkGetMr2(Client, 0, 20240401, 20240430, 0, Imported(0, 0, 0), 12, out list, out getDate, out getTime, 1, "", out err));
            return list.Single(s => s.DenSerNo == denSerNo);
        }

        [Fact]
        public void Mr2MastersComeInDisplayOrder()
        {
            var ds = Session("yamada", "pass1234");
            string err;
            MRMstMr2[] months;
            // The month master names must come back in display order, not just as the same set.
            Assert.Equal(0, ds.MAGetClinicMonthMasterMr2(Client, out months, out err));
            Assert.Equal(new[] { "国保", "社保", "自費診療" }, months.Select(m => m.Name));
            // the pay master of one Kubun, by item and order
            SMstMr2[] pay;
            // Kubun 2 selects one pay master; its items also come in display order.
            Assert.Equal(0, ds.MAGetClinicKyuyoMasterMr2(Client, 2, out pay, out err));
            Assert.Equal(new[] { "健康保険", "厚生年金", "所得税" }, pay.Select(m => m.Name));
            // The first item's Sign is checked as -1, as given in the master data.
            Assert.Equal(-1, pay[0].Sign);
        }

        // A call the server refuses (here: the password no longer matches) gives the server's code, not success.
        [Fact]
        public void Mr2MastersGiveTheServersErrorCode()
        {
            var ds = Session("yamada", "pass1234");
            // Context(ds) gives the context the later calls use, so changing its private password
            // makes them fail with the server's code.
            typeof(DsamContext).GetField("_password", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Context(ds), "wrong");
            string err;
            MRMstMr2[] months;
            Assert.Equal(112, ds.MAGetClinicMonthMasterMr2(Client, out months, out err));
            // On failure the out array is null, not empty.
            Assert.Null(months);
            SMstMr2[] pay;
            Assert.Equal(112, ds.MAGetClinicKyuyoMasterMr2(Client, 2, out pay, out err));
            Assert.Null(pay);
        }

        [Fact]
        public void SuitoMasterOfAKindComesInDisplayOrder()
        {
            var ds = Session("yamada", "pass1234");
            SuitoMasterMR2[] master;
            string err;
            Assert.Equal(0, ds.GetClinicSuitoMasterMr2(Client, 1, out master, out err));
            Assert.Equal(new[] { "窓口収入", "自費収入" }, master.Select(m => m.Name));
            // JunNo holds the display order the names are sorted by.
            Assert.Equal(new[] { 1, 2 }, master.Select(m => m.JunNo));

            // not logged in: no call
            Assert.Equal(903, Session("yamada", "pass1234", login: false).GetClinicSuitoMasterMr2(Client, 1, out master, out err));
        }

        // A month loaded from the file and saved again keeps its import number and slip numbers.
        [Fact]
        public void LoadedMonthKeepsItsImportNumbersWhenSaved()
        {
            // The folder is made directly under the temp path; these model tests touch no server
            // and need no stub root.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dsam-models-" + Guid.NewGuid().ToString("N"))).FullName;
            var april = new DateTime(2024, 4, 1);
            // Each model is saved with an import number and one slip number before being read
            // back.
            var bhd = new BHDModel { Date = april, IAccDataNo = 5, DenSerNoList = new ObservableCollection<int> { 888 } };
            bhd.SetXmlFolderPath(folder);
            bhd.Save();
            var dd = new DDModel { Date = april, IAccDataNo = 6, DenSerNoList = new ObservableCollection<int> { 999 } };
            dd.SetXmlFolderPath(folder);
            dd.Save();

            // Fresh models with only the date set are loaded from the files and saved again; if
            // loading dropped the import fields, this save would write them out empty.
            bhd = new BHDModel { Date = april };
            bhd.SetXmlFolderPath(folder);
            bhd.Load();
            bhd.Save();
            dd = new DDModel { Date = april };
            dd.SetXmlFolderPath(folder);
            dd.Load();
            dd.Save();

            ObservableCollection<BHDModel> bhds;
            // LoadAll returns true when it read the files; Single requires exactly one record for
            // April.
            Assert.True(bhd.LoadAll(out bhds));
            Assert.Equal(5, bhds.Single().IAccDataNo);
            Assert.Equal(new[] { 888 }, bhds.Single().DenSerNoList);
            ObservableCollection<DDModel> dds;
            Assert.True(dd.LoadAll(out dds));
            Assert.Equal(6, dds.Single().IAccDataNo);
            Assert.Equal(new[] { 999 }, dds.Single().DenSerNoList);
            Directory.Delete(folder, true);
        }

        // The opening cash of an early day of a month is the last closing cash of the previous month; with no
        // record file there is no batch month.
        [Fact]
        public void OpeningCashOfAnEarlyDayComesFromThePreviousMonth()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dsam-models-" + Guid.NewGuid().ToString("N"))).FullName;
            var march = new MRModel { Date = new DateTime(2024, 3, 15) };
            march.SetXmlFolderPath(folder);
            // With no record file yet, no month of the year counts as a batch month.
            Assert.False(march.IsBatchFlgTrue(new DateTime(2024, 1, 1), new DateTime(2024, 12, 31)));
            // Loading with no file still yields the month's days in Koma, so the March 29 entry
            // exists to be set.
            march.Load();
            march.Koma.First(k => k.Date == new DateTime(2024, 3, 29)).Sum_Begin_OAS = 5000m;
            march.Save();

            var april = new MRModel { Date = new DateTime(2024, 4, 3) };
            april.SetXmlFolderPath(folder);
            april.Load();
            // The opening cash set on the March 29 entry becomes the opening cash of April 3.
            Assert.Equal(5000m, april.GetRejiBegin(false));
            Directory.Delete(folder, true);
        }
    }
}
