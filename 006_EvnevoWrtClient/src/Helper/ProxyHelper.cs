/*
 * Loads proxy connection settings from the NetConn section of an INI file into public properties,
 * and reverses a byte-shift encoding on the stored password. GetProxyInfo reads the two flags
 * first. Only when a proxy is used and the browser settings are not does it read the address,
 * port, user ID and password through GetPrfStr, then pass a non-empty password to Decode. Any
 * exception resets every property to the constructor's defaults and returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Evnevo.Wrt.Client.Common;
using UnmanagedMethods = Evnevo.CSAM.Common.UnmanagedMethods;

namespace Evnevo.Wrt.Client.Helper
{
    public class ProxyHelper
    {
        /// <summary>
        /// All keys are read from this one section, and each key name comes from a KeyName member
        /// through ToStr.
        /// </summary>
        private const string SEC_NAME = "NetConn";

        /// <summary>
        /// プロキシ使用
        /// </summary>
        public bool ProxyUsed { get; set; }
        /// <summary>
        /// ブラウザからの設定を有効
        /// </summary>
        public bool ProxyBrowserUsed { get; set; }
        /// <summary>
        /// プロキシアドレス
        /// </summary>
        public string ProxyAddress { get; set; }
        /// <summary>
        /// プロキシポート
        /// </summary>
        public string ProxyPort { get; set; }
        /// <summary>
        /// プロキシユーザーID
        /// </summary>
        public string ProxyUserID { get; set; }
        /// <summary>
        /// プロキシパスワード
        /// </summary>
        public string ProxyPassword { get; set; }

        /// <summary>
        /// キー名称
        /// </summary>
        public enum KeyName
        {
            ProxyUsed,
            ProxyBrowserUsed,
            ProxyAddress,
            ProxyPort,
            ProxyUserID,
            ProxyPassword
        }

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public ProxyHelper()
        {
            // These defaults match the state GetProxyInfo restores on failure, so callers see the
            // same values whether loading never ran or failed.
            ProxyUsed = false;
            ProxyBrowserUsed = false;
            ProxyAddress = string.Empty;
            ProxyPort = string.Empty;
            ProxyUserID = string.Empty;
            ProxyPassword = string.Empty;
        }

        /// <summary>
        /// iniファイルから値を取得
        /// </summary>
        /// <param name="FilePath">Ｉｎｉファイルのパス</param>
        /// <returns>成功すればtrue</returns>
        public bool GetProxyInfo(string FilePath)
        {
            try
            {
                // The default argument 1 is returned when the key is absent, so a missing key
                // counts as enabled; any stored value other than 1 counts as disabled.
                uint nVal = UnmanagedMethods.GetPrivateProfileInt(SEC_NAME, KeyName.ProxyUsed.ToStr(), 1, FilePath);
                ProxyUsed = (nVal == 1);

                nVal = UnmanagedMethods.GetPrivateProfileInt(SEC_NAME, KeyName.ProxyBrowserUsed.ToStr(), 1, FilePath);
                ProxyBrowserUsed = (nVal == 1);

                //プロキシ使わない　or　ブラウザ設定を使う場合はそこで抜ける
                if (ProxyUsed == true && ProxyBrowserUsed == false)
                {
                    //Ｉｎｉファイルの値取得
                    ProxyAddress = GetPrfStr(FilePath, KeyName.ProxyAddress);
                    ProxyPort = GetPrfStr(FilePath, KeyName.ProxyPort);
                    ProxyUserID = GetPrfStr(FilePath, KeyName.ProxyUserID);
                    ProxyPassword = GetPrfStr(FilePath, KeyName.ProxyPassword);

                    //パスワード復号化
                    if (!string.IsNullOrEmpty(ProxyPassword))
                    {
                        // Decode runs only on non-empty text, so an absent password stays empty.
                        ProxyPassword = Decode(ProxyPassword);
                    }

                    //プロキシアドレスまたはユーザーIDが取得できない場合、プロキシ未使用にする
                    if (string.IsNullOrEmpty(ProxyAddress) || string.IsNullOrEmpty(ProxyUserID))
                    {
                        // A missing address or user ID turns the proxy off even though its flag
                        // read 1; an empty port or password does not.
                        ProxyUsed = false;
                    }
                }
            }
            catch (Exception)
            {

                ProxyUsed = false;
                ProxyBrowserUsed = false;
                ProxyAddress = string.Empty;
                ProxyPort = string.Empty;
                ProxyUserID = string.Empty;
                ProxyPassword = string.Empty;

                return false;
            }

            // True only means no exception was thrown, not that a proxy will be used; check
            // ProxyUsed for that.
            return true;
        }

        /// <summary>
        /// Ｉｎｉファイルからプロキシ設定情報を取得
        /// </summary>
        /// <param name="FilePath">Ｉｎｉファイルのパス</param>
        /// <param name="k">Enum型</param>
        private string GetPrfStr(string FilePath, KeyName k)
        {
            // The buffer holds 256 characters, so longer INI values come back cut to fit it.
            var Ssb = new StringBuilder(256);
            UnmanagedMethods.GetPrivateProfileString(SEC_NAME, k.ToStr(), string.Empty, Ssb, Ssb.Capacity, FilePath);

            return Ssb.ToString();
        }

        /// <summary>
        /// 簡易デコード
        /// </summary>
        /// <param name="src">エンコードされた文字列</param>
        /// <returns>元の文字列</returns>
        private string Decode(string src)
        {
            if (String.IsNullOrEmpty(src))
            {
                return String.Empty;
            }

            var bytesTemp = new List<byte>();
            // The text is split into code page 932 bytes, so each byte of a two-byte character is
            // shifted on its own.
            foreach (byte bytBefore in Encoding.GetEncoding(932).GetBytes(src))
            {
                byte bytAfter = bytBefore;
                // The ranges swap with each other: 32 to 47 gain 16, 48 to 64 lose 16, 65 to 127
                // gain 96, and 160 to 223 lose 96. For example, 65 becomes 161 and 161 becomes 65.
                // Bytes 0 to 31, 128 to 159 and 224 to 255 pass unchanged.
                if (bytAfter >= 32 && bytAfter < 48)
                {
                    bytAfter += 16;
                }
                else if (bytAfter >= 48 && bytAfter <= 64)
                {
                    bytAfter -= 16;
                }
                else if (bytAfter > 64 && bytAfter < 128)
                {
                    bytAfter += 96;
                }
                else if (bytAfter >= 160 && bytAfter < 224)
                {
                    bytAfter -= 96;
                }

                bytesTemp.Add(bytAfter);
            }

            // The shifted bytes are turned back into text with the same code page that split the
            // input.
            return Encoding.GetEncoding(932).GetString(bytesTemp.ToArray());
        }
    }
}
