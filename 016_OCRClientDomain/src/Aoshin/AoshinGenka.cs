/*
 * Holds AoshinGenkaItem rows in a list that starts empty and cannot be reassigned.
 */
using System.Collections.Generic;

namespace OCRClient.Domain.Aoshin
{
    public class AoshinGenka
    {
        public List<AoshinGenkaItem> Items { get; } = [];
    }
}
