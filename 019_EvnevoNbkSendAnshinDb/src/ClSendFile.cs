/*
 * Uploads each .11nbk backup file in the shared backup folder through one CloudAccess instance and
 * logs outcomes via ClLogOutput. SendFile prepares the folder and log and loads login settings.
 * Then, for each file, it copies header metadata onto the CloudAccess properties, calls
 * CheckFileExist and reads GetSameFileCount, sends the file and deletes the local copy. Files that
 * are already present are skipped and deleted unless Overwrite is set, and the first failed send
 * stops the loop.
 */
using System;
using System.IO;
using System.Globalization;
using Evnevo.Nbk.Cloud;

namespace Evnevo.Nbk.SendAnshinDb
{
    /// <summary>
    /// <para>送信処理クラス</para>
    /// <para></para>
    /// <para>Created:   2020/03/31</para>
    /// <para>Update:    2020/04/14</para>
    /// </summary>
    class ClSendFile
    {
        #region Properties

        // CloudAccessクラス
        private CloudAccess NbkCA;

        /// <summary>
        /// <para>送信済みデータ上書きフラグ(デフォルト値：false)</para>
        /// <para></para>
        /// <para>true  : 送信済みデータを上書きする</para>
        /// <para>false : 送信済みデータを上書きしない</para>
        /// </summary>
        public bool Overwrite { get; set; }

        #endregion

        /// <summary>
        /// <para>デフォルトのコンストラクタ</para>
        /// <para></para>
        /// <para>Created : 2020/04/14</para>
        /// </summary>
        public ClSendFile()
        {
            // A single instance serves the whole run, so settings loaded by _LoadSettingInfo and
            // file fields set by _SaveFileInfo stay on it between calls.
            NbkCA = new CloudAccess();

            Overwrite = false;
            NbkCA.ShowProgress = false;

        }   // func(ClSendFile)

        /// <summary>
        /// <para>送信処理</para>
        /// <para></para>
        /// <para>Created : 2020/04/14</para>
        /// </summary>
        public void SendFile()
        {
            var Lout = new ClLogOutput();
            string strResult;
            string[] arrFilePaths;

            // ｻｰﾊﾞｰor端末により、既定のDocumentsﾌｫﾙﾀﾞが異なるので、取得する。
            if (!Lout.CheckBackupDirectory())
            {
                // Without a backup folder there is no log path either, so this exit leaves nothing
                // in the log.
                return;
            }
            // Any exception below, including a header that does not parse as a date, ends the
            // whole run and is logged with its stack trace.
            try
            {
                // 設定ファイル読み込み
                if (!_LoadSettingInfo(out strResult))
                {
                    Lout.LogOutput(strResult);
                    return;
                }

                // ﾊﾞｯｸｱｯﾌﾟﾌｫﾙﾀﾞ内の11nbkﾌｧｲﾙを取得する
                arrFilePaths = Directory.GetFileSystemEntries(Lout.BackupPath, "*.11nbk");
                if (arrFilePaths.Length == 0) return;       // ﾌｧｲﾙが存在しない場合、処理を抜ける

                foreach (var strNbkFilePath in arrFilePaths)
                {
                    // This must come before the check and the send, because it sets the path,
                    // name, version and date fields on NbkCA for the current file.
                    _SaveFileInfo(strNbkFilePath);

                    // 送信済みﾌｧｲﾙが存在するとき、送信せずに次へ進む
                    if (!_CheckFileExist())
                    {
                        // When Overwrite is false, a file already on the server is logged and then
                        // removed locally without being sent.
                        Lout.LogOutput(Lout.FileName(strNbkFilePath) + Def.MESSAGE_FILE_OVERWRITE);
                        // _DeleteFile returns true when the file is still there, so the deletion
                        // message is written only after a successful delete.
                        if (!_DeleteFile(strNbkFilePath))
                        {
                            Lout.LogOutput(Def.MESSAGE_DELETE_FILE + Lout.FileName(strNbkFilePath));
                        }
                        continue;
                    }

                    // ファイルを送信する
                    if (!_SendFile(out strResult))
                    {
                        Lout.LogOutput(strResult);
                        // Because this is break rather than continue, after one failed send the
                        // remaining files stay in the folder untouched.
                        break;
                    }
                    Lout.LogOutput(Def.MESSAGE_DATA_TRANSMISSION + Lout.FileName(strNbkFilePath));

                    // ﾊﾞｯｸｱｯﾌﾟﾌｧｲﾙを削除する
                    if (!_DeleteFile(strNbkFilePath))
                    {
                        Lout.LogOutput(Def.MESSAGE_DELETE_FILE + Lout.FileName(strNbkFilePath));
                    }
                }
            }
            catch (Exception ex)
            {
                Lout.LogOutput("Unexpected error : " + ex.ToString());
            }

        }   // func(SendFile)

        /// <summary>
        /// <para>サーバー設定ファイルの読み込み</para>
        /// <para></para>
        /// <para>Created : 2020/04/14</para>
        /// </summary>   
        /// <param name="strRet">エラー内容</param>
        private bool _LoadSettingInfo(out string strRet)
        {

            strRet = String.Empty;

            // Settings come from the current user's Documents folder, for example
            // Documents\Evnevo\BK11\SadbSettings.dat, while the backups sit in the public
            // Documents folder.
            string strPath = System.IO.Path.Combine(
                System.IO.Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal), Def.EVNEVO_FOLDER), Def.SETTING_FILE);

