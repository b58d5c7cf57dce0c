/*
 * Converts objects to and from UTF-8 JSON with DataContractJsonSerializer, as the JsonUtil classes
 * of the sibling parts do, written as extension methods for the VCAM web clients.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Evnevo.VCAM.Extensions
{
    internal static class JsonExtension
    {
        public static string SerializeToString<T>(this T target)
        {
            DataContractJsonSerializer s = new DataContractJsonSerializer(typeof(T));
            using (MemoryStream ms = new MemoryStream())
            {
                s.WriteObject(ms, target);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static T Deserialize<T>(this string json)
        {
            DataContractJsonSerializer s = new DataContractJsonSerializer(typeof(T));
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                return (T)s.ReadObject(ms);
            }
        }
    }
}
