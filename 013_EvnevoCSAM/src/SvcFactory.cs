/*
 * Loads the configuration, writes its SOAP URL into the application setting, then builds the CSAMS
 * web-service proxy.
 */
using System.Web.Services;

namespace Evnevo.CSAM
{
    internal static class SvcFactory
    {
        public static WebReference.CSAMS CreateSvc()
        {
            var conf = new ConfigHelper();
            conf.Load();
            Properties.Settings.Default["CSAM_WebReference_CSAMS"] = conf.SoapUrl;

            return new WebReference.CSAMS();
        }
    }
}
