/*
 * Declares COM-visible value types whose field order, sizes and marshaling attributes fix the
 * binary layout they have when passed to or from native or COM code. The BPS_ structs hold only
 * inline data: 4-byte integers, 4-byte Win32 BOOLs, fixed-length character buffers and
 * fixed-length arrays. Each of them therefore has a constant native size, while the structs after
 * them carry their strings as BSTR pointers. None has methods; callers fill the fields and the
 * interop marshaler copies them across the boundary. C# structs default to sequential layout, so
 * reordering, inserting or removing a field shifts every later offset and breaks the matching
 * native definition.
 */
using System.Runtime.InteropServices;
namespace Evnevo.DSAM
{
	/// <summary>
	/// Five consecutive I4 fields with no padding, so the native image is 5 × 4 = 20 bytes.
	/// </summary>
	[ComVisible(true)]
	public struct BPS_FindingsHead
	{
		[MarshalAs(UnmanagedType.I4)]
		public int BatchProc;

		[MarshalAs(UnmanagedType.I4)]
		public int ExecDate;

		[MarshalAs(UnmanagedType.I4)]
		public int ExecTime;

		[MarshalAs(UnmanagedType.I4)]
		public int PrevResp;

		[MarshalAs(UnmanagedType.I4)]
		public int Count;
	}

	/// <summary>
	/// Every field here is 4 bytes, so eight BOOLs and one I4 give 36 bytes. UnmanagedType.Bool
	/// reads any nonzero native value as true and writes true as 1.
	/// </summary>
	[ComVisible(true)]
	public struct BPS_JigyoshoSettings
	{
		[MarshalAs(UnmanagedType.Bool)]
		public bool R_BatchPrint;

		[MarshalAs(UnmanagedType.Bool)]
		public bool AllowMotocho;

		[MarshalAs(UnmanagedType.Bool)]
		public bool AllowGetKes;

		[MarshalAs(UnmanagedType.Bool)]
		public bool AllowAoiro;

		[MarshalAs(UnmanagedType.Bool)]
		public bool AllowKakutei;

		[MarshalAs(UnmanagedType.Bool)]
		public bool AllowShohizei;

		[MarshalAs(UnmanagedType.Bool)]
		public bool AllowBunseki;

		[MarshalAs(UnmanagedType.I4)]
		public int HandlingClass;

		[MarshalAs(UnmanagedType.Bool)]
		public bool ProvideOnlyKessan;
	}

	/// <summary>
	/// Under the default ANSI character set each ByValTStr buffer takes SizeConst bytes inline. The
	/// I4 after the first three buffers starts at 12 + 10 + 41 + 513 = 576, already a multiple of
	/// 4, so no padding is inserted there.
	/// </summary>
	[ComVisible(true)]
	public struct BPS_Order
	{
		[MarshalAs(UnmanagedType.I4)]
		public int UniKCd;

		[MarshalAs(UnmanagedType.I4)]
		public int StDate;

		[MarshalAs(UnmanagedType.I4)]
		public int EdDate;

		/// <summary>
		/// The buffer includes the terminating null, so at most 9 characters are kept and longer
		/// values are cut off when marshaled out.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
		public string KshCode;

		/// <summary>
		/// At most 40 characters fit, for the same terminating-null reason.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
		public string KnyCd;

		/// <summary>
		/// At most 512 characters fit; the full 513 bytes are reserved inline whatever the string's
		/// actual length.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 513)]
		public string KnyName;

		[MarshalAs(UnmanagedType.I4)]
		public int OrderSeqNo;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
		public string Kessan;

		[MarshalAs(UnmanagedType.I4)]
		public int NumOfMonths;

		[MarshalAs(UnmanagedType.I4)]
		public int Month1;

		[MarshalAs(UnmanagedType.I4)]
		public int Month2;

		[MarshalAs(UnmanagedType.I4)]
		public int OrderDate;

		[MarshalAs(UnmanagedType.I4)]
		public int OrderTime;

		[MarshalAs(UnmanagedType.I4)]
		public int OrderKind;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
		public string OrderDetail;

		[MarshalAs(UnmanagedType.I4)]
		public int NumOfReports;

		/// <summary>
		/// A 32-byte inline buffer, so at most 31 characters are kept.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string ReportMap;

		/// <summary>
		/// Must be allocated with 31 elements before the struct is marshaled to native code; a
		/// shorter array fails to marshal. Marshaling back produces a fresh 31-element array.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 31, ArraySubType = UnmanagedType.I4)]
		public int[] RepCopies;
	}

	/// <summary>
	/// Same inline buffers as BPS_Order, but a single byte is followed by an int, so this struct
	/// contains alignment padding.
	/// </summary>
	[ComVisible(true)]
	public struct BPS_OrderState
	{
		[MarshalAs(UnmanagedType.I4)]
		public int UniKCd;

