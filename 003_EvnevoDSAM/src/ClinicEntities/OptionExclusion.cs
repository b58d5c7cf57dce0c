/*
 * Data-contract record with six members: two codes, a user classification, a user number, a sync
 * mode and a start time held as a long. It has no methods, so callers interpret every value.
 */
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Evnevo.DSAM.ClinicEntities
{
    [DataContract]
    internal class OptionExclusion
    {
        [DataMember(Name = "UniKCd")]
        public long UniKCd { get; set; }

        [DataMember(Name = "ProductCd")]
        public string ProductCd { get; set; }

        [DataMember(Name = "UserClassification")]
        public int UserClassification { get; set; }

        [DataMember(Name = "UniUCd")]
        public int UniUCd { get; set; }

        [DataMember(Name = "SyncMode")]
        public int SyncMode { get; set; }

        [DataMember(Name = "StartTime")]
        public long StartTime { get; set; }
    }
}
