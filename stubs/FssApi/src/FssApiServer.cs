// Stand-in for the file-exchange API (FssWebApiUrl) that Evnevo.DSAM's FssDownloadFileList and
// FssDownloadFile call: a small HttpListener server on 127.0.0.1 over a folder <folder>/<KikCd>/<UniKCd>/.
// <folder>/users.tsv lists the logins, a line each: KikCd, UserId, Password (tab-separated, # comments).
//   POST GetFileList {KikCd, UserId, Password, UserClassification, UniKCd}
//        -> {"errCode":0,"errMessage":"","result":"<AES JSON [{Id, Name, Memo, UpdateDate, UpdateTime}]>"}
//        (one entry a file: Id and Name are the file name, the dates its last write time, Memo empty)
//   POST Download {…, ExpFileId} -> the file's bytes, its name in Content-Disposition.
// An unknown user or a wrong password is refused: errCode 2 for the list, HTTP 401 for the download.
// A client or file that is not there gives HTTP 404 (the client maps the status to its result code).
// result uses the PassProtect stand-in's AES scheme with the client's (placeholder) common password.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using Evnevo.IACC.PassProtect;

namespace FssApi
{
    public sealed class FssApiServer : IDisposable
    {
        /// <summary>The client's common password: a placeholder in its code, shared here.</summary>
        public const string CommonPassword = "AES_COMMON_PASSWORD_PLACEHOLDER";

        readonly HttpListener _listener = new HttpListener();
        readonly JavaScriptSerializer _json = new JavaScriptSerializer();
        readonly string _folder;
        readonly HashSet<string> _logins;

        public string BaseUrl { get; }

        public FssApiServer(int port, string folder)
        {
            BaseUrl = $"http://127.0.0.1:{port}/api/";
            _listener.Prefixes.Add(BaseUrl);
            _folder = folder;
            var users = Path.Combine(folder, "users.tsv");
            _logins = new HashSet<string>(File.Exists(users)
                ? File.ReadAllLines(users).Where(l => !l.StartsWith("#"))
                : Enumerable.Empty<string>());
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
                var p = _json.Deserialize<Dictionary<string, object>>(body);
                var dir = Path.Combine(_folder, Name(p, "KikCd"), Name(p, "UniKCd"));
                if (ctx.Request.HttpMethod == "POST" && !_logins.Contains(Value(p, "KikCd") + "\t" + Value(p, "UserId") + "\t" + Value(p, "Password")))
                {
                    if (op == "GetFileList") { Json(ctx, 2, "authentication failed", string.Empty); } else { Status(ctx, 401); }
                    return;
                }
                if (ctx.Request.HttpMethod != "POST" || Name(p, "KikCd").Length == 0 || Name(p, "UniKCd").Length == 0 || !Directory.Exists(dir)) { Status(ctx, 404); return; }
                if (op == "GetFileList")
                {
                    var list = new DirectoryInfo(dir).GetFiles().OrderBy(f => f.Name, StringComparer.Ordinal).Select(f => new Dictionary<string, object>
                    {
                        { "Id", f.Name }, { "Name", f.Name }, { "Memo", string.Empty },
                        { "UpdateDate", int.Parse(f.LastWriteTime.ToString("yyyyMMdd", CultureInfo.InvariantCulture)) },
                        { "UpdateTime", int.Parse(f.LastWriteTime.ToString("HHmmss", CultureInfo.InvariantCulture)) },
                    }).ToArray();
                    string err;
                    Json(ctx, 0, string.Empty, Protect.EncryptStringAES(_json.Serialize(list), CommonPassword, out err));
                }
                else if (op == "Download" && File.Exists(Path.Combine(dir, Name(p, "ExpFileId"))))
                {
                    var name = Name(p, "ExpFileId");
                    var bytes = File.ReadAllBytes(Path.Combine(dir, name));
                    ctx.Response.ContentType = "application/octet-stream";
                    ctx.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + Uri.EscapeDataString(name) + "\"");
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
                else
                {
                    Status(ctx, 404);
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                Status(ctx, 500);
            }
        }

        void Json(HttpListenerContext ctx, int errCode, string errMessage, string result)
        {
            var bytes = Encoding.UTF8.GetBytes(_json.Serialize(new Dictionary<string, object> { { "errCode", errCode }, { "errMessage", errMessage }, { "result", result } }));
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        /// <summary>A request value as text ("" when missing).</summary>
        static string Value(Dictionary<string, object> p, string key)
        {
            object v;
            return p != null && p.TryGetValue(key, out v) && v != null ? Convert.ToString(v, CultureInfo.InvariantCulture) : string.Empty;
        }

        /// <summary>A request value as a single path segment ("" when missing or not a plain name).</summary>
        static string Name(Dictionary<string, object> p, string key)
        {
            var s = Value(p, key);
            return s == Path.GetFileName(s) && s != ".." ? s : string.Empty;
        }

        static void Status(HttpListenerContext ctx, int code)
        {
            try { ctx.Response.StatusCode = code; ctx.Response.Close(); } catch { }
        }
    }
}
