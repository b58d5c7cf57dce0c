/*
 * Carries one presumption result: a row number and a candidate list, plus a request GUID that the
 * data contract exposes only as a string named GuessKamokuReqId.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evnevo.MLCL.Models.MLCL
{
    /// <summary>
    /// Presumption result information
    /// </summary>
    [DataContract]
    public class MlAccPresumeResult
    {
        /// <summary>
        /// 推定依頼ID
        /// </summary>
        [IgnoreDataMember]
        public Guid PresumeId { get; set; }

        /// <summary>
        /// 依頼識別ID（文字列表現）
        /// </summary>
        [DataMember(Name = "GuessKamokuReqId")]
        private string PresumeId_FormattedStringValue
        {
            // The "D" format gives 32 hex digits in hyphenated groups; the setter parses that form
            // back, and a null or malformed value throws.
            get { return PresumeId.ToString("D"); }
            set { PresumeId = new Guid(value); }
        }

        /// <summary>
        /// 行NO
        /// </summary>
        [DataMember(Name = "RowNum")]
        public int SeqNum { get; set; }

        /// <summary>
        /// 候補（既定値はnull）
        /// </summary>
        [DataMember(Name = "CandidateList")]
        public List<MlAccCandidate> PresumeResultList { get; set; }

        /// <summary>
        /// .ctor
        /// </summary>
        public MlAccPresumeResult()
        {
            PresumeId = Guid.Empty;
            SeqNum = 0;
            PresumeResultList = null;
        }
    }
}
