/*
 * Holds ShushiGenkaItem rows in a list that starts empty and cannot be reassigned.
 */
using System.Collections.Generic;

namespace OCRClient.Domain.Shushi
{
    public class ShushiGenka
    {
        public List<ShushiGenkaItem> Items { get; } = [];
    }
}
