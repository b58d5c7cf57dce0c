/*
 * Configures process-wide networking for the cloud service client. SetProxyInfo reads a proxy
 * settings file through ProxyHelper and sets the global WebRequest.DefaultWebProxy.
 * CreateSCloudSClient adds TLS 1.2 to the global protocol flags, then builds the client from the
 * configured URL. Both change shared static state, so their effects reach later requests made
 * anywhere in the process.
 */
using Evnevo.Bk.SCloud.Client.Properties;
using Evnevo.Wrt.Client.Helper;
using Evnevo.Wrt.Client.SCloudS;
using System;
using System.Net;
using System.ServiceModel;
using System.Text;

namespace Evnevo.Bk.SCloud.Client.Common
{
    internal static class CreateInstance
    {
        private static void EnableTls12()
        {
            try
            {
                // The OR keeps any protocols already enabled and only adds TLS 1.2; a failure is
                // swallowed so client creation still proceeds.
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// プロキシの設定
        /// </summary>
        /// <param name="proxyFilePath">プロキシ設定ファイルのパス</param>
        public static void SetProxyInfo(string proxyFilePath)
        {
            try
            {
                ProxyHelper pHelp = new ProxyHelper();

                pHelp.GetProxyInfo(proxyFilePath);

                // The result is the system proxy, a manual proxy with credentials, or no proxy; an
                // exception while reading the file also leaves no proxy.
                if (pHelp.ProxyUsed)
                {
                    if (pHelp.ProxyBrowserUsed)
                    {
                        WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                    }
                    else
                    {
                        // The address joins host and port with a colon, e.g. proxy.local and 8080
                        // give proxy.local:8080.
                        WebRequest.DefaultWebProxy = new WebProxy(pHelp.ProxyAddress + ":" + pHelp.ProxyPort)
                        {
                            Credentials = new NetworkCredential(pHelp.ProxyUserID, pHelp.ProxyPassword)
                        };
                    }
                }
                else
                {
                    WebRequest.DefaultWebProxy = null;
                }
            }
            catch (Exception){
                WebRequest.DefaultWebProxy = null;
            }
        }
        public static SCloudSClient CreateSCloudSClient()
        {
            EnableTls12();
            string sUrl = Settings.Default.SCloudSURL;
            // With no configured URL, the parameterless constructor is used instead of the custom
            // binding below.
            if (string.IsNullOrEmpty(sUrl))
                return new SCloudSClient();

            EndpointAddress endpointAddress = new EndpointAddress(sUrl);

            // Open, close and send wait up to three minutes; messages and the buffer pool may
            // reach 1073741824 bytes. Transport security is chosen when the URL text contains
            // "https" anywhere.
            WSHttpBinding binding = new WSHttpBinding()
            {
                OpenTimeout = new TimeSpan(0, 3, 0),
                CloseTimeout = new TimeSpan(0, 3, 0),
                SendTimeout = new TimeSpan(0, 3, 0),
                MaxBufferPoolSize = 1073741824L,
                MaxReceivedMessageSize = 1073741824L,
                Security =
                {
                    Mode = sUrl.Contains("https") ? SecurityMode.Transport : SecurityMode.None,
                    Transport =
                    {
                        ClientCredentialType = HttpClientCredentialType.None
                    }
                },
                MessageEncoding = WSMessageEncoding.Text,
                TextEncoding = Encoding.UTF8
            };
            return new SCloudSClient(binding, endpointAddress);
        }
    }
}
