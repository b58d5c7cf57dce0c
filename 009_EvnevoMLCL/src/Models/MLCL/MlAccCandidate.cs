/*
 * Holds one suggested account item and its priority; both members keep their own names in
 * serialized data, and the constructor sets them to 0 and an empty name.
 */
using System.Runtime.Serialization;

namespace Evnevo.MLCL.Models.MLCL
{
    /// <summary>
    /// Candidate information
    /// </summary>
    [DataContract]
    public class MlAccCandidate
    {
        /// <summary>
        /// Priority
        /// </summary>
        [DataMember]
        public int Priority { get; set; }

        /// <summary>
        /// Account item name
        /// </summary>
        [DataMember]
        public string KmkName { get; set; }

        /// <summary>
        /// .ctor
        /// </summary>
        public MlAccCandidate()
        {
            Priority = 0;
            KmkName = string.Empty;
        }
    }
}
