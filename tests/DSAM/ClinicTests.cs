using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DsamWebApi;
using Evnevo.DSAM;
using Evnevo.DSAM.ClinicWeb;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Web;
using Xunit;

namespace Evnevo.Tests.DSAM
{
    // The clinic jobs against the main Web API stand-in (sample office 12345, client 9001, whose clinic rows
    // are in stubs/DsamWebApi/data/12345.clinic.json).
    public class ClinicTests : IClassFixture<DsamWebApiFixture>
    {
        const long Client = 9001;
        readonly DsamWebApiFixture _fx;

        public ClinicTests(DsamWebApiFixture fx) { _fx = fx; }

        // The host's part: the session values, SetProxyInfo (loads Evnevo.DSAM.config), then the login
        // AuthenticateProc runs inside the progress dialog.
        static DSAccess Session(string userId, string password, bool login = true)
        {
            var ds = new DSAccess();
            ds.SetKikCd(12345);
            ds.SetUserId(userId);
            ds.SetPassword(password);
            ds.SetAccSerialNumber("SER-0001");
            ds.SetProductCd("MA1");
            ds.SetAccSymbol("AccMed");
            var proxy = new ProxyInfo { UseProxy = false };
            string err;
            Assert.Equal(0, ds.SetProxyInfo(ref proxy, out err));
            if (login)
            {
                var ctx = Context(ds);
                Assert.Equal(DsamResultCode.Succeeded, ctx.Authenticate().ErrCode);
                Assert.Equal(DsamResultCode.Succeeded, ctx.MacAddressMatch().ErrCode);
            }
            return ds;
        }

        static DsamContext Context(DSAccess ds)
        {
            return (DsamContext)typeof(DSAccess).GetField("_ctx", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ds);
        }

        static SimpleResultOp Lock(DSAccess ds)
        {
            var logs = new SafeList<Evnevo.DSAM.Mgrs.LogMgr.stLogData>();
            return ClientFactory.CreateOptionRestClient().SendClinicExclusion(Context(ds), Client, "{\"SyncMode\":1}", ref logs);
        }

        [Fact]
        public void AClientHasOneLockHolder()
        {
            var yamada = Session("yamada", "pass1234");
            // suzuki's contract refuses his login (Auth/ 104), but the clinic calls carry his credentials
            var suzuki = Session("suzuki", "pass5678", login: false);

            Assert.Equal(DsamResultCode.Succeeded, Lock(yamada).ErrCode);
            Assert.Equal(DsamResultCode.LockedMyself, Lock(yamada).ErrCode);
            Assert.Equal(DsamResultCode.WriteLocked, Lock(suzuki).ErrCode);

            // while yamada holds the client, suzuki cannot write its data
            var logs = new SafeList<Evnevo.DSAM.Mgrs.LogMgr.stLogData>();
            var put = ClientFactory.CreateOptionRestClient().UpdateClinicMonthData(Context(suzuki), Client, "[{\"Date\":20240401}]", ref logs);
            Assert.Equal(DsamResultCode.WriteLocked, put.ErrCode);
            Assert.Empty(_fx.Server.ClinicRows(12345, Client, "ClinicMonthList"));

            // MACancelClinicData finds yamada's lock in the option exclusion list and releases it
            string err;
            Assert.Equal(0, yamada.MACancelClinicData(Client, out err));
            Assert.Equal(DsamResultCode.Succeeded, Lock(suzuki).ErrCode);
            // yamada holds nothing now: cancelling again leaves suzuki's lock alone
            Assert.Equal(0, yamada.MACancelClinicData(Client, out err));
            Assert.Equal(DsamResultCode.WriteLocked, Lock(yamada).ErrCode);
            Assert.Equal(DsamResultCode.Succeeded, ClientFactory.CreateOptionRestClient().CancelExclusion(Context(suzuki), Client, SyncMode.Update, ref logs).ErrCode);
        }

        static ImportedDateInfo[] Imported(int month, int date, int time)
        {
            return Enumerable.Range(1, 12).Select(m => new ImportedDateInfo
            {
                TorihikiMonth = m,
                ShiwakeGetDate = m == month ? date : 0,
                ShiwakeGetTime = m == month ? time : 0,
            }).ToArray();
        }

        static int[] AutoSwk(DSAccess ds, int kind, int diff, int stored, ImportedDateInfo[] imported)
        {
            AutoSwkInfoList[] list;
            int getDate, getTime;
            string err;
            Assert.Equal(0, ds.ClinicAutoSwkGetMr2(Client, kind, 20240401, 20240430, diff, imported, 12, out list, out getDate, out getTime, stored, "", out err));
            Assert.Equal(int.Parse(DateTime.Now.ToString("yyyyMMdd")), getDate);
            return list.Select(s => s.DenSerNo).ToArray();
        }

        [Fact]
        public void AutoJournalListIsFilteredAndTakenIn()
        {
            var ds = Session("yamada", "pass1234");
            var none = Imported(0, 0, 0);
            // April, data kind 1: 101 and 102 (103 is kind 2, 104 is in May)
            Assert.Equal(new[] { 101, 102 }, AutoSwk(ds, 1, 0, 1, none));
            // every kind
            Assert.Equal(new[] { 101, 102, 103 }, AutoSwk(ds, 0, 0, 1, none));
            // not yet taken in: 102 was
            Assert.Equal(new[] { 101, 103 }, AutoSwk(ds, 0, 0, 0, none));
            // changed since April's last fetch (2024-04-10 00:00:00): 101 was changed on 04-06
            Assert.Equal(new[] { 102, 103 }, AutoSwk(ds, 0, 1, 1, Imported(4, 20240410, 0)));

            var list = AutoSwkOf(ds, 101);
            Assert.Equal("窓口収入 4/5", list.Tekiyo);
            Assert.Equal(52000m, list.DRKin);
            Assert.Equal(Guid.Empty.ToByteArray(), list.DATT_Id);

            // the entries taken in are marked on the server and no longer come as new
            string err;
            var taken = new[] { new ImportedSwkInfo { DataKbn = 1, UniCd = 9001, IAccDataNo = 1, DenSerNo = 101 } };
            Assert.Equal(0, ds.ClinicAutoSwkUpdateMr2(Client, taken, 1, out err));
            Assert.Equal(new[] { 103 }, AutoSwk(ds, 0, 0, 0, none));
        }

        static AutoSwkInfoList AutoSwkOf(DSAccess ds, int denSerNo)
        {
            AutoSwkInfoList[] list;
            int getDate, getTime;
            string err;
            Assert.Equal(0, ds.ClinicAutoSwkGetMr2(Client, 0, 20240401, 20240430, 0, Imported(0, 0, 0), 12, out list, out getDate, out getTime, 1, "", out err));
            return list.Single(s => s.DenSerNo == denSerNo);
        }

        [Fact]
        public void SuitoMasterOfAKindComesInDisplayOrder()
        {
            var ds = Session("yamada", "pass1234");
            SuitoMasterMR2[] master;
            string err;
            Assert.Equal(0, ds.GetClinicSuitoMasterMr2(Client, 1, out master, out err));
            Assert.Equal(new[] { "窓口収入", "自費収入" }, master.Select(m => m.Name));
            Assert.Equal(new[] { 1, 2 }, master.Select(m => m.JunNo));

            // not logged in: no call
            Assert.Equal(903, Session("yamada", "pass1234", login: false).GetClinicSuitoMasterMr2(Client, 1, out master, out err));
        }
    }
}
