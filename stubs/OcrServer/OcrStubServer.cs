// Stand-in for the OCR server that OCRClient's OcrApiClient calls: a small HttpListener server on
// 127.0.0.1. It is not the real service and recognizes nothing: the document kind and the values
// come from a fixture, <fixture folder>/<kind>.json, chosen by the first uploaded file's name
// (a file "aoshin_p1.png" takes aoshin.json). What it does for real:
//   POST /ocr (multipart/form-data, parts with a filename) stores the files under
//     <data folder>/requests/<new request id>/ and answers the fixture's OCR JSON with that requestId,
//     the uploaded files as "files" (PNG width and height read from the file) and the fixture's boxes
//     moved onto them: the fixture's n-th file record names the page that becomes the n-th upload.
//     No file: 400; no fixture for the name: 422.
//   PUT /requests/<id>/corrected stores the body (which must be JSON, else 400) as corrected.json.
//   GET /requests/<id>/files lists the stored files' paths (JSON array).
//   An unknown request id: 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace OcrServer
{
    public class OcrStubServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly string _fixtureDir;
        readonly string _requestsDir;

        public int Port { get; }
        public Action<string> Log { get; set; } = s => { };

        public OcrStubServer(string fixtureDir, string dataDir, int port)
        {
            _fixtureDir = fixtureDir;
            _requestsDir = Path.Combine(dataDir, "requests");
            Directory.CreateDirectory(_requestsDir);
            Port = port;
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

        /// <summary>The folder a request's files and corrected.json are stored in.</summary>
        public string RequestDir(Guid id) => Path.Combine(_requestsDir, id.ToString());

        void OnContext(IAsyncResult ar)
        {
            HttpListenerContext ctx;
            try { ctx = _listener.EndGetContext(ar); } catch (Exception) { return; }
            try { _listener.BeginGetContext(OnContext, null); } catch (Exception) { }
            try { Handle(ctx); }
            catch (Exception ex)
            {
                Log("error: " + ex);
                Reply(ctx, 500, "text/plain", ex.Message);
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            var method = ctx.Request.HttpMethod;
            var path = ctx.Request.Url.AbsolutePath.Trim('/');
            Log(method + " /" + path);
            if (method == "POST" && path == "ocr")
            {
                Ocr(ctx);
                return;
            }
            var m = Regex.Match(path, @"^requests/([^/]+)/(corrected|files)$");
            if (!m.Success)
            {
                Reply(ctx, 404, "text/plain", "not found");
                return;
            }
            if (!Guid.TryParse(m.Groups[1].Value, out var id) || !Directory.Exists(RequestDir(id)))
            {
                Reply(ctx, 404, "text/plain", "unknown request " + m.Groups[1].Value);
                return;
            }
            if (method == "PUT" && m.Groups[2].Value == "corrected")
            {
                string body;
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                try { JToken.Parse(body); }
                catch (JsonException ex)
                {
                    Reply(ctx, 400, "text/plain", "not JSON: " + ex.Message);
                    return;
                }
                File.WriteAllText(Path.Combine(RequestDir(id), "corrected.json"), body, new UTF8Encoding(false));
                Reply(ctx, 204, null, null);
            }
            else if (method == "GET" && m.Groups[2].Value == "files")
            {
                var result = JObject.Parse(File.ReadAllText(Path.Combine(RequestDir(id), "result.json")));
                var paths = result["files"].Select(f => Path.Combine(RequestDir(id), (string)f["filename"]));
                Reply(ctx, 200, "application/json", new JArray(paths).ToString());
            }
            else
                Reply(ctx, 405, "text/plain", "method not allowed");
        }

        void Ocr(HttpListenerContext ctx)
        {
            var uploads = ReadFiles(ctx.Request);
            if (uploads.Count == 0)
            {
                Reply(ctx, 400, "text/plain", "no files");
                return;
            }
            var fixturePath = Directory.GetFiles(_fixtureDir, "*.json")
                .FirstOrDefault(f => uploads[0].Name.StartsWith(Path.GetFileNameWithoutExtension(f), StringComparison.OrdinalIgnoreCase));
            if (fixturePath == null)
            {
                Reply(ctx, 422, "text/plain", "no fixture for " + uploads[0].Name);
                return;
            }

            var id = Guid.NewGuid();
            var dir = RequestDir(id);
            Directory.CreateDirectory(dir);
            var result = JObject.Parse(File.ReadAllText(fixturePath));
            var pages = (result["files"] as JArray ?? new JArray()).Select(f => (string)f["filename"]).ToList();
            var files = new JArray();
            var rename = new Dictionary<string, string>();
            for (var i = 0; i < uploads.Count; i++)
            {
                var (name, data) = uploads[i];
                File.WriteAllBytes(Path.Combine(dir, name), data);
                var (width, height) = PngSize(data);
                files.Add(new JObject { ["type"] = "file", ["filename"] = name, ["width"] = width, ["height"] = height });
                if (i < pages.Count) rename[pages[i]] = name;
            }
            var boxes = new JArray((result["boxes"] as JArray ?? new JArray())
                .Where(b => rename.ContainsKey((string)b["filename"] ?? ""))
                .Select(b => { b["filename"] = rename[(string)b["filename"]]; return b; }).ToList());
            result["requestId"] = id.ToString();
            result["files"] = files;
            result["boxes"] = boxes;
            var json = result.ToString();
            File.WriteAllText(Path.Combine(dir, "result.json"), json, new UTF8Encoding(false));
            Log("request " + id + ": " + string.Join(", ", uploads.Select(u => u.Name)) + " as " + Path.GetFileName(fixturePath));
            Reply(ctx, 200, "application/json", json);
        }

        /// <summary>The parts of a multipart/form-data body that carry a file name.</summary>
        static List<(string Name, byte[] Data)> ReadFiles(HttpListenerRequest request)
        {
            var files = new List<(string, byte[])>();
            var bm = Regex.Match(request.ContentType ?? "", @"boundary=""?([^"";]+)""?");
            if (!bm.Success) return files;
            byte[] body;
            using (var ms = new MemoryStream())
            {
                request.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }
            var boundary = Encoding.ASCII.GetBytes("--" + bm.Groups[1].Value);
            var pos = IndexOf(body, boundary, 0);
            while (pos >= 0)
            {
                var start = pos + boundary.Length;
                if (start + 1 < body.Length && body[start] == '-' && body[start + 1] == '-') break;
                var headerEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
                var next = headerEnd < 0 ? -1 : IndexOf(body, boundary, headerEnd + 4);
                if (next < 0) break;
                var headers = Encoding.UTF8.GetString(body, start, headerEnd - start);
                var star = Regex.Match(headers, @"filename\*=(?:utf-8|UTF-8)''([^;\r\n]+)");
                var plain = Regex.Match(headers, @"filename=""?([^"";\r\n]+)""?");
                var name = star.Success ? Uri.UnescapeDataString(star.Groups[1].Value) : plain.Success ? plain.Groups[1].Value : null;
                if (!string.IsNullOrEmpty(name))
                {
                    var data = new byte[next - 2 - (headerEnd + 4)];
                    Array.Copy(body, headerEnd + 4, data, 0, data.Length);
                    files.Add((Path.GetFileName(name), data));
                }
                pos = next;
            }
            return files;
        }

        static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (var i = from; i <= data.Length - pattern.Length; i++)
            {
                var j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j]) j++;
                if (j == pattern.Length) return i;
            }
            return -1;
        }

        /// <summary>Width and height from a PNG's IHDR chunk; null for anything else.</summary>
        static (int?, int?) PngSize(byte[] data)
        {
            if (data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return (null, null);
            int BigEndian(int at) => (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
            return (BigEndian(16), BigEndian(20));
        }

        static void Reply(HttpListenerContext ctx, int status, string contentType, string body)
        {
            ctx.Response.StatusCode = status;
            if (body != null)
            {
                var bytes = Encoding.UTF8.GetBytes(body);
                ctx.Response.ContentType = contentType + "; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            ctx.Response.Close();
        }
    }
}
