/*
 * Carries one row with a byte row number, a BSTR name, two 4-byte integers and three CURRENCY
 * amounts to COM code, in declaration order.
 */
using System.Runtime.InteropServices;

namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct KyuryoDetailInfo
    {
        [MarshalAs(UnmanagedType.U1)]
        public byte lineNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;
        [MarshalAs(UnmanagedType.I4)]
        public int age;
        /// <summary>
        /// Tsuki is a 4-byte integer here but a single byte in FamilyInfo and SenjuDetailInfo.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int Tsuki;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal Kyuryo;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal Shoyo;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal Gensen;
    }
}