            // SadbSettings.datの存在チェック
            if (NbkCA.LoadSettings(strPath) != Def.NML_OK_RSLT)
            {
                // Any result other than exactly Def.NML_OK_RSLT is reported as a missing settings
                // file.
                strRet = "設定ファイルが存在しません。 : " + Def.SETTING_FILE;
                return false;
            }
            // ﾛｸﾞｲﾝ情報ﾁｪｯｸ
            if (String.IsNullOrEmpty(NbkCA.SerialKey) || String.IsNullOrEmpty(NbkCA.Password))
            {
                strRet = "ログイン情報が存在しません。 : " + Def.SETTING_FILE;
                return false;
            }

            return true;

        }   // func(LoadSettingInfo)

        /// <summary>
        /// <para>バックアップファイル情報を取得する</para>
        /// <para></para>
        /// <para>Created : 2020/04/14</para>
        /// </summary>
        /// <param name="strFilePath">BKファイルパス</param>
        private void _SaveFileInfo(String strFilePath)
        {
            // Only the first 100 bytes are read. If the file is shorter, or Read returns fewer
            // bytes, the rest of the buffer stays zero.
            byte[] arrHead = new byte[100];
            CultureInfo culture;
            FileStream fs;

            using (fs = new System.IO.FileStream(strFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                fs.Read(arrHead, 0, arrHead.Length);
            }

            // 日付取得
            culture = new CultureInfo("en-US");
            string strDateInfo;
            DateTime dtTemp;
            strDateInfo = System.Text.Encoding.ASCII.GetString(arrHead);
            // Characters 74 to 89 of the header hold the timestamp, parsed with en-US rules. If it
            // does not parse, a FormatException is thrown, and SendFile's catch then ends the run.
            dtTemp = DateTime.Parse(strDateInfo.Substring(74, 16), culture);

            NbkCA.FromFilePath = strFilePath;
            // ファイルバージョン取得
            NbkCA.ProductInfo = BKVersion(strDateInfo.Substring(0, 3));
            NbkCA.FileName = Path.GetFileName(strFilePath);
            // Example: a dtTemp of 2020-04-14 10:05:09 gives FileDate 20200414 and FileTime
            // 100509.
            NbkCA.FileDate = (long)(dtTemp.Year * 10000 + dtTemp.Month * 100 + dtTemp.Day);
            NbkCA.FileTime = (long)(dtTemp.Hour * 10000 + dtTemp.Minute * 100 + dtTemp.Second);

        }   // func(SaveFileInfo)

        /// <summary>
        /// <para>送信対象ファイルの確認</para>
        /// <para></para>
        /// <para>Created : 2020/04/14</para>
        /// </summary>
        private bool _CheckFileExist()
        {
            NbkCA.CheckFileExist();
            if (NbkCA.GetSameFileCount() > 0)
            {
                // Returns false only when the same-file count is above zero and Overwrite is
                // false. With /w, a duplicate is sent again.
                if (!Overwrite) return false;
            }
            return true;

        }   // func(CheckFileExist)

        /// <summary>
        /// <para>ファイル送信</para>
        /// <para></para>
        /// <para>Created : 2020/04/14</para>
        /// </summary>
        /// <param name="strRet">エラー内容</param>
        private bool _SendFile(out string strRet)
        {

            // NbkCA.SendFile returns a pipe-delimited string, which ResultMessage turns into
            // success or an error text.
            return ResultMessage(NbkCA.SendFile(), out strRet);

        }   // func(SendFile)

        /// <summary>
        /// <para>送信済みバックアップファイルを削除する</para>
        /// <para></para>
        /// <para>Created : 2020/04/14</para>
        /// </summary>
        /// <param name="strFilePath">BKファイルパス</param>
        private bool _DeleteFile(String strFilePath)
        {
            //ﾊﾞｯｸｱｯﾌﾟﾌｧｲﾙを削除する
            File.Delete(strFilePath);
            // True means the file still exists after the delete attempt.
            return File.Exists(strFilePath);
        }   // func(DeleteFile)

        /// <summary>
        /// <para>返り値確認</para>
        /// <para></para>
        /// <para>Created : 2020/04/14</para>
        /// </summary>
        /// <param name="strMSG">返り値</param>
        /// <param name="strRet">エラー内容</param>
        static private bool ResultMessage(string strMSG, out string strRet)
        {
            strRet = String.Empty;

            // Exactly three pipe-separated fields are required, and only the first (status) and
            // the third (code) are read. Example: OK|x|y returns true, while NG|x|S010 sets
            // Capacity shortage. and returns false.
            string[] arrMSG = strMSG.Split('|');

            if (arrMSG.Length != 3)
            {
                strRet = "Parameter error.";
                return false;
            }

            if (arrMSG[0] == "OK")
            {
                return true;
            }
            else
            {
                switch (arrMSG[2])
                {
                    // All of these codes share one message that includes the code itself.
                    case "S001":
                    case "S001SC":
                    case "S002":
                    case "S008SC":
                    case "S010SC":
                    case "S011SC":
                    case "S015":
                    case "S015SC":
                        strRet = "Can not log in : " + arrMSG[2];
                        break;
                    case "S009SC":
                        strRet = "Can not log in. Please Contact.";
                        break;
                    case "S010":
                        strRet = "Capacity shortage.";
                        break;
                    default:
                        strRet = "Abnormal termination." + arrMSG[2];
                        break;
                }
            }
            return false;
        }   // func(ResultMessage)

        /// <summary>
        /// <para>データファイルのバージョンを取得する</para>
        /// <para></para>
        /// <para>Created : 2020/04/14</para>
        /// </summary>
        /// <param name="strBK"></param>
        static private string BKVersion(string strBK)
        {
            // Maps the first three header characters to the product string. BKB is the only
            // recognised tag, and anything else gives an empty string.
            switch (strBK)
            {
                case "BKB":
                    return "BK11";
                default:
                    return "";
            }

        }   // func(BKVersion)
    }
}
