/*
 * One item to presume, sent in the Requests array of PresumeRequest: a sequence number, a dealing
 * type and the counterparty name as a BSTR.
 */
using System.Runtime.InteropServices;

namespace Evnevo.MLCL.ComDef
{
    [ComVisible(true)]
    public struct MLCLPresumeRequest
    {
        /// <summary>連番（id）</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int SeqNum;

        /// <summary>取引種別</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int DealingType;

        /// <summary>取引先名称</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string DealingRemarks;
    }
}
