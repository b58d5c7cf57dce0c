/*
 * Reads proxy settings from the NetConn section of an INI file into public properties.
 * GetProxyInfo reads the two flag keys as integers. Only when the proxy is on and the extra
 * authentication setting is off does it read the address, port, user ID and password as strings
 * through GetPrfStr, and it runs the password through Decode. Callers create the object, call
 * GetProxyInfo with the file path, and then read the properties. A false return means every
 * property was reset to its default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Evnevo.CSAM.Common;
using Evnevo.CSAM.Mgr;

namespace Evnevo.CSAM.Helper
{
    //２０１２／０９／１４　プロキシ認証処理追加
    //PROXY情報取得Class
    //-------------------------
    //  取得情報
    //-------------------------
    //プロキシ使用情報(ProxyUsed)
    //プロキシ追加認証使用情報(ProxyBrowserUsed)
    //プロキシアドレス(ProxyAddress)
    //プロキシポート(ProxyPort)
    //プロキシ認証ユーザID(ProxyUserID)
    //プロキシ認証ユーザパスワード(ProxyPassword)

    /// <summary>
    /// PROXY情報取得Class
    /// </summary>
    public class ProxyHelper
    {
        //------------
        //  定数
        //------------

        /// <summary>
        /// Iniファイルセクション名
        /// </summary>
        private const string SEC_NAME = "NetConn";

        /// <summary>
        /// IniファイルKeyName
        /// </summary>
        public enum KeyName
        {
            /// <summary>
            /// Each member is passed through ToStr to form the key that GetProxyInfo and GetPrfStr
            /// look up in the NetConn section.
            /// </summary>
            ProxyUsed,             //プロキシ使用情報
            ProxyBrowserUsed,      //プロキシ認証使用
            ProxyAddress,          //プロキシアドレス
            ProxyPort,             //プロキシポート番号
            ProxyUserID,           //プロキシ認証ユーザ
            ProxyPassword,         //プロキシ認証パスワード
        };

        //--------------
        //  プロパティ
        //--------------
        /// <summary>
        /// プロキシを使用するか
        /// </summary>
        public bool ProxyUsed { get; set; }
        /// <summary>
        /// プロキシ認証設定を使用するか
        /// </summary>
        public bool ProxyBrowserUsed { get; set; }
        /// <summary>
        /// プロキシのアドレス
        /// </summary>
        public string ProxyAddress { get; set; }
        /// <summary>
        /// プロキシのポート
        /// </summary>
        public string ProxyPort { get; set; }
        /// <summary>
        /// プロキシ認証のID
        /// </summary>
        public string ProxyUserID { get; set; }
        /// <summary>
        /// プロキシ認証のパスワード　
        /// </summary>
        public string ProxyPassword { get; set; }

        //============= 
        //  メソッド 
        //============= 
        /// <summary> 
        /// ProxyHelperコンストラクタ
        /// 各プロパティーを初期化します
        /// </summary> 
        public ProxyHelper()
        {
            // These false and empty defaults matter because GetProxyInfo leaves the four string
            // properties untouched whenever it skips reading them.
            ProxyUsed = false;
            ProxyBrowserUsed = false;            
            ProxyAddress = string.Empty;
            ProxyPort = string.Empty;
            ProxyUserID = string.Empty;
            ProxyPassword = string.Empty;
        }

        /// <summary>
        /// Proxyの情報を取得する
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        public bool GetProxyInfo(string FilePath)
        {
            // Any exception from the INI reads or from decoding goes to the catch below, which
            // clears every setting instead of leaving a partly filled object.
            try
            {
                //'ProxyInfo(0):プロキシー使用
                uint iRet = UnmanagedMethods.GetPrivateProfileInt(SEC_NAME
                                          ,KeyName.ProxyUsed.ToStr()
                                          ,1
                                          ,FilePath);
                // Because the default passed above is 1, a missing key counts as enabled. Only the
                // exact value 1 gives true, so 0 or 2 both give false.
                ProxyUsed = iRet == 1;

                //'ProxyInfo(1):プロキシー認証使用
                iRet = UnmanagedMethods.GetPrivateProfileInt(SEC_NAME
                                          ,KeyName.ProxyBrowserUsed.ToStr()
                                          ,1
                                          ,FilePath);
                ProxyBrowserUsed = iRet == 1;

                // Address, port, user and password are read only for a proxy with its own
                // settings. If ProxyBrowserUsed is true or the proxy is off, the string properties
                // keep whatever values they already had.
                if (ProxyUsed && ProxyBrowserUsed == false)
                {
                    //'ProxyInfo(2):プロキシアドレス
                    ProxyAddress = GetPrfStr(FilePath, KeyName.ProxyAddress);

                    //'ProxyInfo(3):プロキシポート番号
                    ProxyPort = GetPrfStr(FilePath, KeyName.ProxyPort);

                    //'ProxyInfo(4):プロキシ認証ユーザ
                    ProxyUserID = GetPrfStr(FilePath, KeyName.ProxyUserID);

                    //'ProxyInfo(5):プロキシ認証パスワード
                    ProxyPassword = GetPrfStr(FilePath, KeyName.ProxyPassword);
                    // An empty password skips Decode, which would return an empty string for it
                    // anyway.
                    if (ProxyPassword != string.Empty)
                    {
                        ProxyPassword = Decode(ProxyPassword);
                    }

                    // Without an address or user ID the proxy is switched off. The port and
                    // password are not checked, so an empty port still leaves ProxyUsed true.
                    if (string.IsNullOrEmpty(ProxyAddress) || string.IsNullOrEmpty(ProxyUserID))
                    {
                        ProxyUsed = false;
                    }
                }
            }
            catch (Exception)
            {
                // The reset matches the constructor's defaults, so after a failed read the object
                // looks the same as a fresh one.
                ProxyUsed = false;
                ProxyBrowserUsed = false;
                ProxyAddress = string.Empty;
                ProxyPort = string.Empty;
                ProxyUserID = string.Empty;
                ProxyPassword = string.Empty;
                return false;
            }
            return true;
        }

        /// <summary>
        /// プロキシの情報を文字列で返す
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="k"></param>
        /// <returns></returns>
        private string GetPrfStr(string FilePath, KeyName k) {
            // The 256-character buffer caps each value, because GetPrivateProfileString truncates
            // longer values to fit. A missing key yields the empty default string.
            StringBuilder sb = new StringBuilder(256);
            UnmanagedMethods.GetPrivateProfileString(
                SEC_NAME, k.ToStr(), string.Empty, sb, sb.Capacity, FilePath);
            return sb.ToString();
        }

        /// <summary>
        /// プロキシの情報をデコードする
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        private string Decode(string src)
        {
            if (string.IsNullOrEmpty(src))
            {
                return string.Empty;
            }

            string ret = string.Empty;
            List<byte> lsByte = new List<byte>();

            // The text is split into bytes with code page 932 (Shift_JIS), so a double-byte
            // character is shifted byte by byte.
            byte[] baWk = Encoding.GetEncoding(932).GetBytes(src);
            foreach (byte convert in baWk)
            {
                byte ch = convert;
                // Four byte ranges are shifted by fixed amounts, and bytes 0–31, 128–159 and
                // 224–255 pass through unchanged. For example, 33 becomes 49, 64 becomes 48, 65
                // becomes 161 and 161 becomes 65.
                if (ch >= 32 && ch < 48)
                {
                    ch = (byte)(ch + 16);
                }
                else if (ch >= 48 && ch <= 64)
                {
                    ch = (byte)(ch - 16);
                }
                else if (ch > 64 && ch < 128)
                {
                    ch = (byte)(ch + 96);
                }
                else if (ch >= 160 && ch < 224)
                {
                    ch = (byte)(ch - 96);
                }

                // Every byte is kept in order, shifted or not, so the output has as many bytes as
                // the input.
                lsByte.Add(ch);
            }

            // The bytes are turned back into text with code page 932, the same encoding that split
            // the input.
            ret = Encoding.GetEncoding(932).GetString(lsByte.ToArray());
            return ret;
        }

    }
}
