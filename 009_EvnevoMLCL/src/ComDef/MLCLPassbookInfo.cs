/*
 * Describes one passbook, credit card or petty-cash account sent in the PassbookInfos array of
 * SendResults. Codes and names marshal as BSTR strings, PassbookType follows the numeric list in
 * its own comment, and OfflineBankCode is a 64-bit integer. Field order is the sequential layout
 * seen by COM callers.
 */
using System;
using System.Runtime.InteropServices;

namespace Evnevo.MLCL.ComDef
{
    [ComVisible(true)]
    public struct MLCLPassbookInfo
    {
        /// <summary>
        /// The Guid fields carry no MarshalAs attribute, so each marshals as a 16-byte GUID
        /// structure, while the strings marshal as BSTRs. MLCLSwkInfo rows sent in the same
        /// SendResults call also carry OwnerId and PassbookId Guids.
        /// </summary>
        public Guid OwnerSid;
        public Guid PassbookSid;

        /// <summary>残高ビュッフェ通帳/クレジットカード/小口現金名</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string PassbookName;

        /// <summary>
        /// 残高ビュッフェ口座の表示名。
        /// [振込]に@付与有りなど。
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string AccountDisplayName;

        /// <summary>
        /// 通帳種別 
        /// // 0：普通預金、1：当座預金、2：CT貯金、3：RT貯金、9：オンライン通帳、10：クレジットカード、11：小口現金、40：その他、初期値0
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int PassbookType;

        /// <summary>業種大分類コード</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string IndustryCode;

        /// <summary>銀行コード</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string CompanyCode;

        /// <summary>支店コード</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string BranchCode;

        /// <summary>預金科目コード</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string ServiceCode;

        /// <summary>商品コード</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string GoodsCode;

        /// <summary>口座番号</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string AccountNo;

        /// <summary>銀行名</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string CompanyName;

        /// <summary>支店名</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string BranchName;

        /// <summary>科目名</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string ServiceName;

        /// <summary>種別名</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string AccountKindName;

        /// <summary>オフラインバンク制御コード</summary>
        [MarshalAs(UnmanagedType.I8)]
        public long OfflineBankCode;
    }
}
