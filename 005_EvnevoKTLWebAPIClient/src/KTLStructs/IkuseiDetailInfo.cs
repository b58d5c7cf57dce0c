/*
 * Carries one row keyed by a 4-byte integer code, with a name, an integer date and seven CURRENCY
 * amounts, to COM callers in declaration order.
 */
using System.Runtime.InteropServices;

namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct IkuseiDetailInfo
    {
        [MarshalAs(UnmanagedType.I4)]
        public int code;
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;
        [MarshalAs(UnmanagedType.I4)]
        public int shutokuDate;
        /// <summary>
        /// Every amount from here on is CURRENCY, a 64-bit integer scaled by 10,000, so each keeps
        /// at most four decimal places.
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public decimal shutokuKin;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal menseki;//  面積
        [MarshalAs(UnmanagedType.Currency)]
        public decimal kurikoshiKin;//  前年までの繰越し額
        [MarshalAs(UnmanagedType.Currency)]
        public decimal shubyoKin;//  主病
        [MarshalAs(UnmanagedType.Currency)]
        public decimal tokaKin;//  特認
        [MarshalAs(UnmanagedType.Currency)]
        public decimal shunyuKin;//  収入に見合う経費
        [MarshalAs(UnmanagedType.Currency)]
        public decimal seijukuKin; // 未成熟
        [MarshalAs(UnmanagedType.Currency)]
        public decimal YokunenKurikoshiKin;// 翌年繰越し額
    }
}
