/*
 * Holds one month's totals of insured-care income and self-pay income as a data contract, and
 * every value starts at zero.
 */
using System.Runtime.Serialization;

namespace Evnevo.DSAM.ClinicEntities
{
    [global::System.Runtime.Serialization.DataContract]
    internal class BNF
    {
        /// <summary>
        /// 年月
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(Name = "Date")]
        public int Date { get; set; }
        /// <summary>
        /// 保険診療収入
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(Name = "SumHoken")]
        public long SumHoken { get; set; }
        /// <summary>
        /// 自由診療収入
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(Name = "SumFree")]
        public long SumFree { get; set; }

        /// <summary>
        /// Sets all three members to zero explicitly; a serializer that skips constructors leaves
        /// the same zeros through CLR defaults.
        /// </summary>
        public BNF()
        {
            Date = 0;
            SumHoken = 0;
            SumFree = 0;
        }
    }
}
