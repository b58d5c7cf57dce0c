/*
 * Wraps one slip number, so lists of them serialize as objects with a DenSerNo member.
 */
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Evnevo.DSAM.ClinicEntities
{
    [DataContract]
    public class DenSerNoList
    {
        [DataMember(Name = "DenSerNo")]
        public int DenSerNo { get; set; }
    }
}
