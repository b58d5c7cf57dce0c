namespace Evnevo.VCAM.ComDef
{
    public enum KCAMErrCode
    {
        /// <summary>
        /// 成功
        /// </summary>
        sSucceeded = 0,

        /// <summary>
        /// 失敗
        /// </summary>
        eFailed = (int)KCAMErrCodeType.TypLocal + 1,

        /// <summary>
        /// モジュールは初期化済み
        /// </summary>
        eModuleAlreadyInitialized = (int)KCAMErrCodeType.TypLocal + 2,

        /// <summary>
        /// モジュールは未初期化
        /// </summary>
        eModuleNotInitialized = (int)KCAMErrCodeType.TypLocal + 3,

        /// <summary>
        /// 未認証
        /// </summary>
        eNotAuthenticatedYet = (int)KCAMErrCodeType.TypLocal + 4,

        /// <summary>
        /// 例外
        /// </summary>
        eExceptionOccurred = (int)KCAMErrCodeType.TypLocal + 5,

        /// <summary>
        /// タイムアウト
        /// </summary>
        eTimeOut = (int)KCAMErrCodeType.TypLocal + 6,

        /// <summary>
        /// 例外
        /// </summary>
        eEvalResultExceptionOccurred = (int)KCAMErrCodeType.TypLocal + 7,

        /// <summary>
        /// システムパラメータの復号結果がNGの場合
        /// </summary>
        eApiParameterDecryptFailed = (int)KCAMErrCodeType.TypWebApi + 1,

        /// <summary>
        /// システムパラメータの形式がNGの場合
        /// </summary>
        eApiInvalidParameter = (int)KCAMErrCodeType.TypWebApi + 2,

        /// <summary>
        /// パラメータ「会計事務所コード」が未指定の場合
        /// </summary>
        eApiJimushoCodeNotSet = (int)KCAMErrCodeType.TypWebApi + 10,

        /// <summary>
        /// 会計事務所コードの形式がNGの場合
        /// </summary>
        eApiInvalidJimushoCode = (int)KCAMErrCodeType.TypWebApi + 11,

        /// <summary>
        /// 会計事務所コードに該当するユーザが登録されていない場合
        /// </summary>
        eApiUnknownJimusho = (int)KCAMErrCodeType.TypWebApi + 12,

        /// <summary>
        /// パラメータ「ユーザID」が未指定の場合
        /// </summary>
        eApiUserIdNotSet = (int)KCAMErrCodeType.TypWebApi + 20,

        /// <summary>
        /// ユーザIDの形式がNGの場合
        /// </summary>
        eApiInvalidUserId = (int)KCAMErrCodeType.TypWebApi + 21,

        /// <summary>
        /// ユーザIDに該当するユーザが登録されていない場合
        /// </summary>
        eApiUnknownUserId = (int)KCAMErrCodeType.TypWebApi + 22,

        /// <summary>
        /// パラメータ「パスワード」が未指定の場合
        /// </summary>
        eApiPasswordNotSet = (int)KCAMErrCodeType.TypWebApi + 30,

        /// <summary>
        /// パスワードの形式が正しくないの場合
        /// </summary>
        eApiInvalidPassword = (int)KCAMErrCodeType.TypWebApi + 31,

        /// <summary>
        /// パスワードが異なるの場合
        /// </summary>
        eApiAuthenticationFailure = (int)KCAMErrCodeType.TypWebApi + 32,

        /// <summary>
        /// トークンが未指定の場合
        /// </summary>
        eApiNullToken = (int)KCAMErrCodeType.TypWebApi + 40,

        /// <summary>
        /// クレームの情報が不正な場合
        /// </summary>
        eApiInvalidUserClass = (int)KCAMErrCodeType.TypWebApi + 50,

        /// <summary>
        /// 顧問先内部コードに該当する顧問先が登録されていない場合
        /// </summary>
        eApiUnknownKomonsaki = (int)KCAMErrCodeType.TypWebApi + 60,

        /// <summary>
        /// 顧問先内部コードの形式がNGの場合
        /// </summary>
        eApiInvalidKomonsaki = (int)KCAMErrCodeType.TypWebApi + 61,

        /// <summary>
        /// 例外の場合
        /// </summary>
        eApiContainerCreationFailure = (int)KCAMErrCodeType.TypWebApi + 70,

        /// <summary>
        /// 例外の場合
        /// </summary>
        eApiFileDeleteFailure = (int)KCAMErrCodeType.TypWebApi + 71,

        /// <summary>
        /// 例外の場合
        /// </summary>
        eApiFileAddFailure = (int)KCAMErrCodeType.TypWebApi + 72,

        /// <summary>
        /// 見つからなかった場合
        /// </summary>
        eApiFileNotFound = (int)KCAMErrCodeType.TypWebApi + 73,

        /// <summary>
        /// API呼出しの許可が無い会計事務所によるAPIへのアクセスの場合
        /// </summary>
        eApiInvoiceCaller = (int)KCAMErrCodeType.TypWebApi + 86,

        /// <summary>
        /// 「単一連動顧問先」以外が取引先ユニバーサル認証単一IDを指定している場合
        /// </summary>
        eApiInvoiceUniCCd = (int)KCAMErrCodeType.TypWebApi + 87,

        /// <summary>
        /// システム内でエラーが発生した場合
        /// </summary>
        eApiInternalServerError = (int)KCAMErrCodeType.TypWebApi + 999,

        /// <summary>
        /// WebAPIからエラーが返された場合
        /// </summary>
        eApiReturnError = (int)KCAMErrCodeType.TypWebApi + 9999,

        /// <summary>
        /// サーバーでエラーが発生した場合
        /// </summary>
        eHttpFileError = (int)KCAMErrCodeType.TypHttp + 204,

        /// <summary>
        /// パラメータが正しくないの場合
        /// </summary>
        eHttpParameterError = (int)KCAMErrCodeType.TypHttp + 400,

        /// <summary>
        /// 認証が不正の場合
        /// </summary>
        eHttpAutenticationError = (int)KCAMErrCodeType.TypHttp + 401,

        /// <summary>
        /// ページが見つからなかった場合（システム間連動設定がされていない場合）
        /// </summary>
        eHttpNotFound = (int)KCAMErrCodeType.TypHttp + 404,

        /// <summary>
        /// エラーが発生した場合
        /// </summary>
        eHttpInternalServerError = (int)KCAMErrCodeType.TypHttp + 500,

        /// <summary>
        /// その他エラー(WebClient)
        /// </summary>
        eHttpProtocolError = (int)KCAMErrCodeType.TypHttp + 9999,
    }

    public enum KCAMErrCodeType
    {
        TypLocal = 10000,         // VCAMレイヤ

        TypWebApi = 20000,        // 証憑管理WebAPI(IndividualErrorsReference)

        TypHttp = 30000,          // HTTPエラー
    }
}
