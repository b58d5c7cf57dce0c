// Stand-in for the main Web API that Evnevo.DSAM calls (WebApiUrl): a small HttpListener server on
// 127.0.0.1 that does the work on what it is sent. Query values and result fields use the
// PassProtect stand-in's AES scheme with the client's (placeholder) common password.
//
// Data: one file <KikCd>.json per office in the data folder, loaded at start:
//   "Logins":  [{ "UserId", "Password", "Contract" (0, or the code Auth/ answers: 104, 114-116),
//                 "Macs": [registered MAC addresses], "Options": [product codes OptionAuth/ accepts],
//                 "User": { the MAUSer fields Auth/ returns }, "Roles": [{ "KcatCode", "Role" }],
//                 "ClinicRole": { "WindowsRoll", "TaxRoll", "InSiwakeRoll", "AnalyzerRoll" } }]
//   "KanyoList", "UserList", "KanyoUserList", "GroupList", "TantoList", "ExclusionList":
//               master rows; every field goes out encrypted, as the client's Encrypted* classes read them
//   "OptionKanyoList", "OptionExclusionList" (rows with "SbrCd" are given only to that SbrCd): option masters
// Answers: {"ErrCode":"<code>","Result":"<AES JSON>"} (RestClientOp calls) or
// {"ErrCode":"<AES code>","ErrMessage":"<AES>", "<X>List":[...]} (master lists, KanyoData).
// Codes: 102 unknown office, 103 unknown user, 112 wrong password, the login's contract code on Auth/,
// 110 option not contracted, 13 MAC mismatch, 14 no MAC registered, 4 unknown client, 7 unknown trial.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using Evnevo.IACC.PassProtect;

namespace DsamWebApi
{
    public sealed partial class DsamWebApiServer : IDisposable
    {
        /// <summary>The client's common password: a placeholder in its code, shared here.</summary>
        public const string CommonPassword = "AES_COMMON_PASSWORD_PLACEHOLDER";
        /// <summary>The fixed service credentials of MA1TrialInfo: placeholders in the client's code, shared here.</summary>
        public const string TrialServiceId = "<MA1TRIAL_SERVICE_ID>";
        public const string TrialServicePassword = "<MA1TRIAL_SERVICE_PASSWORD>";

        static readonly string[] MasterLists = { "KanyoList", "UserList", "KanyoUserList", "GroupList", "TantoList", "ExclusionList" };

        readonly HttpListener _listener = new HttpListener();
        readonly JavaScriptSerializer _json = new JavaScriptSerializer();
        readonly Dictionary<int, Dictionary<string, object>> _offices = new Dictionary<int, Dictionary<string, object>>();
        readonly ConcurrentDictionary<string, string> _stored = new ConcurrentDictionary<string, string>();
        readonly ConcurrentDictionary<string, string> _trials = new ConcurrentDictionary<string, string>();
        int _trialSeq;
        Thread _thread;

        public string BaseUrl { get; }
        /// <summary>The SOAP file service (IACCS.svc) served by the same listener: DsamSoapService.cs.</summary>
        public string SoapUrl { get; }

        public DsamWebApiServer(int port, string dataFolder)
        {
            BaseUrl = $"http://127.0.0.1:{port}/api/";
            SoapUrl = $"http://127.0.0.1:{port}/IACCS.svc";
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            foreach (var file in Directory.GetFiles(dataFolder, "*.json"))
            {
                int kikCd;
                if (int.TryParse(Path.GetFileNameWithoutExtension(file), out kikCd))
                {
                    _offices[kikCd] = _json.Deserialize<Dictionary<string, object>>(File.ReadAllText(file, Encoding.UTF8));
                }
            }
            LoadClinic(dataFolder);
        }

