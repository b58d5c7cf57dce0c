// The clinic transfers of the main Web API stand-in: BenefitSend/ stores the returned-claim amounts
// (BNF rows: Date, SumHoken, SumFree) per office and client, one row per date (a new POST replaces the
// row of that date); ClinicDataFile/ (the clinic graph), ClinicProcessFile/ (the three-term sheet) and
// ClinicQuinaryProcess/ (the five-term sheet) write a CSV of the stored rows from SDate to EDate (the
// five-term sheet: up to EDate) and answer its URL, which the same listener serves under /files/.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;

namespace DsamWebApi
{
    public sealed partial class DsamWebApiServer
    {
        readonly ConcurrentDictionary<string, SortedDictionary<long, Dictionary<string, object>>> _benefits = new ConcurrentDictionary<string, SortedDictionary<long, Dictionary<string, object>>>();
        readonly ConcurrentDictionary<string, byte[]> _generated = new ConcurrentDictionary<string, byte[]>();

        /// <summary>A generated file by its name under /files/, or null.</summary>
        byte[] GeneratedFile(string name)
        {
            byte[] data;
            return _generated.TryGetValue(name, out data) ? data : null;
        }

        string Transfer(string method, string path, NameValueCollection q, string body, int code)
        {
            var name = path.TrimEnd('/');
            var titles = new Dictionary<string, string> { { "ClinicDataFile", "clinic graph" }, { "ClinicProcessFile", "three-term sheet" }, { "ClinicQuinaryProcess", "five-term sheet" } };
            if (name != "BenefitSend" && !titles.ContainsKey(name)) { return null; }
            if (code != 0) { return Op(code, "login refused"); }
            var client = $"{q["KikCd"]}/{q["UniKCd"]}";
            var rows = _benefits.GetOrAdd(client, _ => new SortedDictionary<long, Dictionary<string, object>>());
            lock (rows)
            {
                if (name == "BenefitSend")
                {
                    foreach (var row in _json.Deserialize<List<Dictionary<string, object>>>(body))
                    {
                        rows[Convert.ToInt64(row["Date"])] = row;
                    }
                    return Op(0, null);
                }
                long from = name == "ClinicQuinaryProcess" ? long.MinValue : long.Parse(q["SDate"] ?? "0");
                long to = long.Parse(q["EDate"] ?? "0");
                var csv = new StringBuilder();
                csv.Append("# " + titles[name] + " " + client + (q["Summary"] != null ? " population " + q["Summary"] : string.Empty) + "\r\n");
                csv.Append("Date,SumHoken,SumFree\r\n");
                foreach (var row in rows.Where(r => r.Key >= from && r.Key <= to))
                {
                    csv.Append($"{row.Key},{Str(row.Value, "SumHoken")},{Str(row.Value, "SumFree")}\r\n");
                }
                var file = Guid.NewGuid().ToString("N") + ".csv";
                _generated[file] = Encoding.UTF8.GetBytes(csv.ToString());
                return Op(0, new Uri(new Uri(BaseUrl), "/files/" + file).AbsoluteUri);
            }
        }
    }
}
