/*
 * Stand-in for the KTL and minkaku web services that Evnevo.KTLWebAPI.Client (KTLAccess) calls (they
 * cannot be had). Listens on http://127.0.0.1:<port>/; every call is a POST of the client's KTLRequest
 * JSON (KikCd, UserId, Password, Year, UserCode, AgriCode, BranchCode, MemberCode, Sections) with its
 * parameters in the query string:
 *   /ktl/UpdateKTLData                      stores the request as ktl_<kikCd>_<year>_<memberCode>.json
 *   /ktl/GetWktdatalist?year&agriCode&branchCode   the stored members of that agri/branch code
 *   /ktl/GetWktprintdatalist?year&sCode&userId     the stored data of agri code sCode (sent by userId)
 *   /ktl/GetWktPdf3?year&sCode&jCode&userId&checklist   a PDF listing the stored sections of jCode
 *   /minkaku/Member                         stores member_…json; with list=1: the stored members
 *   /minkaku/Ren                            stores ren_…json
 *   /minkaku/Check?year                     checks the login
 *   /minkaku/SubGroup?year                  registers the sub group of the user once (9 when present)
 * JCode = agri code (4 digits) + branch code (3 digits) + member code. Answers carry Code/Message as the
 * client's DTOs read them (Message of the plain results AES-encoded as the client decodes it).
 * Codes: 1 unknown office, 2 wrong user or password, 1100 no data, 1152 bad checklist.
 * The data folder holds users.tsv (kikCd, userId, password per line) and the stored files.
 * Usage: KtlStub <port> <data folder>
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Evnevo.KTLWebAPI.Client.KTLStructs;

namespace KtlStub
{
    [DataContract]
    public class KtlRequest
    {
        [DataMember] public int KikCd { get; set; }
        [DataMember] public string UserId { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public int Year { get; set; }
        [DataMember] public string UserCode { get; set; }
        [DataMember] public int Riyorule { get; set; }
        [DataMember] public int Kojinrule { get; set; }
        [DataMember] public int AgriCode { get; set; }
        [DataMember] public int BranchCode { get; set; }
        [DataMember] public long MemberCode { get; set; }
        [DataMember] public List<KtlSection> Sections { get; set; }
        [DataMember] public string Updatetime { get; set; }
    }

    [DataContract]
    public class KtlSection
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public long Type { get; set; }
        [DataMember] public int Form { get; set; }
        [DataMember] public string Data { get; set; }
    }

    [DataContract]
    class SimpleResult
    {
        [DataMember] public string Code { get; set; }
        [DataMember] public string Message { get; set; }
    }

    [DataContract]
    class MemberData
    {
        [DataMember] public string memberName { get; set; }
        [DataMember] public string memberKana { get; set; }
        [DataMember] public string address1 { get; set; }
        [DataMember] public string address2 { get; set; }
        [DataMember] public int BirthDay { get; set; }
        [DataMember] public string DataID { get; set; }
    }

    public class KtlServer : IDisposable
    {
        static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("Evnevo.KTLWebAPI.Client stand-in"));
        readonly HttpListener _listener = new HttpListener();
        readonly string _folder;

        public KtlServer(int port, string folder)
        {
            _folder = folder;
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: KtlStub <port> <data folder>");
                return 2;
            }

            using (var server = new KtlServer(int.Parse(args[0]), args[1]))
            {
                server.Start();
                Console.WriteLine("KtlStub listening on http://127.0.0.1:" + args[0] + "/ (Ctrl+C stops)");
                Thread.Sleep(Timeout.Infinite);
            }

            return 0;
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        /// <summary>The stored request of a kind ("ktl", "member", "ren"), or null.</summary>
        public KtlRequest Stored(string kind, int kikCd, int year, long memberCode)
        {
            string path = Path.Combine(_folder, $"{kind}_{kikCd}_{year}_{memberCode}.json");
            return File.Exists(path) ? Read<KtlRequest>(File.ReadAllBytes(path)) : null;
        }

        void Serve()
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
                    ctx.Response.StatusCode = 500;
                }

                ctx.Response.Close();
            }
        }

        static T Read<T>(byte[] json) => (T)new DataContractJsonSerializer(typeof(T)).ReadObject(new MemoryStream(json));

        static byte[] Json<T>(T value)
        {
            var ms = new MemoryStream();
            new DataContractJsonSerializer(typeof(T)).WriteObject(ms, value);
            return ms.ToArray();
        }

        static string Encrypt(string text)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(text);
                using (var enc = aes.CreateEncryptor())
                {
                    return Convert.ToBase64String(aes.IV.Concat(enc.TransformFinalBlock(plain, 0, plain.Length)).ToArray());
                }
            }
        }

        static string Now() => DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);

        static string JCode(KtlRequest r) => r.AgriCode.ToString("D4") + r.BranchCode.ToString("D3") + r.MemberCode;

        int Login(KtlRequest r)
        {
            string users = Path.Combine(_folder, "users.tsv");
            var rows = File.Exists(users) ? File.ReadAllLines(users).Select(l => l.Split('\t')).Where(f => f.Length == 3).ToList() : new List<string[]>();
            var office = rows.Where(f => f[0] == r.KikCd.ToString(CultureInfo.InvariantCulture)).ToList();
            if (office.Count == 0)
            {
                return 1;
            }

            return office.Any(f => f[1] == r.UserId && f[2] == r.Password) ? 0 : 2;
        }

        IEnumerable<KtlRequest> All(string kind, int kikCd, int year) =>
            Directory.GetFiles(_folder, $"{kind}_{kikCd}_{year}_*.json").Select(p => Read<KtlRequest>(File.ReadAllBytes(p)));

        void Save(string name, KtlRequest r)
        {
            r.Password = null;
            r.Updatetime = Now();
            File.WriteAllBytes(Path.Combine(_folder, name), Json(r));
        }

        void Handle(HttpListenerContext ctx)
        {
            var body = new MemoryStream();
            ctx.Request.InputStream.CopyTo(body);
            var q = ctx.Request.QueryString;
            string path = ctx.Request.Url.AbsolutePath;
            KtlRequest r;
            try
            {
                r = Read<KtlRequest>(body.ToArray());
            }
            catch (SerializationException)
            {
                ctx.Response.StatusCode = 400;
                return;
            }

            int login = ctx.Request.HttpMethod == "POST" ? Login(r) : -1;
            if (login < 0)
            {
                ctx.Response.StatusCode = 405;
                return;
            }

            int year = q["year"] != null ? int.Parse(q["year"]) : r.Year;
            byte[] answer;
            switch (path)
            {
                case "/ktl/UpdateKTLData":
                case "/minkaku/Ren":
                case "/minkaku/Member" when q["list"] == null:
                    if (login == 0 && r.MemberCode == 0)
                    {
                        login = 1100;
                    }
                    else if (login == 0)
                    {
                        string kind = path == "/ktl/UpdateKTLData" ? "ktl" : path == "/minkaku/Ren" ? "ren" : "member";
                        Save($"{kind}_{r.KikCd}_{r.Year}_{r.MemberCode}.json", r);
                        Console.WriteLine("{0}: stored {1} sections of member {2} ({3}, {4})", path, r.Sections.Count, r.MemberCode, r.KikCd, r.Year);
                    }
                    answer = Json(new SimpleResult { Code = login.ToString(), Message = Encrypt(login == 0 ? $"stored {r.Sections.Count} sections" : "refused") });
                    break;
                case "/minkaku/Check":
                    answer = Json(new SimpleResult { Code = login.ToString(), Message = Encrypt(login == 0 ? $"connected for {year}" : "refused") });
                    break;
                case "/minkaku/SubGroup":
                    string sub = Path.Combine(_folder, $"subgroup_{r.KikCd}_{year}_{r.UserId}.json");
                    if (login == 0 && File.Exists(sub))
                    {
                        login = 9;
                    }
                    else if (login == 0)
                    {
                        Save(Path.GetFileName(sub), r);
                    }
                    answer = Json(new SimpleResult { Code = login.ToString(), Message = Encrypt(login == 0 ? "registered" : login == 9 ? "already registered" : "refused") });
                    break;
                case "/ktl/GetWktdatalist":
                    int agri = int.Parse(q["agriCode"]), branch = int.Parse(q["branchCode"]);
                    answer = Json(new Wktdatalist
                    {
                        Code = login, Message = "",
                        datalist = login != 0 ? null : All("ktl", r.KikCd, year).Where(k => k.AgriCode == agri && k.BranchCode == branch).OrderBy(k => k.MemberCode)
                            .Select(k => new DataList { Code = k.MemberCode.ToString(CultureInfo.InvariantCulture), UpdateTime = k.Updatetime }).ToList(),
                    });
                    break;
                case "/ktl/GetWktprintdatalist":
                    int sCode = int.Parse(q["sCode"]);
                    answer = Json(new Wktprintdatalist
                    {
                        Code = login, Message = "",
                        datalist = login != 0 ? null : All("ktl", r.KikCd, year).Where(k => k.AgriCode == sCode && (string.IsNullOrEmpty(q["userId"]) || k.UserId == q["userId"]))
                            .OrderBy(k => JCode(k), StringComparer.Ordinal).Select(k => new PrintDataList { Code = JCode(k), UpdateTime = k.Updatetime, ErrchkTime = "", InputEndTime = "", TaxFinishTime = "" }).ToList(),
                    });
                    break;
                case "/minkaku/Member":
                    answer = Json(new WktMemberslist
                    {
                        Code = login, Message = "",
                        datalist = login != 0 ? null : All("member", r.KikCd, year).OrderBy(k => k.MemberCode).Select(k =>
                        {
                            var m = Read<MemberData>(Encoding.UTF8.GetBytes(k.Sections.First(s => s.Name == "MAUpdateMemberInfo").Data));
                            return new MembersDataList
                            {
                                Code = JCode(k), Name = m.memberName, Kana = m.memberKana, birthday = m.BirthDay.ToString(CultureInfo.InvariantCulture),
                                Addr1 = m.address1, Addr2 = m.address2, DataID = m.DataID, UpdateTime = k.Updatetime, ErrchkTime = "", InputEndTime = "", TaxFinishTime = "",
                            };
                        }).ToList(),
                    });
                    break;
                case "/ktl/GetWktPdf3":
                    string checklist = q["checklist"] ?? "";
                    var found = login != 0 ? null : All("ktl", r.KikCd, year).FirstOrDefault(k => k.AgriCode == int.Parse(q["sCode"]) && JCode(k) == q["jCode"]);
                    int code = login != 0 ? login : checklist.Length == 0 || checklist.Any(c => c != '0' && c != '1') ? 1152 : found == null ? 1100 : 0;
                    answer = Json(new WktPdfResult { Code = code, Message = "", Result = code != 0 ? null : Pdf(year, q["jCode"], found) });
                    break;
                default:
                    ctx.Response.StatusCode = 404;
                    return;
            }

            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = answer.Length;
            ctx.Response.OutputStream.Write(answer, 0, answer.Length);
        }

        /// <summary>A one-page PDF listing the stored sections, sent in two parts.</summary>
        static List<byte[]> Pdf(int year, string jCode, KtlRequest k)
        {
            var lines = new[] { $"KTL {year} {jCode}" }.Concat(k.Sections.Select(s => s.Name)).ToList();
            string text = "BT /F1 10 Tf 40 800 Td 14 TL " + string.Join(" ", lines.Select(l => "(" + l + ") '")) + " ET";
            var objs = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                $"<< /Length {text.Length} >>\nstream\n{text}\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
            };
            var sb = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objs.Length; i++)
            {
                offsets.Add(sb.Length);
                sb.Append($"{i + 1} 0 obj\n{objs[i]}\nendobj\n");
            }
            int xref = sb.Length;
            sb.Append($"xref\n0 {objs.Length + 1}\n0000000000 65535 f \n");
            offsets.ForEach(o => sb.Append(o.ToString("D10") + " 00000 n \n"));
            sb.Append($"trailer\n<< /Size {objs.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            byte[] pdf = Encoding.ASCII.GetBytes(sb.ToString());
            int half = pdf.Length / 2;
            return new List<byte[]> { pdf.Take(half).ToArray(), pdf.Skip(half).ToArray() };
        }
    }
}
