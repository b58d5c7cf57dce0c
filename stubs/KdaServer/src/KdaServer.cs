/*
 * Stand-in for the KDA REST API server that Evnevo.Kda.Api.Client.KdaClient calls (it cannot be had).
 * Listens on http://127.0.0.1:<port>/:
 *   POST token            form grant_type=password&username=&password= ; checks the user against the
 *                         data file and answers {access_token, token_type, expires_in} with a token it
 *                         issued (valid expires_in seconds).
 *   GET  api/kijuns, api/hiyoukeisans, api/genkas ?jacode=&kcode=&yr=
 *                         with "Authorization: Bearer <token>": the records the data file holds for
 *                         those keys (an empty array for keys it does not hold).
 * Errors: 401 {"code":3,...} for an unknown user or wrong password, 401 (no body) for a missing or
 * unknown token, 403 {"code":1,...} outside "service_hours", 503 {"code":2,...} while "maintenance"
 * is true, 400 for a malformed request; the messages are the client's own Error templates.
 * The data file (JSON, UTF-8):
 *   { "users": [ { "username": "...", "password": "..." } ],
 *     "service_hours": "06:00-23:00",   (optional; local time of the server)
 *     "maintenance": false,             (optional)
 *     "sets": [ { "jacode": 101, "kcode": "K-01", "yr": 2024,
 *                 "kijuns": [ {record} ], "hiyoukeisans": [ {record} ], "genkas": [ {record} ] } ] }
 * with the record fields named as in the client's DataContracts (agri_code, year, ...).
 * Usage: KdaServer <port> <data file>
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Evnevo.Kda.Api.Client.Models;
using Newtonsoft.Json.Linq;

namespace KdaServer
{
    public class KdaServer : IDisposable
    {
        private const int ExpiresIn = 3600;
        private readonly HttpListener _listener = new HttpListener();
        private readonly JObject _data;
        private readonly Dictionary<string, DateTime> _tokens = new Dictionary<string, DateTime>();
        private Thread _thread;

        public KdaServer(int port, string dataFile)
        {
            _data = JObject.Parse(File.ReadAllText(dataFile, Encoding.UTF8));
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: KdaServer <port> <data file>");
                return 2;
            }

            using (var server = new KdaServer(int.Parse(args[0]), args[1]))
            {
                server.Start();
                Console.WriteLine("KdaServer listening on http://127.0.0.1:" + args[0] + "/ (Ctrl+C stops)");
                Thread.Sleep(Timeout.Infinite);
            }

            return 0;
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                try
                {
                    Handle(ctx);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    ctx.Response.StatusCode = 400;
                }

                ctx.Response.Close();
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            var path = req.Url.AbsolutePath.TrimEnd('/');

            if ((bool?)_data["maintenance"] == true)
            {
                Answer(ctx, 503, ErrorJson(Error.CodeDef.MaintenanceTime, null));
                return;
            }

            var hours = (string)_data["service_hours"];
            if (!string.IsNullOrEmpty(hours) && !InHours(hours, DateTime.Now.TimeOfDay))
            {
                Answer(ctx, 403, ErrorJson(Error.CodeDef.OutOfTime, new object[] { hours }));
                return;
            }

            if (req.HttpMethod == "POST" && path == "/token")
            {
                IssueToken(ctx);
                return;
            }

            var name = path.StartsWith("/api/") ? path.Substring(5) : null;
            if (req.HttpMethod != "GET" || (name != "kijuns" && name != "hiyoukeisans" && name != "genkas"))
            {
                ctx.Response.StatusCode = 404;
                return;
            }

            var auth = req.Headers["Authorization"] ?? string.Empty;
            DateTime expires;
            lock (_tokens)
            {
                if (!auth.StartsWith("Bearer ") || !_tokens.TryGetValue(auth.Substring(7), out expires) || expires < DateTime.UtcNow)
                {
                    ctx.Response.StatusCode = 401;
                    return;
                }
            }

            int jacode, yr;
            var kcode = req.QueryString["kcode"];
            if (!int.TryParse(req.QueryString["jacode"], out jacode) || !int.TryParse(req.QueryString["yr"], out yr) || kcode == null)
            {
                ctx.Response.StatusCode = 400;
                return;
            }

            var records = new JArray(((JArray)_data["sets"] ?? new JArray())
                .Where(s => (int)s["jacode"] == jacode && (string)s["kcode"] == kcode && (int)s["yr"] == yr)
                .SelectMany(s => (JArray)s[name] ?? new JArray()));
            Answer(ctx, 200, records.ToString());
        }

        private void IssueToken(HttpListenerContext ctx)
        {
            string body;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            var form = HttpUtility.ParseQueryString(body);
            if (form["grant_type"] != "password")
            {
                ctx.Response.StatusCode = 400;
                return;
            }

            var user = form["username"] ?? string.Empty;
            var known = ((JArray)_data["users"] ?? new JArray())
                .Any(u => (string)u["username"] == user && (string)u["password"] == form["password"]);
            if (!known)
            {
                Answer(ctx, 401, ErrorJson(Error.CodeDef.UserNotFound, new object[] { user }));
                return;
            }

            var token = Guid.NewGuid().ToString("N");
            lock (_tokens)
            {
                _tokens[token] = DateTime.UtcNow.AddSeconds(ExpiresIn);
            }

            Answer(ctx, 200, new JObject { ["access_token"] = token, ["token_type"] = "bearer", ["expires_in"] = ExpiresIn }.ToString());
        }

        // "HH:mm-HH:mm"; an end before the start runs over midnight.
        private static bool InHours(string hours, TimeSpan now)
        {
            var parts = hours.Split('-');
            var from = TimeSpan.Parse(parts[0]);
            var to = parts[1].Trim() == "24:00" ? TimeSpan.FromDays(1) : TimeSpan.Parse(parts[1]);
            return from <= to ? now >= from && now < to : now >= from || now < to;
        }

        private static string ErrorJson(Error.CodeDef code, object[] args)
        {
            var error = Error.Create(code, args);
            return new JObject { ["code"] = (int)error.Code, ["message"] = error.Message }.ToString();
        }

        private static void Answer(HttpListenerContext ctx, int status, string json)
        {
            var bytes = Encoding.UTF8.GetBytes(json);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
