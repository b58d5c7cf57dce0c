/*
 * Data contracts for the serializer. Each type and member is matched by its Name and Namespace
 * attribute values, not by the C# identifier, so changing those strings breaks serialization while
 * renaming a property does not. UriageNippo carries one result with a nested
 * UriageNippoShosaiList, and the two Collection subclasses exist only to give the lists their own
 * contract names.
 */
namespace Evnevo.QPAAM.Models.QOOpa
{
	using System.Collections.ObjectModel;
	using System.Runtime.Serialization;

	/// <summary>
	/// 売上日報
	/// </summary>
	[DataContract(Name = "UriageNippo", Namespace = "http://schemas.datacontract.org/2004/07/Selrinia.Qoopa.WebApi.Models")]
	public class UriageNippo
	{
		[DataMember(Name = "ErrorCode")]
		public string ErrorCode { get; set; }

		[DataMember(Name = "TorihikiHiduke")]
		public int TorihikiHiduke { get; set; }

		/// <summary>
		/// Stays null when the member is absent from the input, since no default is assigned.
		/// </summary>
		[DataMember(Name = "UriageNippoShosaiList")]
		public UriageNippoShosaiList UriageNippoShosaiList { get; set; }

		/// <summary>
		/// Set independently of UriageNippoShosaiList; nothing here keeps it equal to that list's
		/// Count.
		/// </summary>
		[DataMember(Name = "UriageNippoShosaiListCount")]
		public int UriageNippoShosaiListCount { get; set; }
	}

	/// <summary>
	/// 売上日報リスト
	/// </summary>
	[CollectionDataContract(Name = "UriageNippoList", Namespace = "http://schemas.datacontract.org/2004/07/Selrinia.Qoopa.WebApi.Models")]
	public class UriageNippoList : Collection<UriageNippo>
	{
	}

	/// <summary>
	/// 売上日報詳細
	/// </summary>
	[DataContract(Name = "UriageNippoShosai", Namespace = "http://schemas.datacontract.org/2004/07/Selrinia.Qoopa.WebApi.Models")]
	public class UriageNippoShosai
	{
		[DataMember(Name = "DataKubun")]
		public int DataKubun { get; set; }

		[DataMember(Name = "Kingaku")]
		public long Kingaku { get; set; }

		[DataMember(Name = "ShohiZeigaku")]
		public long ShohiZeigaku { get; set; }

		[DataMember(Name = "ShohizeiRitsu")]
		public int ShohizeiRitsu { get; set; }

		[DataMember(Name = "TempoId")]
		public int TempoId { get; set; }

		[DataMember(Name = "TempoMeisho")]
		public string TempoMeisho { get; set; }

		[DataMember(Name = "TorihikiMeisho")]
		public string TorihikiMeisho { get; set; }

		[DataMember(Name = "ZeiShori")]
		public int ZeiShori { get; set; }
	}

	/// <summary>
	/// 売上日報詳細リスト
	/// </summary>
	[CollectionDataContract(Name = "UriageNippoShosaiList", Namespace = "http://schemas.datacontract.org/2004/07/Selrinia.Qoopa.WebApi.Models")]
	public class UriageNippoShosaiList : Collection<UriageNippoShosai>
	{
	}
}
