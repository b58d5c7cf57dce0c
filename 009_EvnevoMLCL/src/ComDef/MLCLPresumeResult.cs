/*
 * One presumption returned in the out Results array of PresumeRequest. Priority is 0 for none,
 * otherwise 1 to 3. PresumeId marshals inline as a fixed 16-byte array rather than as a Guid.
 */
using System.Runtime.InteropServices;

namespace Evnevo.MLCL.ComDef
{
    [ComVisible(true)]
    public struct MLCLPresumeResult
    {
        /// <summary>
        /// The same name and type as MLCLPresumeRequest.SeqNum.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int SeqNum;

        /// <summary>優先順位（検索結果順序）（0：未、1～3）</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int Priority;



        /// <summary>勘定科目名</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string KmkName;

        /// <summary>pid</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] PresumeId;

        /// <summary>
        /// A plain int, separate from the MLCLErrCode returned by the call.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int PresumeErrorCode;
    }
}
