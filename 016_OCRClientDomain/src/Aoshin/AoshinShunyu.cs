/*
 * Groups AoshinShunyuItem rows into four lists that start empty, are never null, and can be added
 * to but not reassigned.
 */
using System.Collections.Generic;

namespace OCRClient.Domain.Aoshin
{
    public class AoshinShunyu
    {
        public List<AoshinShunyuItem> Tabata { get; } = new List<AoshinShunyuItem>();
        public List<AoshinShunyuItem> Kaju { get; } = new List<AoshinShunyuItem>();
        public List<AoshinShunyuItem> TokushuShisetsu { get; } = new List<AoshinShunyuItem>();
        public List<AoshinShunyuItem> ChikusanbutsuSonota { get; } = new List<AoshinShunyuItem>();
    }
}
