/*
 * Holds one numbered row that pairs BSTR text with a CURRENCY amount for a COM caller.
 */
using System.Runtime.InteropServices;
namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct ZatsuDetailInfo
    {
        [MarshalAs(UnmanagedType.U1)]
        public byte lineNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string Kubun;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal kin;
    }
}