        /// <summary>What a master push stored: kind is MA1KamokuUpdate or MA1BumonUpdate.</summary>
        public string Stored(string kind, int kikCd, long uniKCd)
        {
            string body;
            return _stored.TryGetValue($"{kind}/{kikCd}/{uniKCd}", out body) ? body : null;
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Loop) { IsBackground = true };
            _thread.Start();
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
                if (ctx.Request.Url.AbsolutePath == new Uri(SoapUrl).AbsolutePath)
                {
                    var soap = Encoding.UTF8.GetBytes(HandleSoap(body));
                    ctx.Response.ContentType = "text/xml; charset=utf-8";
                    ctx.Response.OutputStream.Write(soap, 0, soap.Length);
                    ctx.Response.Close();
                    return;
                }
                var generated = ctx.Request.Url.AbsolutePath.StartsWith("/files/") ? GeneratedFile(ctx.Request.Url.AbsolutePath.Substring(7)) : null;
                if (generated != null)
                {
                    ctx.Response.ContentType = "text/csv; charset=utf-8";
                    ctx.Response.OutputStream.Write(generated, 0, generated.Length);
                    ctx.Response.Close();
                    return;
                }
                if (!ctx.Request.Url.AbsolutePath.StartsWith(new Uri(BaseUrl).AbsolutePath))
                {
                    ctx.Response.StatusCode = 404;
                    ctx.Response.Close();
                    return;
                }
                var path = ctx.Request.Url.AbsolutePath.Substring(new Uri(BaseUrl).AbsolutePath.Length).Trim('/');
                var answer = Handle(ctx.Request.HttpMethod, path, Decrypted(ctx.Request.QueryString), body);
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

        static NameValueCollection Decrypted(NameValueCollection query)
        {
            var plain = new NameValueCollection();
            foreach (string key in query.AllKeys)
            {
                string err;
                plain[key] = Decode.DecryptStringAES(query[key], CommonPassword, out err);
            }
            return plain;
        }

        static string Enc(string plain)
        {
            string err;
            return Protect.EncryptStringAES(plain ?? string.Empty, CommonPassword, out err);
        }

        string Op(int code, object result)
        {
            string text = result == null ? string.Empty : result as string ?? _json.Serialize(result);
            return _json.Serialize(new Dictionary<string, object> { { "ErrCode", code.ToString() }, { "Result", Enc(text) } });
        }

        string Base(int code, string message, string listName = null, IEnumerable rows = null, Dictionary<string, object> fields = null)
        {
            var answer = new Dictionary<string, object> { { "ErrCode", Enc(code.ToString()) }, { "ErrMessage", Enc(message) } };
            if (listName != null)
            {
                answer[listName] = (rows ?? new object[0]).Cast<Dictionary<string, object>>().Select(EncryptAll).ToArray();
            }
            if (fields != null)
            {
                foreach (var f in EncryptAll(fields)) { answer[f.Key] = f.Value; }
            }
            return _json.Serialize(answer);
        }

        static Dictionary<string, object> EncryptAll(Dictionary<string, object> row)
        {
            return row.ToDictionary(f => f.Key, f => (object)Enc(Convert.ToString(f.Value, System.Globalization.CultureInfo.InvariantCulture)));
        }

        static IEnumerable<Dictionary<string, object>> Rows(Dictionary<string, object> office, string name)
        {
            object list;
            return office.TryGetValue(name, out list) && list is IEnumerable
                ? ((IEnumerable)list).Cast<Dictionary<string, object>>()
                : Enumerable.Empty<Dictionary<string, object>>();
        }

        static string Str(Dictionary<string, object> row, string key)
        {
            object v;
            return row != null && row.TryGetValue(key, out v) && v != null ? Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture) : null;
        }

        /// <summary>Finds the office and login of the request: 0, or the refusal code.</summary>
        int Login(NameValueCollection q, out Dictionary<string, object> office, out Dictionary<string, object> login)
        {
            office = null;
            login = null;
            int kikCd;
            if (!int.TryParse(q["KikCd"], out kikCd) || !_offices.TryGetValue(kikCd, out office)) { return 102; }
            var userId = q["UserId"];
            login = Rows(office, "Logins").FirstOrDefault(l => Str(l, "UserId") == userId);
            if (login == null) { return 103; }
            if (Str(login, "Password") != q["Password"]) { return 112; }
            return 0;
        }

