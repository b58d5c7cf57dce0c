using System;

using System.Runtime.Serialization;

namespace Evnevo.MLCL.Models.MLCL
{
	/// <summary>
	/// 経理簿記スペース WebAPI用の仕訳データです。
	/// </summary>
	[DataContract]
	public class MlAccJournalEntry
	{
		public MlAccJournalEntry()
		{
			SendUnitId				= Guid.Empty;
			SendAddNo				= 0;
			PassbookName			= string.Empty;
			AccountDisplayName		= string.Empty;
			PassbookType			= 0;
			IndustryCode			= string.Empty;
			CompanyCode				= string.Empty;
			BranchCode				= string.Empty;
			ServiceCode				= string.Empty;
			GoodsCode				= string.Empty;
			AccountNo				= string.Empty;
			CompanyName				= string.Empty;
			BranchName				= string.Empty;
			ServiceName				= string.Empty;
			AccountKindName			= string.Empty;
			OfflineBankCode			= 0;
			DatId					= Guid.Empty;
			OwnerId					= Guid.Empty;
			PassbookId				= Guid.Empty;
			IBMeisaiId				= Guid.Empty;
			AddNo					= 0;
			DealingType				= 0;
			DealingRemarks			= string.Empty;
			TorihikiDate			= 0;
			DRKnjKmkName			= string.Empty;
			DRHojKmkName			= string.Empty;
			DRBmnName				= string.Empty;
			DRKazeiKubun			= 0;
			DRKin					= 0;
			DRShohizeiKin			= 0;
			DRZeishori				= 0;
			DRShohizeiRate			= 0;
			DRJigyoBunrui			= 0;
			CRKnjKmkName			= string.Empty;
			CRHojKmkName			= string.Empty;
			CRBmnName				= string.Empty;
			CRKazeiKubun			= 0;
			CRKin					= 0;
			CRShohizeiKin			= 0;
			CRZeishori				= 0;
			CRShohizeiRate			= 0;
			CRJigyoBunrui			= 0;
			Tekiyo					= string.Empty;
			Fusen1					= 0;
			Fusen2					= 0;
			TorihikiKubun			= 0;
			Memo					= string.Empty;
			PresumeId				= Guid.Empty;
			PresumeStatus			= 0;
			RequestingServiceId		= 0;
			KishuDate				= 0;
			KimatsuDate				= 0;
			Kessanki				= 0;
			CostKomokuYN			= 0;
			ChukanKessan			= 0;
			Gyoshu					= 0;
			HojinKojinKubun			= 0;
			KaishahouTaiou			= 0;
			KojinSinkokuType		= 0;
			NpoDataType				= 0;
			CarDataType				= 0;
			SaishinPostcode			= string.Empty;
			KaishaSetsuritsuDate	= 0;
			ShinkokuKubun			= 0;
			JigyoBunrui				= 0;
			Zeishori				= 0;
			HasuShori				= 0;
			KazeiShiireKojo			= 0;
			KeiriHoshiki			= 0;
		}

		/// <summary>
		/// データ送信法人のunitid
		/// sudachikunから取得
		/// </summary>
		[IgnoreDataMember]
		public Guid SendUnitId { get; set; }
		[DataMember(Name = "SendUnitId")]
		private string SendUnitId_FormattedStringValue
		{
			get { return SendUnitId.ToString("D"); }
			set { SendUnitId = new Guid(value); }
		}

		/// <summary>
		/// データ送信法人のADD_NO
		/// sudachikunから取得
		/// </summary>
		[DataMember]
		public int SendAddNo { get; set; }

		/// <summary>
		/// 通帳名
		/// sudachikunから取得
		/// </summary>
		[DataMember]
		public string PassbookName { get; set; }

		/// <summary>
		/// 表示用科目名
		/// sudachikunから取得
		/// </summary>
		[DataMember]
		public string AccountDisplayName { get; set; }

		/// <summary>
		/// 通帳種別
		/// sudachikunから取得
		/// </summary>
		[DataMember]
		public int PassbookType { get; set; }

		/// <summary>
		/// 業種コード
		/// sudachikunから取得
		/// </summary>
		[DataMember]
		public string IndustryCode { get; set; }

		/// <summary>
		/// 企業コード
		/// sudachikunから取得
		/// </summary>
		[DataMember]
		public string CompanyCode { get; set; }

		/// <summary>
		/// 支店コード
		/// sudachikunから取得
		/// </summary>
		[DataMember]
		public string BranchCode { get; set; }

		/// <summary>
		/// 事業コード
		/// sudachikunから取得
		/// </summary>
		[DataMember]
		public string ServiceCode { get; set; }

		/// <summary>
		/// 商品コード
		/// sudachikunから取得
		/// </summary>
		[DataMember]
		public string GoodsCode { get; set; }

