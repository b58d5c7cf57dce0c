// The batch-print API stand-in (BPWebApiUrl, S3), served by the same listener under /api/: the query
// carries kikcd, userid and pass (AES, as every other query value). Per office it keeps the settings
// documents (RengoBatchPrint/, SocietyBatchPrint/: a POST replaces the whole document, a GET answers it; the
// SocietyBatchPrint/ GET answers both as {RengoBatchPrint, ShokokaiBatchPrint}), JigyoshoReport/ (GET: the row of
// unikcd in the data file's JigyoshoReportList),
// the report settings (PrintReport/: a POST replaces the settings of each report kind (tyohyo) it lists,
// a GET answers the list of the tyohyo asked; the POST names no target, so target does not filter), the printer groups (PrinterGroup/: a POST replaces the group of
// its group_type, a GET answers {"PrinterGroupList":[...]}) and the pre-check findings (PrecheckIndication/,
// one document per batch_proc_clss: a POST replaces it, a GET answers it, or nothing when none was sent).
// Print records: BatchPrintLastDate/ POSTs [{uni_k_cd, MonthList:[{year_month, ksan_flg, last_print_date}]}]
// kept per client, year-month and closing flag (a later POST of the same month replaces the date);
// BatchPrintMonthAchieve/ answers the records from from_year_month to to_year_month (compared by the
// first six digits, yyyymm), the client code as jigyosho_cd.
// Orders: BatchPrintOrder/ POSTs {order_no, BPODataList:[rows per order_sub_no]}; order_no 0 takes the next
// number of the office (answered as OrderNo), a row of a known order/sub-order replaces it. A GET answers the
// rows whose kik_cd lies in from_kikcd..to_kikcd (an empty bound is open). BatchPrintAchieve/ POSTs
// {order_no, BPADataList, BPODataList, BatchPrintList}: the achievement rows (per order/sub-order/print_achieve,
// answered joined onto their order row), the order rows and the month states it carries; its GET filters as
// the order GET. State per client and period (kai_day_s): BatchPrintOrderStatus/ POSTs {BatchPrintList:[...]}
// (a new period is kept as sent; for a known one an order_status_* of -1 leaves the stored state), BatchPrintSWKMonth/ answers
// [{uni_k_cd, BatchPrintList, SWKMonthList}] for each client of target_unikcd (comma-separated), the journal counts
// per period from the data file's SWKMonthList.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace DsamWebApi
{
    public sealed partial class DsamWebApiServer
    {
        readonly ConcurrentDictionary<string, string> _bpDocs = new ConcurrentDictionary<string, string>();

        readonly ConcurrentDictionary<string, SortedDictionary<string, Dictionary<string, object>>> _bpRecords = new ConcurrentDictionary<string, SortedDictionary<string, Dictionary<string, object>>>();

        readonly ConcurrentDictionary<string, BpOffice> _bpOrders = new ConcurrentDictionary<string, BpOffice>();

        sealed class BpOffice
        {
            public int LastOrderNo;
            public readonly SortedDictionary<string, Dictionary<string, object>> Orders = new SortedDictionary<string, Dictionary<string, object>>();
            public readonly SortedDictionary<string, Dictionary<string, object>> Achieves = new SortedDictionary<string, Dictionary<string, object>>();
            public readonly SortedDictionary<string, Dictionary<string, object>> States = new SortedDictionary<string, Dictionary<string, object>>();
        }

        static string OrderKey(object orderNo, Dictionary<string, object> row, string more = null)
        {
            return $"{Convert.ToInt32(orderNo):D9}/{Convert.ToInt32(row["order_sub_no"]):D4}" + (more == null ? string.Empty : "/" + more);
        }

        static void PutOrders(BpOffice office, int orderNo, Dictionary<string, object> doc)
        {
            foreach (var row in Rows(doc, "BPODataList"))
            {
                row["order_no"] = orderNo;
                office.Orders[OrderKey(orderNo, row)] = row;
            }
        }

        static void PutStates(BpOffice office, Dictionary<string, object> doc)
        {
            foreach (var state in Rows(doc, "BatchPrintList"))
            {
                Dictionary<string, object> kept;
                var key = $"{Str(state, "uni_k_cd")}/{Str(state, "kai_day_s")}";
                if (!office.States.TryGetValue(key, out kept)) { office.States[key] = state; continue; }
                foreach (var field in state.Where(f => !f.Key.StartsWith("order_status") || Convert.ToInt32(f.Value) != -1))
                {
                    kept[field.Key] = field.Value;
                }
            }
        }

        static bool InKikRange(Dictionary<string, object> row, NameValueCollection q)
        {
            long kik = Convert.ToInt64(row.ContainsKey("kik_cd") ? row["kik_cd"] : 0), bound;
            return (!long.TryParse(q["from_kikcd"], out bound) || kik >= bound) && (!long.TryParse(q["to_kikcd"], out bound) || kik <= bound);
        }

        string Orders(string name, string method, NameValueCollection q, string body, IEnumerable<Dictionary<string, object>> swkMonths)
        {
            var office = _bpOrders.GetOrAdd(q["kikcd"], _ => new BpOffice());
            lock (office)
            {
                if (method == "POST")
                {
                    var doc = _json.Deserialize<Dictionary<string, object>>(body);
                    if (name == "BatchPrintOrderStatus") { PutStates(office, doc); return Op(0, null); }
                    int orderNo = Convert.ToInt32(doc.ContainsKey("order_no") ? doc["order_no"] : 0);
                    if (name == "BatchPrintOrder")
                    {
                        if (orderNo <= 0) { orderNo = ++office.LastOrderNo; }
                        PutOrders(office, orderNo, doc);
                        return _json.Serialize(new Dictionary<string, object> { { "ErrCode", "0" }, { "Result", Enc(string.Empty) }, { "OrderNo", orderNo } });
                    }
                    PutOrders(office, orderNo, doc);
                    PutStates(office, doc);
                    foreach (var row in Rows(doc, "BPADataList"))
                    {
                        row["order_no"] = orderNo;
                        office.Achieves[OrderKey(orderNo, row, Str(row, "print_achieve"))] = row;
                    }
                    return Op(0, null);
                }
                if (name == "BatchPrintSWKMonth")
                {
                    return Op(0, q["target_unikcd"].Split(',').Select(uniKCd => new Dictionary<string, object>
                    {
                        { "uni_k_cd", Convert.ToInt32(uniKCd) },
                        { "BatchPrintList", office.States.Values.Where(s => Str(s, "uni_k_cd") == uniKCd).ToList() },
                        { "SWKMonthList", swkMonths.Where(s => Str(s, "uni_k_cd") == uniKCd).ToList() },
                    }).ToList());
                }
                if (name == "BatchPrintOrder") { return Op(0, office.Orders.Values.Where(r => InKikRange(r, q)).ToList()); }
                return Op(0, office.Achieves.Select(a =>
                {
                    Dictionary<string, object> order;
                    var row = office.Orders.TryGetValue(OrderKey(a.Value["order_no"], a.Value), out order) ? new Dictionary<string, object>(order) : new Dictionary<string, object>();
                    foreach (var field in a.Value) { row[field.Key] = field.Value; }
                    return row;
                }).Where(r => InKikRange(r, q)).ToList());
            }
        }

        static string YearMonth(string text)
        {
            var digits = new string((text ?? string.Empty).Where(char.IsDigit).ToArray());
            return digits.Length >= 6 ? digits.Substring(0, 6) : digits;
        }

        string PrintRecords(string method, NameValueCollection q, string body)
        {
            var records = _bpRecords.GetOrAdd(q["kikcd"], _ => new SortedDictionary<string, Dictionary<string, object>>());
            lock (records)
            {
                if (method == "POST")
                {
                    foreach (var client in _json.Deserialize<List<Dictionary<string, object>>>(body))
                    {
                        foreach (var month in Rows(client, "MonthList"))
                        {
                            records[$"{Str(client, "uni_k_cd")}/{YearMonth(Str(month, "year_month"))}/{Str(month, "ksan_flg")}"] = new Dictionary<string, object>
                            {
                                { "jigyosho_cd", Str(client, "uni_k_cd") }, { "year_month", Str(month, "year_month") },
                                { "ksan_flg", month["ksan_flg"] }, { "last_print_date", Str(month, "last_print_date") },
                            };
                        }
                    }
                    return Op(0, null);
                }
                string from = YearMonth(q["from_year_month"]), to = YearMonth(q["to_year_month"]);
                return Op(0, records.Values.Where(r => string.CompareOrdinal(YearMonth(Str(r, "year_month")), from) >= 0
                    && string.CompareOrdinal(YearMonth(Str(r, "year_month")), to) <= 0).ToList());
            }
        }

        string BatchPrint(string method, string path, NameValueCollection q, string body)
        {
            var name = path.TrimEnd('/');
            var login = new NameValueCollection { { "KikCd", q["kikcd"] }, { "UserId", q["userid"] }, { "Password", q["pass"] } };
            Dictionary<string, object> office, user;
            string key;
            switch (name)
            {
                case "RengoBatchPrint":
                case "SocietyBatchPrint":
                case "PrinterGroup":
                    key = name;
                    break;
                case "PrintReport":
                case "JigyoshoReport":
                    key = name;
                    break;
                case "PrecheckIndication":
                    key = method == "POST"
                        ? $"{name}/{Str(_json.Deserialize<Dictionary<string, object>>(body), "batch_proc_clss")}"
                        : $"{name}/{q["batch_proc_clss"]}";
                    break;
                case "BatchPrintLastDate":
                case "BatchPrintMonthAchieve":
                    key = "records";
                    break;
                case "BatchPrintOrder":
                case "BatchPrintAchieve":
                case "BatchPrintOrderStatus":
                case "BatchPrintSWKMonth":
                    key = "orders";
                    break;
                default:
                    return null;
            }
            int code = Login(login, out office, out user);
            if (code != 0) { return Op(code, "login refused"); }
            if (key == "records") { return PrintRecords(method, q, body); }
            if (key == "orders") { return Orders(name, method, q, body, Rows(office, "SWKMonthList")); }
            if (name == "JigyoshoReport") { return Op(0, Rows(office, "JigyoshoReportList").FirstOrDefault(r => Str(r, "uni_k_cd") == q["unikcd"])); }
            key = q["kikcd"] + "/" + key;
            if (name == "PrintReport")
            {
                lock (_bpDocs)
                {
                    string all;
                    var reports = _bpDocs.TryGetValue(key, out all) ? _json.Deserialize<List<Dictionary<string, object>>>(all) : new List<Dictionary<string, object>>();
                    if (method == "POST")
                    {
                        foreach (var report in _json.Deserialize<List<Dictionary<string, object>>>(body))
                        {
                            reports.RemoveAll(r => Str(r, "tyohyo") == Str(report, "tyohyo"));
                            reports.Add(report);
                        }
                        _bpDocs[key] = _json.Serialize(reports);
                        return Op(0, null);
                    }
                    return Op(0, reports.Where(r => Str(r, "tyohyo") == q["tyohyo"]).ToList());
                }
            }
            if (name == "PrinterGroup")
            {
                lock (_bpDocs)
                {
                    string all;
                    var groups = _bpDocs.TryGetValue(key, out all) ? _json.Deserialize<Dictionary<string, List<Dictionary<string, object>>>>(all)["PrinterGroupList"] : new List<Dictionary<string, object>>();
                    if (method == "POST")
                    {
                        var group = _json.Deserialize<Dictionary<string, object>>(body);
                        groups.RemoveAll(g => Str(g, "group_type") == Str(group, "group_type"));
                        groups.Add(group);
                        _bpDocs[key] = _json.Serialize(new Dictionary<string, object> { { "PrinterGroupList", groups } });
                        return Op(0, null);
                    }
                    return Op(0, new Dictionary<string, object> { { "PrinterGroupList", groups } });
                }
            }
            if (method == "POST")
            {
                _bpDocs[key] = body;
                return Op(0, null);
            }
            string doc, rengo;
            if (name == "SocietyBatchPrint")
            {
                return Op(0, "{\"RengoBatchPrint\":" + (_bpDocs.TryGetValue(q["kikcd"] + "/RengoBatchPrint", out rengo) ? rengo : "null")
                    + ",\"ShokokaiBatchPrint\":" + (_bpDocs.TryGetValue(key, out doc) ? doc : "null") + "}");
            }
            return Op(0, _bpDocs.TryGetValue(key, out doc) ? doc : null);
        }
    }
}
