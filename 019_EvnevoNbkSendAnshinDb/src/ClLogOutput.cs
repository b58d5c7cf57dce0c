/*
 * Finds the machine-wide public Documents folder, creates a backup folder under it when missing,
 * and appends timestamped Shift-JIS lines to a log file inside it. CheckBackupDirectory must run
 * first, because it sets BackupPath and LogFilePath, and until it does LogOutput writes nothing.
 * FileName and the time helper format the pieces that callers put into log lines.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace Evnevo.Nbk.SendAnshinDb
{
    /// <summary>
    /// <para>ログ出力クラス</para>
    /// <para></para>
    /// <para>Created:   2020/03/31</para>
    /// <para>Update:    2020/04/14</para>
    /// </summary>
    class ClLogOutput
    {
        #region Constant Definition

        private const int CSIDL_COMMON_DOCUMENTS = 46;             // ﾜﾝｸﾞﾙ(C:\Users\Public\Documents等)
        /// <summary>
        /// This flag is OR-ed into the folder id passed to SHGetFolderPath, not into its dwFlags
        /// argument.
        /// </summary>
        private const int CSIDL_FLAG_CREATE = 0x8000;              // 出力フォルダが無い場合に、自動で作成する
        private const int MAX_PATH = 260;                          // パス文字列の最大長

        #endregion

        #region Win32API DllImport

        /// <summary>
        /// <para>Win32API(SHGetFolderPath)</para>
        /// <para></para>
        /// <para>Created : 2020/04/14</para>
        /// </summary>
        [DllImport("shell32.dll")]
        private static extern int SHGetFolderPath([In] IntPtr hwndOwner, 
            [In][MarshalAs(UnmanagedType.I4)] int nFolder, [In] IntPtr hToken, 
            [In][MarshalAs(UnmanagedType.U4)] uint dwFlags, [Out] StringBuilder pszPath);

        #endregion

        #region Properities

        /// <summary>
        /// <para>ログファイルパス</para>
        /// </summary>
        public string LogFilePath { get; set; }

        /// <summary>
        /// <para>バックアップフォルダパス</para>
        /// </summary>
        public string BackupPath { get; set; }

        #endregion

        /// <summary>
        /// <para>ログ出力先親フォルダの確認</para>
        /// <para></para>
        /// <para>Created : 2020/03/31</para>
        /// </summary>
        public bool CheckBackupDirectory()
        {
            // Returns false only when creating the folder or building the log path throws. The
            // folder lookup and the BackupPath assignment sit outside the try, so their exceptions
            // reach the caller.
            string strDocFolder;

            // ｻｰﾊﾞｰor端末により、公用のDocumentsﾌｫﾙﾀﾞが異なるので、取得する。
            strDocFolder = GetCommonDocumentsFolder();

            // 親フォルダ取得（あんしんDB）
            BackupPath = System.IO.Path.Combine(strDocFolder, Def.ANSHIN_FOLDER);

            try
            {
                // 親フォルダ作成
                if (!Directory.Exists(BackupPath))
                {
                    // CreateDirectory also creates any missing intermediate folders, such as
                    // Evnevo and BK11.
                    Directory.CreateDirectory(BackupPath);
                }

                // ログファイルパス 作成
                LogFilePath = Path.Combine(BackupPath, Def.LOG_FILE);
            }
            catch (Exception)
            {
                return false;
            }
            return true;

        }   // func(CheckBackupDirectory)

        /// <summary>
        /// <para>ログファイル作成</para>
        /// <para></para>
        /// <para>Created : 2020/04/14</para>
        /// </summary>
        /// <param name="Message"></param>
        public void LogOutput(string Message)
        {
            // When LogFilePath is null or empty, for example because CheckBackupDirectory was
            // never called or failed, the message is dropped silently.
            if (string.IsNullOrEmpty(LogFilePath))
            {
                return;
            }
            // The file is opened in append mode and closed after each line, so every call reopens
            // it.
            using (StreamWriter sw = new StreamWriter(LogFilePath, true, Encoding.GetEncoding("shift-jis")))
            {
                sw.WriteLine(DateTimeNow() + " " + Message);
            }
        }   // func(LogOutput)

        /// <summary>
        /// <para>ファイル名の文字列化</para>
        /// <para></para>
        /// <para>Created : 2020/04/14</para>
        /// </summary>
        /// <param name="FilePath"></param>
        public string FileName(string FilePath)
        {
            // Example: C:\dir\a.11nbk becomes ”a.11nbk”, with the directory removed and full-width
            // quotation marks around the name.
            return @"”" + Path.GetFileName(FilePath) + @"”";
        }   // func(FileName)

        /// <summary>
        /// <para>年月日時分秒取得</para>
        /// <para></para>
        /// <para>Created : 2020/04/14</para>
        /// </summary>
        static string DateTimeNow()
        {
            // Uses local time, such as 2020/04/14 10:05:09. In a custom format, / and : are
            // replaced by the current culture's date and time separators.
            return DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
        }   // func(DateTimeNow)

        /// <summary>
        /// <para>Documentsフォルダのパスを取得</para>
        /// <para></para>
        /// <para>Created : 2020/04/14</para>
        /// </summary>
        static string GetCommonDocumentsFolder()
        {
            // SHGetFolderPath writes the folder path into this buffer of MAX_PATH characters.
            StringBuilder strDocFolder = new StringBuilder(MAX_PATH);
            SHGetFolderPath(IntPtr.Zero, (CSIDL_COMMON_DOCUMENTS | CSIDL_FLAG_CREATE), IntPtr.Zero, 0, strDocFolder);
            return strDocFolder.ToString();
        }   // func(GetCommonDocumentsFolder)

    }   // class(ClLogOutput)

}
