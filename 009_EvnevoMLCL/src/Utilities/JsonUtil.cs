using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Evnevo.MLCL.Utilities
{
    internal static class JsonUtil
    {
        public static string SerializeToString<T>(T target)
        {
            return Encoding.UTF8.GetString(SerializeToByteArray<T>(target));
        }

        public static byte[] SerializeToByteArray<T>(T target)
        {
            var serializer = new DataContractJsonSerializer(typeof(T));
            using (var ms = new MemoryStream())
            {
                serializer.WriteObject(ms, target);
                return ms.ToArray();

            }
        }

        public static T Deserialize<T>(string json)
        {
            return Deserialize<T>(Encoding.UTF8.GetBytes(json));
        }

        public static T Deserialize<T>(byte[] json)
        {
            using (MemoryStream ms = new MemoryStream(json))
            {
                return Deserialize<T>(ms);
            }
        }
        public static T Deserialize<T>(Stream json)
        {
            var deserializer = new DataContractJsonSerializer(typeof(T));
            return (T)deserializer.ReadObject(json);
        }

    }
}
