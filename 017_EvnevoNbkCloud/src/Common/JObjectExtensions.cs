using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Evnevo.Nbk.Cloud.Common
{
    /// <summary>
    /// API の応答 (JSON) から値を取り出す拡張メソッド
    /// </summary>
    internal static class JObjectExtensions
    {
        /// <summary>
        /// キーの値を文字列で返す。キーが無ければ null、文字列以外は JSON 表記。
        /// </summary>
        public static string GetStringValue(this JObject obj, string key)
        {
            JToken token;
            if (obj == null || !obj.TryGetValue(key, out token) || token.Type == JTokenType.Null)
            {
                return null;
            }
            return token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);
        }
    }
}
