using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evnevo.DSAM.ClinicEntities
{
    /// <summary>
    /// 後期高齢レコードの項目
    /// </summary>
    [DataContract]
    public class MABHD_MR2
    {
        /// <summary>
        /// 診療年月日
        /// </summary>
        [DataMember(Name = "Date")]
        public int Date { get; set; }

        /// <summary>
        /// ロック
        /// </summary>
        [DataMember(Name = "Lock")]
        public int Lock { get; set; }

        /// <summary>
        /// 月レセ連携No
        /// </summary>
        [DataMember(Name = "IAccDataNo")]
        public int IAccDataNo { get; set; }

        /// <summary>
        /// レセ電連携No
        /// </summary>
        [DataMember(Name = "DenSerNoList")]
        public List<DenSerNoList> DenSerNoList { get; set; }
    }
}