		/// <summary>
		/// 口座番号
		/// sudachikunから取得
		/// </summary>
		[DataMember]
		public string AccountNo { get; set; }

		/// <summary>
		/// 企業名
		/// sudachikunから取得
		/// </summary>
		[DataMember]
		public string CompanyName { get; set; }

		/// <summary>
		/// 支店名
		/// sudachikunから取得
		/// </summary>
		[DataMember]
		public string BranchName { get; set; }

		/// <summary>
		/// 事業名
		/// sudachikunから取得
		/// </summary>
		[DataMember]
		public string ServiceName { get; set; }

		/// <summary>
		/// 口座科目名
		/// sudachikunから取得
		/// </summary>
		[DataMember]
		public string AccountKindName { get; set; }

		/// <summary>
		/// 付番銀行コード
		/// sudachikunから取得
		/// </summary>
		[DataMember]
		public long OfflineBankCode { get; set; }

		/// <summary>
		/// 仕訳ID
		/// dat_id
		/// </summary>
		[IgnoreDataMember]
		public Guid DatId { get; set; }
		[DataMember(Name = "DatId")]
		private string DatId_FormattedStringValue
		{
			get { return DatId.ToString("D"); }
			set { DatId = new Guid(value); }
		}

		/// <summary>
		/// 所有ID
		/// owner_id
		/// </summary>
		[IgnoreDataMember]
		public Guid OwnerId { get; set; }
		[DataMember(Name = "OwnerId")]
		private string OwnerId_FormattedStringValue
		{
			get { return OwnerId.ToString("D"); }
			set { OwnerId = new Guid(value); }
		}

		/// <summary>
		/// 通帳ID
		/// passbook_id
		/// </summary>
		[IgnoreDataMember]
		public Guid PassbookId { get; set; }
		[DataMember(Name = "PassbookId")]
		private string PassbookId_FormattedStringValue
		{
			get { return PassbookId.ToString("D"); }
			set { PassbookId = new Guid(value); }
		}

		/// <summary>
		/// 入出金明細ID
		/// ib_meisai_id
		/// </summary>
		[IgnoreDataMember]
		public Guid IBMeisaiId { get; set; }
		[DataMember(Name = "IBMeisaiId")]
		private string IBMeisaiId_FormattedStringValue
		{
			get { return IBMeisaiId.ToString("D"); }
			set { IBMeisaiId = new Guid(value); }
		}

		/// <summary>
		/// 仕訳枝番
		/// add_no
		/// </summary>
		[DataMember]
		public int AddNo { get; set; }

		/// <summary>
		/// 取引種別
		/// dealing_type
		/// </summary>
		[DataMember]
		public int DealingType { get; set; }

		/// <summary>
		/// 取引備考
		/// dealing_remarks
		/// </summary>
		[DataMember]
		public string DealingRemarks { get; set; }

		/// <summary>
		/// 取引日
		/// torihiki_date
		/// </summary>
		[DataMember]
		public int TorihikiDate { get; set; }

		/// <summary>
		/// 借方勘定科目名称
		/// dr_knj_kmk_name
		/// </summary>
		[DataMember]
		public string DRKnjKmkName { get; set; }

		/// <summary>
		/// 借方補助科目名称
		/// dr_hoj_kmk_name
		/// </summary>
		[DataMember]
		public string DRHojKmkName { get; set; }

		/// <summary>
		/// 借方部門名称
		/// dr_bmn_name
		/// </summary>
		[DataMember]
		public string DRBmnName { get; set; }

		/// <summary>
		/// 借方課税取引区分
		/// dr_kazei_kubun
		/// </summary>
		[DataMember]
		public int DRKazeiKubun { get; set; }

		/// <summary>
		/// 借方金額
		/// dr_kin
		/// </summary>
		[DataMember]
		public long DRKin { get; set; }

		/// <summary>
		/// 借方消費税金額
		/// dr_shohizei_kin
		/// </summary>
		[DataMember]
		public long DRShohizeiKin { get; set; }

		/// <summary>
		/// 借方税処理方式
		/// dr_zeishori
		/// </summary>
		[DataMember]
		public int DRZeishori { get; set; }

		/// <summary>
		/// 借方消費税率
		/// dr_shohizei_rate
		/// </summary>
		[DataMember]
		public int DRShohizeiRate { get; set; }

		/// <summary>
		/// 借方事業分類
		/// dr_jigyo_bunrui
		/// </summary>
		[DataMember]
		public int DRJigyoBunrui { get; set; }

		/// <summary>
		/// 貸方勘定科目名称
		/// cr_knj_kmk_name
		/// </summary>
		[DataMember]
		public string CRKnjKmkName { get; set; }

