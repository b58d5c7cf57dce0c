/*
 * Declares COM-visible record structs used as array element types for
 * MAUpdateChidaiChinshakuDetailInfo and MAUpdateChidaiYachinDetailInfo. Every field carries an
 * explicit native type: U1 one-byte numbers, BStr strings and Currency amounts. COM stores
 * Currency as a 64-bit integer scaled by 10,000, so decimals keep at most four fractional digits.
 */
using System.Runtime.InteropServices;
namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct ChidaiChinshakuDetailInfo
    {
        [MarshalAs(UnmanagedType.U1)]
        public byte lineNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string Address;
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;
        [MarshalAs(UnmanagedType.BStr)]
        public string kosakuKubun;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal mensekiSuryo;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal shiharai;
    }

    [ComVisible(true)]
    public struct ChidaiYachinDetailInfo
    {
        [MarshalAs(UnmanagedType.U1)]
        public byte lineNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string Address;
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;
        [MarshalAs(UnmanagedType.BStr)]
        public string chinshaku;
        [MarshalAs(UnmanagedType.U1)]
        public byte kenriKoshin;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal kenriKoshinKin;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal chinshakuKin;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal keihi;
    }
}
