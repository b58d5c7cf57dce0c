/*
 * Extends WebClient so that each request carries the configured timeout and user agent. HTTP error
 * responses are returned instead of thrown, and the status of the latest response is recorded in
 * HttpStatusCode. Because SetJsonAuthorizedHeaders resets all headers, it has to be called before
 * each JSON request, after Token is set.
 */
using System;
using System.Net;
namespace Evnevo.Nbk.Cloud.Common
{
    /// <summary>
    /// Web通信。
    /// </summary>
    internal class WebClientEx : WebClient
    {
        /// <summary>
        /// HTTPステータスコード。
        /// </summary>
        public HttpStatusCode HttpStatusCode { get; private set; }

        /// <summary>
        /// アクセス許可用のトークン。
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// リクエスト・レスポンストのタイムアウト設定。
        /// </summary>
        public int? HttpTimeout { get; set; }

        /// <summary>
        /// UserAgent。
        /// </summary>
        public string UserAgent { get; set; }

        /// <summary>
        /// [User-Agent]ヘッダ情報。
        /// </summary>
        const string UserAgentHeader = "User-Agent";

        /// <summary>
        /// JSON用の認証ヘッダを設定します。
        /// </summary>
        public void SetJsonAuthorizedHeaders()
        {
            // Clearing drops headers from earlier requests, along with any headers added before
            // this call.
            this.Headers.Clear();
            this.Headers[HttpRequestHeader.ContentType] = "application/json";
            // The token is sent verbatim as the Authorization value, so any scheme prefix must
            // already be part of Token.
            if (string.IsNullOrEmpty(this.Token) == false)
                this.Headers[HttpRequestHeader.Authorization] = this.Token;
        }

        /// <summary>
        /// base.GetWebRequest()をオーバーライドして、
        /// HttpWebRequest.Timeoutプロパティ値をセットします。
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);
            if (this.HttpTimeout.HasValue)
                request.Timeout = this.HttpTimeout.Value;
            // The cast to HttpWebRequest assumes the address is HTTP or HTTPS.
            if (string.IsNullOrEmpty(this.UserAgent) == false)
                ((HttpWebRequest)request).UserAgent = this.UserAgent;
            return request;
        }

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            HttpWebResponse response = null;
            try
            {
                var res = base.GetWebResponse(request);
                if (res is HttpWebResponse)
                    response = res as HttpWebResponse;
            }
            catch (WebException ex)
            {
                // A failure with no response, such as a timeout or a name resolution error, is
                // rethrown. An HTTP error status is returned as a normal response so callers can
                // read its status and body.
                if (ex.Response == null)
                    throw;
                response = (HttpWebResponse)ex.Response;
            }
            // HttpStatusCode is overwritten on every request, so it reflects only the most recent
            // response.
            this.HttpStatusCode = response.StatusCode;
            return response;
        }        
    }
}
