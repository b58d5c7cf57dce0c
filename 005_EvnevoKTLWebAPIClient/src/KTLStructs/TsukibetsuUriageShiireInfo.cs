/*
 * Pairs a one-byte row number with two CURRENCY amounts, one row per line exchanged with a COM
 * caller.
 */
using System.Runtime.InteropServices;
namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
	[ComVisible(true)]
	public struct TsukibetsuUriageShiireInfo
	{
		[MarshalAs(UnmanagedType.U1)]
		public byte lineNo;		// 行番号		1
		[MarshalAs(UnmanagedType.Currency)]
		public decimal Uriage;	// 売上			8
		[MarshalAs(UnmanagedType.Currency)]
		public decimal Shiire;	// 仕入			8
	}
}
