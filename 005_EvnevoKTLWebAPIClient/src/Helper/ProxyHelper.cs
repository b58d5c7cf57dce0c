/*
 * Reads proxy settings from the NetConn section of an INI file through the Win32 private-profile
 * functions and exposes them as properties. GetProxyInfo reads two on/off flags first. Only when a
 * proxy is on and browser settings are off does it read address, port, user ID and password,
 * running the password through Decode. A missing address or user ID switches the proxy off, and
 * any exception restores the constructor's defaults and returns false. EnumExt turns a KeyName
 * into its INI key text by position.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Evnevo.KTLWebAPI.Client.Helper
{
    public static class EnumExt
    {
        /// <summary>
        /// Key names are looked up by the numeric value of ProxyHelper.KeyName, so this order must
        /// stay identical to the enum's member order.
        /// </summary>
        private static readonly ReadOnlyCollection<string> KEY_STRING = 
            Array.AsReadOnly(new string[] {"ProxyUsed", 
                                           "ProxyBrowserUsed", 
                                           "ProxyAddress",
                                           "ProxyPort",
                                           "ProxyUserID",
                                           "ProxyPassword"});
        public static string ToStr(ProxyHelper.KeyName k)
        {
            // A value outside 0 to 5 makes the collection's indexer throw
            // ArgumentOutOfRangeException.
            int nIdx = (int)k;
            return KEY_STRING[nIdx];
        }
    }

    public class ProxyHelper
    {
        public enum KeyName
        {
            ProxyUsed = 0,
            ProxyBrowserUsed,
            ProxyAddress,
            ProxyPort,
            ProxyUserID,
            ProxyPassword,
        };

        /// <summary>
        /// Every profile read in this class uses this section.
        /// </summary>
        private const string SEC_NAME   = "NetConn";

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetPrivateProfileString(
        string lpApplicationName, string lpKeyName, string lpDefault,
        StringBuilder lpReturnedstring, int nSize, string lpFileName);

        [DllImport("KERNEL32.DLL", CharSet = CharSet.Unicode)]
        public static extern UInt32 GetPrivateProfileInt(
        string lpAppName,
        string lpKeyName, int nDefault, string lpFileName);

        public bool ProxyUsed { get; set; }

        public bool ProxyBrowserUsed { get; set; }

        public string ProxyAddress { get; set; }

        public string ProxyPort { get; set; }

        public string ProxyUserID { get; set; }

        public string ProxyPassword { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProxyHelper()
        {
            // GetProxyInfo restores these same values when a read throws.
            ProxyUsed = false;
            ProxyBrowserUsed = false;
            ProxyAddress = string.Empty;
            ProxyPort = string.Empty;
            ProxyUserID = string.Empty;
            ProxyPassword = string.Empty;
        }

        /// <summary>
        /// Proxyセクションの取得
        /// </summary>
        /// <param name="FilePath">INIファイルのパス</param>
        public bool GetProxyInfo(string FilePath)
        {
            try
            {
                UInt32 nRetValue;
                // The default of 1 applies when the key or the whole file is missing. With no
                // file, both flags end up true, no strings are read, and the method still returns
                // true. Only an exact 1 counts as on, so 0 or 2 turn a flag off.
                nRetValue = GetPrivateProfileInt(
                    SEC_NAME, EnumExt.ToStr(ProxyHelper.KeyName.ProxyUsed), 1, FilePath);
                ProxyUsed = (nRetValue == 1);

                nRetValue = GetPrivateProfileInt(
                    SEC_NAME, EnumExt.ToStr(ProxyHelper.KeyName.ProxyBrowserUsed), 1, FilePath);
                ProxyBrowserUsed = (nRetValue == 1);

                // The four strings are read only for a manually configured proxy. Otherwise they
                // keep whatever values they held before the call.
                if (ProxyUsed && ! ProxyBrowserUsed)
                {
                    ProxyAddress = GetPrfStr(FilePath, KeyName.ProxyAddress);
                    ProxyPort = GetPrfStr(FilePath, KeyName.ProxyPort);
                    ProxyUserID = GetPrfStr(FilePath, KeyName.ProxyUserID);

                    ProxyPassword = GetPrfStr(FilePath, KeyName.ProxyPassword);
                    if (! string.IsNullOrEmpty(ProxyPassword))
                    {
                        ProxyPassword = Decode(ProxyPassword);
                    }

                    // ProxyAddress or ProxyUserIDがなかったら
                    if (string.IsNullOrEmpty(ProxyAddress) == true ||
                            string.IsNullOrEmpty(ProxyUserID) == true)
                    {
                        // Port and password may be empty, but without an address or user ID the
                        // proxy is switched off even though the file enabled it.
                        ProxyUsed = false;
                    }
                }
            }
            catch (Exception eError)
            {
                // An exception from any step clears every property back to the constructor's
                // defaults and reports failure.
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
        /// 文字列を取得
        /// </summary>
        private string GetPrfStr(string FilePath, ProxyHelper.KeyName k)
        {
            // A missing key yields the empty default. GetPrivateProfileString cuts longer values
            // to fit the 256-character buffer.
            StringBuilder sIni = new StringBuilder(256);
            GetPrivateProfileString(SEC_NAME, EnumExt.ToStr(k), string.Empty, sIni, sIni.Capacity, FilePath);
            return sIni.ToString();
        }

        /// <summary>
        /// パスワードのデコード
        /// </summary>
        private string Decode(string src)
        {
            if (string.IsNullOrEmpty(src))
                return string.Empty;

            List<byte> dest = new List<byte>();

            // Works byte by byte on the code page 932 encoding of the text and decodes the shifted
            // bytes with the same code page.
            foreach (var c in Encoding.GetEncoding(932).GetBytes(src))
                 {
                     byte b = c;
                     // Each branch shifts one byte range: 0x20 to 0x2F go up by 0x10, 0x30 to 0x40
                     // go down by 0x10, 0x41 to 0x7F go up by 0x60, and 0xA0 to 0xDF go down by
                     // 0x60. For example, 0x41 becomes 0xA1 and 0xA1 becomes 0x41. Bytes below
                     // 0x20, from 0x80 to 0x9F, and from 0xE0 up pass through unchanged.
                     if (b >= 0x20 && b < 0x30) 
                     {
                         b += 0x10;
                     } 
                     else if (b >= 0x30 && b <= 0x40)
                     {
                         b -= 0x10;
                     } 
                     else if (b > 0x40 && b < 0x80)
                     {
                         b += 0x60;
                     } 
                     else if (b >= 0xA0 && b < 0xE0)
                     {
                         b -= 0x60;
                     }
                     dest.Add(b);
                 }

            return Encoding.GetEncoding(932).GetString(dest.ToArray());
        }
    }
}
