/*
 * Carries one numbered counterparty row: name and address as BSTRs, a CURRENCY amount and a number
 * string.
 */
using System.Runtime.InteropServices;
namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct UriageShiireInfo
    {
        [MarshalAs(UnmanagedType.U1)]
        public byte lineNo;        // 行番号                        1
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;       // 得意先名称又は支払先名称     40
        [MarshalAs(UnmanagedType.BStr)]
        public string Address;    // 得意先所在地 又は 支払先所在地   60
        [MarshalAs(UnmanagedType.Currency)]
        public decimal kin;          // 売上金額又は仕入金額          10
        /// <summary>
        /// Bango is a BSTR, so the terminator room noted beside it matters only to the native side.
        /// The marshaler does not cap its length.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Bango;      // 法人番号                     13＋1
    }
}
