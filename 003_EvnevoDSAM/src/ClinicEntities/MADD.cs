/*
 * Data-contract shape with the same four members as the daily list entry: date, lock, user number
 * and slip-number list. It has no methods.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Evnevo.DSAM.ClinicEntities
{
    /// <summary>
    /// 日計だから
    /// </summary>
    [DataContract]
    public class MADD
    {
        [DataMember(Name = "Date")]
        public int Date { get; set; }

        [DataMember(Name = "Lock")]
        public int Lock { get; set; }

        [DataMember(Name = "IAccDataNo")]
        public int IAccDataNo { get; set; }

        [DataMember(Name = "DenSerNoList")]
        public List<DenSerNoList> DenSerNoList { get; set; }
    }
}
