/*
 * Declares the data-contract shapes that JSON responses are read into. Three envelope types pair
 * an int Code and a Message with a list, and separate row types describe the list entries.
 * DataMember names give the exact JSON keys, which differ in case from several property names,
 * such as Updatetime for UpdateTime and Birthday for birthday. Renaming a property leaves the
 * mapping intact, but changing a Name breaks it. Keys absent from the JSON leave their property at
 * null or zero, and timestamps stay as raw strings.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Evnevo.KTLWebAPI.Client.KTLStructs
{    [DataContract]
	public class Wktdatalist
	{
		/// <summary>
		/// Code is an int here, whereas ResultBaseKTL reads its own Code as a string and converts
		/// it to KTLResultCode.
		/// </summary>
		[DataMember(Name="Code")]
		public int Code {get; set; }
		[DataMember(Name="Message")]
		public string Message {get; set; }
		[DataMember(Name="datalist")]
		public List<DataList> datalist {get; set; }
	}

	[DataContract]
	public class DataList
	{
		/// <summary>
		/// Row codes are strings, unlike the envelope's int Code.
		/// </summary>
		[DataMember(Name="Code")]
		public string Code {get; set; }
		[DataMember(Name="Updatetime")]
		public string UpdateTime {get; set; }
	}

	[DataContract]
	public class WktMemberslist
	{
		[DataMember(Name="Code")]
		public int Code {get; set; }
		[DataMember(Name="Message")]
		public string Message {get; set; }
		[DataMember(Name="datalist")]
		public List<MembersDataList> datalist {get; set; }
	}

	[DataContract]
	public class MembersDataList
	{
		[DataMember(Name="Code")]
		public string Code {get; set; }
		[DataMember(Name="Name")]
		public string Name {get; set; }
		[DataMember(Name="Kana")]
		public string Kana {get; set; }
		[DataMember(Name="Birthday")]
		public string birthday {get; set; }
		[DataMember(Name="Addr1")]
		public string Addr1 {get; set; }
		[DataMember(Name="Addr2")]
		public string Addr2 {get; set; }
		[DataMember(Name="DataID")]
		public string DataID {get; set; }
		[DataMember(Name="Updatetime")]
		public string UpdateTime {get; set; }
		[DataMember(Name="Errchkdiv")]
		public int ErrchkDiv {get; set; }
		[DataMember(Name="Errchktime")]
		public string ErrchkTime {get; set; }
		[DataMember(Name="DisallowedDiv")]
		public int DisallowedDiv {get; set; }
		[DataMember(Name="InputEnddiv")]
		public int InputEndDiv {get; set; }
		[DataMember(Name="InputEndtime")]
		public string InputEndTime {get; set; }
		[DataMember(Name="TaxFinishdiv")]
		public int TaxFinishDiv {get; set; }
		[DataMember(Name="TaxFinishtime")]
		public string  TaxFinishTime {get; set; }
	}

	[DataContract]
	public class WktPdfResult
	{
		[DataMember(Name="Code")]
		public int Code {get; set; }
		[DataMember(Name="Message")]
		public string Message {get; set; }
		/// <summary>
		/// The JSON key is ResultLog although the property is Result. DataContractJsonSerializer
		/// expects each byte[] entry as a JSON array of numbers rather than a base64 string.
		/// </summary>
		[DataMember(Name="ResultLog")]
		public List<byte[]> Result {get; set; }
	}
	[DataContract]
	public class Wktprintdatalist
	{
		[DataMember(Name="Code")]
		public int Code {get; set; }
		[DataMember(Name="Message")]
		public string Message {get; set; }
        [DataMember(Name = "datalist")]
        public List<PrintDataList> datalist { get; set; }
	}

	[DataContract]
	public class PrintDataList
	{
		[DataMember(Name="Code")]
		public string Code {get; set; }
		[DataMember(Name="Updatetime")]
		public string UpdateTime {get; set; }
		[DataMember(Name="Errchkdiv")]
		public int ErrchkDiv {get; set; }
		[DataMember(Name="Errchktime")]
		public string ErrchkTime {get; set; }
		[DataMember(Name="InputEnddiv")]
		public int InputEndDiv {get; set; }
		[DataMember(Name="InputEndtime")]
		public string InputEndTime {get; set; }
		[DataMember(Name="TaxFinishdiv")]
		public int TaxFinishDiv {get; set; }
		[DataMember(Name="TaxFinishtime")]
		public string TaxFinishTime {get; set; }
	}
}
