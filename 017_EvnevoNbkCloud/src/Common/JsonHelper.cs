/*
 * Wraps DataContractJsonSerializer for the API's payloads. Despite their names, both Seriarize
 * overloads parse JSON into a T, one from a string and one from a stream. DeSeriarize does the
 * reverse and writes a T out as JSON bytes.
 */
using System.IO;
using System.Text;
using System.Runtime.Serialization.Json;
namespace Evnevo.Nbk.Cloud.Common
{
    /// <summary>
    /// ヘルパクラス。
    /// </summary>
    internal static class JsonHelper
    {
        /// <summary>
        /// ジェーソン（JSON）のシリアライズ。
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="json"></param>
        /// <returns></returns>
        public static T Seriarize<T>(string json)
        {
            T wcf = default(T);
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                // The string is first encoded as UTF-8 bytes. Malformed JSON or a type mismatch
                // makes ReadObject throw, and the exception reaches the caller.
                wcf = (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);    
            }
            return wcf;
        }

        /// <summary>
        /// ジェーソン（JSON）のシリアライズ。
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static T Seriarize<T>(Stream stream)
        {
            // The stream is read from its current position. It belongs to the caller and is not
            // disposed here.
            return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
        }

        /// <summary>
        /// ジェーソン（JSON）のデシリアライズ。
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static byte[] DeSeriarize<T>(T obj)
        {
            using (var ms = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(ms, obj);
                // ToArray copies the serialized bytes, so the returned array stays valid after the
                // using block disposes the stream.
                return ms.ToArray();
            }
        }
    }
}
