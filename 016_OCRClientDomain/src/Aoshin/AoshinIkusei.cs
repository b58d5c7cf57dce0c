/*
 * Holds AoshinIkuseiItem rows in a list that starts empty and cannot be reassigned.
 */
using System.Collections.Generic;

namespace OCRClient.Domain.Aoshin
{
    public class AoshinIkusei
    {
        public List<AoshinIkuseiItem> Items { get; } = [];
    }
}
