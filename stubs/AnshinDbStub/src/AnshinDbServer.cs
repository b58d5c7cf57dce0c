/*
 * Stand-in for the "Anshin DB" cloud backup API that Evnevo.Nbk.Cloud (017) calls: POST
 * {base}/<Name> with a JSON object, answered with a JSON object (the client sends "…/api/Name";
 * only the last path segment counts). It listens on 127.0.0.1 and keeps in memory users (serial,
 * password, SCloud id, profile, agreed terms revision) and files per serial / product / name (the
 * bytes sent, with their path and date and time). Every answer carries a three-part strRet:
 * "OK|…|S000", or "NG|…|code" with S001 unknown user, S002 wrong password, M007 no file
 * ("NG|取得|M007:…" for an empty list, as the client tests). Passwords arrive encrypted as the client
 * sends them (ClAESEncrypt's scheme): with the key "YOUR_ENCRYPTION_KEY" for the log-in and file
 * calls, with "SADB_P@ssword" inside AddUser's user record; the stand-in decrypts both to compare.
 *
 * A user not registered for this service is a customer known to the registry (GetUserInfo answers):
 * Authenticate answers S001 and IsExistUser "not there" until AddUser registers them. One with a
 * password has a cloud account of another service already (IsExistSCloudUser3 answers with it).
 *
 * Data file (UTF-8, tab-separated, '#' comments), loaded at start:
 *   user  serial  password(or empty)  sCloudId  company  name  tel  mail  registered(0|1)  [agreed revision]
 *   file  serial  product  fileName  yyyyMMddHHmmss  content(text)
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
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AnshinDbStub
{
    public sealed class AnshinDbServer : IDisposable
    {
        const string OK = "OK|正常終了|S000";
        const string LoginKey = "YOUR_ENCRYPTION_KEY";
        const string AddUserKey = "SADB_P@ssword";

        public class User
        {
            public string Serial, Password, SCloudID, Agreed = "";
            public bool Migrated, Registered;
            public JObject Profile = new JObject();
        }

        public class StoredFile
        {
            public string Product, Name, Path;
            public DateTime FileDateTime;
            public byte[] Data;
        }

        readonly Dictionary<string, User> _users = new Dictionary<string, User>();
        readonly List<(string Serial, StoredFile File)> _files = new List<(string, StoredFile)>();
        readonly object _lock = new object();
        readonly HttpListener _listener = new HttpListener();
        readonly int _port;
        Thread _thread;
        int _nextId = 1;

        /// <summary>The endpoints called so far, in order.</summary>
        public readonly List<string> Calls = new List<string>();

        public AnshinDbServer(int port, string dataFile)
        {
            _port = port;
            if (!string.IsNullOrEmpty(dataFile))
            {
                Load(dataFile);
            }
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        /// <summary>The base URL the client is given (URL_AnshinDpApi).</summary>
        public string Url => $"http://127.0.0.1:{_port}/api/";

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

        public User FindUser(string serial)
        {
            lock (_lock) return _users.TryGetValue(serial ?? "", out var u) ? u : null;
        }

        public StoredFile FindFile(string serial, string product, string name)
        {
            lock (_lock) return _files.Where(f => f.Serial == serial && f.File.Product == product && f.File.Name == name).Select(f => f.File).FirstOrDefault();
        }

        public void AddFile(string serial, StoredFile file)
        {
            lock (_lock)
            {
                _files.RemoveAll(f => f.Serial == serial && f.File.Product == file.Product && f.File.Name == file.Name);
                _files.Add((serial, file));
            }
        }

        void Load(string path)
        {
            foreach (var raw in File.ReadAllLines(path, Encoding.UTF8))
            {
                if (raw.Trim().Length == 0 || raw.StartsWith("#")) continue;
                var c = raw.Split('\t');
                if (c[0] == "user")
                {
                    var u = new User { Serial = c[1], Password = c[2], SCloudID = c[3], Registered = c[8] == "1", Agreed = c.Length > 9 ? c[9] : "" };
                    u.Profile["SerialKey"] = c[1];
                    u.Profile["Company"] = c[4];
                    u.Profile["Name"] = c[5];
                    u.Profile["Tel"] = c[6];
                    u.Profile["Mail"] = c[7];
                    _users[u.Serial] = u;
                }
                else if (c[0] == "file")
                {
                    AddFile(c[1], new StoredFile
                    {
                        Product = c[2], Name = c[3], Path = c[3],
                        FileDateTime = DateTime.ParseExact(c[4], "yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                        Data = Encoding.UTF8.GetBytes(c[5]),
                    });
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
            int status = 200;
            JObject res;
            try
            {
                string name = ctx.Request.Url.AbsolutePath.TrimEnd('/');
                name = name.Substring(name.LastIndexOf('/') + 1);
                JObject req;
                using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                {
                    req = JObject.Parse(r.ReadToEnd());
                }
                lock (_lock)
                {
                    Calls.Add(name);
                    res = Dispatch(name, req);
                }
                if (res == null)
                {
                    status = 404;
                    res = new JObject { ["strRet"] = "NG|不明な要求|E404:" + name };
                }
            }
            catch (Exception ex)
            {
                status = 500;
                res = new JObject { ["strRet"] = "NG|異常終了|E500:" + ex.Message };
            }
            var bytes = Encoding.UTF8.GetBytes(res.ToString(Formatting.None));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.OutputStream.Close();
        }

        // ClAESEncrypt's scheme (AES-128-CBC, key and IV from Rfc2898 of the key text with the salt
        // "SADB_P@ssword", 1000 rounds; Base64 with '/' written as ';'). Null when it does not decrypt.
        static string Decrypt(string text, string key)
        {
            try
            {
                using (var aes = new RijndaelManaged { BlockSize = 128, KeySize = 128, Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 })
                {
                    var derive = new Rfc2898DeriveBytes(key, Encoding.UTF8.GetBytes("SADB_P@ssword"), 1000);
                    aes.Key = derive.GetBytes(16);
                    aes.IV = derive.GetBytes(16);
                    var data = Convert.FromBase64String(text.Replace(";", "/"));
                    using (var dec = aes.CreateDecryptor())
                    {
                        return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length));
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        static string S(JObject o, string key) => o.TryGetValue(key, out var t) && t.Type != JTokenType.Null ? (string)t : null;

        /// <summary>Serial and password of a call; null when the caller may go on.</summary>
        string Check(JObject req, out User user)
        {
            if (!_users.TryGetValue(S(req, "szSerialKey") ?? "", out user) || !user.Registered)
            {
                return "NG|認証|S001";
            }
            return Decrypt(S(req, "szPassword") ?? "", LoginKey) == user.Password ? null : "NG|認証|S002";
        }

        static string UserJson(User u) => u == null ? "" : u.Profile.ToString(Formatting.None);

        IEnumerable<StoredFile> FilesOf(User u, string product)
            => _files.Where(f => f.Serial == u.Serial && f.File.Product == product).Select(f => f.File);

        JObject Dispatch(string name, JObject req)
        {
            User u;
            string ng;
            var res = new JObject();
            switch (name)
            {
                case "Authenticate":
                    ng = Check(req, out u);
                    if (ng == null && string.IsNullOrEmpty(u.SCloudID))
                    {
                        u.SCloudID = "SC" + (_nextId++).ToString("D6");
                    }
                    res["strRet"] = ng ?? OK;
                    res["userinfo"] = UserJson(u);
                    res["szReceivedSCloudID"] = u?.SCloudID ?? "";
                    return res;

                case "IsExistUser":
                    res["strRet"] = _users.TryGetValue(S(req, "szSerialKey") ?? "", out u) && u.Registered ? "OK|存在|S000" : "NG|不在|S001";
                    return res;

                case "GetUserInfo":
                    _users.TryGetValue(S(req, "szSerialKey") ?? "", out u);
                    res["strRet"] = u != null ? OK : "NG|不在|S001";
                    res["userinfo"] = UserJson(u);
                    return res;

                case "IsExistSCloudUser3":
                    _users.TryGetValue(S(req, "SerialKey") ?? "", out u);
                    if (u != null && string.IsNullOrEmpty(u.Password)) u = null;
                    res["strRet"] = u != null ? OK : "NG|不在|S001";
                    res["SCloudID"] = u?.SCloudID ?? "";
                    res["sServiceEMail"] = u == null ? "" : (string)u.Profile["Mail"] ?? "";
                    res["SerialKeys"] = u?.Serial ?? "";
                    // The registered password, as AddUser sends it (encrypted with its key).
                    res["Password"] = u == null ? "" : Encrypt(u.Password, AddUserKey);
                    return res;

                case "AddUser":
                    {
                        var profile = JObject.Parse(S(req, "userData") ?? "{}");
                        string serial = S(profile, "SerialKey");
                        string password = Decrypt(S(profile, "Password") ?? "", AddUserKey);
                        if (string.IsNullOrEmpty(serial) || password == null)
                        {
                            res["strRet"] = "NG|登録|E001:シリアルナンバーまたはパスワードがありません";
                            return res;
                        }
                        bool exists = _users.TryGetValue(serial, out u);
                        if (S(req, "sAddType") == "更新")
                        {
                            // Joining with the cloud account of another service: its password.
                            if (!exists || string.IsNullOrEmpty(u.SCloudID))
                            {
                                res["strRet"] = "NG|登録|S001";
                                return res;
                            }
                            if (u.Password != password)
                            {
                                res["strRet"] = "NG|登録|S006SC";
                                return res;
                            }
                        }
                        else if (exists && u.Registered)
                        {
                            res["strRet"] = "NG|登録|S007";
                            return res;
                        }
                        else if (password.Length < 6)
                        {
                            res["strRet"] = "NG|登録|S003";
                            return res;
                        }
                        if (!exists)
                        {
                            u = _users[serial] = new User { Serial = serial };
                        }
                        if (string.IsNullOrEmpty(u.SCloudID))
                        {
                            u.SCloudID = string.IsNullOrEmpty(S(req, "szSCloudID")) ? "SC" + (_nextId++).ToString("D6") : S(req, "szSCloudID");
                        }
                        u.Password = password;
                        u.Registered = true;
                        profile.Remove("Password");
                        u.Profile = profile;
                        res["strRet"] = OK;
                        return res;
                    }

                case "Agree3":
                    if (!_users.TryGetValue(S(req, "serialKey") ?? "", out u))
                    {
                        res["strRet"] = "NG|不在|S001";
                        return res;
                    }
                    u.Agreed = S(req, "revision") ?? "";
                    u.Migrated = S(req, "migrate") == "True";
                    res["strRet"] = OK;
                    return res;

                case "GetAgree3":
                    _users.TryGetValue(S(req, "serialKey") ?? "", out u);
                    res["strRet"] = u != null ? OK : "NG|不在|S001";
                    res["szRevData"] = u?.Agreed ?? "";
                    return res;

                case "SendFile":
                    if ((ng = Check(req, out u)) == null)
                    {
                        AddFile(u.Serial, new StoredFile
                        {
                            Product = S(req, "szProductInfo"), Name = S(req, "szFileName"), Path = S(req, "szFilePath"),
                            FileDateTime = req["dtFileDateTime"].ToObject<DateTime>(),
                            Data = Convert.FromBase64String(S(req, "byFileData") ?? ""),
                        });
                    }
                    res["strRet"] = ng ?? OK;
                    return res;

                case "CancelSendFile":
                case "DeleteFile":
                    if ((ng = Check(req, out u)) == null)
                    {
                        int removed = _files.RemoveAll(f => f.Serial == u.Serial && f.File.Product == S(req, "szProductInfo") && f.File.Name == S(req, "szFileName"));
                        ng = removed == 0 && name == "DeleteFile" ? "NG|削除|M007" : null;
                    }
                    res["strRet"] = ng ?? OK;
                    return res;

                case "CheckFileExist":
                    ng = Check(req, out u);
                    res["strRet"] = ng ?? OK;
                    res["strRetExist"] = (ng == null && FilesOf(u, S(req, "szProductInfo")).Any(f => f.Name == S(req, "szFileName"))).ToString();
                    return res;

                case "GetFile":
                    {
                        ng = Check(req, out u);
                        var f = ng == null ? FilesOf(u, S(req, "szProductInfo")).FirstOrDefault(x => x.Name == S(req, "szFileName")) : null;
                        res["strRet"] = ng ?? (f == null ? "NG|取得|M007" : OK);
                        res["byteData"] = Convert.ToBase64String(f?.Data ?? new byte[0]);
                        return res;
                    }

                case "GetFileList":
                case "GetFileListCount":
                    {
                        ng = Check(req, out u);
                        var list = ng == null ? FilesOf(u, S(req, "szProductInfo")).ToList() : new List<StoredFile>();
                        res["strRet"] = ng ?? (list.Count == 0 ? "NG|取得|M007:データがありません" : OK);
                        if (name == "GetFileList")
                        {
                            var en = new CultureInfo("en-US");
                            res["szJson"] = new JArray(list.Select(f => new JObject
                            {
                                ["FileName"] = f.Name,
                                ["FilePath"] = f.Path,
                                ["FileDateTime"] = f.FileDateTime.ToString(en),
                            })).ToString(Formatting.None);
                        }
                        else
                        {
                            res["fileCount"] = list.Count;
                        }
                        return res;
                    }
            }
            return null;
        }

        static string Encrypt(string text, string key)
        {
            using (var aes = new RijndaelManaged { BlockSize = 128, KeySize = 128, Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 })
            {
                var derive = new Rfc2898DeriveBytes(key, Encoding.UTF8.GetBytes("SADB_P@ssword"), 1000);
                aes.Key = derive.GetBytes(16);
                aes.IV = derive.GetBytes(16);
                var data = Encoding.UTF8.GetBytes(text);
                using (var enc = aes.CreateEncryptor())
                {
                    return Convert.ToBase64String(enc.TransformFinalBlock(data, 0, data.Length)).Replace("/", ";");
                }
            }
        }
    }
}
