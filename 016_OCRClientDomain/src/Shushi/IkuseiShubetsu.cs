/*
 * Supplies the cultivation-type choices for the income/expense statement as a new list on each
 * call; these entries carry a name and no code, so callers can match them by Name only.
 */
using System.Collections.Generic;

namespace OCRClient.Domain.Shushi
{
    public class IkuseiShubetsu
    {
        public string Name { get; set; } = string.Empty;

        public static List<IkuseiShubetsu> GetIkuseiShubetsuList()
        {
            return
            [
                new IkuseiShubetsu { Name = "果樹" },
                new IkuseiShubetsu { Name = "牛馬" },
                new IkuseiShubetsu { Name = "その他" }
            ];
        }
    }
}
