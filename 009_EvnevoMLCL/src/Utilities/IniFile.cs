namespace Evnevo.MLCL.Utilities
{
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// INIファイルの読み込み (kernel32 GetPrivateProfileString / GetPrivateProfileInt)
    /// </summary>
    public class IniFile
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName);

        public IniFile(string filePath)
        {
            this.FilePath = filePath;
        }

        /// <summary>
        /// INIファイルのパス
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// 数値の取得 (キーがない場合は0)
        /// </summary>
        public int GetValueInt(string section, string key)
        {
            return GetPrivateProfileInt(section, key, 0, this.FilePath);
        }

        /// <summary>
        /// 文字列の取得 (キーがない場合は空文字)
        /// </summary>
        public string GetValueString(string section, string key)
        {
            StringBuilder sb = new StringBuilder(1024);
            GetPrivateProfileString(section, key, string.Empty, sb, sb.Capacity, this.FilePath);
            return sb.ToString();
        }
    }
}
