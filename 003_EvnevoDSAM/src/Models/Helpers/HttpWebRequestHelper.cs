/*
 * Creates HttpWebRequest objects configured from a network settings model that the helper keeps.
 * Create chooses one of three proxy setups, applies the timeout and Expect100Continue, and lifts
 * the connection limit on the request's ServicePoint.
 */
using System;
using System.Net;
using Evnevo.DSAM.Models.Settings;

namespace Evnevo.DSAM.Models.Helpers
{
    /// <summary>
    /// Httpリクエスト作成ヘルパークラス
    /// </summary>
    internal class HttpWebRequestHelper
    {
        private INetworkSettingModel _netModel = null;

        /// <summary>
        /// The model is read on each Create, so later changes to it apply to later requests. A null
        /// model makes Create throw NullReferenceException.
        /// </summary>
        public HttpWebRequestHelper(INetworkSettingModel netModel)
        {
            this._netModel = netModel;
        }

        public HttpWebRequest Create(string uri)
        {
            // A string that is not an absolute URI throws UriFormatException from the Uri
            // constructor.
            return Create(new Uri(uri));
        }

        public HttpWebRequest Create(Uri uri)
        {
            INetworkSettingModel model = this._netModel;
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(uri);
            if (model.UseProxy)
            {
                if (model.UseSystemProxy)
                {
                    httpWebRequest.Proxy = WebRequest.GetSystemWebProxy();
                }
                else
                {
                    // The address is built as host:port, so host proxy and port 8080 give
                    // proxy:8080. Credentials are attached only when a user id is set.
                    WebProxy proxy = new WebProxy(model.ProxyHost + ":" + model.ProxyPort.ToString());
                    if (!string.IsNullOrEmpty(model.ProxyUserId))
                    {
                        proxy.Credentials = new NetworkCredential(model.ProxyUserId, model.ProxyPassword);
                    }
                    proxy.BypassProxyOnLocal = model.BypassProxyOnLocal;
                    proxy.BypassList = model.ProxyBypassList;
                    httpWebRequest.Proxy = proxy;
                }
            }
            else
            {
                // A null proxy sends requests directly, skipping the default system proxy as well.
                httpWebRequest.Proxy = null;
            }
            httpWebRequest.Timeout = model.WebRequestTimeout;
            httpWebRequest.ServicePoint.Expect100Continue = model.Expect100Continue;
            // ServicePoint objects are shared per host, so this limit applies to every request to
            // the same host.
            httpWebRequest.ServicePoint.ConnectionLimit = int.MaxValue;
            return httpWebRequest;
        }
    }
}
