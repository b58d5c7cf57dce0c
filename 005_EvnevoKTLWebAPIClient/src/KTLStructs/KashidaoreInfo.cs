/*
 * Holds four CURRENCY amounts and one unsigned-byte field for COM callers, in declaration order.
 */
using System.Runtime.InteropServices;

namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct KashidaoreInfo
    {
        [MarshalAs(UnmanagedType.Currency)]
        public decimal kobetsuKuriire; // 個別評価金銭債権に係る貸倒引当金の繰入れ額の計算
        [MarshalAs(UnmanagedType.Currency)]
        public decimal ikkatsuKashi;   // 一括評価金銭債権に係る貸倒引当金の繰入れ額の計算
        [MarshalAs(UnmanagedType.Currency)]
        public decimal ikkatsuKuriire; // 一括評価金銭債権に係る貸倒引当金の繰入れ額の計算
        /// <summary>
        /// A one-byte value sits between the CURRENCY amounts, and the COM layout depends on it
        /// keeping this position.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public byte ikkatsuKuriireLimitdiv; // 一括評価金銭債権に係る貸倒引当金の繰入れ限度額
        [MarshalAs(UnmanagedType.Currency)]
        public decimal ikkatsuKuriireLimit; // 一括評価金銭債権に係る貸倒引当金の繰入れ限度額
    }
}
