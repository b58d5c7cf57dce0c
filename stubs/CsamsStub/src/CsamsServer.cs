/*
 * Stand-in for the CSAMS cloud file-storage web service that Evnevo.CSAM (013) calls over SOAP 1.1
 * (document/literal wrapped, namespace http://tempuri.org/, data types in the
 * Evnevo.CSAMSRole data-contract namespace). It listens on 127.0.0.1 and keeps, in memory, what it is
 * sent: users (serial, password as the client sends it, profile, term end date, paid flag, service
 * serial, storage limit), files per user and product (chunks assembled in order, icon, file info),
 * companies, departments, input users, attendance and time-clock records. Every call answers
 * "OK|text|S000" or "NG|text|code": S001SC unknown user, S002 wrong password, S005SC / S006SC free /
 * paid term over (from the user's term end date), S010 storage full, M007 nothing found.
 *
 * Data file (UTF-8, tab-separated, '#' comments), loaded at start:
 *   user    serial  password-as-sent  serviceSerial  termEnd(yyyyMMdd)  paid(0|1)  storageKB  company  name
 *   file    serial  product  fileType  fileName  company  fileDate  fileTime  content(text)
 *   company serial  companyId  name  payYM(yyyyMM)  remarks
 *   dakoku  serial  companyId  shainId  yyyyMMdd  goTime  outTime  inTime  leaveTime
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace CsamsStub
{
    public sealed class CsamsServer : IDisposable
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Tns = "http://tempuri.org/";
        static readonly XNamespace Role = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole";
        static readonly XNamespace Arr = "http://schemas.microsoft.com/2003/10/Serialization/Arrays";
        static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        const string OK = "OK|正常終了|S000";

        public class User
        {
            public string Serial, Password, ServiceSerial, SCloudID;
            public DateTime TermEnd;
            public bool Paid;
            public long StorageKB;
            public Dictionary<string, string> Profile = new Dictionary<string, string>();
        }

        public class StoredFile
        {
            public string Product, Name, Company, KshCode, KshId, DataId, FileInfo, Icon;
            public int FileType;
            public long FileDate, FileTime;
            public DateTime Uploaded;
            public List<byte[]> Chunks = new List<byte[]>();
            public long Size => Chunks.Sum(c => (long)c.Length);
        }

        class Upload
        {
            public StoredFile File;
            public SortedDictionary<int, byte[]> Parts = new SortedDictionary<int, byte[]>();
            public int Max;
        }

        class Company
        {
            public int Id, PayYM;
            public string Name, Biko;
            public List<XElement> Bumon = new List<XElement>();
            public List<XElement> InputUsers = new List<XElement>();
            // payYM -> records of KintaiServiceStruct
            public Dictionary<int, List<Dictionary<string, string>>> Kintai = new Dictionary<int, List<Dictionary<string, string>>>();
            public List<int[]> Dakoku = new List<int[]>(); // shainId, ymd, go, out, in, leave
        }

        class Account
        {
            public User User;
            public List<StoredFile> Files = new List<StoredFile>();
            public Dictionary<string, Upload> Uploads = new Dictionary<string, Upload>();
            public SortedDictionary<int, Company> Companies = new SortedDictionary<int, Company>();
        }

        readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>();
        readonly object _lock = new object();
        readonly HttpListener _listener = new HttpListener();
        readonly int _port;
        Thread _thread;
        int _nextId = 1;

        /// <summary>Calls answered so far, "Op" each (for the log).</summary>
        public readonly List<string> Calls = new List<string>();

        public CsamsServer(int port, string dataFile)
        {
            _port = port;
            if (!string.IsNullOrEmpty(dataFile))
            {
                Load(dataFile);
            }
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public string Url => $"http://127.0.0.1:{_port}/CSAMS.svc";

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Loop) { IsBackground = true };
            _thread.Start();
        }

        public void Dispose()
        {
            try { _listener.Stop(); _listener.Close(); } catch (Exception) { }
        }

        /// <summary>Adds or replaces a user (the password as the client sends it).</summary>
        public void AddUser(User user)
        {
            lock (_lock)
            {
                if (string.IsNullOrEmpty(user.SCloudID)) user.SCloudID = "SC" + (_nextId++).ToString("D6");
                if (string.IsNullOrEmpty(user.ServiceSerial)) user.ServiceSerial = "SV" + user.Serial;
                _accounts[user.Serial] = new Account { User = user };
            }
        }

        /// <summary>The stored file, or null.</summary>
        public StoredFile FindFile(string serial, string product, string name)
        {
            lock (_lock)
            {
                return _accounts.TryGetValue(serial, out var a) ? a.Files.FirstOrDefault(f => f.Product == product && f.Name == name) : null;
            }
        }

        void Load(string path)
        {
            foreach (var raw in File.ReadAllLines(path, Encoding.UTF8))
            {
                if (raw.Trim().Length == 0 || raw.StartsWith("#")) continue;
                var c = raw.Split('\t');
                switch (c[0])
                {
                    case "user":
                        var u = new User
                        {
                            Serial = c[1], Password = c[2], ServiceSerial = c[3],
                            TermEnd = DateTime.ParseExact(c[4], "yyyyMMdd", null), Paid = c[5] == "1",
                            StorageKB = long.Parse(c[6]),
                        };
                        u.Profile["SerialKey"] = c[1];
                        u.Profile["Password"] = c[2];
                        u.Profile["Company"] = c.Length > 7 ? c[7] : "";
                        u.Profile["Name"] = c.Length > 8 ? c[8] : "";
                        AddUser(u);
                        break;
                    case "file":
                        var f = new StoredFile
                        {
                            Product = c[2], FileType = int.Parse(c[3]), Name = c[4], Company = c[5],
                            FileDate = long.Parse(c[6]), FileTime = long.Parse(c[7]), Uploaded = DateTime.UtcNow,
                            FileInfo = Convert.ToBase64String(Encoding.Unicode.GetBytes("")), KshCode = "", KshId = "", DataId = "", Icon = "",
                        };
                        f.Chunks.Add(Encoding.UTF8.GetBytes(c[8]));
                        _accounts[c[1]].Files.Add(f);
                        break;
                    case "company":
                        _accounts[c[1]].Companies[int.Parse(c[2])] = new Company { Id = int.Parse(c[2]), Name = c[3], PayYM = int.Parse(c[4]), Biko = c.Length > 5 ? c[5] : "" };
                        break;
                    case "dakoku":
                        _accounts[c[1]].Companies[int.Parse(c[2])].Dakoku.Add(c.Skip(3).Take(6).Select(int.Parse).ToArray());
                        break;
                }
            }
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
                XDocument req;
                using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                {
                    req = XDocument.Parse(r.ReadToEnd());
                }
                var call = req.Root.Element(Soap + "Body").Elements().First();
                string op = call.Name.LocalName;
                var args = call.Elements().GroupBy(e => e.Name.LocalName).ToDictionary(g => g.Key, g => g.First());
                var outs = new List<XElement>();
                string result;
                lock (_lock)
                {
                    Calls.Add(op);
                    result = Dispatch(op, args, outs);
                }
                if (result == null)
                {
                    Reply(ctx, 500, new XElement(Soap + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", "unknown operation " + op)));
                    return;
                }
                var resp = new XElement(Tns + (op + "Response"), new XElement(Tns + (op + "Result"), result));
                resp.Add(outs);
                Reply(ctx, 200, resp);
            }
            catch (Exception ex)
            {
                Reply(ctx, 500, new XElement(Soap + "Fault", new XElement("faultcode", "s:Server"), new XElement("faultstring", ex.Message)));
            }
        }

        static void Reply(HttpListenerContext ctx, int status, XElement body)
        {
            var env = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap), new XAttribute(XNamespace.Xmlns + "i", Xsi), new XElement(Soap + "Body", body));
            var bytes = Encoding.UTF8.GetBytes(env.ToString(SaveOptions.DisableFormatting));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.OutputStream.Close();
        }

        // ---------------- helpers ----------------

        static string S(Dictionary<string, XElement> a, string name) => a.TryGetValue(name, out var e) ? e.Value : null;
        static int I(Dictionary<string, XElement> a, string name) => a.TryGetValue(name, out var e) && e.Value.Length > 0 ? int.Parse(e.Value) : 0;
        static string F(XElement e, string name) => e.Elements().FirstOrDefault(x => x.Name.LocalName == name)?.Value ?? "";
        static int FI(XElement e, string name) { var v = F(e, name); return v.Length > 0 ? int.Parse(v) : 0; }
        static IEnumerable<XElement> Items(Dictionary<string, XElement> a, string name) => a.TryGetValue(name, out var e) ? e.Elements() : Enumerable.Empty<XElement>();

        static XElement Out(string name, object value) => new XElement(Tns + name, value);

        static XElement Struct(XName name, params (string, object)[] fields)
            => new XElement(name, fields.Select(f => new XElement(Role + f.Item1, f.Item2 ?? "")));

        static XElement UserStruct(string name, User u)
        {
            string[] keys = { "Company", "CompanyKana", "Mail", "Name", "NameKana", "Password", "SerialKey", "Tel" };
            return new XElement(Tns + name, keys.Select(k => new XElement(Role + k, u != null && u.Profile.TryGetValue(k, out var v) ? v : "")));
        }

        static Dictionary<string, string> Profile(XElement e)
            => e == null ? new Dictionary<string, string>() : e.Elements().ToDictionary(x => x.Name.LocalName, x => x.Value);

        /// <summary>Checks serial / password / term; null when the caller may go on.</summary>
        string Check(string serial, string password, out Account acc)
        {
            if (serial == null || !_accounts.TryGetValue(serial, out acc))
            {
                acc = null;
                return "NG|利用者が存在しません|S001SC";
            }
            if (acc.User.Password != password)
            {
                return "NG|パスワードが違います|S002";
            }
            if (DateTime.Today > acc.User.TermEnd)
            {
                return acc.User.Paid ? "NG|有償期間終了|S006SC" : "NG|無償期間終了|S005SC";
            }
            return null;
        }

        string Check(Dictionary<string, XElement> a, out Account acc) => Check(S(a, "szSerialKey"), S(a, "szPassword"), out acc);

        static Company FindCompany(Account acc, string id)
            => int.TryParse(id, out var n) && acc.Companies.TryGetValue(n, out var c) ? c : null;

        static bool ProductMatches(StoredFile f, string product, int type)
            => (string.IsNullOrEmpty(product) || f.Product == product) && (type == -1 || f.FileType == type);

        // ---------------- operations ----------------

        string Dispatch(string op, Dictionary<string, XElement> a, List<XElement> outs)
        {
            Account acc;
            string ng;
            switch (op)
            {
                case "Authenticate":
                case "Auth_General":
                    ng = Check(a, out acc);
                    outs.Add(UserStruct("userinfo", acc?.User));
                    outs.Add(Out("szReceivedSCloudID", acc?.User.SCloudID ?? ""));
                    if (op == "Auth_General")
                    {
                        outs.Add(Out("szTmpPass", ng == null ? Guid.NewGuid().ToString("N") : ""));
                    }
                    return ng ?? OK;

                case "GetServiceSerial":
                    return _accounts.TryGetValue(S(a, "szSerialKey") ?? "", out acc) ? acc.User.ServiceSerial : "";

                case "IsExistUser":
                    return _accounts.ContainsKey(S(a, "szSerialKey") ?? "") ? "OK|存在|S000" : "NG|利用者が存在しません|S001SC";

                case "IsOnlineUser":
                    return _accounts.TryGetValue(S(a, "szSerialKey") ?? "", out acc) ? OK : "NG|利用者が存在しません|S001SC";

                case "GetUserInfo":
                    _accounts.TryGetValue(S(a, "szSerialKey") ?? "", out acc);
                    outs.Add(UserStruct("userinfo", acc?.User));
                    return acc != null ? OK : "NG|利用者が存在しません|S001SC";

                case "GetMaxStorageVol":
                    acc = _accounts.Values.FirstOrDefault(x => x.User.ServiceSerial == S(a, "ServiceSerial"));
                    return acc == null ? "0" : acc.User.StorageKB.ToString();

                case "GetUseStorageVol":
                    acc = _accounts.Values.FirstOrDefault(x => x.User.ServiceSerial == S(a, "ServiceSerial"));
                    outs.Add(Out("UsedVol", acc == null ? "0" : ((acc.Files.Sum(f => f.Size) + 1023) / 1024).ToString()));
                    return acc == null ? "NG|利用者が存在しません|S001SC" : OK;

                case "CheckSCloudUser":
                    {
                        var p = Profile(a.TryGetValue("userinfo", out var ui) ? ui : null);
                        p.TryGetValue("SerialKey", out var serial);
                        if (serial != null && _accounts.TryGetValue(serial, out acc))
                        {
                            outs.Add(Out("sAddType", "更新"));
                            outs.Add(Out("RcvSCloudID", acc.User.SCloudID));
                            return OK;
                        }
                        outs.Add(Out("sAddType", "新規"));
                        outs.Add(Out("RcvSCloudID", ""));
                        return "NG|利用者が存在しません|S003SC";
                    }

                case "AddUser":
                case "AddOtherSvcUser":
                    {
                        var p = Profile(a.TryGetValue("userInfo", out var ui) ? ui : null);
                        p.TryGetValue("SerialKey", out var serial);
                        if (string.IsNullOrEmpty(serial))
                        {
                            outs.Add(Out("szSCloudID", ""));
                            if (op == "AddOtherSvcUser") outs.Add(Out("szErrMsg", "シリアルナンバーがありません"));
                            return "NG|シリアルナンバーがありません|S001SC";
                        }
                        string addType = op == "AddUser" ? S(a, "sAddType") : "新規";
                        if (_accounts.TryGetValue(serial, out acc) && addType != "新規")
                        {
                            acc.User.Profile = p;
                            acc.User.Password = p.TryGetValue("Password", out var pw) ? pw : acc.User.Password;
                        }
                        else
                        {
                            AddUser(new User
                            {
                                Serial = serial, Password = p.TryGetValue("Password", out var pw) ? pw : "",
                                TermEnd = DateTime.Today.AddMonths(1), StorageKB = 1024 * 1024, Profile = p,
                            });
                            acc = _accounts[serial];
                        }
                        outs.Add(Out("szSCloudID", acc.User.SCloudID));
                        if (op == "AddOtherSvcUser") outs.Add(Out("szErrMsg", ""));
                        return OK;
                    }

                case "CreateNewSerialData":
                    {
                        ng = Check(S(a, "szOldSerialKey"), S(a, "szPassword"), out acc);
                        if (ng != null && !ng.EndsWith("SC") && !ng.EndsWith("S002")) ng = null;
                        if (ng != null) return ng;
                        string newSerial = S(a, "szNewSerialKey");
                        _accounts.Remove(acc.User.Serial);
                        acc.User.Serial = newSerial;
                        acc.User.Profile["SerialKey"] = newSerial;
                        _accounts[newSerial] = acc;
                        return OK;
                    }

                // ---- files ----
                case "SendFile":
                    {
                        if ((ng = Check(a, out acc)) != null) return ng;
                        string product = S(a, "szProductInfo"), name = S(a, "szFileName");
                        string key = product + "\n" + name;
                        int index = I(a, "nIndex"), max = I(a, "nMax");
                        long total = long.Parse(S(a, "FileSize") ?? "0");
                        long others = acc.Files.Where(f => !(f.Product == product && f.Name == name)).Sum(f => f.Size);
                        if ((others + total + 1023) / 1024 > acc.User.StorageKB)
                        {
                            acc.Uploads.Remove(key);
                            return "NG|容量不足|S010";
                        }
                        if (index == 1 || !acc.Uploads.ContainsKey(key))
                        {
                            acc.Uploads[key] = new Upload
                            {
                                Max = max,
                                File = new StoredFile
                                {
                                    Product = product, Name = name, Company = S(a, "szCompany"),
                                    FileDate = long.Parse(S(a, "lFileDate") ?? "0"), FileTime = long.Parse(S(a, "lFileTime") ?? "0"),
                                    FileType = I(a, "nFileType"), KshCode = S(a, "szKshCode"), KshId = S(a, "szKshId"),
                                    DataId = S(a, "szDataId"), FileInfo = S(a, "szFileInfo"), Icon = S(a, "szIconImage"),
                                    Uploaded = DateTime.Parse(S(a, "dtNowTime") ?? DateTime.UtcNow.ToString("o")),
                                },
                            };
                        }
                        var up = acc.Uploads[key];
                        var data = Convert.FromBase64String(S(a, "byFileData") ?? "");
                        if (data.Length.ToString() != S(a, "szFileSize"))
                        {
                            return "NG|分割データの長さが違います|E001:length";
                        }
                        up.Parts[index] = data;
                        if (up.Parts.Count == up.Max && up.Parts.Keys.SequenceEqual(Enumerable.Range(1, up.Max)))
                        {
                            up.File.Chunks = up.Parts.Values.ToList();
                            acc.Files.RemoveAll(f => f.Product == product && f.Name == name);
                            acc.Files.Add(up.File);
                            acc.Uploads.Remove(key);
                        }
                        return OK;
                    }

                case "CancelSendFile":
                    if ((ng = Check(a, out acc)) != null) return ng;
                    acc.Uploads.Remove(S(a, "szProductInfo") + "\n" + S(a, "szFileName"));
                    return OK;

                case "GetFileList":
                    {
                        if ((ng = Check(a, out acc)) != null)
                        {
                            outs.Add(Out("szIsDataExist", "FALSE"));
                            outs.Add(Out("szJson", ""));
                            return ng;
                        }
                        var list = acc.Files.Where(f => ProductMatches(f, S(a, "szProductInfo"), I(a, "nFileType"))).Select(f => new Dictionary<string, object>
                        {
                            ["szPartitionKey"] = acc.User.Serial,
                            ["szRowKey"] = f.Product + "_" + f.Name,
                            ["szTimestamp"] = f.Uploaded.ToString("o"),
                            ["szSplitFilesCount"] = f.Chunks.Count.ToString(),
                            ["szProductInfo"] = f.Product,
                            ["szName"] = f.Name,
                            ["szType"] = f.FileType.ToString(),
                            ["szIconImage"] = f.Icon,
                            ["szKshCode"] = f.KshCode,
                            ["szKshId"] = f.KshId,
                            ["szDataId"] = f.DataId,
                            ["szCompany"] = f.Company,
                            ["szFileDate"] = f.FileDate.ToString(),
                            ["szFileTime"] = f.FileTime.ToString(),
                            ["szFileInfo"] = f.FileInfo,
                            ["szDeleteFlg"] = "0",
                            ["szFileSize"] = f.Size.ToString(),
                            ["szSerialNo"] = acc.User.Serial,
                            ["bFileError"] = false,
                        }).ToList();
                        outs.Add(Out("szIsDataExist", list.Count > 0 ? "TRUE" : "FALSE"));
                        outs.Add(Out("szJson", JsonConvert.SerializeObject(list)));
                        return OK;
                    }

                case "GetFile":
                case "GetFileOneDataList":
                case "GetFileURLData":
                case "CheckFileExist":
                    {
                        ng = Check(a, out acc);
                        var f = ng == null ? acc.Files.FirstOrDefault(x => ProductMatches(x, S(a, "szProductInfo"), I(a, "nFileType")) && x.Name == S(a, "szFileName")) : null;
                        if (op == "CheckFileExist")
                        {
                            outs.Add(Out("strRetExist", f != null ? "TRUE" : "FALSE"));
                            return ng ?? OK;
                        }
                        if (op == "GetFile")
                        {
                            outs.Add(new XElement(Tns + "LstbyteData", (f?.Chunks ?? new List<byte[]>()).Select(c => new XElement(Arr + "base64Binary", Convert.ToBase64String(c)))));
                        }
                        else if (op == "GetFileOneDataList")
                        {
                            outs.Add(new XElement(Tns + "LstFileList", Enumerable.Range(1, f?.Chunks.Count ?? 0).Select(i => new XElement(Arr + "string", $"http://127.0.0.1:{_port}/blob/{acc.User.Serial}/{Uri.EscapeDataString(f.Product)}/{Uri.EscapeDataString(f.Name)}/{i}"))));
                        }
                        else
                        {
                            string url = S(a, "szBlobURL") ?? "";
                            int part = int.TryParse(url.Substring(url.LastIndexOf('/') + 1), out var n) ? n : 0;
                            bool mine = f != null && url.Contains("/" + Uri.EscapeDataString(f.Name) + "/");
                            outs.Add(new XElement(Tns + "byteData", mine && part >= 1 && part <= f.Chunks.Count ? Convert.ToBase64String(f.Chunks[part - 1]) : ""));
                            if (ng == null && (!mine || part < 1 || part > f.Chunks.Count)) return "NG|ファイルが存在しません|M007";
                        }
                        return ng ?? (f == null ? "NG|ファイルが存在しません|M007" : OK);
                    }

                case "DeleteFile":
                    {
                        if ((ng = Check(a, out acc)) != null) return ng;
                        var names = new HashSet<string>(Items(a, "szFileName").Select(e => e.Value));
                        int removed = acc.Files.RemoveAll(f => ProductMatches(f, S(a, "szProductInfo"), I(a, "nFileType")) && names.Contains(f.Name));
                        return removed > 0 ? OK : "NG|ファイルが存在しません|M007";
                    }

                // ---- companies, departments, input users ----
                case "GetCompanyDataList":
                    ng = Check(a, out acc);
                    outs.Add(new XElement(Tns + "lstCompany", ng != null ? null : acc.Companies.Values.Select(CompanyXml)));
                    return ng ?? OK;

                case "GetCompanyData":
                    {
                        ng = Check(a, out acc);
                        var c = ng == null ? FindCompany(acc, S(a, "szCompanyID")) : null;
                        outs.Add(c != null ? new XElement(Tns + "company", CompanyXml(c).Elements()) : new XElement(Tns + "company"));
                        return ng ?? (c == null ? "NG|事業所が存在しません|M007" : OK);
                    }

                case "AddCompanyData":
                    {
                        ng = Check(a, out acc);
                        int id = 0;
                        if (ng == null)
                        {
                            var e = a["company"];
                            id = acc.Companies.Count == 0 ? 1 : acc.Companies.Keys.Max() + 1;
                            acc.Companies[id] = new Company { Id = id, Name = F(e, "CompanyName"), Biko = F(e, "Biko"), PayYM = FI(e, "PayYM") };
                        }
                        outs.Add(Out("nCompanyID", id));
                        return ng ?? OK;
                    }

                case "UpdateCompanyData":
                    {
                        if ((ng = Check(a, out acc)) != null) return ng;
                        var e = a["company"];
                        var c = FindCompany(acc, F(e, "CompanyID"));
                        if (c == null) return "NG|事業所が存在しません|M007";
                        c.Name = F(e, "CompanyName");
                        c.Biko = F(e, "Biko");
                        c.PayYM = FI(e, "PayYM");
                        return OK;
                    }

                case "DeleteCompanyData":
                    if ((ng = Check(a, out acc)) != null) return ng;
                    return FindCompany(acc, S(a, "szCompanyID")) is Company dc && acc.Companies.Remove(dc.Id) ? OK : "NG|事業所が存在しません|M007";

                case "AddBumonAllData":
                case "AddInputUserAllData":
                    {
                        if ((ng = Check(a, out acc)) != null) return ng;
                        bool bumon = op == "AddBumonAllData";
                        foreach (var e in Items(a, bumon ? "lstBumon" : "lstInputUser"))
                        {
                            var c = FindCompany(acc, F(e, "CompanyID"));
                            if (c == null) return "NG|事業所が存在しません|M007";
                            var list = bumon ? c.Bumon : c.InputUsers;
                            list.RemoveAll(x => SameRow(x, e, bumon));
                            list.Add(new XElement(e));
                        }
                        return OK;
                    }

                case "SynchronizedBumonData":
                case "SynchronizedInputUserData":
                    {
                        if ((ng = Check(a, out acc)) != null) return ng;
                        var c = FindCompany(acc, S(a, "szCompanyID"));
                        if (c == null) return "NG|事業所が存在しません|M007";
                        bool bumon = op == "SynchronizedBumonData";
                        var list = bumon ? c.Bumon : c.InputUsers;
                        list.Clear();
                        list.AddRange(Items(a, bumon ? "lstBumon" : "lstInputUser").Select(e => new XElement(e)));
                        return OK;
                    }

                case "DeleteBumonAllData":
                case "DeleteInputUserAllData":
                case "DeleteKintaiAllData":
                case "DeleteDakokuAllData":
                    {
                        if ((ng = Check(a, out acc)) != null) return ng;
                        var c = FindCompany(acc, S(a, "szCompanyID"));
                        if (c == null) return "NG|事業所が存在しません|M007";
                        if (op == "DeleteBumonAllData") c.Bumon.Clear();
                        else if (op == "DeleteInputUserAllData") c.InputUsers.Clear();
                        else if (op == "DeleteKintaiAllData") c.Kintai.Clear();
                        else c.Dakoku.Clear();
                        return OK;
                    }

                case "GetInputUserDataList":
                    {
                        ng = Check(a, out acc);
                        var c = ng == null ? FindCompany(acc, S(a, "szCompanyID")) : null;
                        outs.Add(new XElement(Tns + "lstInputUser", c?.InputUsers.Select(e => new XElement(Role + "InputUserStruct", e.Elements()))));
                        return ng ?? (c == null ? "NG|事業所が存在しません|M007" : OK);
                    }

                // ---- attendance (kintai) and time clock (dakoku) ----
                case "AddKintaiAllData":
                case "SynchronizedKintaiData":
                    {
                        if ((ng = Check(a, out acc)) != null) return ng;
                        var c = FindCompany(acc, I(a, "nCompanyID").ToString());
                        if (c == null) return "NG|事業所が存在しません|M007";
                        int payYM = I(a, "nPayYM");
                        if (!c.Kintai.TryGetValue(payYM, out var rows) || op == "SynchronizedKintaiData")
                        {
                            c.Kintai[payYM] = rows = new List<Dictionary<string, string>>();
                        }
                        foreach (var e in Items(a, "lstKintai"))
                        {
                            var row = e.Elements().ToDictionary(x => x.Name.LocalName, x => x.Value);
                            rows.RemoveAll(r => r["ShainID"] == row["ShainID"] && r["Id"] == row["Id"]);
                            rows.Add(row);
                        }
                        return OK;
                    }

                case "GetKintaiDataCnt":
                case "GetKintaiDataList":
                    {
                        ng = Check(a, out acc);
                        var c = ng == null ? FindCompany(acc, S(a, "szCompanyID")) : null;
                        var shains = new List<IGrouping<int, Dictionary<string, string>>>();
                        if (c != null && c.Kintai.TryGetValue(int.TryParse(S(a, "szPayYM"), out var ym) ? ym : 0, out var rows))
                        {
                            shains = rows.Where(r => ShainMatches(c, int.Parse(r["ShainID"]), S(a, "szShainID"), S(a, "szShainName")))
                                .GroupBy(r => int.Parse(r["ShainID"])).OrderBy(g => g.Key).ToList();
                        }
                        if (op == "GetKintaiDataCnt")
                        {
                            outs.Add(Out("nCount", shains.Count));
                        }
                        else
                        {
                            outs.Add(new XElement(Tns + "lstKintai", shains.Skip(I(a, "nStart")).Take(I(a, "nCount")).Select(g =>
                                new XElement(Role + "KintaiStruct", new XElement(Role + "ShainID", g.Key),
                                    new XElement(Role + "lstKintaiDetail", g.Select(r => Struct(Role + "KintaiDetailStruct",
                                        ("KintaiID", r["Id"]), ("ItemKind", r["ItemKind"]), ("KintaiName", r["ItemName"]), ("TimeCount", r["TimeCount"]))))))));
                        }
                        return ng ?? (c == null ? "NG|事業所が存在しません|M007" : OK);
                    }

                case "GetDakokuDataCnt":
                case "GetDakokuDataList":
                    {
                        ng = Check(a, out acc);
                        var c = ng == null ? FindCompany(acc, S(a, "szCompanyID")) : null;
                        int from = int.TryParse(S(a, "szStartYMD"), out var f1) ? f1 : 0, to = int.TryParse(S(a, "szEndYMD"), out var t1) ? t1 : int.MaxValue;
                        var rows = c == null ? new List<int[]>() : c.Dakoku.Where(d => d[1] >= from && d[1] <= to && ShainMatches(c, d[0], S(a, "szShainID"), S(a, "szShainName")))
                            .OrderBy(d => d[0]).ThenBy(d => d[1]).ToList();
                        if (op == "GetDakokuDataCnt")
                        {
                            outs.Add(Out("nCount", rows.Count));
                        }
                        else
                        {
                            outs.Add(new XElement(Tns + "lstDakoku", rows.Skip(I(a, "nStart")).Take(I(a, "nCount")).Select(d => Struct(Role + "DakokuStruct",
                                ("DakokuYMD", d[1]), ("GoTime", d[2]), ("InTime", d[4]), ("LeaveTime", d[5]), ("OutTime", d[3]), ("ShainID", d[0])))));
                        }
                        return ng ?? (c == null ? "NG|事業所が存在しません|M007" : OK);
                    }
            }
            return null;
        }

        static XElement CompanyXml(Company c) => Struct(Role + "CompanyStruct",
            ("Biko", c.Biko), ("CompanyID", c.Id), ("CompanyName", c.Name), ("PayYM", c.PayYM), ("ServiceSerialNo", ""));

        static bool SameRow(XElement x, XElement e, bool bumon)
        {
            if (bumon) return F(x, "BumonID") == F(e, "BumonID");
            return F(x, "UserType") == F(e, "UserType") && (F(e, "UserType") == "Group" ? F(x, "GroupID") == F(e, "GroupID") : F(x, "ShainID") == F(e, "ShainID"));
        }

        /// <summary>An empty or 0 shain id matches everyone; a name, when given, must be the input user's.</summary>
        static bool ShainMatches(Company c, int shainId, string wantId, string wantName)
        {
            if (!string.IsNullOrEmpty(wantId) && wantId != "0" && wantId != shainId.ToString()) return false;
            if (string.IsNullOrEmpty(wantName)) return true;
            var user = c.InputUsers.FirstOrDefault(u => F(u, "UserType") != "Group" && F(u, "ShainID") == shainId.ToString());
            return user == null || F(user, "ShainName") == wantName;
        }
    }
}
