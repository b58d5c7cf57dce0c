/*
 * Applies process-wide ServicePointManager settings once, driven by two flags from
 * EnvFacade.Inst.ModConf. One flag enables TLS 1.0, 1.1 and 1.2 for outgoing connections, and the
 * other installs a server-certificate callback. Callers obtain the lazily created single instance
 * through Inst() and then call Setup().
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

using Evnevo.VCAM.Env;
using Evnevo.VCAM.Log;

namespace Evnevo.VCAM.Web
{
    sealed class ServicePointManagerConfig
    {
        private static ServicePointManagerConfig _inst;


        private bool _setupCalled;


        private ServicePointManagerConfig()
        {
            _inst = null;
            _setupCalled = false;
        }


        /// <summary>
        /// Accepts the server certificate only when the platform reports no SSL policy errors. A
        /// name mismatch, a chain failure or a missing certificate makes the connection fail.
        /// </summary>
        private bool OnRemoteCertificateValidationCallback(object sender,
                                                           X509Certificate certificate,
                                                           X509Chain chain,
                                                           System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        public static ServicePointManagerConfig Inst()
        {
            if (_inst == null)
            {
                _inst = new ServicePointManagerConfig();
            }

            return _inst;
        }

        public void Setup()
        {
            // Later calls return at once, so the settings and their log lines are applied once per
            // instance.
            if (_setupCalled) { return; }

            if (EnvFacade.Inst.ModConf.EnableOverTLS1)
            {
                Logging.Info(Resources.LogMsgOperationCompleted, "TLSの有効化");

                // This replaces the protocol set for the whole process, so it also governs
                // connections opened by any other code in it.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                                                       | SecurityProtocolType.Tls11
                                                       | SecurityProtocolType.Tls12;
            }

            if (EnvFacade.Inst.ModConf.IgnoreCertificate)
            {
                Logging.Info(Resources.LogMsgOperationCompleted, "証明書検証コールバックの設定");

                ServicePointManager.ServerCertificateValidationCallback = OnRemoteCertificateValidationCallback;
            }

            _setupCalled = true;
        }
    }
}
