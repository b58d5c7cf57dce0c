/*
 * Runs the DSAM client against a local stub server and checks what its session calls return. The
 * fixture asks the OS for a free loopback port, starts the stub server there on the sample data,
 * and writes the config file that points every URL at it. All tests of the class share that one
 * server and that one file. Each test builds a DSAccess with the host's setters and SetProxyInfo.
 * It then reaches the private DsamContext by reflection to run the login and master-download steps
 * the host runs inside its progress form. Last, it checks the DSAccess getters and queries against
 * the stub's data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using DsamWebApi;
using Evnevo.DSAM;
using Evnevo.DSAM.ClinicWeb;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Web;
using Xunit;

namespace Evnevo.Tests.DSAM
{
    // Starts the main Web API and SOAP file service stand-in on a free port with the sample office 12345 of
    // stubs/DsamWebApi/data and writes Evnevo.DSAM.config next to the tests, as the host installs it.
    public sealed class DsamWebApiFixture : IDisposable
    {
        /// <summary>
        /// The one stub server shared by every test of the class; tests read what it stored through
        /// the Server property further down.
        /// </summary>
        public readonly DsamWebApiServer Server;
        /// <summary>
        /// The config goes in the test binary folder, the folder Session's SetProxyInfo loads it
        /// from; Dispose deletes it again.
        /// </summary>
        readonly string _config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Evnevo.DSAM.config");

        public DsamWebApiFixture()
        {
            // Binding to port 0 lets the OS pick a free loopback port; the listener is stopped
            // right after reading the port so the stub server can bind it.
            var l = new TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            // The data folder is found through RepoDir, so the fixture works from any build output
            // folder below the repository.
            Server = new DsamWebApiServer(port, Path.Combine(RepoDir, "stubs", "DsamWebApi", "data"));
            Server.Start();
            // The three REST URLs all point at the one server, and SoapUrl uses the server's own
            // SOAP address. xUnit builds the fixture before the first test, so the file exists
            // before any SetProxyInfo call.
            File.WriteAllText(_config,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                $"<add key=\"WebApiUrl\" value=\"{Server.BaseUrl}\" />" +
                $"<add key=\"OptionWebApiUrl\" value=\"{Server.BaseUrl}\" />" +
                $"<add key=\"SoapUrl\" value=\"{Server.SoapUrl}\" />" +
                $"<add key=\"BPWebApiUrl\" value=\"{Server.BaseUrl}\" />" +
                "<add key=\"SplitSize\" value=\"1000\" />" +
                "<add key=\"Timeout\" value=\"00:00:30\" />" +
                "</appSettings></configuration>");
        }

        /// <summary>
        /// Walks up from the test binary folder one parent at a time until a folder holding
        /// stubs/DsamWebApi is found; the other fixtures reuse it to find their own stub data.
        /// </summary>
        public static string RepoDir
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "DsamWebApi"))) { dir = dir.Parent; }
                return dir.FullName;
            }
        }

        /// <summary>
        /// Stops the stub server and removes the config file the constructor wrote.
        /// </summary>
        public void Dispose()
        {
            Server.Dispose();
            File.Delete(_config);
        }
    }

    public partial class DsamWebApiTests : IClassFixture<DsamWebApiFixture>
    {
        readonly DsamWebApiFixture _fx;

        public DsamWebApiTests(DsamWebApiFixture fx) { _fx = fx; }

        // The host's part: the session values and SetProxyInfo, which loads Evnevo.DSAM.config.
        internal static DSAccess Session(string userId, string password, string productCd = "MA1")
        {
            var ds = new DSAccess();
            ds.SetKikCd(12345);
            ds.SetUserId(userId);
            ds.SetPassword(password);
            ds.SetAccSerialNumber("SER-0001");
            ds.SetProductCd(productCd);
            ds.SetAccSymbol("AccMed");
            var proxy = new ProxyInfo { UseProxy = false };
            string err;
            // Asserting 0 here makes a test stop at setup if SetProxyInfo reports an error, before
            // any server call is made.
            Assert.Equal(0, ds.SetProxyInfo(ref proxy, out err));
            return ds;
        }

        internal static DsamContext Context(DSAccess ds)
        {
            // The login and download steps are methods of DsamContext, reached through DSAccess's
            // private _ctx field; if that field is renamed, GetField returns null and this line
            // throws.
            return (DsamContext)typeof(DSAccess).GetField("_ctx", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ds);
        }

        // What AuthenticateProc runs inside the progress form.
        internal static int Login(DSAccess ds)
        {
            var ctx = Context(ds);
            var auth = ctx.Authenticate();
            // On an authentication failure the MAC check is skipped and the server's code comes
            // back unchanged; otherwise the MAC check's code is the result, so 0 means both steps
            // passed.
            if (auth.ErrCode != DsamResultCode.Succeeded) { return (int)auth.ErrCode; }
            return (int)ctx.MacAddressMatch().ErrCode;
        }

        // What BuildMasterCacheProc runs inside the progress form: the six lists into the cache.
        internal static void DownloadMasters(DSAccess ds)
        {
            var ctx = Context(ds);
            // One log list is passed by ref to all six calls, so their entries collect in one
            // place.
            var logs = new SafeList<Evnevo.DSAM.Mgrs.LogMgr.stLogData>();
            var rest = ClientFactory.CreateRestClient();
            int uc = (int)ctx.UserClass;
            // Clearing the cache first keeps a second download from adding each record twice.
            ctx.Service.ClearAll();
            var kanyo = rest.GetKanyoList(ctx.KikCd, ctx.UserId, ctx.Password, uc, ref logs);
            var users = rest.GetUserList(ctx.KikCd, ctx.UserId, ctx.Password, uc, ref logs);
            var kanyoUsers = rest.GetKanyoUserList(ctx.KikCd, ctx.UserId, ctx.Password, uc, ref logs);
            var groups = rest.GetGroupList(ctx.KikCd, ctx.UserId, ctx.Password, uc, ref logs);
            var tanto = rest.GetTantoList(ctx.KikCd, ctx.UserId, ctx.Password, uc, ref logs);
            var exclusions = rest.GetExclusionList(ctx.KikCd, ctx.UserId, ctx.Password, uc, ref logs);
            // All six lists are fetched before any is checked, and nothing is added to the cache
            // unless every one succeeded.
            foreach (ResultBase r in new ResultBase[] { kanyo, users, kanyoUsers, groups, tanto, exclusions }) { Assert.Equal(DsamResultCode.Succeeded, r.ErrCode); }
            // Each item is converted by its own To… method before going into the cache that the
            // Get…InfoList queries read.
            foreach (var i in kanyo.KanyoList) ctx.Service.Add(i.ToKanyo());
            foreach (var i in users.UserList) ctx.Service.Add(i.ToUser());
            foreach (var i in kanyoUsers.KanyoUserList) ctx.Service.Add(i.ToKanyoUser());
            foreach (var i in groups.GroupList) ctx.Service.Add(i.ToGroup());
            foreach (var i in tanto.TantoList) ctx.Service.Add(i.ToTanto());
            foreach (var i in exclusions.ExclusionList) ctx.Service.Add(i.ToExclusion());
        }

        static void Ok(int result, string err)
        {
            // The result code and error text go into the failure message, so a failing query shows
            // the server's reason.
            Assert.True(result == 0, result + " " + err);
        }

        static FindInfo All()
        {
            // Every filter flag is on and the order is by KnyCd, so the query returns every
            // client; tests then switch one flag off or set one field to see which client drops
            // out.
            return new FindInfo
            {
                Tantougai = true, Hojin = true, Kojin = true, Npo = true, Kaigo = true,
                Jan = true, Feb = true, Mar = true, Apr = true, May = true, Jun = true,
                Jul = true, Aug = true, Sep = true, Oct = true, Nov = true, Dec = true,
                Order = (int)DispOrder.KnyCd,
            };
        }

        [Fact]
        public void LoginFillsTheSessionValues()
        {
            var ds = Session("yamada", "pass1234");
            // Under Mono WMI gives no MAC address: the MAC check accepts an empty one.
            Assert.Equal(0, Login(ds));
            // These values come from the stub data for yamada in office 12345.
            Assert.Equal(1, ds.GetUserClassification());
            Assert.Equal(501, ds.GetUniUCd());
            Assert.Equal(0, ds.GetUniRCd());
            Assert.Equal(1, ds.GetGymFlg());
            Assert.Equal(2, ds.GetBkRole());
            Assert.Equal(3, ds.GetMaRole());
            Assert.Equal(1, ds.GetVMFlg());
            Assert.Equal(1, ds.GetKojiFlg());
            Assert.Equal(0, ds.GetBatchPrintFlg());
            string kaiName, productCd, err;
            ds.GetKaiName(out kaiName);
            ds.GetProductCd(out productCd);
            Assert.Equal("山田会計事務所", kaiName);
            Assert.Equal("MA1", productCd);
            int disclosure;
            // The call returns 0 and passes the setting back through the out parameter.
            Assert.Equal(0, ds.MAGetDataKokaiSettei(out disclosure, out err));
            Assert.Equal(1, disclosure);

            // a changed credential or NotAuthenticated ends the session
            ds.NotAuthenticated();
            // After NotAuthenticated the same call returns 903, the code also seen before any
            // login in OptionLoginAndRightsLists.
            Assert.Equal(903, ds.MAGetDataKokaiSettei(out disclosure, out err));
        }

        [Fact]
        public void RefusedLoginsGiveTheServersCodeAndNoSession()
        {
            // Each refused login returns the server's code from Authenticate, so the MAC check is
            // never reached.
            Assert.Equal(112, Login(Session("yamada", "wrong")));
            Assert.Equal(103, Login(Session("nobody", "x")));
            var noContract = Session("suzuki", "pass5678");
            Assert.Equal(104, Login(noContract));
            // A refused login leaves IsAuthenticated false, so session calls answer 903 as if no
            // login had happened.
            Assert.False(Context(noContract).IsAuthenticated);
            string err;
            int v;
            Assert.Equal(903, noContract.MAGetDataKokaiSettei(out v, out err));
        }

        [Fact]
        public void MacCheckRefusesAnUnregisteredOrOtherMac()
        {
            var ds = Session("yamada", "pass1234");
            Assert.Equal(0, Login(ds));
            var ctx = Context(ds);
            var logs = new SafeList<Evnevo.DSAM.Mgrs.LogMgr.stLogData>();
            // Builds the JSON the MAC check posts, holding one MAC address; only the address
            // changes between calls.
            string Body(string mac) => "{\"OS\":\"Linux\",\"PcName\":\"PC1\",\"DetailList\":[{\"MacAddress\":\"" + mac + "\"}]}";
            var rest = ClientFactory.CreateOptionRestClient();
            // The first address matches the one registered for yamada, and any other address gives
            // MAC_Mukou.
            Assert.Equal(DsamResultCode.Succeeded, rest.MacAddressMatch(ctx, Body("00:11:22:33:44:55"), ref logs).ErrCode);
            Assert.Equal(DsamResultCode.MAC_Mukou, rest.MacAddressMatch(ctx, Body("66:77:88:99:AA:BB"), ref logs).ErrCode);

            // suzuki is never logged in here, yet the call still reaches the server, which reports
            // that no MAC is registered (MAC_NoData).
            var suzuki = Context(Session("suzuki", "pass5678"));
            Assert.Equal(DsamResultCode.MAC_NoData, rest.MacAddressMatch(suzuki, Body("66:77:88:99:AA:BB"), ref logs).ErrCode);
        }

        [Fact]
        public void OptionLoginAndRightsLists()
        {
            var ds = Session("yamada", "pass1234", "MR1");
            var ctx = Context(ds);
            string err;
            KengenInfo[] rights;
            // Before the option login there is no rights list, and the call returns 903.
            Assert.Equal(903, ds.GetKengenList(out rights, out err));

            // MAAuthProc: the option login for the product
            Assert.Equal(DsamResultCode.Succeeded, ctx.MRAuth().ErrCode);
            // MRAuth also sets UserClass on the context.
            Assert.Equal(UserClassification.KaikeiJimusho, ctx.UserClass);
            // MARoleAuthProc: the rights list
            Assert.Equal(DsamResultCode.Succeeded, ctx.MARoleMatch().ErrCode);
            Assert.Equal(0, ds.GetKengenList(out rights, out err));
            // The list holds categories 1 and 5 in that order; MAGetKengen gives permission 1 for
            // a listed category, and 0 on a successful call for an unlisted one such as 9.
            Assert.Equal(new[] { 1, 5 }, rights.Select(r => r.KcatCode));
            int permission;
            Assert.Equal(0, ds.MAGetKengen(5, out permission, out err));
            Assert.Equal(1, permission);
            Assert.Equal(0, ds.MAGetKengen(9, out permission, out err));
            Assert.Equal(0, permission);

            // a product the office has no option contract for
            var other = Context(Session("yamada", "pass1234", "MR9"));
            // MR9 has no option contract in the stub data, so MRAuth fails with Auth110 and the
            // context stays unauthenticated.
            Assert.Equal(DsamResultCode.Auth110, other.MRAuth().ErrCode);
            Assert.False(other.IsAuthenticated);
        }

        [Fact]
        public void MasterDownloadThenCacheQueriesFilterTheClients()
        {
            var ds = Session("yamada", "pass1234");
            Assert.Equal(0, Login(ds));
            // The queries below read only what DownloadMasters put in the cache.
            DownloadMasters(ds);
            string err;

            var find = All();
            KanyosakiInfo[] clients;
            Ok(ds.GetKanyosakiInfoList(ref find, out clients, out err), err);
            // The ids are sorted first, so the check does not depend on the order the list comes
            // back in.
            Assert.Equal(new long[] { 9001, 9002 }, clients.Select(c => c.UniKCd).OrderBy(c => c));
            // 9002 is held by suzuki: Used; 9001 is free: Exist
            Assert.Equal((byte)State.Used, clients.Single(c => c.UniKCd == 9002).State);
            Assert.Equal((byte)State.Exist, clients.Single(c => c.UniKCd == 9001).State);

            // only the clients yamada is in charge of
            find.Tantougai = false;
            Ok(ds.GetKanyosakiInfoList(ref find, out clients, out err), err);
            Assert.Equal(9001, Assert.Single(clients).UniKCd);
            // only companies (Hojin), closing in March
            find = All();
            find.Kojin = false;
            // With Kojin off only K002 stays, and with Mar off only K001 stays, so each filter
            // removes exactly one of the two clients.
            Ok(ds.GetKanyosakiInfoList(ref find, out clients, out err), err);
            Assert.Equal("K002", Assert.Single(clients).KnyCd);
            find = All();
            find.Mar = false;
            Ok(ds.GetKanyosakiInfoList(ref find, out clients, out err), err);
            Assert.Equal("K001", Assert.Single(clients).KnyCd);
            // by name part and by group (group 2 = suzuki's clients)
            find = All();
            // KshName matches part of a name; 緑山 is found only in 9002.
            find.KshName = "緑山";
            Ok(ds.GetKanyosakiInfoList(ref find, out clients, out err), err);
            Assert.Equal(9002, Assert.Single(clients).UniKCd);
            find = All();
            find.UniGrpCd = 2;
            Ok(ds.GetKanyosakiInfoList(ref find, out clients, out err), err);
            Assert.Equal(9002, Assert.Single(clients).UniKCd);

            GroupInfo[] groups;
            Ok(ds.GetGroupInfoList(out groups, out err), err);
            Assert.Equal(new[] { 10, 20 }, groups.Select(g => g.GroupCode).OrderBy(g => g));
            ExclusionInfo[] holders;
            // 9002 has one holder, suzuki, whose start date and time come back as integers.
            Ok(ds.GetExclusionInfoList(9002, out holders, out err), err);
            var holder = Assert.Single(holders);
            Assert.Equal("suzuki", holder.UserId);
            Assert.Equal(20240401, holder.StartDate);
            Assert.Equal(93000, holder.StartTime);

            // who holds 9002 in update mode: suzuki (UniUCd 502), not yamada (501)
            int value;
            // value is 1 only when the given UniUCd holds the client in the given mode: suzuki
            // (502) in Update mode. yamada (501) gets 0, and Read mode gives 0 even for suzuki.
            Ok(ds.CheckGetAccDataUser((int)SyncMode.Update, 9002, 502, 0, out value, out err), err);
            Assert.Equal(1, value);
            Ok(ds.CheckGetAccDataUser((int)SyncMode.Update, 9002, 501, 0, out value, out err), err);
            Assert.Equal(0, value);
            Ok(ds.CheckGetAccDataUser((int)SyncMode.Read, 9002, 502, 0, out value, out err), err);
            Assert.Equal(0, value);

            // the live lookup of one client
            KanyosakiInfo2 live;
            // Asks the server directly rather than the cache; an unknown client such as 9999
            // returns 4.
            Ok(ds.GetKanyosakiInfo2(9002, out live, out err), err);
            Assert.Equal("緑山工業株式会社", live.KnyName);
            Assert.Equal(331, live.KimatsuDate);
            Assert.Equal(4, ds.GetKanyosakiInfo2(9999, out live, out err));
        }

        [Fact]
        public void AccountAndDepartmentMastersAreStoredForTheClient()
        {
            var ds = Session("yamada", "pass1234");
            string err;
            var kmk = new[] { new KmkInfo { KmkNo = 1, KmkCode = 111, KmkName = "現金" }, new KmkInfo { KmkNo = 2, KmkCode = 131, KmkName = "普通預金" } };
            // Before login the update is refused with 903.
            Assert.Equal(903, ds.MA1KamokuUpdate(9001, kmk, kmk.Length, out err));
            Assert.Equal(0, Login(ds));

            Assert.Equal(0, ds.MA1KamokuUpdate(9001, kmk, kmk.Length, out err));
            // Stored returns, as text, what the stub kept for that call, office and client, so the
            // checks look for the JSON field and the name in it.
            var stored = Server.Stored("MA1KamokuUpdate", 12345, 9001);
            Assert.Contains("\"KmkCode\":111", stored);
            Assert.Contains("普通預金", stored);

            var bmn = new[] { new BmnInfo { BmnNo = 1, BmnCode = 10, BmnName = "本店" } };
            Assert.Equal(0, ds.MA1BumonUpdate(9001, bmn, bmn.Length, out err));
            Assert.Contains("本店", Server.Stored("MA1BumonUpdate", 12345, 9001));
            // An unknown client returns 4 here as well.
            Assert.Equal(4, ds.MA1BumonUpdate(9999, bmn, bmn.Length, out err));
        }

        /// <summary>
        /// Shortcut to the fixture's stub server, used by the Stored checks.
        /// </summary>
        DsamWebApiServer Server => _fx.Server;

        [Fact]
        public void TrialIsRegisteredThenLookedUp()
        {
            var ds = Session("yamada", "pass1234");
            string id, info;
            // There is no Login here: registering and looking up a trial works on a session with
            // only its setters and SetProxyInfo. The id returned starts with T.
            Assert.Equal(0, ds.RegMA1TrialInfo(13, "北商工会", "青空商店", "26.1", out id));
            Assert.StartsWith("T", id);
            Assert.Equal(0, ds.GetMA1TrialInfo(id, out info));
            Assert.Contains("\"jigyosyo_name\":\"青空商店\"", info);
            Assert.Contains("\"tdf_cd\":13", info);
            // An unknown trial id returns 7.
            Assert.Equal(7, ds.GetMA1TrialInfo("T99999", out info));
        }
    }
}
