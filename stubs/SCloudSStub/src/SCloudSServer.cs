/*
 * Stand-in for the SCloudS web service (WCF, WSHttpBinding without security: SOAP 1.2 with
 * WS-Addressing), which cannot be had. Listens on http://127.0.0.1:<port>/ (any path); takes the
 * operation from the a:Action header (http://tempuri.org/ISCloudS/<Op>) and its parameters from the
 * body by name; answers <Op>Response with <Op>Result and the out parameters in their declared order,
 * a:Action <Op>Response and a:RelatesTo the request's MessageID. An operation it does not hold gets a
 * SOAP fault.
 * It keeps, by serial number (lower case, no hyphens):
 *   the host's customer data (customer code, names, phone, mail, prefecture, Tori_KB, Black), and
 *   the cloud user: cloud ID, password (as the client sends it: encrypted, compared as is), the
 *   service types it is registered in, its term (free or paid, end date) and a withdrawal date.
 * Codes (the client adds "SC" to all but S002/S003): S001 no cloud user, S002 wrong password,
 * S005 free term over, S006 paid term over, S011 withdrawn, S009 stopped (Tori_KB not 0 or Black >= 3),
 * S016 registered in another service only, S007 already registered, S010 no customer data,
 * S003 a cloud user exists (CheckRegistryUser). The term is judged against today's date.
 * A new cloud user (AddServiceUser) starts a free term of FreeDays days.
 * For Evnevo.Bk.SCloud.Client it also keeps, by serial, the member and club terms and the club
 * contracts, and answers:
 *   GetServerNowDate            the server date (the data file's "now", else the clock; the terms
 *                               above are judged against its date too).
 *   Authenticate_Ixnera/_Wbk    the member ("term ixnera") or club ("term wbk") term: end date and
 *                               server date; unknown serial: false, errCode 2; stopped customer (as
 *                               S009): false, errCode 3; term over: false, the end date still given.
 *   GetLastSrClubContract2/3    the serial's last club contract (latest start date) as DealStruct2
 *                               (…3 adds SyuKb); accessKey must be Base64(SHA-256(UTF-16LE("SCloud"
 *                               + server time yyyyMMddHHmm))) of this or the previous minute, and a
 *                               stopped customer is refused (false); no contract: true, empty.
 * The data file (tab separated, '#' starts a comment line, '-' is an empty field) holds:
 *   customer <serial> <customerCode> <company> <name> <tel> <mail> <prefecture> [<toriKb> <black>]
 *   cloud    <serial> <cloudId> <password> <serviceTypes, comma separated> <free|paid> <end yyyyMMdd> [<withdrawn yyyyMMdd>]
 *   now      <yyyy-MM-ddTHH:mm:ss>
 *   term     <ixnera|wbk> <serial> <end yyyyMMdd>
 *   deal     <serial> <contract serial> <ShinVer> <KyJi> <KySYmd yyyyMMdd> <KyEYmd yyyyMMdd> <SyuKb>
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
        static readonly XNamespace S = "http://www.w3.org/2003/05/soap-envelope";
        static readonly XNamespace A = "http://www.w3.org/2005/08/addressing";
        static readonly XNamespace T = "http://tempuri.org/";
        static readonly XNamespace D = "http://schemas.datacontract.org/2004/07/SCloudSRole";
        static readonly XNamespace I = "http://www.w3.org/2001/XMLSchema-instance";
        const string ActionPrefix = "http://tempuri.org/ISCloudS/";
        const int MinkakuService = 14;
        const int FreeDays = 30;

        // RegisterStruct's members in the order DataContractSerializer writes them
        static readonly string[] RegisterFields = { "ADR", "Black", "Bun_Cd", "Busyo_Nm", "EMail", "Fax", "Mail_Mgz", "Password", "Post",
            "SerialKey", "TDF", "Tel", "Tori_KB", "UserCD", "UserCompany", "UserCompany_F", "UserName", "UserName_F" };

        class Customer
        {
            public string CustomerCode, Company, Name, Tel, Mail, Prefecture, ToriKb = "0", Black = "0";
        }

        class CloudUser
        {
            public string CloudId, Password;
            public HashSet<int> Services = new HashSet<int>();
            public bool Paid;
            public DateTime End;
            public DateTime? Withdrawn;
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, Customer> _customers = new Dictionary<string, Customer>();
        private readonly Dictionary<string, CloudUser> _users = new Dictionary<string, CloudUser>();
        private readonly Dictionary<string, DateTime> _terms = new Dictionary<string, DateTime>();
        private readonly List<string[]> _deals = new List<string[]>();
        private DateTime? _now;
        private readonly object _lock = new object();
        private int _nextCloudId = 1;
        private Thread _thread;

        public SCloudSServer(int port, string dataFile)
        {
            foreach (var line in File.ReadAllLines(dataFile, Encoding.UTF8))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                var f = line.Split('\t').Select(v => v == "-" ? string.Empty : v).ToArray();
                switch (f[0])
                {
                    case "customer":
                        _customers[Key(f[1])] = new Customer
                        {
                            CustomerCode = f[2], Company = f[3], Name = f[4], Tel = f[5], Mail = f[6], Prefecture = f[7],
                            ToriKb = f.Length > 8 ? f[8] : "0", Black = f.Length > 9 ? f[9] : "0",
                        };
                        break;
                    case "cloud":
                        _users[Key(f[1])] = new CloudUser
                        {
                            CloudId = f[2], Password = f[3],
                            Services = new HashSet<int>(f[4].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse)),
                            Paid = f[5] == "paid", End = Ymd(f[6]),
                            Withdrawn = f.Length > 7 && f[7].Length > 0 ? Ymd(f[7]) : (DateTime?)null,
                        };
                        break;
                    case "now":
                        _now = DateTime.ParseExact(f[1], "s", CultureInfo.InvariantCulture);
                        break;
                    case "term":
                        _terms[f[1] + "\t" + Key(f[2])] = Ymd(f[3]);
                        break;
                    case "deal":
                        f[1] = Key(f[1]);
                        _deals.Add(f);
                        break;
                    default:
                        throw new InvalidDataException("unknown line: " + line);
                }
            }
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
        }

        static string Key(string serial)
        {
            return (serial ?? string.Empty).Replace("-", string.Empty).Trim().ToLowerInvariant();
        }

        static DateTime Ymd(string s)
        {
            return DateTime.ParseExact(s, "yyyyMMdd", CultureInfo.InvariantCulture);
        }

        DateTime Now()
        {
            return _now ?? DateTime.Now;
        }

        static string Xml(DateTime dt)
        {
            return dt.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }

        // Base64(SHA-256(UTF-16LE("SCloud" + yyyyMMddHHmm)))
        static string AccessKey(DateTime time)
        {
            using (var sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.Unicode.GetBytes("SCloud" + time.ToString("yyyyMMddHHmm", CultureInfo.InvariantCulture))));
            }
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(() =>
            {
                while (_listener.IsListening)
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
                    ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
                }
            }) { IsBackground = true };
            _thread.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve(HttpListenerContext ctx)
        {
            XDocument reply;
            int status = 200;
            try
            {
                XDocument req;
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                {
                    req = XDocument.Parse(reader.ReadToEnd());
                }
                var header = req.Root.Element(S + "Header");
                string action = (string)header?.Element(A + "Action") ?? string.Empty;
                string messageId = (string)header?.Element(A + "MessageID");
                string op = action.StartsWith(ActionPrefix) ? action.Substring(ActionPrefix.Length) : action;
                var body = req.Root.Element(S + "Body").Elements().First();
                var args = body.Elements().ToDictionary(e => e.Name.LocalName, e => e);
                List<KeyValuePair<string, object>> outs;
                lock (_lock)
                {
                    outs = Call(op, args);
                }
                var response = new XElement(T + (op + "Response"), outs.Select(o => Value(o.Key, o.Value)));
                reply = Envelope(ActionPrefix + op + "Response", messageId, response);
            }
            catch (Exception e)
            {
                status = 500;
                reply = Envelope("http://www.w3.org/2005/08/addressing/soap/fault", null,
                    new XElement(S + "Fault",
                        new XElement(S + "Code", new XElement(S + "Value", "s:Receiver")),
                        new XElement(S + "Reason", new XElement(S + "Text", new XAttribute(XNamespace.Xml + "lang", "en"), e.Message))));
            }
            var bytes = Encoding.UTF8.GetBytes(reply.ToString(SaveOptions.DisableFormatting));
            ctx.Response.StatusCode = status;
            // one request a connection: a kept-alive one the listener drops after its idle time would
            // leave Mono's client waiting on it
            ctx.Response.KeepAlive = false;
            ctx.Response.ContentType = "application/soap+xml; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        static XDocument Envelope(string action, string relatesTo, XElement content)
        {
            var header = new XElement(S + "Header", new XElement(A + "Action", new XAttribute(S + "mustUnderstand", "1"), action));
            if (relatesTo != null)
            {
                header.Add(new XElement(A + "RelatesTo", relatesTo));
            }
            return new XDocument(new XElement(S + "Envelope", new XAttribute(XNamespace.Xmlns + "s", S.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "a", A.NamespaceName), header, new XElement(S + "Body", content)));
        }

        static XElement Value(string name, object value)
        {
            var e = new XElement(T + name);
            if (value is Dictionary<string, string> reg)
            {
                e.Add(new XAttribute(XNamespace.Xmlns + "b", D.NamespaceName), new XAttribute(XNamespace.Xmlns + "i", I.NamespaceName));
                foreach (var f in RegisterFields)
                {
                    string v;
                    e.Add(reg.TryGetValue(f, out v) && v != null ? new XElement(D + f, v) : new XElement(D + f, new XAttribute(I + "nil", "true")));
                }
            }
            else if (value is XElement[])
            {
                // a data contract given member by member (DealStruct2)
                e.Add(new XAttribute(XNamespace.Xmlns + "b", D.NamespaceName), (XElement[])value);
            }
            else if (value is DateTime)
            {
                e.Value = Xml((DateTime)value);
            }
            else if (value is bool)
            {
                e.Value = (bool)value ? "true" : "false";
            }
            else if (value != null)
            {
                e.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return e;
        }

        static string Str(Dictionary<string, XElement> args, string name)
        {
            XElement e;
            return args.TryGetValue(name, out e) ? e.Value : string.Empty;
        }

        static Dictionary<string, string> Reg(Dictionary<string, XElement> args, string name)
        {
            XElement e;
            return args.TryGetValue(name, out e) ? e.Elements().ToDictionary(c => c.Name.LocalName, c => c.Value) : new Dictionary<string, string>();
        }

        static List<KeyValuePair<string, object>> Out(params object[] nameValues)
        {
            var list = new List<KeyValuePair<string, object>>();
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                list.Add(new KeyValuePair<string, object>((string)nameValues[i], nameValues[i + 1]));
            }
            return list;
        }

        string ServiceSerial(string serial, int serviceType)
        {
            return string.Format("{0:D2}{1}", serviceType, serial);
        }

        Dictionary<string, string> RegisterOf(string serial, bool withPassword)
        {
            Customer c;
            CloudUser u;
            _customers.TryGetValue(serial, out c);
            _users.TryGetValue(serial, out u);
            var reg = new Dictionary<string, string> { { "SerialKey", serial } };
            if (c != null)
            {
                reg["UserCD"] = c.CustomerCode;
                reg["UserCompany"] = c.Company;
                reg["UserName"] = c.Name;
                reg["Tel"] = c.Tel;
                reg["EMail"] = c.Mail;
                reg["TDF"] = c.Prefecture;
                reg["Tori_KB"] = c.ToriKb;
                reg["Black"] = c.Black;
            }
            if (u != null && withPassword)
            {
                reg["Password"] = u.Password;
            }
            return reg;
        }

        /// <summary>
        /// Checks a cloud user of the minkaku service: null when usable, else the NG code.
        /// </summary>
        string Check(string serial, string password)
        {
            CloudUser u;
            if (Stopped(serial))
            {
                return "S009";
            }
            if (!_users.TryGetValue(serial, out u))
            {
                return "S001";
            }
            if (!u.Services.Contains(MinkakuService))
            {
                return "S016";
            }
            if (u.Password != password)
            {
                return "S002";
            }
            return Term(u);
        }

        bool Stopped(string serial)
        {
            Customer c;
            return _customers.TryGetValue(serial, out c) && (c.ToriKb != "0" || int.Parse(c.Black == string.Empty ? "0" : c.Black) >= 3);
        }

        string Term(CloudUser u)
        {
            if (u.Withdrawn.HasValue && u.Withdrawn.Value <= Now().Date)
            {
                return "S011";
            }
            if (u.End < Now().Date)
            {
                return u.Paid ? "S006" : "S005";
            }
            return null;
        }

        List<KeyValuePair<string, object>> Call(string op, Dictionary<string, XElement> args)
        {
            string serial, code;
            CloudUser u;
            Customer c;
            switch (op)
            {
                case "Authenticate_MinKaku_Agri":
                case "Authenticate_MinKaku_SMB":
                case "Authenticate_SADB":
                    {
                        bool minkaku = op != "Authenticate_SADB";
                        serial = Key(Str(args, minkaku ? "productSerial" : "szSerialKey"));
                        code = Check(serial, Str(args, minkaku ? "password" : "szPassword"));
                        _users.TryGetValue(serial, out u);
                        var outs = Out(op + "Result", code == null,
                            "szServiceSerial", code == null ? ServiceSerial(serial, MinkakuService) : string.Empty,
                            "szReceivedSCloudID", u != null ? u.CloudId : string.Empty,
                            "bOnlineReg", u != null);
                        if (minkaku)
                        {
                            outs.Add(new KeyValuePair<string, object>("syuku", u != null && u.Paid ? 1 : 0));
                        }
                        outs.Add(new KeyValuePair<string, object>("strRet", code == null ? "OK|認証|S000" : "NG|認証|" + code));
                        outs.Add(new KeyValuePair<string, object>("userinfo", RegisterOf(serial, false)));
                        return outs;
                    }
                case "GetUserData":
                    serial = Key(Str(args, "szSerialKey"));
                    if (!_customers.ContainsKey(serial))
                    {
                        return Out(op + "Result", false, "userinfo", new Dictionary<string, string>(), "strRet", string.Empty);
                    }
                    return Out(op + "Result", true, "userinfo", RegisterOf(serial, false), "strRet", "OK|取得|S000");
                case "GetUserData2":
                    serial = Key(Str(args, "szSerialKey"));
                    if (!_users.TryGetValue(serial, out u))
                    {
                        return Out(op + "Result", false, "userinfo", new Dictionary<string, string>(), "szReceivedSCloudID", string.Empty, "strRet", "NG|取得|S001");
                    }
                    return Out(op + "Result", true, "userinfo", RegisterOf(serial, true), "szReceivedSCloudID", u.CloudId, "strRet", "OK|取得|S000");
                case "IsExistUserByOtherService":
                    {
                        serial = Key(Str(args, "szSerialKey"));
                        int serviceType = int.Parse(Str(args, "serviceType"));
                        if (!_customers.TryGetValue(serial, out c) || c.CustomerCode != Str(args, "CustomerCode"))
                        {
                            return Out(op + "Result", false, "szReceivedSCloudID", string.Empty, "szServiceSerial", string.Empty,
                                "isAddRequireSerial", false, "strRet", "NG|存在|S001");
                        }
                        if (!_users.TryGetValue(serial, out u))
                        {
                            return Out(op + "Result", true, "szReceivedSCloudID", string.Empty, "szServiceSerial", string.Empty,
                                "isAddRequireSerial", false, "strRet", "NG|存在|S001");
                        }
                        bool registered = u.Services.Contains(serviceType);
                        return Out(op + "Result", true, "szReceivedSCloudID", u.CloudId,
                            "szServiceSerial", registered ? ServiceSerial(serial, serviceType) : string.Empty,
                            "isAddRequireSerial", !registered, "strRet", registered ? "OK|存在|S000" : "NG|存在|S016");
                    }
                case "IsOnlineUser":
                    serial = Key(Str(args, "SerialKey"));
                    return _users.ContainsKey(serial) ? Out(op + "Result", true, "strRet", "OK|存在|S000") : Out(op + "Result", false, "strRet", "NG|存在|S001");
                case "CheckLimitOSKSerial":
                    serial = Key(Str(args, "productSerial"));
                    if (!_users.TryGetValue(serial, out u))
                    {
                        return Out(op + "Result", false, "strRet", "NG|認証|S001");
                    }
                    code = Term(u);
                    return Out(op + "Result", true, "strRet", code == null ? "OK|認証|S100" : "NG|認証|" + code);
                case "CheckRegistryUser":
                    serial = Key(Reg(args, "userinfo").TryGetValue("SerialKey", out code) ? code : string.Empty);
                    if (_users.TryGetValue(serial, out u))
                    {
                        return Out(op + "Result", true, "bAddType", false, "registrySCloudID", u.CloudId, "strRet", "NG|確認|S003");
                    }
                    return Out(op + "Result", true, "bAddType", true, "registrySCloudID", string.Empty, "strRet", string.Empty);
                case "AddServiceUser":
                    {
                        var reg = Reg(args, "userinfo");
                        serial = Key(reg.TryGetValue("SerialKey", out code) ? code : string.Empty);
                        int serviceType = int.Parse(Str(args, "serviceType"));
                        bool add = Str(args, "bAddType") == "true";
                        string cloudId = Str(args, "szSCloudID");
                        string ret;
                        if (!_customers.TryGetValue(serial, out c))
                        {
                            ret = "NG|登録|S010";
                        }
                        else if (add && _users.ContainsKey(serial))
                        {
                            ret = "NG|登録|S007";
                        }
                        else if (!add && !_users.ContainsKey(serial))
                        {
                            ret = "NG|登録|S001";
                        }
                        else
                        {
                            if (add)
                            {
                                if (cloudId.Length == 0)
                                {
                                    cloudId = string.Format("SC{0:D8}", _nextCloudId++);
                                }
                                _users[serial] = new CloudUser { CloudId = cloudId, End = Now().Date.AddDays(FreeDays) };
                            }
                            u = _users[serial];
                            u.Password = reg.TryGetValue("Password", out code) ? code : string.Empty;
                            u.Services.Add(serviceType);
                            cloudId = u.CloudId;
                            if (reg.TryGetValue("UserName", out code) && code.Length > 0) c.Name = code;
                            if (reg.TryGetValue("Tel", out code) && code.Length > 0) c.Tel = code;
                            if (reg.TryGetValue("EMail", out code) && code.Length > 0) c.Mail = code;
                            ret = "OK|登録|S000";
                        }
                        bool ok = ret.StartsWith("OK");
                        return Out(op + "Result", ok, "strRet", ret, "szServiceSerial", ok ? ServiceSerial(serial, serviceType) : string.Empty, "szSCloudID", cloudId);
                    }
                case "AddServiceSerialNo":
                    {
                        serial = Key(Str(args, "SerialNo"));
                        if (Str(args, "ShinCd") != "SNE0100")
                        {
                            return Out(op + "Result", false, "SCloudID", string.Empty, "ServiceSerial", string.Empty, "strRet", "NG|登録|S901:unknown ShinCd " + Str(args, "ShinCd"));
                        }
                        code = !_users.TryGetValue(serial, out u) ? "S001" : u.Password != Str(args, "Password") ? "S002" : null;
                        if (code != null)
                        {
                            return Out(op + "Result", false, "SCloudID", string.Empty, "ServiceSerial", string.Empty, "strRet", "NG|登録|" + code);
                        }
                        u.Services.Add(MinkakuService);
                        return Out(op + "Result", true, "SCloudID", u.CloudId, "ServiceSerial", ServiceSerial(serial, MinkakuService), "strRet", "OK|登録|S000");
                    }
                case "CreateNewSerialData":
                    {
                        serial = Key(Str(args, "OldSerialNo"));
                        string newSerial = Key(Str(args, "NewSerialNo"));
                        code = !_users.TryGetValue(serial, out u) ? "S001" : u.Password != Str(args, "Password") ? "S002"
                            : !_customers.ContainsKey(newSerial) ? "S010" : null;
                        if (code != null)
                        {
                            return Out(op + "Result", false, "strRet", "NG|更新|" + code);
                        }
                        _users[newSerial] = new CloudUser
                        {
                            CloudId = u.CloudId, Password = u.Password, Services = new HashSet<int>(u.Services), Paid = u.Paid, End = u.End, Withdrawn = u.Withdrawn,
                        };
                        return Out(op + "Result", true, "strRet", "OK|更新|S000");
                    }
                case "GetServerNowDate":
                    return Out(op + "Result", true, "dtServer", Now());
                case "Authenticate_Ixnera":
                case "Authenticate_Wbk":
                    {
                        serial = Key(Str(args, "serial"));
                        DateTime end;
                        bool known = _terms.TryGetValue((op == "Authenticate_Ixnera" ? "ixnera\t" : "wbk\t") + serial, out end);
                        bool stopped = Stopped(serial);
                        bool ok = known && !stopped && end >= Now().Date;
                        return Out(op + "Result", ok, "dtKyYmd_SC", known ? end : DateTime.MinValue, "dtServer", Now(),
                            "strRet", ok ? "OK|認証|S000" : stopped ? "NG|認証|S009" : known ? "NG|認証|S006" : "NG|認証|S001",
                            "errCode", stopped ? 3 : known ? 0 : 2);
                    }
                case "GetLastSrClubContract2":
                case "GetLastSrClubContract3":
                    {
                        serial = Key(Str(args, "serial"));
                        string key = Str(args, "accessKey");
                        if (key != AccessKey(Now()) && key != AccessKey(Now().AddMinutes(-1)))
                        {
                            return Out(op + "Result", false, "deal", new XElement[0], "strRet", "NG|契約|S901:access key");
                        }
                        if (Stopped(serial))
                        {
                            return Out(op + "Result", false, "deal", new XElement[0], "strRet", "NG|契約|S009");
                        }
                        var last = _deals.Where(d => d[1] == serial).OrderBy(d => d[5]).LastOrDefault();
                        var members = new List<XElement>();
                        if (last != null)
                        {
                            // DealStruct2's members in the order DataContractSerializer writes them
                            members.Add(new XElement(D + "KyEYmd", Xml(Ymd(last[6]))));
                            members.Add(new XElement(D + "KyJi", last[4]));
                            members.Add(new XElement(D + "KySYmd", Xml(Ymd(last[5]))));
                            members.Add(new XElement(D + "Serial", last[2]));
                            members.Add(new XElement(D + "ShinVer", last[3]));
                            if (op == "GetLastSrClubContract3")
                            {
                                members.Add(new XElement(D + "SyuKb", last[7]));
                            }
                        }
                        return Out(op + "Result", true, "deal", members.ToArray(), "strRet", last != null ? "OK|契約|S000" : "OK|契約なし|S000");
                    }
                default:
                    throw new NotSupportedException("operation not held by the stand-in: " + op);
            }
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
                Console.WriteLine("SCloudS stand-in listening on http://127.0.0.1:{0}/", args[0]);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
