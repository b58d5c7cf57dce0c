/*
 * Defines the result codes returned by the KCAccess operations and the web facade, grouped in
 * numeric bands: zero for success, about 10000 for local failures, about 20000 for web API
 * failures and about 30000 for HTTP failures, matching the bands in KCAMErrCodeType. Members
 * without an explicit value take the previous value plus one, so each group is a contiguous run
 * starting at its explicit hex value.
 */
namespace Evnevo.VCAM.ComDef {
  public enum KCAMErrCode {
    /// <summary>
    /// Six names share the value zero, so only one of them can appear as a case label in a switch,
    /// and turning zero back into a name may give any of the six; KCAccess compares results against
    /// sSucceeded.
    /// </summary>
    sSucceeded = 0x0,               // 成功
    eApiOK = sSucceeded,            // 成功(WebAPI)
    eSuccess = sSucceeded,
    Succeed = sSucceeded,
    AUTHERR_NONE = sSucceeded,
    OK = sSucceeded,

    /// <summary>
    /// 0x2711 is 10001, one above the local band base 0x2710, so the implicit values continue from
    /// there and eTimeOut works out to 0x2716, i.e. 10006.
    /// </summary>
    eFailed = 0x2711,               // 処理失敗
    eModuleAlreadyInitialized,      // すでに初期化済み
    eModuleNotInitialized,          // 初期化されていない
    eNotAuthenticatedYet,           // まだ認証されていない
    eExceptionOccurred,             // 予期せぬ例外が発生
    eTimeOut,                       // タイムアウト（クライアント時にHTTP 408 タイムアウトが発生した場合のみ）
    eEvalResultExceptionOccurred,   // 判定結果例外が発生

    eApiParameterDecryptFailed = 0x4E21,    // パラメータの復号エラー
    eApiInvalidParameter,                   // パラメータ不正

    eApiJimushoCodeNotSet = 0x4E2A,         // 税理士法人コードが未設定
    eApiInvalidJimushoCode,                 // 税理士法人コード不正(8桁以外)
    eApiUnknownJimusho,                     // 不明な税理士法人

    eApiUserIdNotSet = 0x4E34,              // 利用者IDが未設定
    eApiInvalidUserId,                      // 利用者ID不正(256文字超過)
    eApiUnknownUserId,                      // 不明な利用者ID

    eApiPasswordNotSet = 0x4E3E,            // パスワードが未設定
    eApiInvalidPassword,                    // パスワード不正
    eApiAuthenticationFailure,              // 認証失敗

    eApiNullToken = 0x4E48,                 // トークンが未設定

    eApiInvalidUserUniCd = 0x4E52,          // 利用者内部コードが不正
    eApiUnknownUserUniCd,                   // 未登録の利用者内部コード

    eApiUnknownUniCCd = 0x4E5C,             // 納税者内部コードが未登録のコード
    eApiInvalidUniCCd,                      // 納税者内部コードが不正なコード
    eApiUnknownUniSCd,                      // データ内部コードが未登録のコード
    eApiInvalidUniSCd,                      // データ内部コードが不正なコード
    eApiInvalidSrcDattId,                   // 付け替え前データ内部コードが不正なコード
    eApiInvalidDstDattId,                   // 付け替え先データ内部コードが不正なコード

    eApiContainerCreationFailure = 0x4E66,  // コンテナ生成失敗
    eApiFileDeleteFailure,                  // ファイル削除失敗
    eApiFileAddFailure,                     // ファイル追加失敗
    eApiFileNotFound,                       // ファイル未検出

    eApiRenkeiWaiting = 0x4E70,             // 会社連携が終了していない
    eApiRenkeiWorking,                      // 会社連携で処理中

    eApiInvoiceCaller = 0x4E76,             // インボイス照会ユーザー以外エラー１
    eApiInvoiceUniCCd,                      // インボイス照会ユーザー以外エラー２

    /// <summary>
    /// 0x5207 is 20999, and eApiReturnError 0x752F is 29999, the last value before the HTTP band.
    /// </summary>
    eApiInternalServerError = 0x5207,       // API処理上不明なエラーが発生(システムエラー)
    eApiReturnError = 0x752F,               // API処理エラー

    /// <summary>
    /// Except for the file and protocol errors, these are 30000 plus the HTTP status code: 0x76C0
    /// is 30400, 0x76C1 is 30401, 0x76C4 is 30404 and 0x7724 is 30500.
    /// </summary>
    eHttpFileError = 0x75FC,                // HTTP:ファイルの内容は文字数制限を超えています。処理を中止しました。
    eHttpParameterError = 0x76C0,           // HTTP:リクエストが不正です。
    eHttpAutenticationError = 0x76C1,       // HTTP:認証に失敗しました。
    eHttpNotFound = 0x76C4,                 // HTTP:NotFoundエラー
    eHttpInternalServerError = 0x7724,      // HTTP:サーバーエラー
    eHttpProtocolError = 0x9C3F,            // HTTP:プロトコルエラー

  }
}
