/*
 * Carries one numbered row of address, name and three CURRENCY amounts to COM code; the row number
 * is limited to 0–255 by its unsigned-byte marshaling.
 */
using System.Runtime.InteropServices;

namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct HoshuDetailInfo
    {
        [MarshalAs(UnmanagedType.U1)]
        public byte lineNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string Address;
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal hoshu; // 収入金額
        [MarshalAs(UnmanagedType.Currency)]
        public decimal keihi; // 必要経費
        [MarshalAs(UnmanagedType.Currency)]
        public decimal Gensen;
    }
}
