/*
 * Data contract grouping a PC name, an OS string and a list of MacInfo entries.
 */
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Globals;
using System.Collections.Generic;

namespace Evnevo.DSAM.Entities
{
    [global::System.Runtime.Serialization.DataContract]
    internal class MacKanrenInfo
    {
        [global::System.Runtime.Serialization.DataMember(Name = "PcName")]
        public string PcName { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "OS")]
        public string OS { get; set; }    
        [global::System.Runtime.Serialization.DataMember(Name = "DetailList")]
        public List<MacInfo> DetailList { get; set; }
        /// <summary>
        /// Starts every member non-null, with empty strings and an empty list, so callers can add
        /// entries straight away.
        /// </summary>
        public MacKanrenInfo()
        {
            PcName = string.Empty;
            OS = string.Empty;
            DetailList = new List<MacInfo>();
        }
    }
}
