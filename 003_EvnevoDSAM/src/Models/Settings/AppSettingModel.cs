/*
 * Holds application settings exposed through IAppSettingModel as plain auto-properties with no
 * defaults or checks. Strings stay null, counts stay 0 and flags stay false until something
 * assigns them.
 */
namespace Evnevo.DSAM.Models.Settings
{
    public class AppSettingModel : IAppSettingModel
    {
        public string SoapUrl
        {
            get;
            set;
        }

        public string WebApiUrl
        {
            get;
            set;
        }

        public string OptionWebApiUrl
        {
            get;
            set;
        }

        public string ReportUrl
        {
            get;
            set;
        }

        public string TabkaiWebApiUrl { get; set; }

        public int SplitSize
        {
            get;
            set;
        }

        public int UploadFilesRetryCount
        {
            get;
            set;
        }

        public int SendFileRetryCount
        {
            get;
            set;
        }

        public bool OutLog
        {
            get;
            set;
        }

        public bool SoapKeepAliveEnabled { get; set; }

        public string ProductSymbolVer { get; set; }
    }
}
