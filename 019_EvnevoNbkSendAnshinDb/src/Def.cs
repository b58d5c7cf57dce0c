/*
 * Holds the folder and file names, log messages and result strings used by the sender and logger.
 * ANSHIN_FOLDER is appended to the public Documents folder, and NML_OK_RSLT is matched exactly
 * against CloudAccess.LoadSettings results.
 */
namespace Evnevo.Nbk.SendAnshinDb
{
    /// <summary>
    /// <para>定数や共通メッセージを定義したクラス</para>
    /// <para></para>
    /// <para>Created : 2020/03/31</para>
    /// </summary>
    class Def
    {
        // あんしんDB用フォルダ
        public const string ANSHIN_FOLDER = @"Evnevo\BK11\__anshindb__";

        // Logファイル
        public const string LOG_FILE = "backup.log";

        // 差分ファイル拡張子
        public const string FILE_EXTENSION_11 = @"*.11nbk";

        // DataFolder
        public const string EVNEVO_FOLDER = @"Evnevo\BK11";

        // 設定ファイル
        public const string SETTING_FILE = "SadbSettings.dat";

        // メッセージ
        public const string MESSAGE_BACKUP_COMPLETE  = "バックアップしました。";
        /// <summary>
        /// Written after the timestamp and before the quoted file name.
        /// </summary>
        public const string MESSAGE_DATA_TRANSMISSION = "データを送信しました。";
        public const string MESSAGE_DELETE_FILE = "バックアップファイルを削除しました。";
        public const string MESSAGE_FILE_OVERWRITE = "このデータはすでに存在しています。";


        // エラー処理
        public const string NML_OK_RSLT = "001|正常終了";
        public const string NG_EXCP_RSLT = "999|異常終了";
    }
}
