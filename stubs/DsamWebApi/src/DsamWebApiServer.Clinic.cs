// The clinic part of the main Web API stand-in (see DsamWebApiServer.cs): the clinic option data the
// Evnevo.DSAM clinic jobs read and write.
// Data: an optional file <KikCd>.clinic.json per office in the data folder, loaded at start:
//   { "<UniKCd>": { "<table>": [rows] } }, table = the path without its slash (ClinicMonthList, ClinicCommitList,
//   ClinicTaxList, ClinicDayList, the same with Mr2, ClinicKyuyoListMr2, ClinicMonthMasterMr2,
//   ClinicKyuyoMasterMr2, ClinicSuitoMasterMr2, ClinicAutoSwkListMr2, ClinicLock).
// - ClinicExclusion/: POST locks the client for the caller (0; 11 when the caller holds it already; 10 when
//   another user does), DELETE releases the caller's lock; a lock shows in OptionExclusionList (SbrCd 15).
// - A table: GET gives the rows of the client (with SDate and EDate the rows whose Date lies between them,
//   with Kubun those of that Kubun); POST inserts rows whose Date (and Kubun) the table does not hold yet,
//   PUT inserts or replaces them. While another user holds the lock, writing gives 10.
// - ClinicSuitoMasterMr2/ answers {"DataList":[rows of the Kubun]}.
// - ClinicAutoSwkListMr2/: rows {TorihikiInfo{DataKbn, UniCd, IAccDataNo, DenSerNo, Status, SwkKbn},
//   SwkInfo{…, DENT_TorihikiDate, KoshinDate, KoshinTime}, AiocrInfo{…}}. GET answers
//   {"ShiwkeGetTime": now as yyyyMMddHHmmss, "ShiwakeList": rows} filtered by DataKubun (0: every kind),
//   SDate–EDate on DENT_TorihikiDate, StoreStatus (0: only rows not yet taken in, Status 0) and DiffOnly (1:
//   only rows changed, KoshinDate·10^6 + KoshinTime, after the ShiwakeGetTimeList entry of their month);
//   PUT [{DataKbn, UniCd, IAccDataNo, DenSerNo}] marks those rows as taken in (Status 1).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace DsamWebApi
{
    public sealed partial class DsamWebApiServer
    {
        static readonly string[] ClinicTables =
        {
            "ClinicDayList", "ClinicMonthList", "ClinicCommitList", "ClinicTaxList",
            "ClinicDayListMr2", "ClinicMonthListMr2", "ClinicCommitListMr2", "ClinicTaxListMr2", "ClinicKyuyoListMr2",
            "ClinicMonthMasterMr2", "ClinicKyuyoMasterMr2", "ClinicSuitoMasterMr2", "ClinicAutoSwkListMr2", "ClinicLock",
        };

        readonly object _clinicLock = new object();
        /// <summary>Rows per office/client/table.</summary>
        readonly Dictionary<string, List<Dictionary<string, object>>> _clinic = new Dictionary<string, List<Dictionary<string, object>>>();
        /// <summary>The lock of each office/client: the holder's login and the lock row OptionExclusionList shows.</summary>
        readonly Dictionary<string, Dictionary<string, object>> _clinicLocks = new Dictionary<string, Dictionary<string, object>>();
        string _clinicDataFolder;

        void LoadClinic(string dataFolder)
        {
            _clinicDataFolder = dataFolder;
            foreach (var file in Directory.GetFiles(dataFolder, "*.clinic.json"))
            {
                var kikCd = Path.GetFileName(file).Split('.')[0];
                foreach (var client in _json.Deserialize<Dictionary<string, object>>(File.ReadAllText(file, Encoding.UTF8)))
                {
                    foreach (var table in (Dictionary<string, object>)client.Value)
                    {
                        _clinic[$"{kikCd}/{client.Key}/{table.Key}"] = ((System.Collections.IEnumerable)table.Value).Cast<Dictionary<string, object>>().ToList();
                    }
                }
            }
        }

        /// <summary>The rows a clinic table holds for a client (what the jobs wrote back).</summary>
        public IList<Dictionary<string, object>> ClinicRows(int kikCd, long uniKCd, string table)
        {
            lock (_clinicLock)
            {
                List<Dictionary<string, object>> rows;
                return _clinic.TryGetValue($"{kikCd}/{uniKCd}/{table}", out rows) ? rows.ToList() : new List<Dictionary<string, object>>();
            }
        }

        /// <summary>The live clinic locks of an office as OptionExclusionList rows.</summary>
        IEnumerable<Dictionary<string, object>> ClinicLockRows(string kikCd)
        {
            lock (_clinicLock)
            {
                return _clinicLocks.Where(l => l.Key.StartsWith(kikCd + "/")).Select(l => l.Value).ToList();
            }
        }

        static long Num(object v)
        {
            long n;
            return long.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), out n) ? n : 0;
        }

        static string RowKey(Dictionary<string, object> row)
        {
            return Str(row, "Date") + "/" + Str(row, "Kubun");
        }

        string Clinic(string method, string path, NameValueCollection q, string body, int code, Dictionary<string, object> login)
        {
            var table = path.TrimEnd('/');
            if (table != "ClinicExclusion" && !ClinicTables.Contains(table)) { return null; }
            if (code != 0) { return Op(code, "login refused"); }
            var client = $"{q["KikCd"]}/{q["UniKCd"]}";
            var user = q["UserId"];
            lock (_clinicLock)
            {
                Dictionary<string, object> held;
                _clinicLocks.TryGetValue(client, out held);
                bool mine = held != null && Str(held, "UserId") == user;
                if (table == "ClinicExclusion")
                {
                    if (method == "DELETE")
                    {
                        if (!mine) { return Op(held == null ? 0 : 10, held == null ? null : "locked by another user"); }
                        _clinicLocks.Remove(client);
                        return Op(0, null);
                    }
                    if (held != null) { return mine ? Op(11, "locked by you") : Op(10, "locked by another user"); }
                    var sync = _json.Deserialize<Dictionary<string, object>>(string.IsNullOrEmpty(body) ? "{}" : body);
                    _clinicLocks[client] = new Dictionary<string, object>
                    {
                        { "UserId", user }, { "UniKCd", Num(q["UniKCd"]) }, { "ProductCd", q["ProductCd"] },
                        { "UserClassification", Num(q["UserClassification"]) }, { "UniUCd", Num(Str((Dictionary<string, object>)login["User"], "UniUCd")) },
                        { "SyncMode", Num(Str(sync, "SyncMode")) }, { "StartTime", Num(DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture)) },
                        { "SbrCd", 15 },
                    };
                    return Op(0, null);
                }

                List<Dictionary<string, object>> rows;
                if (!_clinic.TryGetValue(client + "/" + table, out rows)) { _clinic[client + "/" + table] = rows = new List<Dictionary<string, object>>(); }
                if (method == "GET")
                {
                    IEnumerable<Dictionary<string, object>> found = rows;
                    if (table == "ClinicAutoSwkListMr2") { return AutoSwk(rows, q); }
                    if (q["SDate"] != null && q["EDate"] != null)
                    {
                        found = found.Where(r => Num(q["SDate"]) <= Num(Str(r, "Date")) && Num(Str(r, "Date")) <= Num(q["EDate"]));
                    }
                    if (q["Kubun"] != null) { found = found.Where(r => Str(r, "Kubun") == q["Kubun"]); }
                    return table == "ClinicSuitoMasterMr2"
                        ? Op(0, new Dictionary<string, object> { { "DataList", found.ToList() } })
                        : Op(0, found.ToList());
                }
                if (held != null && !mine) { return Op(10, "locked by another user"); }
                var sent = _json.Deserialize<List<Dictionary<string, object>>>(body);
                if (table == "ClinicAutoSwkListMr2" && method == "PUT")
                {
                    foreach (var s in sent)
                    {
                        foreach (var r in rows.Where(r => SameSwk((Dictionary<string, object>)r["TorihikiInfo"], s)))
                        {
                            ((Dictionary<string, object>)r["TorihikiInfo"])["Status"] = 1;
                        }
                    }
                    return Op(0, null);
                }
                foreach (var s in sent)
                {
                    int at = rows.FindIndex(r => RowKey(r) == RowKey(s));
                    if (at < 0) { rows.Add(s); }
                    else if (method == "PUT") { rows[at] = s; }
                }
                return Op(0, null);
            }
        }

        static bool SameSwk(Dictionary<string, object> t, Dictionary<string, object> s)
        {
            return new[] { "DataKbn", "UniCd", "IAccDataNo", "DenSerNo" }.All(k => Num(Str(t, k)) == Num(Str(s, k)));
        }

        string AutoSwk(List<Dictionary<string, object>> rows, NameValueCollection q)
        {
            long kind = Num(q["DataKubun"]), from = Num(q["SDate"]), to = Num(q["EDate"]);
            var since = (q["ShiwakeGetTimeList"] ?? string.Empty).Split(',');
            var found = rows.Where(r =>
            {
                var t = (Dictionary<string, object>)r["TorihikiInfo"];
                var s = (Dictionary<string, object>)r["SwkInfo"];
                long date = Num(Str(s, "DENT_TorihikiDate"));
                if (kind != 0 && Num(Str(t, "DataKbn")) != kind) { return false; }
                if (date < from || to < date) { return false; }
                if (q["StoreStatus"] == "0" && Num(Str(t, "Status")) != 0) { return false; }
                if (q["DiffOnly"] == "1")
                {
                    int month = (int)(date / 100 % 100);
                    long last = month >= 1 && month <= since.Length ? Num(since[month - 1]) : 0;
                    if (Num(Str(s, "KoshinDate")) * 1000000 + Num(Str(s, "KoshinTime")) <= last) { return false; }
                }
                return true;
            }).ToList();
            return Op(0, new Dictionary<string, object>
            {
                { "ShiwkeGetTime", Num(DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture)) },
                { "ShiwakeList", found },
            });
        }
    }
}
