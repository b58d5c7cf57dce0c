/*
 * Supplies the blue-return cultivation types as a new list on each call; unlike the Shushi list,
 * entries carry codes 0 to 2, and there is no counterpart to the third Shushi entry.
 */
using System.Collections.Generic;

namespace OCRClient.Domain.Aoshin
{
    public class IkuseiShubetsu
    {
        public int Code { get; set; }

        public string Name { get; set; } = string.Empty;

        public static List<IkuseiShubetsu> GetIkuseiShubetsuList()
        {
            return
            [
                new IkuseiShubetsu { Code = 0, Name = "" },
                new IkuseiShubetsu { Code = 1, Name = "果樹" },
                new IkuseiShubetsu { Code = 2, Name = "牛馬" }
            ];
        }
    }
}
