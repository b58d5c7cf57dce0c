using System;
using System.Text;

namespace Evnevo.DSAM.Extensions
{
    internal static class ByteArrayExtension
    {
        /// <summary>
        /// byte配列から元の文字配列を生成します。
        /// </summary>
        /// <param name="source">Byteの配列</param>
        /// <returns>元の文字列</returns>
        public static string GetString(this byte[] source)
        {
            return source.GetString(Encoding.GetEncoding(932));
        }

        /// <summary>
        /// byte配列から元の文字配列を生成します。
        /// </summary>
        /// <param name="source">Byteの配列</param>
        /// <param name="enc">エンコード</param>
        /// <returns>元の文字列</returns>
        public static string GetString(this byte[] source, Encoding enc)
        {
            return enc.GetString(source);
        }

        /// <summary>
        /// 配列から指定された位置からの文字列を取得
        /// </summary>
        /// <param name="source">byte配列</param>
        /// <param name="start">開始位置</param>
        /// <param name="length">切り出す長さ</param>
        /// <returns>切り出されたbyte配列</returns>
        public static byte[] Mid(this byte[] source, int start, int length)
        {
            byte[] buf = new byte[length];
            Buffer.BlockCopy(source, start, buf, 0, length);
            return buf;
        }

        /// <summary>
        /// 配列から指定された位置からの文字列を取得
        /// </summary>
        /// <param name="source">byte配列</param>
        /// <param name="start">開始位置</param>
        /// <returns>切り出されたbyte配列</returns>
        public static byte[] Mid(this byte[] source, int start)
        {
            return source.Mid(start, source.Length - start);
        }
    }
}
