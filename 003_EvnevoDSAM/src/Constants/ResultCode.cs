namespace Evnevo.DSAM.Constants
{
    /// <summary>
    /// DS_ACCESS32 互換の結果コード
    /// </summary>
    public enum ResultCode
    {
        DS_SUCCESS = 0,             // 正常
        DS_NOLOGIN = 903,           // ログインしていない
        DS_LOGIN_ABNORMAL = 911,    // ログイン処理の異常
        DS_TRANSAC_ABNORMAL = 912,  // 通信処理の異常
    }

    /// <summary>
    /// DLL 戻り値
    /// </summary>
    public static class DllTypes
    {
        public const int RET_SUCCESS = 0;   // 正常
    }

    /// <summary>
    /// MA 処理の戻り値
    /// </summary>
    public enum MARetcode
    {
        MASuccess = 0,      // 正常
        MAError = -1,       // 異常
        MAAuthError = -2,   // 認証されていない
    }
}
