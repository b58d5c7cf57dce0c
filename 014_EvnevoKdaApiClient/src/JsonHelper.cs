/*
 * Converts between JSON and objects with DataContractJsonSerializer, building a new serializer for
 * the requested type on each call. The two Seriarize overloads read JSON into T, one from a string
 * and one from a stream the caller supplies, and DeSeriarize writes T out as JSON bytes. KdaApi
 * and WebClientEx parse every response and error body through Seriarize.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Evnevo.Kda.Api.Client
{
  /// <summary>
  /// Json形式化／逆形式化クラス
  /// </summary>
  internal static class JsonHelper
  {
    /// <summary>
    /// 指定したオブジェクトをシリアル化して返します
    /// </summary>
    /// <typeparam name="T">シリアルを変換するオブジェクトの型</typeparam>
    /// <param name="json">シリアルライズする文字列</param>
    /// <returns>シリアル化したオブジェクト</returns> 
    public static T Seriarize<T>(string json)
    {
      T result = default(T);

      // The string is turned into UTF-8 bytes first, so a null json throws from GetBytes before
      // any parsing starts.
      using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
      {
        DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
        result = (T)serializer.ReadObject(stream);
      }

      return result;
    }

    /// <summary>
    /// 指定したオブジェクトをシリアル化して返します
    /// </summary>
    /// <typeparam name="T">シリアルを変換するオブジェクトの型</typeparam>
    /// <param name="stream">シリアルライズするストリーム</param>
    /// <returns>シリアル化したオブジェクト</returns> 
    public static T Seriarize<T>(Stream stream)
    {
      DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
      return (T)serializer.ReadObject(stream);
    }

    /// <summary>
    /// 指定したオブジェクトを逆シリアル化して返します
    /// </summary>
    /// <typeparam name="T">逆シリアルを変換するオブジェクトの型</typeparam>
    /// <param name="obj">逆シリアルライズするオブジェクト</param>
    /// <returns>逆シリアル化したオブジェクト</returns> 
    public static byte[] DeSeriarize<T>(T obj)
    {
      using (var stream = new MemoryStream())
      {
        DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
        serializer.WriteObject(stream, obj);
        // ToArray copies the written bytes out while the stream is still open, before the using
        // block disposes it.
        return stream.ToArray();
      }
    }
  }
}
