/*
 * Pairs a 64-bit code with a 32-bit update date and time, in that order, for exchange with a COM
 * caller.
 */
using System.Runtime.InteropServices;
namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct WKTDataList
    {
        /// <summary>
        /// I8 keeps the full range of long. Narrowing this field would change every later offset.
        /// </summary>
        [MarshalAs(UnmanagedType.I8)]
        public long Code;         // オーナーコード    8
        [MarshalAs(UnmanagedType.I4)]
        public int UpdateDate;  // 肩書き更新年月日(YYYYMMDD) 8
        [MarshalAs(UnmanagedType.I4)]
        public int UpdateTime;  // 肩書き更新時刻(HHMMSS)     6
    }
}
