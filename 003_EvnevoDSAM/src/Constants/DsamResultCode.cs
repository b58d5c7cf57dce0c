/*
 * Declares result codes, exported to COM and grouped by number range. 0 is success, 1 to 22 are
 * authorization and server errors, 60 to 65 are validation, 101 to 121 are response errors, 201 to
 * 204 are update cases, 801 is the server exception, and 901 to 907 are client-side conditions.
 * The aliases at the end reuse existing values rather than adding new ones, so each caller-side
 * name maps onto one of the grouped codes.
 */
using System.Runtime.InteropServices;

namespace Evnevo.DSAM.Constants
{
    /// <summary>
    /// No underlying type is given, so the values are ints; an int outside the listed values still
    /// casts to this enum without error.
    /// </summary>
    [ComVisible(true)]
    public enum DsamResultCode
    {
        // 成功
        Succeeded = 0,

        // オーソリエラー
        InvalidAccountingFirm = 1,                      // 顧問不正
        InvalidUser = 2,                                // 利用者不正
        InvalidMaintenanceContract = 3,                 // 保守契約不正
        KanyoNotFound = 4,                              // 該当する顧問が存在しない
        GroupNotFound = 5,                              // 該当するグループが存在しない
        ExclusionNotFound = 6,                          // 該当する排他が存在しない
        FileNotFound = 7,                               // 該当するファイルが存在しない
        SyncLocked = 8,                                 // 同期ロック中
        FileAlreadyExists = 9,                          // 対象ファイルが既に排他中
        WriteLocked = 10,                               // 排他ロック中
        LockedMyself = 11,                              // 対象ファイルを自身のユーザーとタームIDが排他中
        LockedOtherProduct = 12,                        // 対象ファイルを自身のユーザーと別のタームIDが排他中
        MAC_Mukou = 13,                                 // MACエラー（構成情報不一致）
        MAC_NoData = 14,                                // MACエラー（未登録）
        KanyoUser = 15,                                 // 顧問先担当者である（特定のＷＥＢＡＰＩが使えない）
        /// <summary>
        /// 16 is skipped between KanyoUser and TabKaiErr17, so (DsamResultCode)16 has no name:
        /// Enum.IsDefined returns false and ToString gives "16".
        /// </summary>
        TabKaiErr17 = 17,                               // 当社サーバ側システムエラー（FED凍結）
        TabKaiErr18 = 18,                               // 当社サーバ側システムエラー（プロセス使用中）
        TabKaiErr19 = 19,                               // 当社サーバ側システムエラー（サービス未設定）
        TabKaiErr20 = 20,                               // 当社サーバ側システムエラー（データ異常）
        TabKaiErr21 = 21,                               // 当社サーバ側システムエラー（サービス組合せ不正）
        TabKaiErr22 = 22,                               // 会計事務所の連携拒否

        // バリデート
        VerifyErr1 = 60,                                // 引数がバリデートエラー
        /// <summary>
        /// VerifyErr1 to VerifyErr6 run 60 to 65 with no gaps, so VerifyErrN equals 59 + N;
        /// VerifyErr3, for example, is 62.
        /// </summary>
        VerifyErr2 = 61,                                // 必須引数がnull
        VerifyErr3 = 62,                                // バリデートエラー
        VerifyErr4 = 63,                                // 必須プロパティがnull
        VerifyErr5 = 64,                                // 同一系列別端末ならエラー
        VerifyErr6 = 65,                                // プロパティがバリデートエラー

        // レスポンス
        Auth101 = 101,                                  // 認証エラー（バリデートエラー）
        /// <summary>
        /// Codes 101 to 121 run unbroken, and Get117 and Post119 sit inside this run despite their
        /// different prefixes.
        /// </summary>
        Auth102 = 102,                                  // 認証エラー（会計事務所不正）
        Auth103 = 103,                                  // 認証エラー（利用者未登録）
        Auth104 = 104,                                  // 認証エラー（保守契約未登録）
        Auth105 = 105,                                  // 認証エラー（ダミー）
        Auth106 = 106,                                  // 認証エラー（ダミー）
        Auth107 = 107,                                  // 認証エラー（ダミー）
        Auth108 = 108,                                  // 認証エラー（顧問未登録）
        Auth109 = 109,                                  // 認証エラー（グループ未登録）
        Auth110 = 110,                                  // 認証エラー（特定の処理が使えないアクセス権）
        Auth111 = 111,                                  // 認証エラー（認証方式不正）
        Auth112 = 112,                                  // 認証エラー（認証パスワード不一致）
        Auth113 = 113,                                  // 認証エラー（顧問先担当者である）
        Auth114 = 114,                                  // 認証エラー（顧問先担当者MA契約が未満了で登録）
        Auth115 = 115,                                  // 認証エラー（顧問先担当者MA契約未満了）
        Auth116 = 116,                                  // 認証エラー（顧問先担当者MA契約の満了日が未登録）
        Get117 = 117,                                   // 当社サーバ側システムエラー（WEBAPIストップ中）
        Auth118 = 118,                                  // 認証エラー（連続ログイン数オーバー）
        Post119 = 119,                                  // 認証エラー（不正アクセス検知により自動でBAN）
        Auth120 = 120,                                  // 認証エラー（新規認証数オーバー）
        Auth121 = 121,                                  // 認証エラー（会計伝票レイアウト年度不正エラー）

        // アップデート
        Update201 = 201,                                // 無条件（単一EXCLUSION）
        /// <summary>
        /// Update201 to Update204 keep the code number in the name, so Update203 equals 203.
        /// </summary>
        Update202 = 202,                                // 事前EXCLUSION参照
        Update203 = 203,                                // 事後EXCLUSION参照
        Update204 = 204,                                // 連続事後EXCLUSION参照

        // Serviceからのエラー
        ServerException = 801,                          // 自身のServer側例外エラー
        /// <summary>
        /// ClientException at 901 is also the value behind the SystemProblem and Failed aliases
        /// below.
        /// </summary>
        ClientException = 901,                          // クライアント側の自身の例外エラー
        Cancelled = 902,                                // 開発側のキャンセルボタン押下エラー
        Unauthenticated = 903,                          // 認証情報エラー
        UnknownCode = 904,                              // 共通DLLとメカの型違い
        NoClinicData = 905,                             // ダウンロードしようとしたら月次データが無かった
        Busy = 906,                                     // 自身のServerが混雑
        Timeout = 907,                                  // タイムアウト

        // 別名（呼出側の名前）
        OK = Succeeded,                                 // 成功
        /// <summary>
        /// Success and OK both equal 0, the value of Succeeded. Because aliases share values, a
        /// switch cannot have two case labels for one value. ToString on a shared value returns one
        /// of its names with no guaranteed choice, so compare values, not name strings.
        /// </summary>
        Success = Succeeded,                            // 成功
        /// <summary>
        /// ParameterError is 60, the same value as VerifyErr1.
        /// </summary>
        ParameterError = VerifyErr1,                    // 引数・呼出順の誤り
        SystemProblem = ClientException,                // クライアント側の例外エラー
        Failed = ClientException,                       // 異常
        /// <summary>
        /// NotLogin and NotInitialized both equal 903, so once stored they cannot be told apart
        /// from Unauthenticated.
        /// </summary>
        NotLogin = Unauthenticated,                     // ログインしていない
        NotInitialized = Unauthenticated,               // 初期化（ログイン）されていない
    }
}
