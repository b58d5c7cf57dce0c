/*
 * Sends POST requests to the WebAPI synchronously over one shared HttpClient and turns each
 * outcome into a RestReturnWithProtect. The Post methods serialize the parameter, pass a request
 * factory to SendAsync and block on it through RunSync. SendAsync builds a fresh request for each
 * attempt and applies a per-attempt timeout. When the call allows it, SendAsync retries transient
 * statuses and socket failures with doubling waits, then hands the body to a JSON or raw-frame
 * reader. GetHttpClient keeps one static client under a lock and rebuilds it when the settings
 * captured by BuildClientKey change. Timeouts, name lookup failures and HTTP error statuses become
 * return values; other exceptions, such as exhausted transient failures or malformed raw frames,
 * reach the caller.
 */
using Newtonsoft.Json;
using Evnevo.VCAM.ComDef;
using Evnevo.VCAM.Extensions;
using Evnevo.VCAM.Log;
using Evnevo.VCAM.Web.Result;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace Evnevo.VCAM.Web.Client
{
    // メインからの呼出しタイミングで生成しかつある程度使いまわす事
    internal class RestClient
    {
        // WebAPI通信を行うHttpClient
        // WebAPIごとに静的キャッシュすると接続が帯域が取れず遅くなるため、一本のHTTP接続を使いまわす
        private const int RetryBaseWaitMs = 1000;

        /// <summary>
        /// Upper bound for the JSON part of a raw frame: 16 * 1024 * 1024 = 16,777,216 bytes. A
        /// larger or non-positive length is rejected before any buffer is allocated.
        /// </summary>
        private const int MaxRawHeaderLength = 16 * 1024 * 1024;

        /// <summary>
        /// Content-Type that marks a raw-frame response; it is also sent as the Content-Type of
        /// file uploads.
        /// </summary>
        private const string RawFrameMediaType = "application/octet-stream";

        /// <summary>
        /// Guards _client and _clientKey together, so concurrent callers see a matching pair and
        /// only one client is built per settings change.
        /// </summary>
        private static readonly object _clientLock = new object();

        /// <summary>
        /// Shared by every RestClient instance and every call; replaced by a new client when the
        /// settings key changes.
        /// </summary>
        private static HttpClient _client = null;

        /// <summary>
        /// The BuildClientKey snapshot that _client was built with.
        /// </summary>
        private static string _clientKey = null;

        public RestClient()
        { }

        #region 送受信

        /// <summary>
        /// Serializes param and passes the string through EncryptPassProtect before sending it as a
        /// text/plain body. The same string is written to the debug log. The call retries only when
        /// retryable is true.
        /// </summary>
        protected void Post<TParam>(string strUri
                                , TParam param
                                , out RestReturnWithProtect restRet
                                , bool retryable = false)
        {
            string body = param.SerializeToString().EncryptPassProtect();

            restRet = RunSync(() => SendAsync(() => CreateTextRequest(strUri, null, body), body, retryable));
        }

        // 生バイナリ応答を要求するPost。サーバー側がMODバック新版(RawTransfer)の場合のみ生バイナリで返る。
        // 旧版は従来どおりのJSONで返るため、応答のContent-Typeで形式を判別し、後方互換を保つ。
        protected void PostRaw<TParam>(string strUri
                                , TParam param
                                , out RestReturnWithProtect restRet
                                , bool retryable = false)
        {
            string body = param.SerializeToString().EncryptPassProtect();

            // RawBody of the result is filled only when the raw-frame path is taken.
            restRet = RunSync(() => SendAsync(() => CreateTextRequest(strUri, null, body), body, retryable, rawBody: true));
        }

        /// <summary>
        /// Sends the file at filePath as the body and puts the protected parameter in the query
        /// string under qryKey. File uploads are never retried, and logBody is null, so the request
        /// is logged without a body.
        /// </summary>
        protected void PostUploadFile<TParam>(string strUri
                                , TParam param
                                , string qryKey
                                , string filePath
                                , out RestReturnWithProtect restRet)
        {
            string parameter = param.SerializeToString().EncryptPassProtect();

            // ParseQueryString on an empty string yields a collection whose ToString URL-encodes
            // keys and values, so the protected string can travel in the query.
            NameValueCollection qry = HttpUtility.ParseQueryString(string.Empty);

            qry.Add(qryKey, parameter);

            string query = qry.ToString();

            restRet = RunSync(() => SendAsync(() => CreateFileRequest(strUri, query, filePath), null, false));
        }

        /// <summary>
        /// Same as Post, but without EncryptPassProtect and without retries.
        /// </summary>
        protected void PostNotProtect<TParam>(string strUri
                                    , TParam param
                                    , out RestReturnWithProtect restRet)
        {
            string body = param.SerializeToString();
            restRet = RunSync(() => SendAsync(() => CreateTextRequest(strUri, null, body), body, false));
        }

        /// <summary>
        /// Blocks the calling thread until the async send finishes. Task.Run starts the work on the
        /// thread pool, so together with ConfigureAwait(false) no continuation waits on the
        /// caller's synchronization context. GetAwaiter().GetResult() rethrows the original
        /// exception rather than an AggregateException.
        /// </summary>
        private static T RunSync<T>(Func<Task<T>> func)
        {
            return Task.Run(func).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Sends one logical request, retrying where allowed, and returns either the parsed body or
        /// an error return. requestFactory is called once per attempt because an HttpRequestMessage
        /// cannot be sent twice. When logBody is not null, it is logged as the body.
        /// </summary>
        private static async Task<RestReturnWithProtect> SendAsync(Func<HttpRequestMessage> requestFactory, string logBody, bool retryable, bool rawBody = false)
        {
            // Example: retryable with RetryCount 2 gives 3 attempts. A negative RetryCount is
            // clamped to 0, giving 1 attempt, and retryable false always gives 1.
            var maxAttempts = 1;
            if (retryable)
            {
                maxAttempts += Math.Max(0, Env.EnvFacade.Inst.ModConf.RetryCount);
            }

            var attempt = 1;
            while (true)
            {
                // A fresh token for each attempt gives every attempt the full WebRequestTimeout,
                // covering the send, the headers and the body read. Only this token times out,
                // because HttpClient.Timeout is infinite. A missing upload file makes
                // requestFactory throw here, before the try, so that exception reaches the caller.
                using (var cts = new CancellationTokenSource(Env.EnvFacade.Inst.ModConf.WebRequestTimeout))
                using (var request = requestFactory())
                {
                    if (logBody == null)
                    {
                        request.WriteRequestDebugLog();
                    }
                    else
                    {
                        request.WriteRequestDebugLog(logBody);
                    }

                    try
                    {
                        // ResponseHeadersRead completes once the headers arrive, leaving the body
                        // to be streamed by the readers below.
                        using (var response = await GetHttpClient().SendAsync(request
                                                                            , HttpCompletionOption.ResponseHeadersRead
                                                                            , cts.Token).ConfigureAwait(false))
                        {
                            // Every non-success status is logged. 408, 429, 502, 503 and 504 are
                            // retried while attempts remain; any other status, or a failure on the
                            // last attempt, becomes a protocol error return.
                            if (!response.IsSuccessStatusCode)
                            {
                                response.WriteResponseDebugLog();

                                if (attempt < maxAttempts && IsTransientStatusCode(response.StatusCode))
                                {
                                    // attempt is incremented here, and continue skips the
                                    // increment at the loop end, so each retry is counted once.
                                    await WaitBeforeRetryAsync(attempt, $"HTTP {(int)response.StatusCode}").ConfigureAwait(false);
                                    attempt++;
                                    continue;
                                }

                                return CreateProtocolErrorReturn(response);
                            }

                            // 生バイナリ応答の要求時に未対応サーバー等がJSONを返した場合はJSONにフォールバックする。
                            // JSONとして読み取ると暗号化文字列がバイナリ化やBase64復号で破壊されるため、応答形式を先に判別する。
                            if (rawBody && !IsRawFrameResponse(response))
                            {
                                Logging.Warn("生バイナリ応答を要求したがContent-Typeが{0}のため、従来のJSON形式として読み取る(サーバー側がRawTransfer未対応の可能性)", GetMediaType(response));
                                rawBody = false;
                            }

                            // 本文読み取り中もタイムアウトで応答を破棄し、読み取りを中断する
                            using (cts.Token.Register(() => response.Dispose()))
                            {
                                // If the timeout fires mid-read, disposing the response makes the
                                // pending read throw, and the cts.IsCancellationRequested filter
                                // below maps that exception to eTimeOut.
                                return rawBody
                                    ? await ReadRawRestReturnAsync(response).ConfigureAwait(false)
                                    : await ReadRestReturnAsync(response).ConfigureAwait(false);
                            }
                        }
                    }
                    catch (OperationCanceledException ex)
                    {
                        // タイムアウトは冪等でないためリトライしない
                        return CreateManualErrorReturn(KCAMErrCode.eTimeOut, ex.Message);
                    }
                    catch (Exception ex) when (cts.IsCancellationRequested)
                    {
                        // 本文読み取り中のタイムアウト(応答破棄による例外)
                        return CreateManualErrorReturn(KCAMErrCode.eTimeOut, ex.Message);
                    }
                    catch (HttpRequestException ex) when (IsNameResolutionFailure(ex))
                    {
                        // Host lookup failures map to eHttpNotFound with no retry. This filter is
                        // tested before the transient one, so such an exception never reaches the
                        // retry path.
                        return CreateManualErrorReturn(KCAMErrCode.eHttpNotFound, ex.Message);
                    }
                    catch (HttpRequestException ex) when (IsTransientException(ex))
                    {
                        // On the last attempt the exception is rethrown and reaches the Post
                        // caller through RunSync.
                        if (attempt >= maxAttempts)
                        {
                            throw;
                        }

                        // After the wait, control leaves the using blocks, disposing this
                        // attempt's token and request, and the increment below starts the next
                        // attempt.
                        await WaitBeforeRetryAsync(attempt, ex.Message).ConfigureAwait(false);
                    }
                }

                attempt++;
            }
        }

        /// <summary>
        /// Logs the attempt number, the wait and the reason. The delay is not tied to the request
        /// token, so it is never cut short by a timeout.
        /// </summary>
        private static async Task WaitBeforeRetryAsync(int attempt, string reason)
        {
            // 1回目の待機=RetryBaseWaitMs、以降は2倍ずつ(1秒, 2秒, 4秒...)
            var waitMs = RetryBaseWaitMs * (int)Math.Pow(2, attempt - 1);
            Logging.Info("WebAPI再試行 {0}回目 待機{1}ms 理由={2}"
                        , attempt
                        , waitMs
                        , reason);
            await Task.Delay(waitMs).ConfigureAwait(false);
        }

        /// <summary>
        /// Deserializes the JSON straight from the stream without first reading it into a string.
        /// An empty body deserializes to null and is replaced by an empty return, so callers always
        /// get an object whose StatusCode is the HTTP status.
        /// </summary>
        private static async Task<RestReturnWithProtect> ReadRestReturnAsync(HttpResponseMessage response)
        {
            using (var resStr = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
            using (StreamReader sr = new StreamReader(resStr))
            using (JsonTextReader jtr = new JsonTextReader(sr))
            {
                var jsonSerializer = new JsonSerializer();
                var ret = jsonSerializer.Deserialize<RestReturnWithProtect>(jtr);
                if (ret == null)
                {
                    ret = new RestReturnWithProtect();
                }
                ret.StatusCode = (int)response.StatusCode;
                return ret;
            }
        }

        // 応答のContent-Typeが生バイナリ応答かどうか
        private static bool IsRawFrameResponse(HttpResponseMessage response)
        {
            // Compares only the media type, ignoring case and parameters such as charset. A
            // response without a Content-Type gives the empty string and is read as JSON.
            return string.Equals(GetMediaType(response), RawFrameMediaType, StringComparison.OrdinalIgnoreCase);
        }

        private static string GetMediaType(HttpResponseMessage response)
        {
            // Empty string when the response has no content or no Content-Type header.
            return response.Content?.Headers.ContentType == null ? string.Empty : response.Content.Headers.ContentType.MediaType;
        }

        // 生バイナリ応答の読み取り。戻り値のJSON部は従来形式(RestReturnWithProtectをJSONで直列化したもの)。
        // 4バイトヘッダー長(LE) + UTF-8のJSON部 + 残りのバイト列(RawBodyへ格納)。
        private static async Task<RestReturnWithProtect> ReadRawRestReturnAsync(HttpResponseMessage response)
        {
            using (var stream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
            {
                var header = await ReadExactAsync(stream, 4).ConfigureAwait(false);
                // BitConverter reads the 4 bytes in the machine's byte order. On a little-endian
                // machine, bytes 2C 01 00 00 give 300, so the next 300 bytes are the JSON part and
                // everything after them goes to RawBody.
                var headerLength = BitConverter.ToInt32(header, 0);
                // The IOException is not turned into a return value unless the timeout has already
                // fired; otherwise it reaches the caller.
                if (headerLength <= 0 || headerLength > MaxRawHeaderLength)
                {
                    throw new IOException($"生バイナリ応答のヘッダー長が不正です：{headerLength}");
                }

                var jsonBytes = await ReadExactAsync(stream, headerLength).ConfigureAwait(false);
                // A null result is replaced by an empty return, as on the JSON path.
                var ret = Encoding.UTF8.GetString(jsonBytes).Deserialize<RestReturnWithProtect>();
                if (ret == null)
                {
                    ret = new RestReturnWithProtect();
                }

                using (var tail = new MemoryStream())
                {
                    // Whatever follows the JSON part becomes RawBody; an empty tail gives an empty
                    // array, not null.
                    await stream.CopyToAsync(tail).ConfigureAwait(false);
                    ret.RawBody = tail.ToArray();
                }

                ret.StatusCode = (int)response.StatusCode;
                return ret;
            }
        }

        /// <summary>
        /// Loops because ReadAsync may return fewer bytes than requested. A return of 0 means the
        /// stream ended before count bytes arrived and throws IOException.
        /// </summary>
        private static async Task<byte[]> ReadExactAsync(Stream stream, int count)
        {
            var buffer = new byte[count];
            var offset = 0;
            while (offset < count)
            {
                var read = await stream.ReadAsync(buffer, offset, count - offset).ConfigureAwait(false);
                if (read == 0)
                {
                    throw new IOException("生バイナリ応答のストリームが予期せず終了しました");
                }
                offset += read;
            }
            return buffer;
        }

        /// <summary>
        /// Builds the return for a non-success status without reading the body: ErrCode -1, an
        /// empty Result, and a message with the numeric status and the reason phrase.
        /// </summary>
        private static RestReturnWithProtect CreateProtocolErrorReturn(HttpResponseMessage response)
        {
            return new RestReturnWithProtect
            {
                ErrCode = -1,
                StatusCode = (int)response.StatusCode,
                Result = string.Empty,
                ErrMessage = $"リモート サーバーがエラーを返しました: ({(int)response.StatusCode}) {response.ReasonPhrase}。"
            };
        }

        /// <summary>
        /// Builds the return for failures that have no usable HTTP response. It carries the given
        /// code flagged as set manually, an empty Result and StatusCode -1, which no HTTP status
        /// uses, and writes an error log line.
        /// </summary>
        private static RestReturnWithProtect CreateManualErrorReturn(KCAMErrCode errCode, string errMessage)
        {
            var retMsg = new RestReturnWithProtect();
            retMsg.ErrCode = (int)errCode;
            retMsg.ErrorCodeUpdateManualy = true;
            retMsg.ErrMessage = errMessage;
            retMsg.Result = string.Empty;
            retMsg.StatusCode = -1;
            Logging.Error("ErrCode={0}, StatusCode={1}"
                        , retMsg.ErrCode
                        , retMsg.StatusCode);

            return retMsg;
        }

        /// <summary>
        /// Only these statuses can be retried, and only when the call allowed retries.
        /// </summary>
        private static bool IsTransientStatusCode(System.Net.HttpStatusCode statusCode)
        {
            switch ((int)statusCode)
            {
                case 408: // Request Timeout
                case 429: // Too Many Requests
                case 502: // Bad Gateway
                case 503: // Service Unavailable
                case 504: // Gateway Timeout
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Searches the exception and its inner chain for a WebException with
        /// NameResolutionFailure; failing that, it looks for a SocketException with HostNotFound or
        /// NoData.
        /// </summary>
        private static bool IsNameResolutionFailure(HttpRequestException ex)
        {
            var webException = FindInnerException<System.Net.WebException>(ex);
            if (webException != null && webException.Status == System.Net.WebExceptionStatus.NameResolutionFailure)
            {
                return true;
            }

            var socketException = FindInnerException<System.Net.Sockets.SocketException>(ex);
            if (socketException == null)
            {
                return false;
            }

            return socketException.SocketErrorCode == System.Net.Sockets.SocketError.HostNotFound
                || socketException.SocketErrorCode == System.Net.Sockets.SocketError.NoData;
        }

        /// <summary>
        /// When a SocketException is in the chain, it decides alone: a listed code is transient,
        /// and any other code returns false without checking for a WebException.
        /// </summary>
        private static bool IsTransientException(HttpRequestException ex)
        {
            var socketException = FindInnerException<System.Net.Sockets.SocketException>(ex);
            if (socketException != null)
            {
                switch (socketException.SocketErrorCode)
                {
                    case System.Net.Sockets.SocketError.NetworkUnreachable:
                    case System.Net.Sockets.SocketError.ConnectionAborted:
                    case System.Net.Sockets.SocketError.ConnectionReset:
                    case System.Net.Sockets.SocketError.TimedOut:
                    case System.Net.Sockets.SocketError.ConnectionRefused:
                    case System.Net.Sockets.SocketError.HostUnreachable:
                    case System.Net.Sockets.SocketError.TryAgain:
                        return true;
                    default:
                        return false;
                }
            }

            // Reached only when the chain has no SocketException; an unlisted status, or no
            // WebException at all, gives false.
            var webException = FindInnerException<System.Net.WebException>(ex);
            if (webException != null)
            {
                switch (webException.Status)
                {
                    case System.Net.WebExceptionStatus.ConnectFailure:
                    case System.Net.WebExceptionStatus.ReceiveFailure:
                    case System.Net.WebExceptionStatus.SendFailure:
                    case System.Net.WebExceptionStatus.PipelineFailure:
                    case System.Net.WebExceptionStatus.ConnectionClosed:
                    case System.Net.WebExceptionStatus.KeepAliveFailure:
                    case System.Net.WebExceptionStatus.Timeout:
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tests ex itself first, then each InnerException in turn, and returns the first match or
        /// null; only the InnerException chain is followed.
        /// </summary>
        private static TException FindInnerException<TException>(Exception ex) where TException : Exception
        {
            for (var current = ex; current != null; current = current.InnerException)
            {
                if (current is TException typedException)
                {
                    return typedException;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a POST whose body is UTF-8 text. Assigning a new MediaTypeHeaderValue replaces
        /// the header StringContent set, so the sent Content-Type is text/plain without a charset
        /// parameter.
        /// </summary>
        private static HttpRequestMessage CreateTextRequest(string strUri, string query, string body)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, BuildUri(strUri, query));
            var content = new StringContent(body, Encoding.UTF8);
            content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("text/plain");
            request.Content = content;
            return request;
        }

        /// <summary>
        /// Opens the file each time the factory runs. Disposing the request at the end of the
        /// attempt disposes the StreamContent and the file stream with it. UploadSplitSize is the
        /// buffer size used to copy the file out, and the explicit ContentLength sends the file
        /// length up front.
        /// </summary>
        private static HttpRequestMessage CreateFileRequest(string strUri, string query, string filePath)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, BuildUri(strUri, query));
            var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            var content = new StreamContent(fileStream, Env.EnvFacade.Inst.ModConf.UploadSplitSize);
            content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(RawFrameMediaType);
            content.Headers.ContentLength = fileStream.Length;
            request.Content = content;
            return request;
        }

        /// <summary>
        /// A null or empty query returns the URI unchanged; otherwise UriBuilder sets the query,
        /// replacing any query already in strUri.
        /// </summary>
        private static Uri BuildUri(string strUri, string strQry)
        {
            if (string.IsNullOrEmpty(strQry))
            {
                return new Uri(strUri);
            }

            return new UriBuilder(strUri) { Query = strQry }.Uri;
        }

        /// <summary>
        /// ServicePointManagerConfig.Inst().Setup() runs on every send, before the lock. The cached
        /// client is returned while the settings key matches; otherwise a new handler and client
        /// are built and stored in its place.
        /// </summary>
        private static HttpClient GetHttpClient()
        {
            ServicePointManagerConfig.Inst().Setup();

            var clientKey = BuildClientKey();
            lock (_clientLock)
            {
                if (_client != null && _clientKey == clientKey)
                {
                    return _client;
                }

                var handler = new HttpClientHandler();
                var webProxy = CreateWebProxy();
                // With proxies off, UseProxy is set to false, so the handler does not fall back to
                // the system default proxy either.
                if (webProxy != null)
                {
                    handler.Proxy = webProxy;
                    handler.UseProxy = true;
                }
                else
                {
                    handler.UseProxy = false;
                }

                var maxConnectionsPerServer = Env.EnvFacade.Inst.ModConf.MaxConnectionsPerServer;
                // A value of zero or less leaves the handler's default connection limit.
                if (maxConnectionsPerServer > 0)
                {
                    handler.MaxConnectionsPerServer = maxConnectionsPerServer;
                }

                if (Env.EnvFacade.Inst.ModConf.IgnoreCertificate)
                {
                    Logging.Info("WebAPI通信の証明書検証を無効化する(ignorecertificate=true)");
                    // This callback accepts every server certificate on every request made through
                    // this client.
                    handler.ServerCertificateCustomValidationCallback = (request, certificate, chain, errors) => true;
                }

                // Passing true lets the client dispose the handler along with itself.
                _client = new HttpClient(handler, true);
                // Infinite, so that only the per-attempt token in SendAsync ends a request.
                _client.Timeout = Timeout.InfiniteTimeSpan;
                _client.DefaultRequestHeaders.ExpectContinue = Env.EnvFacade.Inst.ModConf.Expect100Continue;
                _clientKey = clientKey;
                return _client;
            }
        }

        /// <summary>
        /// Joins with '|' each setting that shapes the handler or client, so any change forces a
        /// new client; changing only ProxyPort already gives a different key. The bypass list is
        /// joined with ',', and a null list gives an empty field.
        /// </summary>
        private static string BuildClientKey()
        {
            var oui = Env.EnvFacade.Inst.OUIni;
            var inter = Env.EnvFacade.Inst.InterConf;
            var mod = Env.EnvFacade.Inst.ModConf;

            var key = new StringBuilder();
            key.Append(oui.UseProxy).Append('|');
            key.Append(oui.UseSystemProxy).Append('|');
            key.Append(oui.ProxyHost).Append('|');
            key.Append(oui.ProxyPort).Append('|');
            key.Append(oui.ProxyUserId).Append('|');
            key.Append(oui.ProxyPassword).Append('|');
            key.Append(inter.BypassProxyOnLocal).Append('|');
            key.Append(inter.ProxyBypassList == null ? string.Empty : string.Join(",", inter.ProxyBypassList)).Append('|');
            key.Append(mod.MaxConnectionsPerServer).Append('|');
            key.Append(mod.Expect100Continue).Append('|');
            key.Append(mod.IgnoreCertificate);
            return key.ToString();
        }

        /// <summary>
        /// Returns null when proxies are off, the system proxy when UseSystemProxy is set, or
        /// otherwise a WebProxy built from host and port, so host h with port 8080 gives h:8080.
        /// </summary>
        private static System.Net.IWebProxy CreateWebProxy()
        {
            if (!Env.EnvFacade.Inst.OUIni.UseProxy)
            {
                return null;
            }

            if (Env.EnvFacade.Inst.OUIni.UseSystemProxy)
            {
                return System.Net.WebRequest.GetSystemWebProxy();
            }

            var webProxy = new System.Net.WebProxy(Env.EnvFacade.Inst.OUIni.ProxyHost +
                        ":" + Env.EnvFacade.Inst.OUIni.ProxyPort.ToString());
            // Credentials are attached only when a user id is configured.
            if (!string.IsNullOrEmpty(Env.EnvFacade.Inst.OUIni.ProxyUserId))
            {
                webProxy.Credentials = new System.Net.NetworkCredential(
                                Env.EnvFacade.Inst.OUIni.ProxyUserId,
                                Env.EnvFacade.Inst.OUIni.ProxyPassword);
            }
            // The bypass settings apply only to this explicit proxy, not to the system proxy path
            // above.
            webProxy.BypassProxyOnLocal = Env.EnvFacade.Inst.InterConf.BypassProxyOnLocal;
            webProxy.BypassList = Env.EnvFacade.Inst.InterConf.ProxyBypassList;
            return webProxy;
        }
        #endregion
    }
}
