/*
 * Base for the web API clients. It builds HttpWebRequests with the configured proxy, timeout and
 * connection settings. It posts either an encrypted JSON string as plain text, or a file as an
 * octet stream with the encrypted parameters in the query string. The JSON reply is read into a
 * RestReturnWithProtect stamped with the HTTP status. Timeouts, name-resolution failures and
 * protocol errors are caught and returned as a RestReturnWithProtect carrying error and status
 * codes, and every other failure propagates to the subclass calling Post or PostUploadFile.
 */
using System;
using Newtonsoft.Json;
using System.Net;
using System.IO;
using Evnevo.VCAM.Env;
using Evnevo.VCAM.Web.Result;
using System.Collections.Specialized;
using System.Web;
using Evnevo.VCAM.Extensions;
using System.Text;
using Evnevo.VCAM.Log;

namespace Evnevo.VCAM.Web.Client
{
    internal class RestClient
    {
        public RestClient()
        {
        }

        ~RestClient()
        {
        }

        /// <summary>
        /// Builds the error result from a WebException. A positive errCode is forced as the code
        /// with StatusCode -1. Otherwise, a server response gives ErrCode -1 with the real HTTP
        /// status. No response at all gives eWeb_ConnectionFailed. Result is emptied in every case.
        /// </summary>
        private void ConvertExceptionToRestReturn(WebException ex, ref RestReturnWithProtect restRet, int errCode = -1)
        {
            HttpWebResponse webRes = (HttpWebResponse)ex.Response;

            // Only positive codes count as forced; the ProtocolError case passes -1 on purpose so
            // it falls through to the status-based branch below.
            if (0 < errCode)
            {
                restRet.ErrCode = errCode;
                restRet.ErrorCodeUpdateManualy = true;
                restRet.ErrMessage = ex.Message;
                restRet.Result = string.Empty;
                restRet.StatusCode = -1;
            }
            else
            {
                restRet.ErrMessage = ex.Message;
                restRet.Result = string.Empty;
                if (null != webRes)
                {
                    // ErrCode -1 with the real status, for example 404 or 500, leaves the HTTP
                    // status as the meaningful part of the result.
                    restRet.ErrCode = -1;
                    restRet.StatusCode = (int)webRes.StatusCode;
                }
                else
                {
                    restRet.ErrCode = (int)ComDef.KCAMErrCode.eWeb_ConnectionFailed;
                    restRet.ErrorCodeUpdateManualy = true;
                    restRet.StatusCode = -1;
                }
            }

            // When the server answered, the full response is logged; otherwise only the two codes
            // chosen above are written at Error level.
            if (null != webRes)
            {
                webRes.WriteResponseDebugLog();
            }
            else
            {
                Logging.Error("ErrCode={0}, StatusCode={1}", restRet.ErrCode, restRet.StatusCode);
            }
        }

        private HttpWebRequest CreateHttpWebRequest(string strUri, string strQry = null)
        {
            // The shared ServicePointManagerConfig setup runs before every request is created, not
            // once per client.
            ServicePointManagerConfig.Inst().Setup();

            Uri uri = null;
            // Both null and empty strQry mean no query, so strUri is used as given.
            if ((null == strQry) || (String.Empty == strQry))
            {
                uri = new Uri(strUri);
            }
            else
            {
                // Setting UriBuilder.Query replaces any query already present in strUri rather
                // than appending to it.
                UriBuilder uriBuilder = new UriBuilder(strUri) { Query = strQry };
                uri = uriBuilder.Uri;
            }

            HttpWebRequest httpWebReq = (HttpWebRequest)WebRequest.Create(uri);
            // A null proxy from GetWebProxy means the request connects directly without any proxy.
            httpWebReq.Proxy = GetWebProxy();
            httpWebReq.Timeout = EnvFacade.Inst.ModConf.WebRequestTimeout;
            httpWebReq.ServicePoint.Expect100Continue = EnvFacade.Inst.ModConf.Expect100Continue;
            // The ServicePoint is shared by all requests to the same host, so this lifts the
            // per-host connection cap for all of them.
            httpWebReq.ServicePoint.ConnectionLimit = int.MaxValue;

            return httpWebReq;
        }

