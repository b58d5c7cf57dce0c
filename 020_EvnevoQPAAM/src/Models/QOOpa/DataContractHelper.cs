namespace Evnevo.QPAAM.Models.QOOpa
{
    using System;
    using System.IO;
    using System.Text;
    using System.Runtime.Serialization;

    /// <summary>
    /// Provides the helper to serialize / deserialize for data contract.
    /// </summary>
    internal static class DataContractHelper
    {
        /// <summary>
        /// Serializes to string.
        /// </summary>
        /// <typeparam name="T">Generics.</typeparam>
        /// <param name="target">Target.</param>
        /// <returns>String serialized from obj.</returns>
        public static string SerializeToString<T>(T target)
        {
            // The bytes are decoded as UTF-8 because DataContractSerializer writes UTF-8 XML to a
            // stream by default.
            return Encoding.UTF8.GetString(SerializeToByteArray<T>(target));
        }

        /// <summary>
        /// Serializes to byte array.
        /// </summary>
        /// <typeparam name="T">Generics.</typeparam>
        /// <param name="target">Target.</param>
        /// <returns>Byte array serialized from obj.</returns>
        public static byte[] SerializeToByteArray<T>(T target)
        {
            // The serializer is built from T, not from the runtime type, so a derived instance
            // needs a known-type declaration or serialization fails.
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.WriteObject(ms, target);
                // ToArray copies the bytes out before the stream is disposed.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Deserializes the specified target.
        /// </summary>
        /// <typeparam name="T">Generics.</typeparam>
        /// <param name="target">Target.</param>
        /// <returns>Object deserialized from target.</returns>
        public static T Deserialize<T>(string target)
        {
            // The string is encoded as UTF-8 to match SerializeToString, so a round trip keeps
            // non-ASCII text intact.
            return Deserialize<T>(Encoding.UTF8.GetBytes(target));
        }

        /// <summary>
        /// Deserializes the specified target.
        /// </summary>
        /// <typeparam name="T">Generics.</typeparam>
        /// <param name="target">Target.</param>
        /// <returns>Object deserialized from target.</returns>
        public static T Deserialize<T>(byte[] target)
        {
            using (MemoryStream ms = new MemoryStream(target))
            {
                return Deserialize<T>(ms);
            }
        }

        /// <summary>
        /// Deserializes the specified target.
        /// </summary>
        /// <typeparam name="T">Generics.</typeparam>
        /// <param name="target">Target.</param>
        /// <returns>Object deserialized from target.</returns>
        public static T Deserialize<T>(Stream target)
        {
            var serializer = new DataContractSerializer(typeof(T));
            // The stream is read from its current position, and the caller keeps ownership of it.
            return (T)serializer.ReadObject(target);
        }
    }
}
