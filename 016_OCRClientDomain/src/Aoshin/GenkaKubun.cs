/*
 * Supplies the cost-category codes and names for the blue-return statement as a new list on each
 * call, with the same entries as the Shushi list plus a leading code 0 entry.
 */
using System.Collections.Generic;

namespace OCRClient.Domain.Aoshin
{
    public class GenkaKubun
    {
        public int Code { get; set; }

        public string Name { get; set; } = string.Empty;

        public static List<GenkaKubun> GetGenkaKubunList()
        {
            // Because of the leading code 0 entry, the entry at index n here matches index n-1 of
            // the Shushi list, and code 6 again covers three entries.
            return
            [
                new GenkaKubun { Code = 0, Name = "" },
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
