// Stand-in for the tablet-accounting API that Evnevo.DSAM's TabKaiAccess calls (TabkaiWebApiUrl): a small
// HttpListener server on 127.0.0.1 that does the work on what it is sent.
// Request: POST {base}{Op}, form body "=" + escaped EncryptUtil text of the JSON parameter.
// Answer:  {"ErrCode":n,"Result":"<EncryptUtil text of the JSON result>"}; the text is the PassProtect
// stand-in's AES scheme with the client's (placeholder) passphrase.
//
// Data: one file <KikCd>.json per office in the data folder, loaded at start:
//   "Users":   [{ "UserId", "Password" }]
//   "Clients": { "<UniKCd>": { the tablet-side rows the Get calls return: "AccountList", "JournalList",
//                "KaikeiKikanList", "KamokuList", "KisyuZandakaList"; "ProcessState" (the GetProcessState
//                fields); "Resources": { "<id>": { "DataType": "0" (image) with "File" (relative to the
//                data folder), or "1" (statement detail) with "Detail" } } } }
// The Send calls store what they are sent per office and client (a journal row replaces the row with the
// same DENT_SerNo and GyoNo, every other list replaces the last one); ProcessUpdate sets LinkCondition to
// the process mode with the date and time, which GetProcessState then reports.
// Codes: 102 unknown office, 103 unknown user, 112 wrong password, 4 unknown client, 5 unknown resource.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using Evnevo.IACC.PassProtect;

namespace TabKaiApi
{
    public sealed class TabKaiApiServer : IDisposable
    {
        /// <summary>The client's passphrase (EncryptUtil): a placeholder in its code, shared here.</summary>
        public const string Passphrase = "<ENCRYPTION_PASSPHRASE>";

        static readonly Dictionary<string, string> GetLists = new Dictionary<string, string>
        {
            { "GetAccountList", "AccountList" }, { "GetJournalList", "JournalList" }, { "GetKaikeiKikanList", "KaikeiKikanList" },
            { "GetKamokuList", "KamokuList" }, { "GetKisyuZandakaList", "KisyuZandakaList" },
        };
        static readonly Dictionary<string, string> SendLists = new Dictionary<string, string>
        {
            { "SendJournalList", "SWKList" }, { "SendKaikeiKikanList", "KaiList" }, { "SendKamokuLinkList", "LinkList" },
            { "SendKamokuList", "KMKList" }, { "SendKisyuZandakaList", "KisyuList" },
        };

        readonly HttpListener _listener = new HttpListener();
        readonly JavaScriptSerializer _json = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
        readonly string _dataFolder;
        readonly Dictionary<string, Dictionary<string, object>> _offices = new Dictionary<string, Dictionary<string, object>>();
        readonly Dictionary<string, List<Dictionary<string, object>>> _sent = new Dictionary<string, List<Dictionary<string, object>>>();
        readonly Dictionary<string, Dictionary<string, object>> _states = new Dictionary<string, Dictionary<string, object>>();
        readonly ConcurrentDictionary<string, int> _posts = new ConcurrentDictionary<string, int>();
        readonly object _lock = new object();

        public string BaseUrl { get; }

        public TabKaiApiServer(int port, string dataFolder)
        {
            BaseUrl = $"http://127.0.0.1:{port}/api/";
            _listener.Prefixes.Add(BaseUrl);
            _dataFolder = dataFolder;
            foreach (var file in Directory.GetFiles(dataFolder, "*.json"))
            {
                _offices[Path.GetFileNameWithoutExtension(file)] = _json.Deserialize<Dictionary<string, object>>(File.ReadAllText(file, Encoding.UTF8));
            }
        }

        /// <summary>The rows last stored for a client by a Send call (listName: SWKList, KaiList, LinkList, KMKList, KisyuList).</summary>
        public IList<Dictionary<string, object>> Sent(int kikCd, int uniKCd, string listName)
        {
            lock (_lock)
            {
                List<Dictionary<string, object>> rows;
                return _sent.TryGetValue($"{kikCd}/{uniKCd}/{listName}", out rows) ? rows.ToList() : new List<Dictionary<string, object>>();
            }
        }

        /// <summary>How many requests of an operation a client's calls made.</summary>
        public int Posts(int kikCd, int uniKCd, string op)
        {
            int n;
            return _posts.TryGetValue($"{kikCd}/{uniKCd}/{op}", out n) ? n : 0;
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            try { _listener.Close(); } catch (ObjectDisposedException) { }
        }

