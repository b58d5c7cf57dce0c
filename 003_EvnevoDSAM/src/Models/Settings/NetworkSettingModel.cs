/*
 * Plain settings object read by HttpWebRequestHelper.Create. UseProxy and UseSystemProxy select
 * the proxy mode, and the host, port, credential and bypass fields matter only for a manual proxy.
 */
namespace Evnevo.DSAM.Models.Settings
{
    public class NetworkSettingModel : INetworkSettingModel
    {
        /// <summary>
        /// Assigned to HttpWebRequest.Timeout, so it is in milliseconds.
        /// </summary>
        public int WebRequestTimeout
        {
            get;
            set;
        }

        public bool Expect100Continue
        {
            get;
            set;
        }

        public bool UseProxy
        {
            get;
            set;
        }

        public bool UseSystemProxy
        {
            get;
            set;
        }

        public string ProxyHost
        {
            get;
            set;
        }

        public int ProxyPort
        {
            get;
            set;
        }

        public string ProxyUserId
        {
            get;
            set;
        }

        public string ProxyPassword
        {
            get;
            set;
        }

        public bool BypassProxyOnLocal
        {
            get;
            set;
        }

        /// <summary>
        /// Passed to WebProxy.BypassList, whose entries are regular expressions matched against
        /// addresses.
        /// </summary>
        public string[] ProxyBypassList
        {
            get;
            set;
        }
    }
}
