using Evnevo.DSAM.Utilities;

namespace Evnevo.DSAM.Extensions
{
    /// <summary>
    /// JSON拡張
    /// </summary>
    internal static class JsonExtension
    {
        /// <summary>
        /// オブジェクトを JSON 文字列に変換
        /// </summary>
        public static string SerializeToString<T>(this T source)
        {
            return JsonUtil.SerializeToString(source);
        }

        /// <summary>
        /// JSON 文字列をオブジェクトに変換
        /// </summary>
        public static T Deserialize<T>(this string source)
        {
            return JsonUtil.Deserialize<T>(source);
        }
    }
}
