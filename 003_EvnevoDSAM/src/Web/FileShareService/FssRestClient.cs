/*
 * Posts a serialized object as JSON over HttpWebRequest and turns the reply into an FssRestReturn.
 * Both public methods go through Send, which writes the body, records the HTTP status in the
 * result and returns the response even for HTTP error codes. Post then parses the body as an
 * FssRestReturn, while PostDownloadFile saves a successful body into a fresh temporary folder. The
 * caller of Send owns the response, and both public methods dispose it with using.
 */
using Evnevo.DSAM.Utilities;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Evnevo.DSAM.Web.FileShareService {
    /// <summary>
    /// ファイル交換システム（FSS）REST クライアント
    /// JSON を POST し、HTTP ステータスを FssRestReturn.StatusCode に返します。
    /// </summary>
    internal class FssRestClient {
        /// <summary>
        /// JSON を送信し、応答（errCode, errMessage, result）を受け取ります。
        /// </summary>
        /// <param name="url">送信先</param>
        /// <param name="param">送信パラメータ</param>
        /// <param name="result">実行結果</param>
        public void Post<T>(string url, T param, out FssRestReturn result) {
            result = new FssRestReturn();
            using (var response = this.Send(url, param, result)) {
                if (response == null) {
                    return;
                }
                using (var stream = response.GetResponseStream()) {
                    var body = ReadAll(stream);
                    var json = Encoding.UTF8.GetString(body);
                    // An empty body leaves the fresh result in place, with only the StatusCode
                    // that Send filled in.
                    if (string.IsNullOrEmpty(json)) {
                        return;
                    }
                    var r = JsonUtil.Deserialize<FssRestReturn>(json);
                    // The parsed object replaces result, so the HTTP status is copied onto it
                    // first; otherwise StatusCode would hold only what the JSON body carried.
                    r.StatusCode = result.StatusCode;
                    result = r;
                }
            }
        }

        /// <summary>
        /// JSON を送信し、応答のファイルを一時フォルダへ保存します。
        /// </summary>
        /// <param name="url">送信先</param>
        /// <param name="param">送信パラメータ</param>
        /// <param name="result">実行結果</param>
        /// <param name="filePath">保存したファイルのパス（失敗時は null）</param>
        public void PostDownloadFile<T>(string url, T param, out FssRestReturn result, out string filePath) {
            filePath = null;
            result = new FssRestReturn();
            using (var response = this.Send(url, param, result)) {
                if (response == null) {
                    return;
                }
                // Only 2xx statuses are saved; a 404, for example, returns with filePath null and
                // only StatusCode set.
                if (result.StatusCode < 200 || 300 <= result.StatusCode) {
                    return;
                }
                var fileName = GetFileName(response.Headers["Content-Disposition"]);
                // Each download gets a new folder named by a GUID in "N" form (32 hex digits, no
                // hyphens), so two files with the same name cannot overwrite each other.
                var dir = Path.Combine(Path.GetTempPath(), "Fss", Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dir);
                var path = Path.Combine(dir, fileName);
                using (var stream = response.GetResponseStream())
                using (var file = File.Create(path)) {
                    stream.CopyTo(file);
                }
                result.ErrCode = 0;
                result.Result = fileName;
                filePath = path;
            }
        }

        /// <summary>
        /// 送信し、応答を返します。HTTP エラーの応答もそのまま返します。
        /// </summary>
        private HttpWebResponse Send<T>(string url, T param, FssRestReturn result) {
            var body = JsonUtil.SerializeToByteArray(param);
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/json; charset=utf-8";
            request.Timeout = (int)ConfigHelper.Default.Timeout.TotalMilliseconds;
            request.ContentLength = body.Length;
            using (var stream = request.GetRequestStream()) {
                stream.Write(body, 0, body.Length);
            }

            HttpWebResponse response;
            try {
                response = (HttpWebResponse)request.GetResponse();
            } catch (WebException ex) {
                // A WebException with a response means the server answered with an HTTP error,
                // which is returned so the caller can read it; one without a response, such as a
                // timeout or connection failure, is rethrown.
                response = ex.Response as HttpWebResponse;
                if (response == null) {
                    throw;
                }
            }
            result.StatusCode = (int)response.StatusCode;
            return response;
        }

        private static string GetFileName(string contentDisposition) {
            const string key = "filename=";
            if (!string.IsNullOrEmpty(contentDisposition)) {
                var i = contentDisposition.IndexOf(key, StringComparison.OrdinalIgnoreCase);
                if (0 <= i) {
                    // For example, attachment; filename="a%20b.txt" gives a%20b.txt after cutting
                    // at ';' and trimming the quotes, then a b.txt after unescaping.
                    // Path.GetFileName then drops any directory part, so the file stays inside the
                    // new folder.
                    var name = contentDisposition.Substring(i + key.Length).Split(';')[0].Trim().Trim('"');
                    name = Path.GetFileName(Uri.UnescapeDataString(name));
                    if (name.Length != 0) {
                        return name;
                    }
                }
            }
            // This fallback is used when the header is missing, has no filename=, or leaves an
            // empty name.
            return "download.dat";
        }

        private static byte[] ReadAll(Stream stream) {
            using (var ms = new MemoryStream()) {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
