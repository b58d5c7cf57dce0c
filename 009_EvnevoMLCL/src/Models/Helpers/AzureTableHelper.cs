/*
 * Sends several JSON entities to Azure Table Storage as one multipart/mixed $batch POST and
 * returns the HTTP status code. BatchInsert builds the URIs and times the call.
 * GetBatchInsertResponse sets the headers, then writes the body that EncodeBatchInsertBody
 * assembles with the nested MemoryStream subclass. Error responses from the service are logged and
 * their status code is returned, while failures with no response, and any other exception, are
 * traced and rethrown. URIs are cut at the first '?' before logging.
 */
using Evnevo.MLCL.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace Evnevo.MLCL.Models.Helpers
{
    class AzureTableHelper
    {
        public AzureTableHelper()
        {
        }

        /// <summary>
        /// 同一パーティションの複数Entityをまとめて追加。
        /// </summary>
        /// <param name="storageAccount">StorageAccount名</param>
        /// <param name="sasToken">SharedAccessSignature(SAS)トークン</param>
        /// <param name="tableName">テーブル名</param>
        /// <param name="entities">JSOn文字列のEntities</param>
        /// <returns>HTTPステータスコード</returns>
        public int BatchInsert(string storageAccount, string sasToken, string tableName, IEnumerable<string> entities)
        {
            var batchUri = string.Format("https://{0}.table.core.windows.net/$batch/{1}",
                                         storageAccount, sasToken);
            // This URI is never requested directly; it is written into every inner POST line of
            // the batch body.
            var tableUri = string.Format("https://{0}.table.core.windows.net/{1}",
                                         storageAccount, tableName);
            var logUri = RemoveQuery(batchUri);

            // The stopwatch spans building, sending and reading the response, and each exit path
            // stops it and calls TraceApi once.
            Stopwatch watch = new Stopwatch();
            watch.Start();

            try
            {
                // HttpWebRequest.GetResponse throws WebException for error status codes, so those
                // cases arrive in the catch block below.
                using (HttpWebResponse responce = this.GetBatchInsertResponse(batchUri, tableUri, entities))
                using (StreamReader sr = new StreamReader(responce.GetResponseStream()))
                {
                    // 戻り値Entityは不要だが、Responceを読み込んでセッション切断回避
                    sr.ReadToEnd();

                    watch.Stop();
                    Logging.TraceApi("BatchInsert", watch.Elapsed, logUri);

                    Logging.Info("HttpStatusCode={0}", (int)responce.StatusCode);

                    var builder = new StringBuilder();
                    // Each header name is written with all its values joined by ", ", one header
                    // per line.
                    foreach (var key in responce.Headers.Keys)
                    {
                        builder.AppendFormat("{0}: {1}", key, string.Join(", ", responce.Headers.GetValues((string)key)));
                        builder.AppendLine();
                    }

                    Logging.Info("HttpWebResponseHeader={0}", builder.ToString());

                    return (int)responce.StatusCode;
                }
            }
            catch (WebException e)
            {
                // Response is null when no HTTP response arrived, for example on a failed
                // connection or a timeout.
                var responce = e.Response as HttpWebResponse;

                // Responceエラーなし？ 通信経路上のエラー。
                if (responce == null)
                {
                    watch.Stop();
                    Logging.TraceApi("BatchInsert", watch.Elapsed, logUri);
                    throw;
                }

                // Responceエラーありの場合はレスポンス情報を出力。
                using (StreamReader sr = new StreamReader(responce.GetResponseStream()))
                {
                    var responceString = sr.ReadToEnd();

                    watch.Stop();
                    // Unlike the other paths, this trace logs the response URI, cut at '?', rather
                    // than logUri.
                    Logging.TraceApi("BatchInsert", watch.Elapsed, RemoveQuery(responce.ResponseUri.AbsoluteUri));

                    Logging.Error("HttpStatusCode={0}", (int)responce.StatusCode);

                    var builder = new StringBuilder();
                    foreach (var key in responce.Headers.Keys)
                    {
                        builder.AppendFormat("{0}: {1}", key, string.Join(", ", responce.Headers.GetValues((string)key)));
                        builder.AppendLine();
                    }

                    Logging.Info("HttpWebResponseHeader={0}", builder.ToString());
                    Logging.Error("HttpWebResponseBody={0}", Regex.Unescape(responceString));
                    Logging.Error(e, "A System.Net.WebException occured.");
                }

                // HTTP errors are reported through the return value, not an exception, so callers
                // must check the code.
                return (int)responce.StatusCode;
            }
            catch
            {
                // Any non-WebException failure is traced and then rethrown unchanged.
                watch.Stop();
                Logging.TraceApi("BatchInsert", watch.Elapsed, logUri);
                throw;
            }
        }

        private static string RemoveQuery(string uri)
        {
            if (uri == null)
            {
                return uri;
            }

            int index = uri.IndexOf('?');
            return index < 0 ? uri : uri.Substring(0, index);
        }

        /// <summary>
        /// The caller owns the returned response and must dispose it, as BatchInsert does with
        /// using.
        /// </summary>
        private HttpWebResponse GetBatchInsertResponse(string batchUri, string tableUri, IEnumerable<string> entities)
        {
            var helper = new HttpWebRequestHelper();

            // WebRequest生成
            var request = helper.Create(batchUri);
            request.Method = "POST";
            // The version and DataServiceVersion headers select the service API and the OData
            // level that the body format relies on.
            request.Headers.Add("x-ms-version", "2016-05-31");
            request.Headers.Add("Accept-Charset", "UTF-8");
            request.Headers.Add("DataServiceVersion", "3.0;");
            request.Headers.Add("MaxDataServiceVersion", "3.0;NetFx");

            // ボディ作成
            var batchBoundary = string.Format("batch_{0}", Guid.NewGuid());
            byte[] body = this.EncodeBatchInsertBody(tableUri, batchBoundary, entities);

            // This boundary must match the one written into the body, and ContentLength is set
            // before the request stream is opened.
            request.ContentType = string.Format("multipart/mixed; boundary={0}", batchBoundary);
            request.ContentLength = body.Length;

            Logging.Info("HttpWebRequestUri={0}", RemoveQuery(request.RequestUri.AbsoluteUri));
            Logging.Info("HttpWebRequestMethod={0}", request.Method);
            StringBuilder logbuilder = new StringBuilder();
            foreach (var key in request.Headers.Keys)
            {
                logbuilder.AppendFormat("{0}: {1}", key, string.Join(", ", request.Headers.GetValues((string)key)));
                logbuilder.AppendLine();
            }
            Logging.Info("HttpWebRequestHeader={0}", logbuilder.ToString());

            // The whole body is written and the stream closed before GetResponse, which then sends
            // the request.
            using (var rStream = request.GetRequestStream())
            {
                rStream.Write(body, 0, body.Length);
                rStream.Flush();
                rStream.Close();
            }

            // 通信実行
            var response = request.GetResponse() as HttpWebResponse;

            return response;
        }

        /// <summary>
        /// Builds one batch part that holds a single changeset, with one application/http POST part
        /// per entity. With no entities, the boundaries and headers are still written, but no POST
        /// parts.
        /// </summary>
        private byte[] EncodeBatchInsertBody(string tableUri, string batchBoundary, IEnumerable<string> entities)
        {
            byte[] body = null;

            // The changeset gets its own boundary, distinct from the batch boundary, because it is
            // a multipart body nested inside the batch.
            var changesetBoundary = string.Format("changeset_{0}", Guid.NewGuid());
            using (var rStream = new BatchRequestBodyStream())
            {
                rStream.WriteBoundary(batchBoundary);
                rStream.WriteHeader("Content-Type", string.Format("multipart/mixed; boundary={0}", changesetBoundary));
                rStream.WriteLine();

                foreach (var entity in entities)
                {
                    rStream.WriteBoundary(changesetBoundary);
                    rStream.WriteHeader("Content-Type", "application/http");
                    rStream.WriteHeader("Content-Transfer-Encoding", "binary");
                    rStream.WriteLine();

                    rStream.WriteLine("POST {0} HTTP/1.1", tableUri);
                    rStream.WriteHeader("Content-Type", "application/json");
                    rStream.WriteHeader("Accept", "application/json;odata=minimalmetadata");
                    // return-no-content asks the service to omit each inserted entity from the
                    // response.
                    rStream.WriteHeader("Prefer", "return-no-content");
                    rStream.WriteHeader("DataServiceVersion", "3.0;");
                    rStream.WriteLine();

                    // Entity strings are copied as raw UTF-8 bytes without validation, so each
                    // must already be a valid JSON entity.
                    byte[] buffer = Encoding.UTF8.GetBytes(entity);
                    rStream.Write(buffer, 0, buffer.Length);
                    rStream.WriteLine();
                }
                rStream.WriteLine();

                // The inner changeset must be closed before the outer batch, or the nested
                // multipart structure is malformed.
                rStream.WriteEndBoundary(changesetBoundary);
                rStream.WriteEndBoundary(batchBoundary);

                // ToArray copies every byte written, whatever the stream's current Position.
                body = rStream.ToArray();
            }

            return body;
        }

        /// <summary>
        /// A MemoryStream with text helpers that write UTF-8 and end lines with
        /// Environment.NewLine, which depends on the platform.
        /// </summary>
        private class BatchRequestBodyStream : MemoryStream
        {
            public void WriteBoundary(string boundary)
            {
                this.WriteLine("--{0}", boundary);
            }

            public void WriteEndBoundary(string boundary)
            {
                this.WriteLine("--{0}--", boundary);
            }

            public void WriteHeader(string name, string value)
            {
                this.WriteLine("{0}: {1}", name, value);
            }

            public void Write(string text)
            {
                byte[] buffer = Encoding.UTF8.GetBytes(text);
                Write(buffer, 0, buffer.Length);
            }

            public void WriteLine()
            {
                Write(Environment.NewLine);
            }

            public void WriteLine(string format, params string[] args)
            {
                // The newline is added to the format before string.Format runs, so any braces in
                // the format are treated as placeholders.
                Write(string.Format(format + Environment.NewLine, args));
            }
        }
    }
}
