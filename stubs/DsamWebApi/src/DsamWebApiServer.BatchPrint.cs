// The batch-print API stand-in (BPWebApiUrl, S3), served by the same listener under /api/: the query
// carries kikcd, userid and pass (AES, as every other query value). Per office it keeps the settings
// documents (RengoBatchPrint/, SocietyBatchPrint/, PrintReport/ per target and tyohyo: a POST replaces
// the whole document, a GET answers it), the printer groups (PrinterGroup/: a POST replaces the group of
// its group_type, a GET answers {"PrinterGroupList":[...]}) and the pre-check findings (PrecheckIndication/,
// one document per batch_proc_clss: a POST replaces it, a GET answers it, or nothing when none was sent).
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace DsamWebApi
{
    public sealed partial class DsamWebApiServer
    {
        readonly ConcurrentDictionary<string, string> _bpDocs = new ConcurrentDictionary<string, string>();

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
                    key = $"{name}/{q["target"]}/{q["tyohyo"]}";
                    break;
                case "PrecheckIndication":
                    key = method == "POST"
                        ? $"{name}/{Str(_json.Deserialize<Dictionary<string, object>>(body), "batch_proc_clss")}"
                        : $"{name}/{q["batch_proc_clss"]}";
                    break;
                default:
                    return null;
            }
            int code = Login(login, out office, out user);
            if (code != 0) { return Op(code, "login refused"); }
            key = q["kikcd"] + "/" + key;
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
            string doc;
            return Op(0, _bpDocs.TryGetValue(key, out doc) ? doc : null);
        }
    }
}
