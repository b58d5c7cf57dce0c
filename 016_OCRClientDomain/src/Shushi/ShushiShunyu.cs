/*
 * Sorts ShushiShunyuItem rows into four lists that start empty and can't be reassigned, so callers
 * add rows to them rather than replace them.
 */
using System.Collections.Generic;

namespace OCRClient.Domain.Shushi
{
    public class ShushiShunyu
    {
        public List<ShushiShunyuItem> Tabata { get; } = new List<ShushiShunyuItem>();
        public List<ShushiShunyuItem> Kaju { get; } = new List<ShushiShunyuItem>();
        public List<ShushiShunyuItem> TokushuShisetsu { get; } = new List<ShushiShunyuItem>();
        public List<ShushiShunyuItem> ChikusanbutsuSonota { get; } = new List<ShushiShunyuItem>();
    }
}
