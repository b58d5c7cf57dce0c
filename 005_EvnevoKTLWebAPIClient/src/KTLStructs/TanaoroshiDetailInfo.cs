/*
 * Describes one numbered row with opening and closing quantities and amounts. Quantities travel as
 * BSTR text and amounts as CURRENCY.
 */
using System.Runtime.InteropServices;
namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct TanaoroshiDetailInfo
    {
        [MarshalAs(UnmanagedType.U1)]
        public byte lineNo;         // 行番号    1
        /// <summary>
        /// Kubun is a BSTR here, unlike the one-byte Kubun in ShunyuDetailInfo, so a value cannot
        /// be copied directly between the two.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Kubun;   // 区分     7
        [MarshalAs(UnmanagedType.BStr)]
        public string kishuSuryo;   // 期首数量 20
        [MarshalAs(UnmanagedType.Currency)]
        public decimal kishuKin;      // 期首金額 10
        [MarshalAs(UnmanagedType.BStr)]
        public string kimatsuSuryo; // 期末残高数量 20
        [MarshalAs(UnmanagedType.Currency)]
        public decimal kimatsuKin;    // 期末金額 10
    }
}
