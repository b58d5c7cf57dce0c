/*
 * Carries one row to COM code in declaration order. It holds a byte row number, BSTR name and Zoku
 * text, a 4-byte integer, a one-byte Tsuki and three CURRENCY amounts.
 */
using System.Runtime.InteropServices;

namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct SenjuDetailInfo
    {
        [MarshalAs(UnmanagedType.U1)]
        public byte lineNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;
        [MarshalAs(UnmanagedType.BStr)]
        public string Zoku;
        [MarshalAs(UnmanagedType.I4)]
        public int age;
        [MarshalAs(UnmanagedType.U1)]
        public byte Tsuki;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal Kyuryo;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal Shoyo;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal Gensen;
    }
}
