/*
 * Holds BSItem rows in two lists that start empty and are filled by adding to them, never by
 * reassigning them.
 */
using System.Collections.Generic;

namespace OCRClient.Domain.Aoshin
{
    public class AoshinBS
    {
        public List<BSItem> Shisan { get; } = new List<BSItem>();
        public List<BSItem> Fusai { get; } = new List<BSItem>();
    }
}
