/*
 * Sorts NonsanIgaiTanaItem rows into four lists that start empty and can be added to but not
 * replaced; a row's position in its list is the only order kept.
 */
using System.Collections.Generic;

namespace OCRClient.Domain.Aoshin
{
    public class AoshinNonsanIgaiTana
    {
        public List<NonsanIgaiTanaItem> HanbaiYouDoubutsu { get; } = new List<NonsanIgaiTanaItem>();
        public List<NonsanIgaiTanaItem> ShiryouHiryouTou { get; } = new List<NonsanIgaiTanaItem>();
        public List<NonsanIgaiTanaItem> MishuukakuNousanbutsu { get; } = new List<NonsanIgaiTanaItem>();
        public List<NonsanIgaiTanaItem> NonsanIgaiTanaSonota { get; } = new List<NonsanIgaiTanaItem>();
    }
}
