/*
 * Supplies the fixed cost-category codes and names for the income/expense statement; each call
 * builds a new list, so a caller may change its copy without affecting other callers.
 */
using System.Collections.Generic;

namespace OCRClient.Domain.Shushi
{
    public class GenkaKubun
    {
        public int Code { get; set; }

        public string Name { get; set; } = string.Empty;

        public static List<GenkaKubun> GetGenkaKubunList()
        {
            // Codes 1 to 5 each belong to one entry, but code 6 is shared by the last three
            // entries, so only Name tells those three apart.
            return
            [
                new GenkaKubun { Code = 1, Name = "建物" },
                new GenkaKubun { Code = 2, Name = "構築物" },
                new GenkaKubun { Code = 3, Name = "機械装置" },
                new GenkaKubun { Code = 4, Name = "車両運搬具" },
                new GenkaKubun { Code = 5, Name = "器具備品" },
                new GenkaKubun { Code = 6, Name = "繰延資産" },
                new GenkaKubun { Code = 6, Name = "牛馬" },
                new GenkaKubun { Code = 6, Name = "果樹" }
            ];
        }
    }
}
