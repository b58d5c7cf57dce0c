/*
 * Gathers everything recognized from one scanned statement: its source files, an optional request
 * id, and one optional object per section. Either the blue-return or the income/expense set may be
 * filled. Each section property stays null until a caller assigns it. Both section namespaces
 * define GenkaKubun and IkuseiShubetsu, so code here that names those types must qualify them.
 */
using System;
using System.Collections.Generic;
using OCRClient.Domain.Aoshin;
using OCRClient.Domain.Shushi;

namespace OCRClient.Domain.Aggregate
{
    public class OcrDocument
    {
        /// <summary>
        /// A new Guid is made for each instance, and it cannot be changed afterwards.
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();

        /// <summary>
        /// Starts null despite its non-nullable type, so it must be assigned before anything reads
        /// it.
        /// </summary>
        public List<string> FilePaths { get; set; } = null!;

        /// <summary>
        /// Stays null until a request id is assigned.
        /// </summary>
        public Guid? RequestID { get; set; }

        /// <summary>
        /// 青色申告決算書の項目
        /// </summary>
        public AoshinBaseInfo? AoshinBaseInfo { get; set; }

        public AoshinShunyu? AoshinShunyu { get; set; }

        public AoshinGenka? AoshinGenka { get; set; }

        public AoshinIkusei? AoshinIkusei { get; set; }

        public AoshinBS? AoshinBS { get; set; }

        public AoshinKojinhi? AoshinKojinhi { get; set; }

        public AoshinNonsanIgaiTana? AoshinNonsanIgaiTana { get; set; }

        public AoshinSenjushaKyuyo? AoshinSenjushaKyuyo { get; set; }

        /// <summary>
        /// 収支内訳書の項目
        /// </summary>
        public ShushiBaseInfo? ShushiBaseInfo { get; set; }

        public ShushiShunyu? ShushiShunyu { get; set; }

        public ShushiGenka? ShushiGenka { get; set; }

        public ShushiIkusei? ShushiIkusei { get; set; }

        public ShushiKojinhi? ShushiKojinhi { get; set; }

        public ShushiSenjushaKyuyo? ShushiSenjushaKyuyo { get; set; }
    }
}
