// Stand-in for the evidence-image web API that Evnevo.VCAM (KCAccess) calls: a small HttpListener
// server on 127.0.0.1. It is not the real service. It speaks the same protocol (POST, body and
// "result"/"getTime" fields in the shared Base64 encoding of Evnevo.VCAM.Extensions.StringExtension),
// issues tokens and refuses unknown ones, serves the evidence store loaded from a data folder
// (accounts.json, evidence.json, invoice.json and the image files), and records feedback, store
// requests, ID connections and year replacements.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VcamServer
{
    public class EvidenceServer : IDisposable
    {
        // errCode values of the API (the client adds 20000)
        public const int ErrUnknownUser = 22, ErrAuthFailure = 32, ErrNullToken = 40, ErrFileNotFound = 73;
        public const int ErrInvalidSrcDattId = 64, ErrInvalidDstDattId = 65;
        const int InvoicePageSize = 10;

        readonly HttpListener _listener = new HttpListener();
        readonly string _dataDir;
        readonly object _lock = new object();
        readonly JArray _accounts;
        readonly Dictionary<string, long> _tokens = new Dictionary<string, long>();
        readonly Dictionary<string, int> _invoiceCursor = new Dictionary<string, int>();
        readonly Dictionary<long, int> _storeState = new Dictionary<long, int>();

        public List<JObject> Evidence { get; }
        public Dictionary<long, int> InvoicePending { get; }
        public List<JObject> Feedback { get; } = new List<JObject>();
        public List<int> FeedbackCalls { get; } = new List<int>();
        public List<JObject> StoreRequests { get; } = new List<JObject>();
        public Dictionary<long, long> Connections { get; } = new Dictionary<long, long>();
        public List<string> Replacements { get; } = new List<string>();
        public List<string> Requests { get; } = new List<string>();
        public List<JObject> RequestBodies { get; } = new List<JObject>();
        public int Port { get; }
        public Action<string> Log { get; set; } = s => { };

        public EvidenceServer(string dataDir, int port)
        {
            _dataDir = dataDir;
            Port = port;
            _accounts = JArray.Parse(File.ReadAllText(Path.Combine(dataDir, "accounts.json")));
            Evidence = JArray.Parse(File.ReadAllText(Path.Combine(dataDir, "evidence.json"))).Cast<JObject>().ToList();
            var invoicePath = Path.Combine(dataDir, "invoice.json");
            InvoicePending = File.Exists(invoicePath)
                ? JObject.Parse(File.ReadAllText(invoicePath)).Properties().ToDictionary(p => long.Parse(p.Name), p => (int)p.Value)
                : new Dictionary<long, int>();
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            _listener.Start();
            _listener.BeginGetContext(OnContext, null);
        }

        public void Dispose()
        {
            try { _listener.Stop(); _listener.Close(); } catch (ObjectDisposedException) { }
        }

        public static string Encode(string plain) => Convert.ToBase64String(Encoding.UTF8.GetBytes(plain));
        public static string Decode(string coded) => Encoding.UTF8.GetString(Convert.FromBase64String(coded));

        void OnContext(IAsyncResult ar)
        {
            HttpListenerContext ctx;
            try { ctx = _listener.EndGetContext(ar); } catch (Exception) { return; }
            try { _listener.BeginGetContext(OnContext, null); } catch (Exception) { }
            try { Handle(ctx); }
            catch (Exception ex)
            {
                Log("error: " + ex);
                ctx.Response.StatusCode = 500;
                ctx.Response.Close();
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            string body;
            using (var sr = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = sr.ReadToEnd();
            var name = ctx.Request.Url.AbsolutePath.TrimEnd('/').Split('/').Last();
            JObject reply;
            JObject param;
            try { param = JObject.Parse(Decode(body)); }
            catch (Exception) { Send(ctx, 400, null); return; }
            lock (_lock)
            {
                Requests.Add(name);
                RequestBodies.Add(param);
                Log(name + " " + param.ToString(Formatting.None).Substring(0, Math.Min(200, param.ToString(Formatting.None).Length)));
                reply = Dispatch(name, param);
            }
            if (reply == null) { Send(ctx, 404, null); return; }
            Send(ctx, 200, reply);
        }

        static void Send(HttpListenerContext ctx, int status, JObject reply)
        {
            ctx.Response.StatusCode = status;
            if (reply != null)
            {
                var bytes = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            ctx.Response.Close();
        }

        static JObject Answer(int errCode, JToken result = null, string message = "", JToken getTime = null)
        {
            return new JObject
            {
                ["errCode"] = errCode,
                ["errMessage"] = message,
                ["result"] = result == null ? "" : Encode(result.ToString(Formatting.None)),
                ["getTime"] = getTime == null ? "" : Encode(getTime.ToString(Formatting.None)),
            };
        }

        JObject Dispatch(string name, JObject p)
        {
            if (name == "Auth") return Auth(p);
            var token = (string)p["Token"];
            if (string.IsNullOrEmpty(token) || !_tokens.ContainsKey(token)) return Answer(ErrNullToken, null, "token");
            long uniCCd = (long?)p["UniCCd"] ?? 0;
            switch (name)
            {
                case "DeAuth": _tokens.Remove(token); return Answer(0);
                case "Download": return Download(p, uniCCd);
                case "DownloadList":
                case "DownloadListEx": return DownloadList(p, uniCCd, name == "DownloadListEx");
                case "MA1Store": return Store(p, uniCCd);
                case "FeedbackShiwake": return FeedbackShiwake(p, uniCCd);
                case "InvoiceUpload": return Invoice(token, (long?)p["UniKCd"] ?? 0);
                case "ConnectID": return ConnectID(p, uniCCd);
                case "ReplaceDattID": return ReplaceDattID(p, uniCCd);
                case "NendoLink":
                    return Answer(0, new JArray(Evidence.Where(e => (long)e["UniCCd"] == uniCCd)
                        .Select(e => new JObject { ["NendoId"] = e["NendoId"], ["Uuid"] = e["Uuid"] })));
                default: return null;
            }
        }

        JObject Auth(JObject p)
        {
            var account = _accounts.FirstOrDefault(a => (string)a["UserId"] == (string)p["UserId"]);
            if (account == null) return Answer(ErrUnknownUser, null, "user");
            if ((string)account["Password"] != (string)p["Password"]) return Answer(ErrAuthFailure, null, "password");
            var token = Guid.NewGuid().ToString("N");
            _tokens[token] = (long)account["UserUniCd"];
            return Answer(0, new JObject { ["Token"] = token, ["UserUniCd"] = account["UserUniCd"] });
        }

        string FileData(JObject e) => Convert.ToBase64String(File.ReadAllBytes(Path.Combine(_dataDir, (string)e["FileName"])));

        JObject Download(JObject p, long uniCCd)
        {
            var e = Evidence.FirstOrDefault(x => (long)x["UniCCd"] == uniCCd && (string)x["Uuid"] == (string)p["Uuid"]);
            if (e == null) return Answer(ErrFileNotFound, null, "uuid");
            var data = FileData(e);
            return Answer(0, new JObject { ["FileName"] = e["FileName"], ["FileData"] = data, ["Length"] = Convert.FromBase64String(data).Length });
        }

        // pattern 1: the year's evidence not yet in Uuids, the files up to MaxGetFileData MB (at
        // least one), errCode 73 when none is left; other patterns: exactly the listed uuids.
        JObject DownloadList(JObject p, long uniCCd, bool ex)
        {
            int pattern = (int)p["Pattern"];
            var nendoId = (string)p["NendoId"];
            var uuids = new HashSet<string>((p["Uuids"] as JArray ?? new JArray()).Select(u => (string)u));
            var company = Evidence.Where(e => (long)e["UniCCd"] == uniCCd).ToList();
            List<JObject> items;
            if (pattern == 1)
            {
                items = company.Where(e => (string.IsNullOrEmpty(nendoId) || (string)e["NendoId"] == nendoId) && !uuids.Contains((string)e["Uuid"])).ToList();
                if (items.Count == 0) return Answer(ErrFileNotFound, null, "no new evidence");
            }
            else items = company.Where(e => uuids.Contains((string)e["Uuid"])).ToList();

            long limit = Math.Max(1, (int?)p["MaxGetFileData"] ?? 1) * 1024L * 1024L, total = 0;
            var result = new JArray();
            foreach (var e in items)
            {
                var data = FileData(e);
                // past the limit the item comes without its file (fetched later by pattern 7)
                if (result.Count > 0 && total + data.Length > limit) data = "";
                total += data.Length;
                var item = new JObject();
                foreach (var key in new[] { "UniCCd", "UniKCd", "Uuid", "GroupNo", "RelationNo", "JunNo", "Kind", "EviNo", "Edited", "NendoId", "FileName", "Memo", "PdfJunNo", "PdfShoruiCount", "PdfSentoEviNo" })
                    if (e[key] != null) item[key] = e[key];
                foreach (var key in new[] { "Memo", "PdfSentoEviNo" }) if (item[key] == null) item[key] = "";
                item["FileData"] = data;
                item["Length"] = data.Length == 0 ? 0 : Convert.FromBase64String(data).Length;
                if (ex) item["ShiwakeList"] = e["ShiwakeList"] ?? new JArray();
                else
                {
                    item["EulerForm"] = e["EulerForm"] ?? 0;
                    foreach (var key in new[] { "EulerNames", "EulerDates", "EulerPrices" }) item[key] = e[key] ?? new JArray();
                }
                result.Add(item);
            }
            return Answer(0, result);
        }

        JObject Store(JObject p, long uniCCd)
        {
            StoreRequests.Add(p);
            int require = (int?)p["Require"] ?? 0;
            if (require != 0) _storeState[uniCCd] = require;
            int state;
            _storeState.TryGetValue(uniCCd, out state);
            return Answer(0, new JValue(state.ToString()), "", new JValue(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
        }

        JObject FeedbackShiwake(JObject p, long uniCCd)
        {
            var list = (p["Shiwakes"] as JArray ?? new JArray()).Cast<JObject>().ToList();
            foreach (var s in list) { s["UniCCd"] = uniCCd; Feedback.Add(s); }
            FeedbackCalls.Add(list.Count);
            return Answer(0, new JObject { ["Count"] = list.Count });
        }

        // pages the pending invoice mails of the office, InvoicePageSize a call, flg_add_request while more remain
        JObject Invoice(string token, long uniKCd)
        {
            int pending;
            InvoicePending.TryGetValue(uniKCd, out pending);
            var key = token + "/" + uniKCd;
            int done;
            _invoiceCursor.TryGetValue(key, out done);
            int count = Math.Min(InvoicePageSize, pending - done);
            done += count;
            bool more = done < pending;
            if (more) _invoiceCursor[key] = done; else _invoiceCursor.Remove(key);
            return Answer(0, new JObject { ["notification"] = pending > 0, ["flg_add_request"] = more, ["count"] = count });
        }

        // Check=1 only asks; otherwise the company is connected, or restored to the one connected before (UniSCd)
        JObject ConnectID(JObject p, long uniCCd)
        {
            long previous = (long?)p["UniSCd"] ?? 0;
            long restored;
            if (previous != 0 && Connections.TryGetValue(previous, out restored))
                return Answer(0, new JObject { ["UniCCd"] = restored, ["Status"] = 1 });
            if (((int?)p["Check"] ?? 0) == 1)
                return Answer(0, new JObject { ["UniCCd"] = Connections.ContainsKey(uniCCd) ? uniCCd : 0, ["Status"] = 0 });
            Connections[uniCCd] = uniCCd;
            return Answer(0, new JObject { ["UniCCd"] = uniCCd, ["Status"] = 0 });
        }

        JObject ReplaceDattID(JObject p, long uniCCd)
        {
            string src = (string)p["SrcNendoId"], dst = (string)p["DstNendoId"];
            if (string.IsNullOrEmpty(src)) return Answer(ErrInvalidSrcDattId, null, "source nendo id");
            if (string.IsNullOrEmpty(dst)) return Answer(ErrInvalidDstDattId, null, "destination nendo id");
            var moved = Evidence.Where(e => (long)e["UniCCd"] == uniCCd && (string)e["NendoId"] == src).ToList();
            foreach (var e in moved) e["NendoId"] = dst;
            Replacements.Add(uniCCd + ":" + src + "->" + dst);
            return Answer(0, new JObject { ["Count"] = moved.Count });
        }
    }
}