		/// <summary>
		/// 貸方補助科目名称
		/// cr_hoj_kmk_name
		/// </summary>
		[DataMember]
		public string CRHojKmkName { get; set; }

		/// <summary>
		/// 貸方部門名称
		/// cr_bmn_name
		/// </summary>
		[DataMember]
		public string CRBmnName { get; set; }

		/// <summary>
		/// 貸方課税取引区分
		/// cr_kazei_kubun
		/// </summary>
		[DataMember]
		public int CRKazeiKubun { get; set; }

		/// <summary>
		/// 貸方金額
		/// cr_kin
		/// </summary>
		[DataMember]
		public long CRKin { get; set; }

		/// <summary>
		/// 貸方消費税金額
		/// cr_shohizei_kin
		/// </summary>
		[DataMember]
		public long CRShohizeiKin { get; set; }

		/// <summary>
		/// 貸方税処理方式
		/// cr_zeishori
		/// </summary>
		[DataMember]
		public int CRZeishori { get; set; }

		/// <summary>
		/// 貸方消費税率
		/// cr_shohizei_rate
		/// </summary>
		[DataMember]
		public int CRShohizeiRate { get; set; }

		/// <summary>
		/// 貸方事業分類
		/// cr_jigyo_bunrui
		/// </summary>
		[DataMember]
		public int CRJigyoBunrui { get; set; }

		/// <summary>
		/// 摘要
		/// tekiyo
		/// </summary>
		[DataMember]
		public string Tekiyo { get; set; }

		/// <summary>
		/// 付箋1
		/// fusen_1 ON が NULL / 1 （付箋ない／OFF）、2 （付箋ON ）
		/// </summary>
		[DataMember]
		public int Fusen1 { get; set; }

		/// <summary>
		/// 付箋2
		/// fusen_2 ON が NULL / 1 （付箋ない／OFF）、2 （付箋ON ）
		/// </summary>
		[DataMember]
		public int Fusen2 { get; set; }

		/// <summary>
		/// 取引区分
		/// torihiki_kubun
		/// </summary>
		[DataMember]
		public int TorihikiKubun { get; set; }

		/// <summary>
		/// 摘要備考
		/// memo
		/// </summary>
		[DataMember]
		public string Memo { get; set; }

		/// <summary>
		/// 推測ID
		/// 推測結果をIDとして取得
		/// </summary>
		[IgnoreDataMember]
		public Guid PresumeId { get; set; }
		[DataMember(Name = "GuessKamokuReqId")]
		private string PresumeId_FormattedStringValue
		{
			get { return PresumeId.ToString("D"); }
			set { PresumeId = new Guid(value); }
		}

		/// <summary>
		/// 推測ステータス
		/// </summary>
		[DataMember(Name = "GuessKamokuStatus")]
		public int PresumeStatus { get; set; }

		/// <summary>
		/// リクエスト元サービスID
		/// この値で学習種別を判定
		/// </summary>
		[DataMember(Name = "RequestingServiceId")]
		public int RequestingServiceId { get; set; }

		/// <summary>
		/// 期首日
		/// フォーマットyyyymmdd
		/// </summary>
		[DataMember]
		public int KishuDate { get; set; }

		/// <summary>
		/// 期末日
		/// フォーマットyyyymmdd
		/// </summary>
		[DataMember]
		public int KimatsuDate { get; set; }

		[DataMember]
		public int Kessanki { get; set; }

		[DataMember]
		public int CostKomokuYN { get; set; }

		[DataMember]
		public int ChukanKessan { get; set; }

		[DataMember]
		public int Gyoshu { get; set; }

		[DataMember]
		public int HojinKojinKubun { get; set; }

		[DataMember]
		public int KaishahouTaiou { get; set; }

		[DataMember]
		public int KojinSinkokuType { get; set; }

		[DataMember]
		public int NpoDataType { get; set; }

		[DataMember]
		public int CarDataType { get; set; }

		[DataMember]
		public string SaishinPostcode { get; set; }

		/// <summary>
		/// フォーマットyyyymm
		/// </summary>
		[DataMember]
		public int KaishaSetsuritsuDate { get; set; }

		/// <summary>
		/// 申告区分
		/// null or 0：デフォルト 1：中間 2：確定
		/// </summary>
		[DataMember]
		public int ShinkokuKubun { get; set; }

		[DataMember]
		public int JigyoBunrui { get; set; }

		[DataMember]
		public int Zeishori { get; set; }

		[DataMember]
		public int HasuShori { get; set; }

		[DataMember]
		public int KazeiShiireKojo { get; set; }

		/// <summary>
		/// 経理方式
		/// </summary>
		[DataMember]
		public int KeiriHoshiki { get; set; }
	}
}
