/*
 * Converts objects to and from UTF-8 JSON with DataContractJsonSerializer; the text and byte
 * overloads all end in the byte-array writer or the stream reader.
 */
using System.Runtime.Serialization.Json;
using System.Text;
using System.IO;

namespace Evnevo.DSAM.Web
{
    internal static class JsonUtil
    {
        public static string SerializeToString<T>(T target)
        {
            return Encoding.UTF8.GetString(SerializeToByteArray(target));
        }

        public static byte[] SerializeToByteArray<T>(T target)
        {
            // The serializer is built from the static type T, not from the runtime type of target.
            DataContractJsonSerializer s = new DataContractJsonSerializer(typeof(T));
            using (MemoryStream ms = new MemoryStream())
            {
                s.WriteObject(ms,target);
                // ToArray returns only the bytes actually written.
                return ms.ToArray();
            }
        }

        public static T Deserialize<T>(string json)
        {
            return (T)Deserialize<T>(Encoding.UTF8.GetBytes(json));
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
            DataContractJsonSerializer s = new DataContractJsonSerializer(typeof(T));
            // Reads from the stream's current position; this method does not dispose the stream.
            return (T)s.ReadObject(json);
        }

    }
}
