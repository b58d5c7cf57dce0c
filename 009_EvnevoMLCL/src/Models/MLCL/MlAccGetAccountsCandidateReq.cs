/*
 * Data contracts for the candidate-account lookup. MlAccWebApiClient.GetAccountsCandidate
 * serializes MlAccGetAccountsCandidateParam to JSON, and its PresumeList carries the
 * MlAccPresumeRequest rows. The returned "objects" payload is deserialized into
 * MlAccGetAccountsCandidateResult, which is a plain list of MlAccPresumeResult.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Evnevo.MLCL.Models.MLCL
{
	public class MlAccGetAccountsCandidateResult : List<MlAccPresumeResult>
	{
		#region constructors

		public MlAccGetAccountsCandidateResult()
		{
		}
		
		public MlAccGetAccountsCandidateResult(IEnumerable<MlAccPresumeResult> collection)
			: base(collection)
		{
		}

		public MlAccGetAccountsCandidateResult(int capacity)
			: base(capacity)
		{
		}
		#endregion
    }

	[DataContract]
	public class MlAccGetAccountsCandidateParam
	{
		public MlAccGetAccountsCandidateParam()
		{
			RequestingServiceId	= 0;
			GetMaxNum			= 0;
			// PresumeList starts as null rather than as an empty list, so a caller must assign a
			// list before adding rows to it.
			PresumeList			= null;
		}

		[DataMember]
		public int RequestingServiceId { get; set; }

		[DataMember]
		public int GetMaxNum { get; set; }

		[DataMember]
		public List<MlAccPresumeRequest> PresumeList { get; set; }
	}

	[DataContract]
	public class MlAccPresumeRequest
	{
		public MlAccPresumeRequest()
		{
			SeqNum			= 0;
			DealingType		= 0;
			DealingRemarks = string.Empty;
		}

		/// <summary>
		/// On the wire this property is named "RowNum", not "SeqNum". Renaming the C# property
		/// leaves the JSON unchanged, but changing Name changes what is sent.
		/// </summary>
		[DataMember(Name="RowNum")]
		public int SeqNum { get; set; }

		[DataMember]
		public int DealingType { get; set; }

		[DataMember]
		public string DealingRemarks { get; set; }
	}
}
