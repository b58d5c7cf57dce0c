namespace Evnevo.DSAM.Models.Settings
{
    public interface IAppSettingModel
    {
        /// <summary>SOAP サービスの URL</summary>
        string SoapUrl { get; set; }

        /// <summary>Web API の URL</summary>
        string WebApiUrl { get; set; }

        /// <summary>オプション Web API の URL</summary>
        string OptionWebApiUrl { get; set; }

        /// <summary>日報の URL</summary>
        string ReportUrl { get; set; }

        /// <summary>タブレット会計 Web API の URL</summary>
        string TabkaiWebApiUrl { get; set; }

        /// <summary>分割サイズ</summary>
        int SplitSize { get; set; }

        /// <summary>アップロードのリトライ回数</summary>
        int UploadFilesRetryCount { get; set; }

        /// <summary>ファイル送信のリトライ回数</summary>
        int SendFileRetryCount { get; set; }

        /// <summary>ログ出力の有無</summary>
        bool OutLog { get; set; }

        /// <summary>SOAP の Keep-Alive</summary>
        bool SoapKeepAliveEnabled { get; set; }

        /// <summary>製品記号バージョン</summary>
        string ProductSymbolVer { get; set; }
    }
}
