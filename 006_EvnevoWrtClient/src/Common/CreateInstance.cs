/*
 * Builds the SCloudS client for the URL SRoleMgr passes (ConfigHelper.MinkakuSCloudUrl), the same way
 * Evnevo.Bk.SCloud.Client's CreateInstance does for its configured URL: TLS 1.2 added to the process
 * flags, WSHttpBinding with transport security only for an https URL.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.Text;
using Evnevo.Wrt.Client.SCloudS;

namespace Evnevo.Wrt.Client.Common
{
    internal static class CreateInstance
    {
        public static SCloudSClient CreateSCloudSClient(string url)
        {
            try
            {
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            }
            catch (Exception)
            {
            }
            if (string.IsNullOrEmpty(url))
                return new SCloudSClient();

            WSHttpBinding binding = new WSHttpBinding()
            {
                OpenTimeout = new TimeSpan(0, 3, 0),
                CloseTimeout = new TimeSpan(0, 3, 0),
                SendTimeout = new TimeSpan(0, 3, 0),
                MaxBufferPoolSize = 1073741824L,
                MaxReceivedMessageSize = 1073741824L,
                Security =
                {
                    Mode = url.Contains("https") ? SecurityMode.Transport : SecurityMode.None,
                    Transport =
                    {
                        ClientCredentialType = HttpClientCredentialType.None
                    }
                },
                MessageEncoding = WSMessageEncoding.Text,
                TextEncoding = Encoding.UTF8
            };
            return new SCloudSClient(binding, new EndpointAddress(url));
        }
    }
}
