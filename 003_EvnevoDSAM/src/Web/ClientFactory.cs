/*
 * Builds the clients used to reach the services, taking addresses and one shared timeout from
 * ConfigHelper.Default. The SOAP client gets a fresh binding on every call. The two option REST
 * clients come from the public static properties when those are set, so other code can supply a
 * shared instance. Otherwise each call builds a new client, and that client is not stored. The
 * plain RestClient is always built new.
 */
namespace Evnevo.DSAM.Web
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Xml;

    /// <summary>
    /// WCF クライアントを生成するヘルパークラスです。
    /// </summary>
    internal static class ClientFactory
    {
        /// <summary>
        /// option.asmx用のinstance保持変数
        /// </summary>
        public static ClinicWeb.RestClientOp RestClientOpInstance { get; set; }
        public static RestClientBP RestClientBPInstance { get; set; }

        /// <summary>
        /// IACCService のクライアントを生成します。
        /// </summary>
        public static IACCClient CreateIACCClient()
        {
            var address = new EndpointAddress((ConfigHelper.Default.SoapUrl));
            // Open, close and send all use the one configured timeout. The buffer, pool and
            // message limits are each 1024*1024*1024 = 1,073,741,824 bytes, and the reader quotas
            // are at their maxima.
            var bind = new BasicHttpBinding()
            {
                OpenTimeout = ConfigHelper.Default.Timeout,
                CloseTimeout = ConfigHelper.Default.Timeout,
                SendTimeout = ConfigHelper.Default.Timeout,
                MaxBufferSize = (1024 * 1024 * 1024),
                MaxBufferPoolSize = (1024 * 1024 * 1024),
                MaxReceivedMessageSize = (1024 * 1024 * 1024),
                ReaderQuotas = XmlDictionaryReaderQuotas.Max
            };
            // Transport security is switched on only for https addresses; an http address keeps
            // the binding's default mode.
            if (address.Uri.Scheme == Uri.UriSchemeHttps)
            {
                bind.Security.Mode = BasicHttpSecurityMode.Transport;
            }
            // Keep-Alive 設定を反映するためカスタムバインディングを使用します。
            var custom = new CustomBinding(bind);
            // The HTTPS transport element derives from HttpTransportBindingElement, so this check
            // also matches it when security was enabled above.
            foreach (var element in custom.Elements)
            {
                if (element is HttpTransportBindingElement)
                {
                    ((HttpTransportBindingElement)element).KeepAliveEnabled = ConfigHelper.Default.SoapKeepAliveEnabled;
                }
            }
            return new IACCClient(custom, address);
        }

        /// <summary>
        /// RestClient のインスタンスを生成します。
        /// </summary>
        public static RestClient CreateRestClient()
        {
            // The TimeSpan timeout is cast to whole milliseconds, so 30 s gives 30000 and any
            // fraction is dropped.
            return new RestClient(ConfigHelper.Default.WebApiUrl, (int)ConfigHelper.Default.Timeout.TotalMilliseconds);
        }
        /// <summary>
        /// 窓口用RestClientOpのインスタンスを生成します。
        /// </summary>
        public static ClinicWeb.RestClientOp CreateOptionRestClient()
        {
            // インスタンスを保持していればそれを使用します。
            if (RestClientOpInstance != null)
            {
                return RestClientOpInstance;
            }
            return new ClinicWeb.RestClientOp(ConfigHelper.Default.WebApiUrl, (int)ConfigHelper.Default.Timeout.TotalMilliseconds);
        }
        /// <summary>
        /// 窓口用BPRestClientのインスタンスを生成します。
        /// </summary>
        public static RestClientBP CreateBatchPrintRestClient()
        {
            if (RestClientBPInstance != null)
            {
                return RestClientBPInstance;
            }
            return new RestClientBP(ConfigHelper.Default.BPWebApiUrl, (int)ConfigHelper.Default.Timeout.TotalMilliseconds);
        }
    }
}
