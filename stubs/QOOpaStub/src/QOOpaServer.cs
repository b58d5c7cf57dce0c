/*
 * Stand-in for the daily sales ("uriage nippo") web API that Evnevo.QPAAM calls (it cannot be had).
 * Listens on http://127.0.0.1:<port>/. A POST to a path ending in "UriageNippouAll" answers the
 * sales of every shop of the user, one ending in "UriageNippou" those of the shop in tempoId; both
 * take format=xml, torihikiHidukeFrom, torihikiHidukeTo in the query and userId, password as form
 * data, and answer QOOpaToAcc as DataContractSerializer XML (the DTOs of Evnevo.QPAAM).
 * Wrong user or password: 403. Shop not the user's: 404. Nothing in range: an empty list.
 * The data file (tab separated, '#' starts a comment line) holds:
 *   user  <userId> <password>
 *   tempo <userId> <tempoId> <tempoMeisho>
 *   sale  <userId> <tempoId> <yyyymmdd> <torihikiMeisho> <dataKubun> <kingaku> <shohiZeigaku> <shohizeiRitsu> <zeiShori>
 * Usage: QOOpaStub <port> <data file>
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Web;
using Evnevo.QPAAM.Models.QOOpa;

namespace QOOpaStub
{
    public class QOOpaServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, string> _passwords = new Dictionary<string, string>();
        private readonly Dictionary<string, Dictionary<int, string>> _tempos = new Dictionary<string, Dictionary<int, string>>();
        private readonly List<string[]> _sales = new List<string[]>();
        private Thread _thread;

        public QOOpaServer(int port, string dataFile)
        {
            foreach (var line in File.ReadAllLines(dataFile, Encoding.UTF8))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }

                var f = line.Split('\t');
                switch (f[0])
                {
                    case "user":
                        _passwords[f[1]] = f[2];
                        _tempos[f[1]] = new Dictionary<int, string>();
                        break;
                    case "tempo":
                        _tempos[f[1]][int.Parse(f[2])] = f[3];
                        break;
                    case "sale":
                        _sales.Add(f);
                        break;
                    default:
                        throw new InvalidDataException("unknown line: " + line);
                }
            }

            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: QOOpaStub <port> <data file>");
                return 2;
            }

            using (var server = new QOOpaServer(int.Parse(args[0]), args[1]))
            {
                server.Start();
                Console.WriteLine("QOOpaStub listening on http://127.0.0.1:" + args[0] + "/ (Ctrl+C stops)");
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
            string path = req.Url.AbsolutePath;
            bool all = path.EndsWith("UriageNippouAll", StringComparison.OrdinalIgnoreCase);
            if (req.HttpMethod != "POST" || !(all || path.EndsWith("UriageNippou", StringComparison.OrdinalIgnoreCase)))
            {
                ctx.Response.StatusCode = 404;
                return;
            }

            string body;
            using (var reader = new StreamReader(req.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            var form = HttpUtility.ParseQueryString(body);
            string userId = form["userId"] ?? string.Empty;
            string password;
            if (!_passwords.TryGetValue(userId, out password) || password != form["password"])
            {
                ctx.Response.StatusCode = 403;
                return;
            }

            var query = req.QueryString;
            if (query["format"] != "xml")
            {
                ctx.Response.StatusCode = 400;
                return;
            }

            int from = int.Parse(query["torihikiHidukeFrom"]);
            int to = int.Parse(query["torihikiHidukeTo"]);
            int tempoId = 0;
            if (!all && (!int.TryParse(query["tempoId"], out tempoId) || !_tempos[userId].ContainsKey(tempoId)))
            {
                ctx.Response.StatusCode = 404;
                return;
            }

            var list = new UriageNippoList();
            var rows = _sales.Where(s => s[1] == userId && (all || int.Parse(s[2]) == tempoId))
                .Where(s => int.Parse(s[3]) >= from && int.Parse(s[3]) <= to);
            foreach (var day in rows.GroupBy(s => int.Parse(s[3])).OrderBy(g => g.Key))
            {
                var shosai = new UriageNippoShosaiList();
                foreach (var s in day)
                {
                    int tid = int.Parse(s[2]);
                    string meisho;
                    _tempos[userId].TryGetValue(tid, out meisho);
                    shosai.Add(new UriageNippoShosai
                    {
                        TempoId = tid,
                        TempoMeisho = meisho,
                        TorihikiMeisho = s[4],
                        DataKubun = int.Parse(s[5]),
                        Kingaku = long.Parse(s[6]),
                        ShohiZeigaku = long.Parse(s[7]),
                        ShohizeiRitsu = int.Parse(s[8]),
                        ZeiShori = int.Parse(s[9]),
                    });
                }

                list.Add(new UriageNippo { TorihikiHiduke = day.Key, UriageNippoShosaiList = shosai, UriageNippoShosaiListCount = shosai.Count });
            }

            var result = new QOOpaToAcc { ContinueToken = Guid.NewGuid(), UriageNippoList = list, UriageNippoListCount = list.Count };
            byte[] bytes;
            using (var ms = new MemoryStream())
            {
                new DataContractSerializer(typeof(QOOpaToAcc)).WriteObject(ms, result);
                bytes = ms.ToArray();
            }

            ctx.Response.ContentType = "application/xml; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