		[MarshalAs(UnmanagedType.I4)]
		public int Year;

		[MarshalAs(UnmanagedType.I4)]
		public int StDate;

		[MarshalAs(UnmanagedType.I4)]
		public int EdDate;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
		public string KshCode;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
		public string KnyCd;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 513)]
		public string KnyName;

		/// <summary>
		/// With no MarshalAs this is one byte at offset 16 + 10 + 41 + 513 = 580. The following int
		/// is aligned to 584, which leaves three padding bytes.
		/// </summary>
		public byte HojinKojinKubun;

		public int ShidoKubun;

		/// <summary>
		/// Inline 14-element I4 array; like BPState below, it must hold 14 elements before
		/// marshaling to native.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 14, ArraySubType = UnmanagedType.I4)]
		public int[] SwkCount;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 14, ArraySubType = UnmanagedType.I4)]
		public int[] BPState;
	}

	/// <summary>
	/// Seventeen I4 fields, 68 bytes in total, with no padding.
	/// </summary>
	[ComVisible(true)]
	public struct BPS_ReportSettings
	{
		[MarshalAs(UnmanagedType.I4)]
		public int Report;

		[MarshalAs(UnmanagedType.I4)]
		public int PaperSize;

		[MarshalAs(UnmanagedType.I4)]
		public int PaperOrient;

		[MarshalAs(UnmanagedType.I4)]
		public int LeftMgn1;

		[MarshalAs(UnmanagedType.I4)]
		public int TopMgn1;

		[MarshalAs(UnmanagedType.I4)]
		public int LeftMgn2;

		[MarshalAs(UnmanagedType.I4)]
		public int TopMgn2;

		[MarshalAs(UnmanagedType.I4)]
		public int DispDateTime;

		[MarshalAs(UnmanagedType.I4)]
		public int DispPageNo;

		[MarshalAs(UnmanagedType.I4)]
		public int DispJCode;

		[MarshalAs(UnmanagedType.I4)]
		public int DispJName;

		[MarshalAs(UnmanagedType.I4)]
		public int DispSCode;

		[MarshalAs(UnmanagedType.I4)]
		public int DispSName;

		[MarshalAs(UnmanagedType.I4)]
		public int OutputHojo;

		[MarshalAs(UnmanagedType.I4)]
		public int OutputChukanSwk;

		[MarshalAs(UnmanagedType.I4)]
		public int OutputKessanSwk;

		[MarshalAs(UnmanagedType.I4)]
		public int OutputOnlyKsnSwk;
	}

	/// <summary>
	/// default(BPS_Settings) leaves R_Report, R_Busu and S_Report null, so they must be allocated
	/// at their declared lengths before the struct is passed to native code.
	/// </summary>
	[ComVisible(true)]
	public struct BPS_Settings
	{
		[MarshalAs(UnmanagedType.Bool)]
		public bool R_Settings_Enabled;

		[MarshalAs(UnmanagedType.Bool)]
		public bool S_Settings_Enabled;

		[MarshalAs(UnmanagedType.Bool)]
		public bool R_BatchPrint;

		/// <summary>
		/// ArraySubType Bool makes each element a 4-byte BOOL, so these 8 flags occupy 32 bytes
		/// rather than 8.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8, ArraySubType = UnmanagedType.Bool)]
		public bool[] R_Report;

		/// <summary>
		/// Eight I4 elements, 32 bytes inline.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8, ArraySubType = UnmanagedType.I4)]
		public int[] R_Busu;

		[MarshalAs(UnmanagedType.Bool)]
		public bool S_BatchPrint;

		/// <summary>
		/// Thirteen 4-byte BOOLs, 52 bytes inline.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 13, ArraySubType = UnmanagedType.Bool)]
		public bool[] S_Report;

		[MarshalAs(UnmanagedType.Bool)]
		public bool NewPageByMonth;

		[MarshalAs(UnmanagedType.I4)]
		public int KamokuOption;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Motocho_Print_Hak;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Motocho_Print_SP1;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Motocho_KisuuPageStart;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Aoiro_Print_Hak;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Aoiro_Print_OCR;

		[MarshalAs(UnmanagedType.I4)]
		public int Aoiro_Print_OCR_Paper;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Shisanhyo_Print_A4Y;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Shisanhyo_Print_A3Y;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Suiihyo_Print_A4Y;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Suiihyo_Print_A3Y;

		/// <summary>
		/// GH_Sheet1 is a BOOL while GH_Sheet2 through GH_Sheet13 are I4. Both are 4 bytes, so the
		/// mix does not change offsets, but the managed types differ.
		/// </summary>
		[MarshalAs(UnmanagedType.Bool)]
		public bool GH_Sheet1;

		[MarshalAs(UnmanagedType.I4)]
		public int GH_Sheet2;

		[MarshalAs(UnmanagedType.I4)]
		public int GH_Sheet3;

		[MarshalAs(UnmanagedType.I4)]
		public int GH_Sheet4;

		[MarshalAs(UnmanagedType.I4)]
		public int GH_Sheet5;

		[MarshalAs(UnmanagedType.I4)]
		public int GH_Sheet6;

		[MarshalAs(UnmanagedType.I4)]
		public int GH_Sheet7;

		[MarshalAs(UnmanagedType.I4)]
		public int GH_Sheet8;

		[MarshalAs(UnmanagedType.I4)]
		public int GH_Sheet9;

		[MarshalAs(UnmanagedType.I4)]
		public int GH_Sheet10;

		[MarshalAs(UnmanagedType.I4)]
		public int GH_Sheet11;

		[MarshalAs(UnmanagedType.I4)]
		public int GH_Sheet12;

		[MarshalAs(UnmanagedType.I4)]
		public int GH_Sheet13;

		[MarshalAs(UnmanagedType.I4)]
		public int GH_BSType;

		[MarshalAs(UnmanagedType.I4)]
		public int GH_PLType;

		[MarshalAs(UnmanagedType.Bool)]
		public bool GH_Sheet9_EndTotal;

		[MarshalAs(UnmanagedType.I4)]
		public int GH_PLType2;

		[MarshalAs(UnmanagedType.I4)]
		public int GH_AmtUnit;

		[MarshalAs(UnmanagedType.I4)]
		public int GH_MinKigo;

		[MarshalAs(UnmanagedType.Bool)]
		public bool GH_Monochrome;

		[MarshalAs(UnmanagedType.Bool)]
		public bool GH_UriageTaihi;

		[MarshalAs(UnmanagedType.Bool)]
		public bool KS_Sheet1;

		[MarshalAs(UnmanagedType.Bool)]
		public bool KS_Sheet2;

		[MarshalAs(UnmanagedType.Bool)]
		public bool KS_Sheet3;

		[MarshalAs(UnmanagedType.Bool)]
		public bool KS_Sheet4;

		[MarshalAs(UnmanagedType.Bool)]
		public bool KS_Sheet5;

		[MarshalAs(UnmanagedType.Bool)]
		public bool KS_Sheet6;

		[MarshalAs(UnmanagedType.Bool)]
		public bool KS_Sheet7;

		[MarshalAs(UnmanagedType.Bool)]
		public bool KS_Sheet8;

		[MarshalAs(UnmanagedType.I4)]
		public int KS_KmkAlign;

		[MarshalAs(UnmanagedType.I4)]
		public int KS_AmountUnit;

		[MarshalAs(UnmanagedType.I4)]
		public int KS_BS_Format;

		[MarshalAs(UnmanagedType.I4)]
		public int KS_KH_Style;

		[MarshalAs(UnmanagedType.Bool)]
		public bool TS_Item1;

		[MarshalAs(UnmanagedType.Bool)]
		public bool TS_Item2;

		[MarshalAs(UnmanagedType.Bool)]
		public bool TS_Item3;

		[MarshalAs(UnmanagedType.Bool)]
		public bool TS_DispHojoKmk;

		[MarshalAs(UnmanagedType.Bool)]
		public bool TS_DispTaishogai;

		[MarshalAs(UnmanagedType.Bool)]
		public bool TS_NewPageByItem;

		[MarshalAs(UnmanagedType.I4)]
		public int CF_DispMethod;

		[MarshalAs(UnmanagedType.I4)]
		public int CF_AmountUnit;

		[MarshalAs(UnmanagedType.Bool)]
		public bool CF_UseShuseiSwk;

		[MarshalAs(UnmanagedType.I4)]
		public int KT_ColorMode;

		[MarshalAs(UnmanagedType.Bool)]
		public bool KT_OutputHikae;

		[MarshalAs(UnmanagedType.I4)]
		public int KT_HikaeOrder;

		[MarshalAs(UnmanagedType.Bool)]
		public bool KT_PrintTsusanmae;

		[MarshalAs(UnmanagedType.I4)]
		public int TX_HojinIppyo;

		[MarshalAs(UnmanagedType.I4)]
		public int TX_HojinNihyo;

		[MarshalAs(UnmanagedType.I4)]
		public int TX_KojinIppyo;

		[MarshalAs(UnmanagedType.I4)]
		public int TX_KojinNihyo;

		/// <summary>
		/// These names repeat the flags in BPS_JigyoshoSettings, followed by AllowSBP and
		/// AllowWebKaku; the two structs are separate types with different layouts.
		/// </summary>
		[MarshalAs(UnmanagedType.Bool)]
		public bool AllowMotocho;

		[MarshalAs(UnmanagedType.Bool)]
		public bool AllowGetKes;

		[MarshalAs(UnmanagedType.Bool)]
		public bool AllowAoiro;

		[MarshalAs(UnmanagedType.Bool)]
		public bool AllowKakutei;

		[MarshalAs(UnmanagedType.Bool)]
		public bool AllowShohizei;

		[MarshalAs(UnmanagedType.Bool)]
		public bool AllowBunseki;

		[MarshalAs(UnmanagedType.Bool)]
		public bool AllowSBP;

		[MarshalAs(UnmanagedType.Bool)]
		public bool AllowWebKaku;
	}

	/// <summary>
	/// Unattributed int fields marshal as 4-byte integers. Each BStr field becomes a pointer, so
	/// the native size depends on pointer width.
	/// </summary>
	[ComVisible(true)]
	public struct BmnInfo
	{
		public int BmnNo;

		public int BmnCode;

		public int BmnParentCode;

		/// <summary>
		/// BSTR is length-prefixed, so unlike the ByValTStr buffers above it has no fixed character
		/// limit.
		/// </summary>
		[MarshalAs(UnmanagedType.BStr)]
		public string BmnName;

		[MarshalAs(UnmanagedType.BStr)]
		public string BmnShortName;

		[MarshalAs(UnmanagedType.BStr)]
		public string BmnRensoName;

		public int BmnType;

		public int BmnJigyoBunrui;

		public int BmnLevel;
	}

	/// <summary>
	/// An int followed by a BSTR pointer; on 64-bit the pointer is aligned to offset 8.
	/// </summary>
	[ComVisible(true)]
	public struct DsamFileInfo
	{
		public int FileType;

		[MarshalAs(UnmanagedType.BStr)]
		public string FilePath;
	}

	/// <summary>
	/// The double aligns to 8. On 64-bit the offsets are 0, 8, 16 and 24, giving 32 bytes; on
	/// 32-bit they are 0, 4, 8 and 16, giving 24 bytes after tail padding.
	/// </summary>
	[ComVisible(true)]
	public struct DsamPDFFileInfo
	{
		public int no;

		[MarshalAs(UnmanagedType.BStr)]
		public string fName;

		public double fSize;

		public int pageNo;
	}

	/// <summary>
	/// Holds two BSTRs, three ints, one byte and a final BSTR; the byte UploadStatus is followed by
	/// padding up to pointer alignment before PcName.
	/// </summary>
	[ComVisible(true)]
	public struct ExclusionInfo
	{
		[MarshalAs(UnmanagedType.BStr)]
		public string UserId;

		[MarshalAs(UnmanagedType.BStr)]
		public string UserName;

		public int SyncMode;

		public int StartDate;

		public int StartTime;

		/// <summary>
		/// One unattributed byte; PcName after it starts at the next pointer-aligned offset.
		/// </summary>
		public byte UploadStatus;

		[MarshalAs(UnmanagedType.BStr)]
		public string PcName;
	}

	/// <summary>
	/// The twelve month flags are separate 4-byte BOOL fields rather than an array, so each is read
	/// and set individually.
	/// </summary>
	[ComVisible(true)]
	public struct FindInfo
	{
		[MarshalAs(UnmanagedType.BStr)]
		public string KshCode1stHalf;

		[MarshalAs(UnmanagedType.BStr)]
		public string KshCode2ndHalf;

		[MarshalAs(UnmanagedType.BStr)]
		public string KshName;

		public int UniGrpCd;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Tantougai;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Hojin;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Kojin;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Npo;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Kaigo;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Jan;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Feb;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Mar;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Apr;

		[MarshalAs(UnmanagedType.Bool)]
		public bool May;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Jun;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Jul;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Aug;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Sep;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Oct;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Nov;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Dec;

		public int Order;

		[MarshalAs(UnmanagedType.BStr)]
		public string KnyCd;
		/// <summary>
		/// Placed after the KnyCd pointer, so its offset differs between 32-bit and 64-bit
		/// processes.
		/// </summary>
		[MarshalAs(UnmanagedType.Bool)]
		public bool DispTantogaiDataDuringSync;
	}

	/// <summary>
	/// Two ints followed by a BSTR pointer.
	/// </summary>
	[ComVisible(true)]
	public struct GroupInfo
	{
		public int UniGrpCd;

		public int GroupCode;

		[MarshalAs(UnmanagedType.BStr)]
		public string GroupName;
	}
}
