/*
 * Carries one row to COM code in declaration order: a byte row number (0–255), a BSTR address and
 * name, and three CURRENCY amounts.
 */
using System.Runtime.InteropServices;

namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct RishiDetailInfo
    {
        [MarshalAs(UnmanagedType.U1)]
        public byte lineNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string Address;
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal kariireKin;//借入金の額
        [MarshalAs(UnmanagedType.Currency)]
        public decimal rishiKin;//利息金額
        [MarshalAs(UnmanagedType.Currency)]
        public decimal keihi;//必要経費算入額
    }
}
