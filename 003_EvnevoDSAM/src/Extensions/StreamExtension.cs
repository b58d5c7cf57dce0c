/*
 * Reads a stream lazily in pieces of at most splitSize bytes and yields each piece as its own
 * array until Read returns 0.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Evnevo.DSAM.Extensions
{
    /// <summary>
    /// Stream拡張
    /// </summary>
    internal static class StreamExtension
    {
        /// <summary>
        /// バイト配列に変換する
        /// </summary>
        /// <param name="stream">対象ストリーム</param>
        /// <param name="splitSize">分割サイズ</param>
        /// <returns>分割したバイト配列</returns>
        public static IEnumerable<byte[]> IterateChunk(this Stream stream, int splitSize)
        {
            byte[] buffer = new Byte[splitSize];
            int readCount;

            while ((readCount = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                // The one buffer is reused for every read, so each piece is copied into a new
                // array sized to readCount; a short read gives a shorter array.
                byte[] chunk = new byte[readCount];

                Buffer.BlockCopy(buffer, 0, chunk, 0, chunk.Length);
                yield return chunk;
            }
        }

    }
}
