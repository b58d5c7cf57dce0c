#pragma warning disable CS0105
using System.Runtime.Serialization;

using Evnevo.DSAM.Utilities;

namespace Evnevo.DSAM.Models.TabletKaikei
{
	/// <summary>
	/// With DataContract, only members carrying DataMember are serialized, and here those are the
	/// private string wrappers; the Name in each attribute, not the C# property name, is what
	/// appears on the wire.
	/// </summary>
	[DataContract]
	public class AccSiwake
	{
		/// <summary>
		/// The contract name ZEROEventId differs from the property name, so renaming the C#
		/// property leaves the wire format unchanged, while editing Name changes what the other
		/// side must send.
		/// </summary>
		[DataMember(Name = "ZEROEventId")]
		private string TabKaiEventIdDataMember
		{
			get { return ConvertUtil.ToString(this.TabKaiEventId); }
			// Deserialization writes through this setter, so the int held afterwards is whatever
			// ConvertUtil.ToInt32 returns for the received text; its handling of empty or
			// non-numeric text is decided inside ConvertUtil.
			set { this.TabKaiEventId = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int TabKaiEventId { get; set; }

		[DataMember(Name = "ZEROJournalId")]
		private string TabKaiJournalIdDataMember {
			get { return ConvertUtil.ToString(this.TabKaiJournalId); }
			set { this.TabKaiJournalId = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int TabKaiJournalId { get; set; }

		[DataMember(Name = "IACCDataNo")]
		private string IAccDataNoDataMember
		{
			get { return ConvertUtil.ToString(this.IAccDataNo); }
			set { this.IAccDataNo = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int IAccDataNo { get; set; }

		/// <summary>
		/// The value travels as ACCWorkKubun but is exposed as SwkUpdateStatus; both names refer to
		/// the same value.
		/// </summary>
		[DataMember(Name = "ACCWorkKubun")]
		private string SwkUpdateStatusDataMember
		{
			get { return ConvertUtil.ToString(this.SwkUpdateStatus); }
			set { this.SwkUpdateStatus = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int SwkUpdateStatus { get; set; }

		[DataMember(Name = "DENT_SerNo")]
		private string DenSerNoDataMember
		{
			get { return ConvertUtil.ToString(this.DenSerNo); }
			set { this.DenSerNo = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int DenSerNo { get; set; }

		[DataMember(Name = "GyoNo")]
		private string GyoNoDataMember
		{
			get { return ConvertUtil.ToString(this.GyoNo); }
			set { this.GyoNo = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int GyoNo { get; set; }

		[DataMember(Name = "DENT_No")]
		private string DenNoDataMember
		{
			get { return ConvertUtil.ToString(this.DenNo); }
			set { this.DenNo = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int DenNo { get; set; }

		[DataMember(Name = "DENT_MK")]
		private string MonthKindDataMember
		{
			get { return ConvertUtil.ToString(this.MonthKind); }
			// The typed side is a byte, so only 0 to 255 can be held once the text has been
			// converted.
			set { this.MonthKind = ConvertUtil.ToByte(value); }
		}

		[IgnoreDataMember]
		public byte MonthKind { get; set; }

		[DataMember(Name = "DENT_TorihikiDate")]
		private string TorihikiDateDataMember
		{
			get { return ConvertUtil.ToString(this.TorihikiDate); }
			set { this.TorihikiDate = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int TorihikiDate { get; set; }

		[DataMember(Name = "DENT_DoitsuTorihikibinaiJun")]
		private string DoitsuTorihikibinaiJunDataMember
		{
			get { return ConvertUtil.ToString(this.DoitsuTorihikibinaiJun); }
			// The typed side is a short, so only -32768 to 32767 can be held once the text has
			// been converted.
			set { this.DoitsuTorihikibinaiJun = ConvertUtil.ToInt16(value); }
		}

		[IgnoreDataMember]
		public short DoitsuTorihikibinaiJun { get; set; }

		/// <summary>
		/// The DR-prefixed group from here to DRJigyoBunrui is repeated field for field by the
		/// CR-prefixed group below, with identical types, conversions and naming pattern.
		/// </summary>
		[DataMember(Name = "DRKnj_KMKT_Code")]
		private string DRKnjKmkCodeDataMember
		{
			get { return ConvertUtil.ToString(this.DRKnjKmkCode); }
			set { this.DRKnjKmkCode = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int DRKnjKmkCode { get; set; }

		[DataMember(Name = "DRHoj_KMKT_Code")]
		private string DRHojKmkCodeDataMember
		{
			get { return ConvertUtil.ToString(this.DRHojKmkCode); }
			set { this.DRHojKmkCode = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int DRHojKmkCode { get; set; }

		/// <summary>
		/// The value is sent as DRKnj_Account_Id but exposed as DRKozId; the CR side follows the
		/// same mapping.
		/// </summary>
		[DataMember(Name = "DRKnj_Account_Id")]
		private string DRKozIdDataMember
		{
			get { return ConvertUtil.ToString(this.DRKozId); }
			set { this.DRKozId = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int DRKozId { get; set; }

		[DataMember(Name = "DRKin")]
		private string DRKinDataMember
		{
			get { return ConvertUtil.ToString(this.DRKin); }
			// Amounts are held as decimal, so a parsed value such as 1080.50 keeps its base-ten
			// digits exactly instead of being rounded to a binary fraction.
			set { this.DRKin = ConvertUtil.ToDecimal(value); }
		}

		[IgnoreDataMember]
		public decimal DRKin { get; set; }

		[DataMember(Name = "DRShohizeiKin")]
		private string DRShohizeiKinDataMember
		{
			get { return ConvertUtil.ToString(this.DRShohizeiKin); }
			set { this.DRShohizeiKin = ConvertUtil.ToDecimal(value); }
		}

		[IgnoreDataMember]
		public decimal DRShohizeiKin { get; set; }

		[DataMember(Name = "DRKazeiKubun")]
		private string DRKazeiKubunDataMember
		{
			get { return ConvertUtil.ToString(this.DRKazeiKubun); }
			set { this.DRKazeiKubun = ConvertUtil.ToByte(value); }
		}

		[IgnoreDataMember]
		public byte DRKazeiKubun { get; set; }

		[DataMember(Name = "DRZeiShori")]
		private string DRZeiShoriDataMember
		{
			get { return ConvertUtil.ToString(this.DRZeiShori); }
			set { this.DRZeiShori = ConvertUtil.ToByte(value); }
		}

		[IgnoreDataMember]
		public byte DRZeiShori { get; set; }

		[DataMember(Name = "DRShohizeiRate")]
		private string DRShohizeiRateDataMember
		{
			get { return ConvertUtil.ToString(this.DRShohizeiRate); }
			// The rate is an int, not a decimal, so any fractional part in the received text
			// cannot be kept in the typed property.
			set { this.DRShohizeiRate = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int DRShohizeiRate { get; set; }

		[DataMember(Name = "DRJigyoBunrui")]
		private string DRJigyoBunruiDataMember
		{
			get { return ConvertUtil.ToString(this.DRJigyoBunrui); }
			set { this.DRJigyoBunrui = ConvertUtil.ToByte(value); }
		}

		[IgnoreDataMember]
		public byte DRJigyoBunrui { get; set; }

		/// <summary>
		/// Credit-side counterpart of the DR group above; a change to one side normally has to be
		/// mirrored on the other to keep the pair symmetric.
		/// </summary>
		[DataMember(Name = "CRKnj_KMKT_Code")]
		private string CRKnjKmkCodeDataMember
		{
			get { return ConvertUtil.ToString(this.CRKnjKmkCode); }
			set { this.CRKnjKmkCode = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int CRKnjKmkCode { get; set; }

		[DataMember(Name = "CRHoj_KMKT_Code")]
		private string CRHojKmkCodeDataMember
		{
			get { return ConvertUtil.ToString(this.CRHojKmkCode); }
			set { this.CRHojKmkCode = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int CRHojKmkCode { get; set; }

		[DataMember(Name = "CRKnj_Account_Id")]
		private string CRKozIdDataMember
		{
			get { return ConvertUtil.ToString(this.CRKozId); }
			set { this.CRKozId = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int CRKozId { get; set; }

		[DataMember(Name = "CRKin")]
		private string CRKinDataMember
		{
			get { return ConvertUtil.ToString(this.CRKin); }
			set { this.CRKin = ConvertUtil.ToDecimal(value); }
		}

		[IgnoreDataMember]
		public decimal CRKin { get; set; }

		[DataMember(Name = "CRShohizeiKin")]
		private string CRShohizeiKinDataMember
		{
			get { return ConvertUtil.ToString(this.CRShohizeiKin); }
			set { this.CRShohizeiKin = ConvertUtil.ToDecimal(value); }
		}

		[IgnoreDataMember]
		public decimal CRShohizeiKin { get; set; }

		[DataMember(Name = "CRKazeiKubun")]
		private string CRKazeiKubunDataMember
		{
			get { return ConvertUtil.ToString(this.CRKazeiKubun); }
			set { this.CRKazeiKubun = ConvertUtil.ToByte(value); }
		}

		[IgnoreDataMember]
		public byte CRKazeiKubun { get; set; }

		[DataMember(Name = "CRZeiShori")]
		private string CRZeiShoriDataMember
		{
			get { return ConvertUtil.ToString(this.CRZeiShori); }
			set { this.CRZeiShori = ConvertUtil.ToByte(value); }
		}

		[IgnoreDataMember]
		public byte CRZeiShori { get; set; }

		[DataMember(Name = "CRShohizeiRate")]
		private string CRShohizeiRateDataMember
		{
			get { return ConvertUtil.ToString(this.CRShohizeiRate); }
			set { this.CRShohizeiRate = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int CRShohizeiRate { get; set; }

		[DataMember(Name = "CRJigyoBunrui")]
		private string CRJigyoBunruiDataMember
		{
			get { return ConvertUtil.ToString(this.CRJigyoBunrui); }
			set { this.CRJigyoBunrui = ConvertUtil.ToByte(value); }
		}

		[IgnoreDataMember]
		public byte CRJigyoBunrui { get; set; }

		[DataMember(Name = "Tekiyo")]
		private string TekiyoDataMember
		{
			get { return ConvertUtil.ToString(this.Tekiyo); }
			// Tekiyo is already a string, yet it still passes through ConvertUtil.ToString in both
			// directions, so any normalisation that helper applies to strings also applies here
			// and to Memo.
			set { this.Tekiyo = ConvertUtil.ToString(value); }
		}

		[IgnoreDataMember]
		public string Tekiyo { get; set; }

		[DataMember(Name = "Memo")]
		private string MemoDataMember
		{
			get { return ConvertUtil.ToString(this.Memo); }
			set { this.Memo = ConvertUtil.ToString(value); }
		}

		[IgnoreDataMember]
		public string Memo { get; set; }
	}
}
