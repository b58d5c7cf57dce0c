/*
 * Data-contract pair of a category code and a one-byte role, serialized under the same names.
 */
using Evnevo.DSAM.Constants;
using System.Runtime.Serialization;

namespace Evnevo.DSAM.Entities
{
    [DataContract]
    internal class KengenRole
    {
        [DataMember(Name = "KcatCode")]
        public int KcatCode { get; set; }

        [DataMember(Name = "Role")]
        public byte Role { get; set; }
    }
}