        string Handle(string method, string path, NameValueCollection q, string body)
        {
            Dictionary<string, object> office, login;
            int code;
            if (path == "MA1TrialInfo")
            {
                if (q["ID"] != TrialServiceId || q["Pass"] != TrialServicePassword) { return Op(112, "service login refused"); }
                if (method == "POST")
                {
                    var id = "T" + Interlocked.Increment(ref _trialSeq).ToString("D5");
                    _trials[id] = body;
                    return Op(0, id);
                }
                string trial;
                return _trials.TryGetValue(q["MA1TrialID"] ?? string.Empty, out trial) ? Op(0, trial) : Op(7, "unknown trial");
            }

            if (MasterLists.Contains(path.TrimEnd('/')))
            {
                code = Login(q, out office, out login);
                var name = path.TrimEnd('/');
                return code != 0 ? Base(code, "login refused", name) : Base(0, string.Empty, name, Rows(office, name).ToList());
            }

            code = Login(q, out office, out login);
            switch (path)
            {
                case "Auth":
                    if (code == 0)
                    {
                        int contract = Convert.ToInt32(Str(login, "Contract") ?? "0");
                        if (contract != 0) { return Op(contract, "contract refused"); }
                        return Op(0, login["User"]);
                    }
                    return Op(code, "login refused");
                case "OptionAuth":
                    if (code != 0) { return Op(code, "login refused"); }
                    object options;
                    bool allowed = login.TryGetValue("Options", out options) && ((IEnumerable)options).Cast<object>().Any(o => Convert.ToString(o) == q["ProductCd"]);
                    return allowed ? Op(0, Str((Dictionary<string, object>)login["User"], "UserClassification")) : Op(110, "option not contracted");
                case "MARole":
                    return code != 0 ? Op(code, "login refused") : Op(0, login.ContainsKey("Roles") ? login["Roles"] : new object[0]);
                case "ClinicRole":
                    return code != 0 ? Op(code, "login refused") : Op(0, login.ContainsKey("ClinicRole") ? login["ClinicRole"] : null);
                case "MacAddressMatch":
                    if (code != 0) { return Op(code, "login refused"); }
                    var sent = _json.Deserialize<Dictionary<string, object>>(body);
                    var macs = Rows(sent, "DetailList").Select(d => Str(d, "MacAddress")).Where(m => !string.IsNullOrEmpty(m)).ToList();
                    if (macs.Count == 0) { return Op(0, null); }
                    object registered;
                    var known = login.TryGetValue("Macs", out registered) ? ((IEnumerable)registered).Cast<object>().Select(m => Convert.ToString(m)).ToList() : new List<string>();
                    if (known.Count == 0) { return Op(14, "no MAC registered"); }
                    return macs.Any(m => known.Contains(m, StringComparer.OrdinalIgnoreCase)) ? Op(0, null) : Op(13, "MAC mismatch");
                case "KanyoData":
                    if (code != 0) { return Base(code, "login refused"); }
                    var kanyo = Rows(office, "KanyoList").FirstOrDefault(k => Str(k, "UniKCd") == q["UniKCd"]);
                    return kanyo == null ? Base(4, "unknown client") : Base(0, string.Empty, fields: kanyo);
                case "MA1KamokuUpdate":
                case "MA1BumonUpdate":
                    if (code != 0) { return Op(code, "login refused"); }
                    if (!Rows(office, "KanyoList").Any(k => Str(k, "UniKCd") == q["UniKCd"])) { return Op(4, "unknown client"); }
                    _stored[$"{path}/{q["KikCd"]}/{q["UniKCd"]}"] = body;
                    return Op(0, null);
                case "OptionKanyoList":
                    return code != 0 ? Op(code, "login refused") : Op(0, Rows(office, "OptionKanyoList").ToList());
                case "OptionExclusionList":
                    return code != 0 ? Op(code, "login refused")
                        : Op(0, Rows(office, "OptionExclusionList").Concat(ClinicLockRows(q["KikCd"]))
                            .Where(r => Str(r, "SbrCd") == null || Str(r, "SbrCd") == q["SbrCd"]).ToList());
            }
            return Clinic(method, path, q, body, code, login) ?? Transfer(method, path, q, body, code) ?? BatchPrint(method, path, q, body);
        }
    }
}
