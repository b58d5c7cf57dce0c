/*
 * Builds and removes a per-facility folder under the shared Documents folder. GetCommonPath
 * resolves that folder through SHGetSpecialFolderPath, then appends Evnevo, a symbol (AccMed when
 * none is given) and ClinicData_ with the id. It creates each level through CheckAndCreateDir and
 * returns an empty string as soon as one level cannot be created. DeleteCommonDir resolves the
 * same path, deletes the files in it and then removes the folder.
 */
using System;
using System.IO;


namespace Evnevo.DSAM.Mgrs
{
    class FileMgr
    {
        #region ユーザーフォルダ用

        /// <summary>
        /// Of these identifiers, only CSIDL_COMMON_DOCUMENTS is used by the methods here.
        /// </summary>
        const int CSIDL_COMMON_DOCUMENTS = 46;                        // 共通のドキュメント
        const int CSIDL_COMMON_MUSIC = 53;                            // 共通の音楽
        const int CSIDL_COMMON_PICTURES = 54;                         // 共通のピクチャ
        const int CSIDL_COMMON_VIDEO = 55;                            // 共通のビデオ
        const int CSIDL_COMMON_FAVORITES = 31;                        // 共通のお気に入り
        const int CSIDL_COMMON_ADMINTOOLS = 47;                       // 共通の管理ツール

        [System.Runtime.InteropServices.DllImport("shell32.dll")]
        private static extern
            bool SHGetSpecialFolderPath(
            IntPtr hwndOwner,
            [System.Runtime.InteropServices.Out]System.Text.StringBuilder lpszPath,
            int nFolder,
            bool fCreate);
        private string getPath(int folderCSIDL)
        {
            // The shell writes the path into this 255-character buffer, and its text is returned
            // as is.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(255);
            SHGetSpecialFolderPath(IntPtr.Zero, sb, folderCSIDL, false);
            return sb.ToString();
        }

        const string _soriDir = "Evnevo";
        public const string MA_SYMBOL = "AccMed";

        const string _clinicDir = "ClinicData_{0}";

        /// <summary>
        /// 共通ディレクトリパスを取得
        /// ドキュメント\Evnevo\(シンボル)\ClinicData_(施設ID)
        /// </summary>
        public string GetCommonPath(long UniKCd, string Symbol)
        {
            string sRet = getPath(CSIDL_COMMON_DOCUMENTS);

            sRet = Path.Combine(sRet, _soriDir);
            if (!CheckAndCreateDir(sRet)) return string.Empty;

            if (string.IsNullOrEmpty(Symbol))
            {
                Symbol = MA_SYMBOL;
            }

            sRet = Path.Combine(sRet, Symbol);
            if (!CheckAndCreateDir(sRet)) return string.Empty;

            // UniKCd 123 gives ClinicData_123, so a null Symbol leads to
            // ...\Evnevo\AccMed\ClinicData_123.
            string cDir = string.Format(_clinicDir, UniKCd);
            sRet = Path.Combine(sRet, cDir);
            if (!CheckAndCreateDir(sRet)) return string.Empty;

            return sRet;
        }

        /// <summary>
        /// 共通フォルダ存在確認
        /// </summary>
        public bool CheckAndCreateDir(string sPath)
        {
            // Returns true when the folder already exists or was created, and false when any
            // exception occurs.
            try
            {
                if (!Directory.Exists(sPath))
                {
                    Directory.CreateDirectory(sPath);
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 共通ディレクトリ内のファイルとディレクトリを削除
        /// </summary>
        public void DeleteCommonDir(long UniKCd, string Symbol)
        {
            // GetCommonPath creates the folder when it is missing, so a call for an absent folder
            // creates it and then deletes it.
            string sCommonPath = GetCommonPath(UniKCd, Symbol);

            if (string.IsNullOrEmpty(sCommonPath))
            {
                return;
            }

            if (!Directory.Exists(sCommonPath))
            {
                return;
            }

            // Only files directly in the folder are deleted. Directory.Delete is non-recursive and
            // throws IOException if subfolders remain. Exceptions from deletion are not caught
            // here.
            string[] filesName = Directory.GetFiles(sCommonPath);
            if (filesName.Length != 0)
            {
                foreach (var file in filesName)
                {
                    File.Delete(file);
                }
            }

            Directory.Delete(sCommonPath);
        }

        #endregion

    }
}
