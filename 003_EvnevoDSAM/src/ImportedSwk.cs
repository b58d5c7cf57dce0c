/*
 * Data contract holding four numeric fields of an imported record; each DataMember name equals its
 * property name, so serialized keys match the properties.
 */
using System.Runtime.Serialization;

using Evnevo.DSAM.Constants;

namespace Evnevo.DSAM
{
    [DataContract]
    internal class ImportedSwk
    {
        [DataMember(Name = "DataKbn")]
        public int DataKbn { get; set; }

        [DataMember(Name = "UniCd")]
        public long UniCd { get; set; }

        [DataMember(Name = "IAccDataNo")]
        public int IAccDataNo { get; set; }

        [DataMember(Name = "DenSerNo")]
        public int DenSerNo { get; set; }
    }
}