        void Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            try
            {
                string body;
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) { body = reader.ReadToEnd(); }
                var op = ctx.Request.Url.AbsolutePath.Substring(new Uri(BaseUrl).AbsolutePath.Length).Trim('/');
                string answer = null;
                if (ctx.Request.HttpMethod == "POST" && body.StartsWith("="))
                {
                    string err;
                    var json = Decode.DecryptStringAES(Uri.UnescapeDataString(body.Substring(1)), Passphrase, out err);
                    if (json != null) { answer = Handle(op, _json.Deserialize<Dictionary<string, object>>(json)); }
                }
                if (answer == null)
                {
                    ctx.Response.StatusCode = 404;
                    ctx.Response.Close();
                    return;
                }
                var bytes = Encoding.UTF8.GetBytes(answer);
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch { }
            }
        }

        string Answer(int code, object result)
        {
            string text = result == null ? string.Empty : result as string ?? _json.Serialize(result);
            string err;
            var enc = text.Length == 0 ? string.Empty : Protect.EncryptStringAES(text, Passphrase, out err);
            return _json.Serialize(new Dictionary<string, object> { { "ErrCode", code }, { "Result", enc } });
        }

        static string Str(Dictionary<string, object> row, string key)
        {
            object v;
            return row != null && row.TryGetValue(key, out v) && v != null ? Convert.ToString(v, CultureInfo.InvariantCulture) : null;
        }

        static Dictionary<string, object> Dict(Dictionary<string, object> row, string key)
        {
            object v;
            return row != null && row.TryGetValue(key, out v) ? v as Dictionary<string, object> : null;
        }

        static IEnumerable<Dictionary<string, object>> Rows(Dictionary<string, object> row, string key)
        {
            object v;
            return row != null && row.TryGetValue(key, out v) && v is IEnumerable
                ? ((IEnumerable)v).Cast<Dictionary<string, object>>()
                : Enumerable.Empty<Dictionary<string, object>>();
        }

        string Handle(string op, Dictionary<string, object> p)
        {
            string kikCd = Str(p, "KikCd"), uniKCd = Str(p, "UniKCd");
            Dictionary<string, object> office;
            if (kikCd == null || !_offices.TryGetValue(kikCd, out office)) { return Answer(102, "unknown office"); }
            var user = Rows(office, "Users").FirstOrDefault(u => Str(u, "UserId") == Str(p, "UserId"));
            if (user == null) { return Answer(103, "unknown user"); }
            if (Str(user, "Password") != Str(p, "Password")) { return Answer(112, "wrong password"); }
            var client = Dict(Dict(office, "Clients"), uniKCd ?? string.Empty);
            if (client == null) { return Answer(4, "unknown client"); }
            string key = kikCd + "/" + uniKCd;
            _posts.AddOrUpdate(key + "/" + op, 1, (k, n) => n + 1);

            string listName;
            if (GetLists.TryGetValue(op, out listName))
            {
                var rows = Rows(client, listName);
                int from, to;
                if (op == "GetJournalList" && int.TryParse(Str(p, "StartYear"), out from) && int.TryParse(Str(p, "EndYear"), out to))
                {
                    rows = rows.Where(r => { int d; return int.TryParse(Str(r, "DENT_TorihikiDate"), out d) && from <= d / 10000 && d / 10000 <= to; });
                }
                return Answer(0, rows.ToArray());
            }
            if (SendLists.TryGetValue(op, out listName))
            {
                var rows = Rows(p, listName).ToList();
                lock (_lock)
                {
                    List<Dictionary<string, object>> stored;
                    var slot = key + "/" + listName;
                    if (op == "SendJournalList" && _sent.TryGetValue(slot, out stored))
                    {
                        Func<Dictionary<string, object>, string> id = r => Str(r, "DENT_SerNo") + "/" + Str(r, "GyoNo");
                        var ids = new HashSet<string>(rows.Select(id));
                        rows = stored.Where(r => !ids.Contains(id(r))).Concat(rows).ToList();
                    }
                    _sent[slot] = rows;
                }
                return Answer(0, null);
            }
            switch (op)
            {
                case "GetProcessState":
                    lock (_lock) { return Answer(0, State(key, client)); }
                case "ProcessUpdate":
                    lock (_lock)
                    {
                        var state = State(key, client);
                        var now = DateTime.Now;
                        state["LinkCondition"] = Str(p, "ProcessMode");
                        state["LastLinkDate"] = now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                        state["LastLinkTime"] = now.ToString("HHmmss", CultureInfo.InvariantCulture);
                    }
                    return Answer(0, null);
                case "GetImage":
                case "GetResourceData":
                    var res = Dict(Dict(client, "Resources"), Str(p, "ResourceID") ?? string.Empty);
                    if (res == null || (op == "GetImage" && Str(res, "DataType") != "0")) { return Answer(5, "unknown resource"); }
                    string data = Str(res, "DataType") == "0"
                        ? Convert.ToBase64String(File.ReadAllBytes(Path.Combine(_dataFolder, Str(res, "File"))))
                        : _json.Serialize(Dict(res, "Detail"));
                    return op == "GetImage"
                        ? Answer(0, new Dictionary<string, object> { { "data", data } })
                        : Answer(0, new Dictionary<string, object> { { "data", data }, { "DataType", Str(res, "DataType") } });
            }
            return null;
        }

        Dictionary<string, object> State(string key, Dictionary<string, object> client)
        {
            Dictionary<string, object> state;
            if (!_states.TryGetValue(key, out state))
            {
                state = new Dictionary<string, object>(Dict(client, "ProcessState") ?? new Dictionary<string, object>());
                _states[key] = state;
            }
            return state;
        }
    }
}
