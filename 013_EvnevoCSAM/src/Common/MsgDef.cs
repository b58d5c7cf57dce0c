/*
 * Result strings for send, fetch and delete: each is a three-digit code, a '|' and a label, so
 * splitting at '|' yields the code.
 */
namespace Evnevo.CSAM.Common
{
    public class MsgDef
    {
        //ファイル送受信・削除　共通
        public const string NML_001 = "001|正常終了";              //正常終了
        public const string NML_002 = "002|処理中断";              //ユーザーが選択し処理を中断した
        public const string NML_003 = "003|利用者情報変更";        //利用者情報変更（社名・氏名・電話番号）

        public const string NG_100 = "100|取得対象ファイルが存在しない"; //取得対象ファイルが存在しない　
        public const string NG_999 = "999|異常終了";               //正常終了，エラー終了以外
    }
}
