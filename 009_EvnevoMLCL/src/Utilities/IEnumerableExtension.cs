using System.Collections.Generic;
using System.Linq;

namespace Evnevo.MLCL.Utilities.ExtensionMethods
{
    /// <summary>
    /// IEnumerable拡張
    /// </summary>
    internal static class IEnumerableExtension
    {
        /// <summary>
        /// 指定された数で分割する
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Chunk<T>(this IEnumerable<T> source, int chunksize)
        {
            while (source.Any())
            {
                yield return source.Take(chunksize);
                source = source.Skip(chunksize);
            }
        }
    }
}
