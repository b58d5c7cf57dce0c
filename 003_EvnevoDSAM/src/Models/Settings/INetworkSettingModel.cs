namespace Evnevo.DSAM.Models.Settings
{
    public interface INetworkSettingModel
    {
        /// <summary>
        /// リクエスト失敗待ちタイムアウト[min]を取得、または、設定する。タイムアウト無しの場合は0を設定する。
        /// </summary>
        int WebRequestTimeout { get; set; }

        /// <summary>
        /// 100-ContinueヘッダをサーバーのHTTP 1.1 応答に送信するかどうかの指定値を取得または設定する。
        /// </summary>
        bool Expect100Continue { get; set; }


        /// <summary>プロキシ設定の有無</summary>
        bool UseProxy { get; set; }

        /// <summary>システムで設定したプロキシのホスト</summary>
        bool UseSystemProxy { get; set; }

        /// <summary>プロキシのホスト</summary>
        string ProxyHost { get; set; }

        /// <summary>プロキシのポート</summary>
        int ProxyPort { get; set; }

        /// <summary>プロキシユーザID</summary>
        string ProxyUserId { get; set; }

        /// <summary>プロキシパスワード</summary>
        string ProxyPassword { get; set; }

        /// <summary>プロキシをスキップする場合の設定</summary>
        bool BypassProxyOnLocal { get; set; }
        string[] ProxyBypassList { get; set; }
    }
}
