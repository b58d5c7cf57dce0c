/*
 * Declares a plain data class whose public properties are exposed for serialization through
 * DataContract and DataMember attributes. Each property is one serialized value with a fixed wire
 * name. The class has no behavior, so a record travels unchanged between whatever code fills it
 * and whatever code reads the serialized form. The Newtonsoft.Json usings import nothing this
 * class uses directly. Json.NET still honors the DataContract attributes, so the same wire names
 * apply whether the object passes through DataContractSerializer or Json.NET.
 */
namespace Evnevo.VCAM.Web.Result
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System.Runtime.Serialization;

		/// <summary>
		/// Because of DataContractAttribute, only members marked DataMember are serialized. Any new
		/// property added without DataMember is silently left out of the serialized form, under
		/// both DataContractSerializer and Json.NET.
		/// </summary>
		[System.Runtime.Serialization.DataContractAttribute()]
		public class Shiwake 
		{
		
			    /// <summary>
			    /// Each DataMember sets Name to the property's own spelling, so the wire name is
			    /// pinned. Renaming a C# property leaves the serialized key unchanged unless Name
			    /// is edited too.
			    /// </summary>
			    [System.Runtime.Serialization.DataMemberAttribute(Name="DATT_Id")]
			    public string DATT_Id {get;set;}

			    /// <summary>
			    /// This property and the other non-nullable value types cannot represent "absent".
			    /// When a serialized record lacks them, they keep their default of 0, so a reader
			    /// cannot tell a missing value from a real zero.
			    /// </summary>
			    [System.Runtime.Serialization.DataMemberAttribute(Name="DENT_SerNo")]
			    public int DENT_SerNo {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="GyoNo")]
			    public int GyoNo {get;set;}

			    /// <summary>
			    /// A byte holds only 0 through 255. A serialized number outside that range cannot
			    /// be stored here and fails deserialization rather than wrapping.
			    /// </summary>
			    [System.Runtime.Serialization.DataMemberAttribute(Name="SakujoFlag")]
			    public byte SakujoFlag {get;set;}

			    /// <summary>
			    /// Nullable members such as this one deserialize to null when the value is missing
			    /// or explicitly null. Consumers must handle HasValue before reading the number.
			    /// </summary>
			    [System.Runtime.Serialization.DataMemberAttribute(Name="DENT_No")]
			    public System.Nullable<int> DENT_No {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="DENT_MK")]
			    public System.Nullable<byte> DENT_MK {get;set;}

			    /// <summary>
			    /// These date and time values are carried as plain integers, not DateTime. The
			    /// serializer passes them through unchanged and performs no date validation or
			    /// conversion.
			    /// </summary>
			    [System.Runtime.Serialization.DataMemberAttribute(Name="DENT_TorihikiDate")]
			    public System.Nullable<int> DENT_TorihikiDate {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="DENT_TorokuDate")]
			    public System.Nullable<int> DENT_TorokuDate {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="DENT_TorokuTime")]
			    public System.Nullable<int> DENT_TorokuTime {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="DENT_TorokuUserId")]
			    public string DENT_TorokuUserId {get;set;}

			    /// <summary>
			    /// A short holds only -32768 through 32767, a narrower range than the int members
			    /// around it.
			    /// </summary>
			    [System.Runtime.Serialization.DataMemberAttribute(Name="DENT_DoitsuTorihikibinaiJun")]
			    public System.Nullable<short> DENT_DoitsuTorihikibinaiJun {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="ShiwakeSerNo")]
			    public System.Nullable<int> ShiwakeSerNo {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="KoshinDate")]
			    public System.Nullable<int> KoshinDate {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="KoshinTime")]
			    public System.Nullable<int> KoshinTime {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="SaishuKoshinUserId")]
			    public string SaishuKoshinUserId {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="DenpyoForm")]
			    public System.Nullable<byte> DenpyoForm {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="FukusuShiwakeFlag")]
			    public System.Nullable<byte> FukusuShiwakeFlag {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="ShiwakeForm")]
			    public System.Nullable<byte> ShiwakeForm {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="FukugoShiwakeFlag")]
			    public System.Nullable<byte> FukugoShiwakeFlag {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="FurikaeDenpyoKmkFlag")]
			    public System.Nullable<byte> FurikaeDenpyoKmkFlag {get;set;}

			    /// <summary>
			    /// The DR- and CR-prefixed groups mirror each other member for member, with the
			    /// same types in the same order. A field added to one side usually needs its
			    /// counterpart on the other to keep the pairs symmetric.
			    /// </summary>
			    [System.Runtime.Serialization.DataMemberAttribute(Name="DRKnj_KMKT_Id")]
			    public string DRKnj_KMKT_Id {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="DRHoj_KMKT_Id")]
			    public string DRHoj_KMKT_Id {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="DR_BMNT_Id")]
			    public string DR_BMNT_Id {get;set;}

			    /// <summary>
			    /// Decimal keeps amounts exact in base 10. For example, 0.1 + 0.2 stays exactly
			    /// 0.3, which a double would not guarantee.
			    /// </summary>
			    [System.Runtime.Serialization.DataMemberAttribute(Name="DRKin")]
			    public System.Nullable<decimal> DRKin {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="DRShohizeiKin")]
			    public System.Nullable<decimal> DRShohizeiKin {get;set;}

			    /// <summary>
			    /// These are nullable bytes, so each can be null or 0 through 255. Null and 0
			    /// remain distinguishable here, unlike SakujoFlag and Lock.
			    /// </summary>
			    [System.Runtime.Serialization.DataMemberAttribute(Name="DRKazeiKubun")]
			    public System.Nullable<byte> DRKazeiKubun {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="DRZeiShori")]
			    public System.Nullable<byte> DRZeiShori {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="DRShohizeiRate")]
			    public System.Nullable<int> DRShohizeiRate {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="DRJigyoBunrui")]
			    public System.Nullable<byte> DRJigyoBunrui {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="CRKnj_KMKT_Id")]
			    public string CRKnj_KMKT_Id {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="CRHoj_KMKT_Id")]
			    public string CRHoj_KMKT_Id {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="CR_BMNT_Id")]
			    public string CR_BMNT_Id {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="CRKin")]
			    public System.Nullable<decimal> CRKin {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="CRShohizeiKin")]
			    public System.Nullable<decimal> CRShohizeiKin {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="CRKazeiKubun")]
			    public System.Nullable<byte> CRKazeiKubun {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="CRZeiShori")]
			    public System.Nullable<byte> CRZeiShori {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="CRShohizeiRate")]
			    public System.Nullable<int> CRShohizeiRate {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="CRJigyoBunrui")]
			    public System.Nullable<byte> CRJigyoBunrui {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="Tekiyo")]
			    public string Tekiyo {get;set;}

			    /// <summary>
			    /// Unlike most neighboring members these are non-nullable, so a record without them
			    /// deserializes with 0.
			    /// </summary>
			    [System.Runtime.Serialization.DataMemberAttribute(Name="Fusen1")]
			    public short Fusen1 {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="Fusen2")]
			    public short Fusen2 {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="ShiwakeSakuseiMoto")]
			    public System.Nullable<byte> ShiwakeSakuseiMoto {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="Shonin")]
			    public System.Nullable<byte> Shonin {get;set;}

			    /// <summary>
			    /// A non-nullable byte like SakujoFlag. An absent value reads as 0.
			    /// </summary>
			    [System.Runtime.Serialization.DataMemberAttribute(Name="Lock")]
			    public byte Lock {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="DR_SKMT_Id")]
			    public string DR_SKMT_Id {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="CR_SKMT_Id")]
			    public string CR_SKMT_Id {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="OutputLogNo")]
			    public System.Nullable<int> OutputLogNo {get;set;}

			    /// <summary>
			    /// The Hi and Low members are independent serialized values. Nothing in this class
			    /// combines them or keeps them consistent with each other.
			    /// </summary>
			    [System.Runtime.Serialization.DataMemberAttribute(Name="InputLogNoHi")]
			    public System.Nullable<int> InputLogNoHi {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="InputLogNoLow")]
			    public System.Nullable<int> InputLogNoLow {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="OutputSwkNo")]
			    public System.Nullable<int> OutputSwkNo {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="InputFromNoHi")]
			    public System.Nullable<int> InputFromNoHi {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="InputFromNoLow")]
			    public System.Nullable<int> InputFromNoLow {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="OutputToNoHi")]
			    public System.Nullable<int> OutputToNoHi {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="OutputToNoLow")]
			    public System.Nullable<int> OutputToNoLow {get;set;}

			    /// <summary>
			    /// Non-nullable, unlike the nullable Hi/Low number pairs above. An absent flag
			    /// deserializes as 0 instead of null.
			    /// </summary>
			    [System.Runtime.Serialization.DataMemberAttribute(Name="OutputFlgHi")]
			    public byte OutputFlgHi {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="OutputFlgLow")]
			    public byte OutputFlgLow {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="TorihikiKubun")]
			    public System.Nullable<byte> TorihikiKubun {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="TKYT_Id")]
			    public string TKYT_Id {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="HJTT_Id")]
			    public string HJTT_Id {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="Suryo")]
			    public System.Nullable<decimal> Suryo {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="Memo")]
			    public string Memo {get;set;}

			    /// <summary>
			    /// The name-bearing strings below are ordinary data members, so their values are
			    /// whatever the sender supplied. Nothing here links them to the Id members above.
			    /// </summary>
			    [System.Runtime.Serialization.DataMemberAttribute(Name="DRKeigenFlg")]
			    public System.Nullable<byte> DRKeigenFlg {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="CRKeigenFlg")]
			    public System.Nullable<byte> CRKeigenFlg {get;set;}

			    /// <summary>
			    /// Since no DataMember sets Order, DataContractSerializer writes these elements
			    /// alphabetically by wire name, not in declaration order. Declaration order
			    /// therefore does not fix the XML element sequence.
			    /// </summary>
			    [System.Runtime.Serialization.DataMemberAttribute(Name="DRKamokuName")]
			    public string DRKamokuName {get;set;}

			    [System.Runtime.Serialization.DataMemberAttribute(Name="CRKamokuName")]
			    public string CRKamokuName {get;set;}

		    
			/// <summary>
			/// DataContractSerializer creates instances without running this constructor, whereas
			/// Json.NET calls it. Initialization placed here would apply under Json.NET only.
			/// </summary>
			public  Shiwake()
            {
			}
		}
}
