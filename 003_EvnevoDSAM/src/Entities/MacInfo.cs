/*
 * Data contract wrapping one MAC address string, which starts as an empty string rather than null.
 */
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Globals;

namespace Evnevo.DSAM.Entities
{
    [global::System.Runtime.Serialization.DataContract]
    internal class MacInfo
    {
        [global::System.Runtime.Serialization.DataMember(Name = "MacAddress")]
        public string MacAddress { get; set; }

        public MacInfo()
        {
            MacAddress = string.Empty;
        }
    }
}
