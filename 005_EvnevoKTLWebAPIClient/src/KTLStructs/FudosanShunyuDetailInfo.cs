/*
 * Describes one numbered row for COM callers, mixing BSTR texts, two 4-byte integer period fields
 * and a run of CURRENCY amounts. Its sequential layout follows declaration order, so the COM side
 * depends on the exact field sequence.
 */
using System.Runtime.InteropServices;

namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct FudosanShunyuDetailInfo
    {
        /// <summary>
        /// Unlike the byte row numbers in the sibling structs, this row number is a signed 4-byte
        /// integer.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int lineNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string kashiyaKashichi; // 貸家及び貸家建付地
        [MarshalAs(UnmanagedType.BStr)]
        public string yotoKubun;
        [MarshalAs(UnmanagedType.BStr)]
        public string EstateName; // 建物の名称
        [MarshalAs(UnmanagedType.BStr)]
        public string Address;    // 居住地
        [MarshalAs(UnmanagedType.BStr)]
        public string tenantName; // 借主氏名
        [MarshalAs(UnmanagedType.BStr)]
        public string tenantAddress;
        [MarshalAs(UnmanagedType.I4)]
        public int StartDate;  // 開始年月
        [MarshalAs(UnmanagedType.I4)]
        public int EndDate;    // 終了年月
        [MarshalAs(UnmanagedType.Currency)]
        public decimal menseki; // 面積
        [MarshalAs(UnmanagedType.Currency)]
        public decimal tsukiKin;// 帳簿価格 ※月額
        [MarshalAs(UnmanagedType.Currency)]
        public decimal nenKin;  // 帳簿価格 ※年額
        [MarshalAs(UnmanagedType.Currency)]
        public decimal ReiKin;  // 礼金
        [MarshalAs(UnmanagedType.Currency)]
        public decimal kenriKin;  // 権利金
        [MarshalAs(UnmanagedType.Currency)]
        public decimal koshinKin; // 更新料
        [MarshalAs(UnmanagedType.Currency)]
        public decimal kakikaeKin; // 名義書替料
        [MarshalAs(UnmanagedType.Currency)]
        public decimal hoshoKin; //　保証金
        /// <summary>
        /// A single unsigned byte placed between two CURRENCY fields; its position fixes the offset
        /// of TsukiKin2 in the unmanaged layout.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public byte SecondMonth;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal TsukiKin2; // 1か月あたり
    }
}