        /// <summary>
        /// Reads the response body as JSON into RestReturnWithProtect and records the HTTP status
        /// on it. An error reply with a JSON body is returned as parsed; any other WebException is
        /// rethrown so Post and PostUploadFile can map it.
        /// </summary>
        private RestReturnWithProtect GetResponse(HttpWebRequest request)
        {
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream responseStream = response.GetResponseStream())
                using (StreamReader streamReader = new StreamReader(responseStream))
                using (JsonReader jsonReader = new JsonTextReader(streamReader))
                {
                    // Deserialize yields null for an empty body; the fallback object still lets
                    // the status code be recorded and keeps the return value non-null.
                    RestReturnWithProtect restRetwholder = new JsonSerializer().Deserialize<RestReturnWithProtect>(jsonReader) ?? new RestReturnWithProtect();
                    RestReturnWithProtect restRet = restRetwholder;
                    restRet.StatusCode = (int)response.StatusCode;
                    return restRet;
                }
            }
            catch (WebException error)
            {
                RestReturnWithProtect restRet = new RestReturnWithProtect { };

                HttpWebResponse res = error.Response as HttpWebResponse;
                if (null != res)
                {
                    restRet.StatusCode = (int)res.StatusCode;
                    try
                    {
                        using (Stream stream = res.GetResponseStream())
                        using (StreamReader streamReader = new StreamReader(stream))
                        {
                            RestReturnWithProtect restRetChk = JsonConvert.DeserializeObject<RestReturnWithProtect>(streamReader.ReadToEnd());
                            if (null != restRetChk)
                            {
                                restRet = restRetChk;
                                restRet.StatusCode = (int)res.StatusCode;
                                return restRet;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                throw;
            }
        }

        /// <summary>
        /// Chooses the proxy from the ini settings. UseProxy off gives null. UseSystemProxy gives
        /// the system proxy. Otherwise a proxy is built at "host:port", for example ProxyHost proxy
        /// and ProxyPort 8080 giving "proxy:8080". Credentials are attached only when a user id is
        /// set, and local and listed addresses bypass it according to InterConf.
        /// </summary>
        private IWebProxy GetWebProxy()
        {
            IWebProxy webProxy = null;
            if (EnvFacade.Inst.OUIni.UseProxy)
            {
                if (EnvFacade.Inst.OUIni.UseSystemProxy)
                {
                    webProxy = WebRequest.GetSystemWebProxy();
                }
                else
                {
                    WebProxy newWebProxy = new WebProxy(EnvFacade.Inst.OUIni.ProxyHost + ":" + EnvFacade.Inst.OUIni.ProxyPort);
                    if (!string.IsNullOrEmpty(EnvFacade.Inst.OUIni.ProxyUserId))
                    {
                        newWebProxy.Credentials = new NetworkCredential(EnvFacade.Inst.OUIni.ProxyUserId, EnvFacade.Inst.OUIni.ProxyPassword);
                    }
                    newWebProxy.BypassProxyOnLocal = EnvFacade.Inst.InterConf.BypassProxyOnLocal;
                    newWebProxy.BypassList = EnvFacade.Inst.InterConf.ProxyBypassList;

                    webProxy = newWebProxy;
                }
            }

            return webProxy;
        }

        /// <summary>
        /// Returns true with a filled restRet for the three handled statuses: ProtocolError keeps
        /// the HTTP status, Timeout becomes eWeb_Timeout and NameResolutionFailure becomes
        /// eWeb_Not_Found. Any other status, or a failure while converting, returns false with
        /// restRet null so the caller rethrows.
        /// </summary>
        private bool WebExceptionHandler(WebException ex, out RestReturnWithProtect restRet)
        {
            try
            {
                restRet = new RestReturnWithProtect { };
                switch (ex.Status)
                {
                    case WebExceptionStatus.ProtocolError:
                        ConvertExceptionToRestReturn(ex, ref restRet, -1);
                        break;
                    case WebExceptionStatus.Timeout:
                        ConvertExceptionToRestReturn(ex, ref restRet, (int)ComDef.KCAMErrCode.eWeb_Timeout);
                        break;
                    case WebExceptionStatus.NameResolutionFailure:
                        ConvertExceptionToRestReturn(ex, ref restRet, (int)ComDef.KCAMErrCode.eWeb_Not_Found);
                        break;
                    default:
                        restRet = null;
                        break;
                }

                return null != restRet;
            }
            catch
            {
                restRet = null;
                return false;
            }
        }

        /// <summary>
        /// Sends the serialized and encrypted param as a plain-text POST body and leaves the reply
        /// in restRet. For a handled network error, restRet is instead the mapped error result.
        /// </summary>
        protected void Post<TParam>(string strUri, TParam param, out RestReturnWithProtect restRet)
        {
            restRet = null;
            try
            {
                string paramJStr = param.SerializeToString<TParam>().EncryptPassProtect();

                HttpWebRequest req = CreateHttpWebRequest(strUri);

                req.Method = "POST";
                req.ContentType = "text/plain";
                // ContentLength counts UTF-8 bytes, not characters; a three-byte character counts
                // as 3. It matches what the StreamWriter below writes, since its default encoding
                // is UTF-8 without a byte order mark.
                req.ContentLength = Encoding.GetEncoding("UTF-8").GetByteCount(paramJStr);

                req.WriteRequestDebugLog(paramJStr);
                // Disposing the writer closes the request stream, which completes the body before
                // GetResponse is called.
                using (StreamWriter streamWriter = new StreamWriter(req.GetRequestStream()))
                {
                    streamWriter.Write(paramJStr);
                }

                restRet = GetResponse(req);
            }
            catch (WebException ex)
            {
                // Handled statuses return normally with restRet set; all others are rethrown with
                // their original stack.
                if (WebExceptionHandler(ex, out restRet) == false)
                {
                    throw;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Uploads the file at filePath as the raw request body. The encrypted parameters go in the
        /// query string under qryKey, URL-encoded by the collection's ToString. The reply, or the
        /// mapped network error, is left in restRet.
        /// </summary>
        protected void PostUploadFile<TParam>(string strUri, TParam param, string qryKey, string filePath, out RestReturnWithProtect restRet)
        {
            restRet = null;
            try
            {
                string paramJStr = param.SerializeToString<TParam>().EncryptPassProtect();
                NameValueCollection nameValue = HttpUtility.ParseQueryString(string.Empty);
                nameValue.Add(qryKey, paramJStr);

                // The file is opened before the request is built, so a missing or locked file
                // throws before any connection is made, and that exception propagates.
                using (FileStream source = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    HttpWebRequest req = CreateHttpWebRequest(strUri, nameValue.ToString());

                    req.Method = "POST";
                    req.ContentType = "application/octet-stream";
                    // ContentLength is fixed to the file length, so the chunks written below must
                    // add up to exactly that many bytes.
                    req.ContentLength = source.Length;

                    req.WriteRequestDebugLog();
                    using (Stream stream = req.GetRequestStream())
                    {
                        // Copies the file into the request stream in pieces of UploadSplitSize
                        // bytes.
                        foreach (Byte[] chunk in source.IterateChunk(EnvFacade.Inst.ModConf.UploadSplitSize))
                        {
                            stream.Write(chunk, 0, chunk.Length);
                        }
                    }

                    restRet = GetResponse(req);
                }
            }
            catch (WebException ex)
            {
                if (WebExceptionHandler(ex, out restRet) == false)
                {
                    throw;
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
