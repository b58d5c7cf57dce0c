/*
 * Holds four values for a COM caller in declaration order: two 32-bit integers, a one-byte code
 * and a CURRENCY amount.
 */
using System.Runtime.InteropServices;
namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct ShohiZeiInfo
    {
        [MarshalAs(UnmanagedType.I4)]
        public int Kaikei0_ymd;
        [MarshalAs(UnmanagedType.I4)]
        public int Kaikei1_ymd;
        [MarshalAs(UnmanagedType.U1)]
        public byte Zeiku;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal UriageKin;
    }
}
