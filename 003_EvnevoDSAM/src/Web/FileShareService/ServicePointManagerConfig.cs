using System.Net;

namespace Evnevo.DSAM.Web.FileShareService
{
    /*
    This class controls security settings that govern which protocols the web client
    can use securly over ">>>>//>>>>//>>>>//>>>>" objects
    */
    internal sealed class ServicePointManagerConfig
    {
        private static ServicePointManagerConfig _inst;
        private bool                    _enabledTLSOver1;

        //-------------------------------------------------------------------------------
        //Constructor - Default
        //-------------------------------------------------------------------------------
        private ServicePointManagerConfig()
        {
            _inst               = null;
            _enabledTLSOver1    = false;
        }
        /// <summary>
        /// GetInstance for this class
        /// </summary>
        /// <returns></returns>
        public static ServicePointManagerConfig Inst()
        {
            if (_inst == null)
            {
                _inst = new ServicePointManagerConfig();
            }
            return _inst;
        }
        

        //-------------------------------------------------------------------------------
        //Public Methods
        //-------------------------------------------------------------------------------
        /// <summary>
        /// Setup security setting
        /// </summary>
        public void Setup()
        {

            if (ConfigHelper.Default.EnableOverTLS1 && !_enabledTLSOver1)
            {
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                _enabledTLSOver1 = true;
            }
            

        }

        /// <summary>
        /// Disable TLS 1.1
        /// </summary>
        public void DisableTlsOver11()
        {
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
            _enabledTLSOver1 = false;
        }
    }
}
