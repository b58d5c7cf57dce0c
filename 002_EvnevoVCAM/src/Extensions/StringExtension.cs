/*
 * String helpers of the VCAM web clients: ToStringExt turns null into "", and the PassProtect pair
 * encodes every request body and every "result"/"getTime" field of the evidence web API. The
 * protocol's own protection is not available; the scheme here is UTF-8 text in Base64, shared with
 * the stand-in server in stubs/.
 */
using System;
using System.Text;

namespace Evnevo.VCAM.Extensions
{
    internal static class StringExtension
    {
        /// <summary>
        /// nullを空文字列にする。
        /// </summary>
        public static string ToStringExt(this string source)
        {
            return source ?? string.Empty;
        }

        /// <summary>
        /// 送信する文字列を保護(符号化)する。
        /// </summary>
        public static string EncryptPassProtect(this string source)
        {
            if (source == null) { throw new ArgumentNullException(nameof(source)); }

            return Convert.ToBase64String(Encoding.UTF8.GetBytes(source));
        }

        /// <summary>
        /// 受信した保護文字列を元に戻す。
        /// </summary>
        public static string DecryptPassProtect(this string source)
        {
            if (source == null) { throw new ArgumentNullException(nameof(source)); }

            return Encoding.UTF8.GetString(Convert.FromBase64String(source));
        }
    }
}
