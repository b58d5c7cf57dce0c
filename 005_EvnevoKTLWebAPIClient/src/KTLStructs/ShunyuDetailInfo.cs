/*
 * Describes one numbered detail row for a COM caller, mixing BSTR text and CURRENCY amounts in
 * declaration order.
 */
using System.Runtime.InteropServices;
namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct ShunyuDetailInfo
    {
        /// <summary>
        /// lineNo is a single unsigned byte, so row numbers are limited to 0 through 255.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public byte lineNo;        // 行番号                       1
        [MarshalAs(UnmanagedType.U1)]
        public byte Kubun;         // 不動産区分情報               1
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;       // 名称                        80
        /// <summary>
        /// menseki is marshaled as Currency, so an area keeps at most four fractional digits.
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public decimal menseki;      // 面積                         8
        /// <summary>
        /// The quantity fields are strings rather than numbers, so whatever text the caller
        /// supplies passes through unparsed.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string shukaku;    // 収穫数量                    20
        [MarshalAs(UnmanagedType.BStr)]
        public string kishuSuryo; // 期首数量                    20
        [MarshalAs(UnmanagedType.Currency)]
        public decimal kishuKin;     // 期首金額                 10
        [MarshalAs(UnmanagedType.Currency)]
        public decimal hanbaiKin;    // 販売金額                 10
        [MarshalAs(UnmanagedType.Currency)]
        public decimal kajiKin;      // 家事金額                 10
        [MarshalAs(UnmanagedType.BStr)]
        public string kimatsuSuryo;// 期末数量                    20
        [MarshalAs(UnmanagedType.Currency)]
        public decimal kimatsuKin;   // 期末金額                 10
    }
}
