/*
 * Static helpers for a Windows client. They read a value from the URL section of an INI file next
 * to the executable through the Win32 GetPrivateProfileString call, and check a registry value for
 * agreement to the terms of use. They also validate strings for use as passwords and file names.
 * The half-width check depends on Shift_JIS byte counts, taken from one shared static encoding.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Evnevo.Nbk.Cloud
{
    public class ClCommonAPI
    {
        /// <summary>
        /// In Shift_JIS, half-width characters take one byte and full-width characters take two;
        /// IsHankaku depends on this.
        /// </summary>
        private static Encoding sjisEnc = Encoding.GetEncoding("Shift_JIS");

        // 市販のクラウドサーバーのサーバーＵＲＬをメモリに存在しておくためにiniファイルから取得する関数
        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileString(string lpApplicationName,
                           string lpKeyName, string lpDefault, System.Text.StringBuilder lpReturnedstring,
                           int nSize, string lpFileName);

        /**
         * INIファイルの設定値を取得して返す関数
         *   KeyName: キー名（セクションはURL）
         */
        public static string GetProfileString(string KeyName)
        {
            //EXEが存在しているディレクトリを取得する
            var exePath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // The INI file is looked up in the directory of the assembly containing this class,
            // not in the current directory. A missing file, section or key returns the empty
            // default, and the 256-character buffer holds at most 255 characters of value.
            var file2 = Path.Combine(exePath, "SADB.ini");
            // 変数初期化
            var value = new System.Text.StringBuilder(256);

            // API関数呼出
            GetPrivateProfileString("URL", KeyName, string.Empty, value, value.Capacity, file2);

            // 戻り値設定
            return value.ToString();
        }
        /// <summary>
        /// わくぶっく決済クラウド利用規約に同意しているかを確認する
        /// </summary>
        /// <returns>同意している場合はTrue、それ以外はFalseを返す</returns>
        public static bool CheckSADBAgreeInfo()
        {
            object value = null;
            // Opens this key read-only. A missing key, a missing value, or any value whose text is
            // not exactly "1" counts as not agreed; both a DWORD 1 and the string "1" count as
            // agreed.
            var reg = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Evnevo");
            if (reg == null)
            {
                return false;
            }
            value = reg.GetValue("CSAMLisence");
            if (value == null)
            {
                return false;
            }

            if (value.ToString() == "1")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 文字列をチェックして、パスワードで使用できるかを判断する
        /// </summary>
        /// <param name="password">チェックする文字列</param>
        /// <returns>パスワードで使用できる文字列の場合はTrue、使用できない場合はFalseを返す</returns>
        public static bool CheckPass(string password)
        {
            // 半角文字かチェック
            if (!IsHankaku(password))
            {
                return false;
            }

            // 英数字と記号が入っているかチェック
            Regex re = new Regex("[0-9]+");
            // Each of the three patterns needs only one matching character anywhere in the string.
            // For example, "a1!" passes all three checks, while "abc123" fails the symbol check.
            if (!re.IsMatch(password))
            {
                return false;
            }
            re = new Regex("[a-zA-Z]+");
            if (!re.IsMatch(password))
            {
                return false;
            }

            // Any character other than an ASCII letter or digit counts as a symbol, including a
            // space and single-byte half-width katakana, because IsHankaku has already limited the
            // string to single-byte characters.
            re = new Regex("[^a-zA-Z0-9]+");

            if (!re.IsMatch(password))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 文字列に半角以外が入っているかチェックする
        /// $p$h_chkmngを参照
        /// </summary>
        /// <param name="str">チェックする文字列</param>
        /// <returns>半角文字のみの場合はTrue、半角以外が入っている場合はFalseを返す</returns>
        public static bool IsHankaku(string str)
        {
            // The byte count equals the length only when every character is single-byte. For
            // example, "ab" gives 2 bytes for 2 characters and passes, while "aあ" gives 3 bytes
            // for 2 characters and fails. An empty string passes, and a null string throws.
            int count = sjisEnc.GetByteCount(str);
            return (count == str.Length);
        }

        /// <summary>
        /// 文字列に特殊な文字が入っているかを判定する
        /// ファイル名などに使用することを想定
        /// </summary>
        /// <param name="str">判定する文字列</param>
        /// <returns>特殊な文字が入っていない場合はTrue、入っている場合はFalseを返す</returns>
        public static bool IsNotUse(string str)
        {
            // Rejects backslash, slash, '#', '?' and '&' anywhere in the string. An empty string
            // passes, and a null string throws.
            char[] arChars = { '\\', '/', '#', '?', '&'};
            int index = str.IndexOfAny(arChars);
            if(index >= 0)
            {
                return false;
            }

            return true;
        }
    }
}
