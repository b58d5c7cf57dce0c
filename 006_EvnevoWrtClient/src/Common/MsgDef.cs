/*
 * Result strings whose fields are separated by pipes, usually a status such as OK or NG, a process
 * label and a code. Entries ending in S901:{0} are format templates that take added detail, such
 * as exception text.
 */
namespace Evnevo.Wrt.Client.Common
{
    public class MsgDef
    {
        // エラー非ダイアログメッセージ
        public const string NML_001 = "001|正常終了";
        public const string NML_002 = "002|処理中断";
        public const string NML_003 = "003|利用者情報変更";

        // エラーメッセージ
        public const string NG_999 = "999|異常終了";

        // 本利用者登録完了時のメッセージ
        public const string OK_MSDATE_UPD = "OK|更新|S000";

        /// <summary>
        /// {0} carries the detail placed after the S901 code, as in the authentication and
        /// retrieval variants below.
        /// </summary>
        public const string NG_ADD_EXCEPTION = "NG|登録|S901:{0}";

        //認証処理エラー
        public const string NG_AUTH_EXCEPTION = "NG|認証|S901:{0}";

        // データ取得処理エラー
        public const string NG_GET_EXCEPTION = "NG|取得|S901:{0}";

        /// <summary>
        /// ユーザーの存在チェックが成功したときのメッセージ
        /// </summary>
        public const string OK_CLT_ISEXISTUSER = "OK|存在|S000";

        /// <summary>
        /// ユーザーの存在チェックが失敗したときのメッセージ
        /// </summary>
        public const string NG_CLT_ISEXISTUSER = "NG|存在|S001";

        public const string NG_CLT_ISEXISTUSER_EXCEPTION = "NG|存在|S901:{0}";
    }
}
