/*
 * Lazily splits a stream into chunks of at most splitSize bytes, reading only as the caller
 * enumerates.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Evnevo.DSAM {
	internal static class StreamExtension {
		/// <summary>
		/// 指定サイズでストリームを分割する
		/// </summary>
		/// <remarks>リソースの消し忘れ対策でyield returnを指定</remarks>
		public static IEnumerable<byte[]> IterateChunk(this Stream stream, int splitSize) {
			int chunkSize;
			var buffer = new byte[splitSize];
			while ((chunkSize = stream.Read(buffer, 0, buffer.Length)) > 0) {
				// A fresh array per chunk is needed because buffer is overwritten by the next
				// Read; the final chunk may be shorter.
				var chunk = new byte[chunkSize];
				Buffer.BlockCopy(buffer, 0, chunk, 0, chunk.Length);
				yield return chunk;
			}
		}
	}
}
