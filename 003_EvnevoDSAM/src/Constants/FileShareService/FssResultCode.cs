namespace Evnevo.DSAM.Constants.FileShareService
{
    /// <summary>
    /// FSS結果コード（20000 + サービスのエラーコード、30000 + HTTPステータス）
    /// </summary>
    public enum FssResultCode
    {
        sSucceeded = 0,                         // 成功
        eFailed = 1,                            // 失敗
        eHttpProtocolError = 2,                 // HTTPプロトコルエラー
        eEvalResultExceptionOccurred = 3,       // 結果判定中の例外

        eServiceParameterError = 20001,         // サービス：パラメータ不正
        eServiceAuthError = 20002,              // サービス：認証エラー
        eServiceFileNotFound = 20003,           // サービス：ファイルなし

        eHttpBadRequest = 30400,                // HTTP 400
        eHttpUnauthorized = 30401,              // HTTP 401
        eHttpForbidden = 30403,                 // HTTP 403
        eHttpNotFound = 30404,                  // HTTP 404
        eHttpInternalServerError = 30500,       // HTTP 500
        eHttpServiceUnavailable = 30503,        // HTTP 503
    }
}
