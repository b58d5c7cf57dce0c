/*
 * Stand-in for the SCloudS web service (WCF, WSHttpBinding without security: SOAP 1.2 with
 * WS-Addressing 1.0) that Evnevo.Bk.SCloud.Client checks club memberships and contract terms with
 * (it cannot be had). Listens on http://127.0.0.1:<port>/ (any path). Each request names its
 * operation in a:Action "http://tempuri.org/ISCloudS/<Op>"; the answer carries the action
 * "<Op>Response" and a:RelatesTo the request's a:MessageID. Parameters and results go by the
 * proxy's parameter names (contract namespace http://tempuri.org/, data types in
 * http://schemas.datacontract.org/2004/07/SCloudSRole). Operations:
 *   GetServerNowDate            the server date: the data file's "now", else the clock.
 *   Authenticate_Ixnera         the member term ("term ixnera") of the serial, Authenticate_Wbk the
 *                               club term ("term wbk"): end date and server date. Unknown serial:
 *                               false, errCode 2. Blocked serial: false, errCode 3. Term over (end
 *                               before the server date): false, "NG|…", the end date still given.
 *                               Else true, "OK|…".
 *   GetLastSrClubContract2/3    the serial's last club contract (latest start date) as DealStruct2;
 *                               …3 adds SyuKb. accessKey must be Base64(SHA-256(UTF-16LE("SCloud" +
 *                               server time as yyyyMMddHHmm))) of this or the previous minute, else
 *                               false. Blocked serial: false. A serial without contracts: true with
 *                               an empty DealStruct2.
 *   GetUserData                 the serial's registration data (RegisterStruct); unknown: false.
 * Any other operation gets a SOAP fault.
 * The data file (tab separated, '#' starts a comment line) holds:
 *   now  <yyyy-MM-ddTHH:mm:ss>
 *   term <ixnera|wbk> <serial> <end yyyymmdd>
 *   deal <serial> <contract serial> <ShinVer> <KyJi> <KySYmd yyyymmdd> <KyEYmd yyyymmdd> <SyuKb>
 *   user <serial> <TDF (prefecture)> <UserCompany> <UserName>
 *   block <serial>   (a serial barred from the service)
 * Usage: SCloudSStub <port> <data file>
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace SCloudSStub
{
    public class SCloudSServer : IDisposable
    {
        static readonly XNamespace Soap = "http://www.w3.org/2003/05/soap-envelope";
        static readonly XNamespace Wsa = "http://www.w3.org/2005/08/addressing";
        static readonly XNamespace Tempuri = "http://tempuri.org/";
        static readonly XNamespace Role = "http://schemas.datacontract.org/2004/07/SCloudSRole";
        const string ActionPrefix = "http://tempuri.org/ISCloudS/";

        readonly HttpListener _listener = new HttpListener();
        readonly DateTime? _now;
        readonly Dictionary<string, DateTime> _terms = new Dictionary<string, DateTime>();
        readonly List<string[]> _deals = new List<string[]>();
        readonly Dictionary<string, string[]> _users = new Dictionary<string, string[]>();
        readonly HashSet<string> _blocked = new HashSet<string>();
        Thread _thread;

        public SCloudSServer(int port, string dataFile)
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
                    case "now":
                        _now = DateTime.ParseExact(f[1], "s", CultureInfo.InvariantCulture);
                        break;
                    case "term":
                        _terms[f[1] + "\t" + f[2]] = Ymd(f[3]);
                        break;
                    case "deal":
                        _deals.Add(f);
                        break;
                    case "user":
                        _users[f[1]] = f;
                        break;
                    case "block":
                        _blocked.Add(f[1]);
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
                Console.Error.WriteLine("usage: SCloudSStub <port> <data file>");
                return 2;
            }

            using (var server = new SCloudSServer(int.Parse(args[0]), args[1]))
            {
                server.Start();
                Console.WriteLine("SCloudSStub listening on http://127.0.0.1:" + args[0] + "/ (Ctrl+C stops)");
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

        static DateTime Ymd(string ymd) => DateTime.ParseExact(ymd, "yyyyMMdd", CultureInfo.InvariantCulture);

        static string Xml(DateTime dt) => dt.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);

        DateTime Now() => _now ?? DateTime.Now;

        void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            try
            {
                XDocument request;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    request = XDocument.Parse(reader.ReadToEnd());
                }

                var header = request.Root.Element(Soap + "Header");
                string action = (string)header?.Element(Wsa + "Action") ?? "";
                string messageId = (string)header?.Element(Wsa + "MessageID");
                var call = request.Root.Element(Soap + "Body").Elements().First();
                string op = action.StartsWith(ActionPrefix) ? action.Substring(ActionPrefix.Length) : "";

                XElement result;
                try
                {
                    result = Invoke(op, name => (string)call.Element(Tempuri + name));
                }
                catch (NotSupportedException ex)
                {
                    Reply(context, 500, "http://www.w3.org/2005/08/addressing/soap/fault", messageId, Fault(ex.Message));
                    return;
                }

                Reply(context, 200, ActionPrefix + op + "Response", messageId, result);
            }
            catch (Exception ex)
            {
                Reply(context, 500, "http://www.w3.org/2005/08/addressing/soap/fault", null, Fault(ex.Message));
            }
        }

        // The operation's answer: <Op>Response holding <Op>Result and the out parameters.
        XElement Invoke(string op, Func<string, string> arg)
        {
            var response = new XElement(Tempuri + (op + "Response"));
            Action<bool> result = ok => response.AddFirst(new XElement(Tempuri + (op + "Result"), ok ? "true" : "false"));
            DateTime now = Now();
            switch (op)
            {
                case "GetServerNowDate":
                    result(true);
                    response.Add(new XElement(Tempuri + "dtServer", Xml(now)));
                    break;

                case "Authenticate_Ixnera":
                case "Authenticate_Wbk":
                {
                    string kind = op == "Authenticate_Ixnera" ? "ixnera" : "wbk";
                    bool known = _terms.TryGetValue(kind + "\t" + arg("serial"), out DateTime end);
                    bool blocked = _blocked.Contains(arg("serial") ?? "");
                    bool ok = known && !blocked && end >= now.Date;
                    result(ok);
                    response.Add(new XElement(Tempuri + "dtKyYmd_SC", Xml(known ? end : DateTime.MinValue)),
                        new XElement(Tempuri + "dtServer", Xml(now)),
                        new XElement(Tempuri + "strRet", ok ? "OK|認証正常" : blocked ? "NG|禁配分" : known ? "NG|契約期間終了" : "NG|該当なし"),
                        new XElement(Tempuri + "errCode", blocked ? 3 : known ? 0 : 2));
                    break;
                }

                case "GetLastSrClubContract2":
                case "GetLastSrClubContract3":
                {
                    var deal = new XElement(Tempuri + "deal", new XAttribute(XNamespace.Xmlns + "b", Role));
                    if (arg("accessKey") != AccessKey(now) && arg("accessKey") != AccessKey(now.AddMinutes(-1)))
                    {
                        result(false);
                        response.Add(deal, new XElement(Tempuri + "strRet", "NG|アクセスキー不正"));
                        break;
                    }

                    if (_blocked.Contains(arg("serial") ?? ""))
                    {
                        result(false);
                        response.Add(deal, new XElement(Tempuri + "strRet", "NG|禁配分"));
                        break;
                    }

                    var last = _deals.Where(d => d[1] == arg("serial")).OrderBy(d => d[5]).LastOrDefault();
                    if (last != null)
                    {
                        // DataContract members in alphabetical order.
                        deal.Add(new XElement(Role + "KyEYmd", Xml(Ymd(last[6]))),
                            new XElement(Role + "KyJi", last[4]),
                            new XElement(Role + "KySYmd", Xml(Ymd(last[5]))),
                            new XElement(Role + "Serial", last[2]),
                            new XElement(Role + "ShinVer", last[3]));
                        if (op == "GetLastSrClubContract3")
                        {
                            deal.Add(new XElement(Role + "SyuKb", last[7]));
                        }
                    }

                    result(true);
                    response.Add(deal, new XElement(Tempuri + "strRet", last != null ? "OK|契約あり" : "OK|契約なし"));
                    break;
                }

                case "GetUserData":
                {
                    var user = new XElement(Tempuri + "userinfo", new XAttribute(XNamespace.Xmlns + "b", Role));
                    bool known = _users.TryGetValue(arg("szSerialKey") ?? "", out string[] u);
                    if (known)
                    {
                        user.Add(new XElement(Role + "SerialKey", u[1]),
                            new XElement(Role + "TDF", u[2]),
                            new XElement(Role + "UserCompany", u[3]),
                            new XElement(Role + "UserName", u[4]));
                    }

                    result(known);
                    response.Add(user, new XElement(Tempuri + "strRet", known ? "OK|取得" : "NG|該当なし"));
                    break;
                }

                default:
                    throw new NotSupportedException("The SCloudS stand-in has no operation '" + op + "'.");
            }

            return response;
        }

        // Base64(SHA-256(UTF-16LE("SCloud" + yyyyMMddHHmm))).
        static string AccessKey(DateTime time)
        {
            using (var sha = SHA256.Create())
            {
                string source = "SCloud" + time.ToString("yyyyMMddHHmm", CultureInfo.InvariantCulture);
                return Convert.ToBase64String(sha.ComputeHash(Encoding.Unicode.GetBytes(source)));
            }
        }

        static XElement Fault(string text) =>
            new XElement(Soap + "Fault",
                new XElement(Soap + "Code", new XElement(Soap + "Value", "s:Receiver")),
                new XElement(Soap + "Reason", new XElement(Soap + "Text", new XAttribute(XNamespace.Xml + "lang", "en"), text)));

        static void Reply(HttpListenerContext context, int status, string action, string relatesTo, XElement body)
        {
            var header = new XElement(Soap + "Header", new XElement(Wsa + "Action", new XAttribute(Soap + "mustUnderstand", "1"), action));
            if (relatesTo != null)
            {
                header.Add(new XElement(Wsa + "RelatesTo", relatesTo));
            }

            var envelope = new XElement(Soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "s", Soap), new XAttribute(XNamespace.Xmlns + "a", Wsa),
                header, new XElement(Soap + "Body", body));
            byte[] bytes = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/soap+xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
