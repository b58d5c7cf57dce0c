/*
 * Data-contract shape for a monthly list entry. It has the date, lock, user number and slip
 * numbers, plus a second set for the batch summary: a batch lock, a batch user number and batch
 * slip numbers. It defines no methods, so callers interpret the integer flags.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Evnevo.DSAM.ClinicModels;
using Evnevo.DSAM.Extensions;

namespace Evnevo.DSAM.ClinicEntities
{
    /// <summary>
    /// 月別一覧
    /// </summary>
    [DataContract]
    public class MAMonth
    {
        [DataMember(Name = "Date")]
        public int Date { get; set; }

        [DataMember(Name = "Lock")]
        public int Lock { get; set; }

        [DataMember(Name = "IAccDataNo")]
        public int IAccDataNo { get; set; }

        [DataMember(Name = "DenSerNoList")]
        public List<DenSerNoList> DenSerNoList { get; set; }

        [DataMember(Name = "BatchLock")]
        public int BatchLock { get; set; }

        [DataMember(Name = "BatchIAccDataNo")]
        public int BatchIAccDataNo { get; set; }

        [DataMember(Name = "BatchDenSerNoList")]
        public List<DenSerNoList> BatchDenSerNoList { get; set; }
    }
}
