/*
 * Carries one numbered payee row for a COM caller: address and name as BSTRs, an integer day and
 * three CURRENCY amounts.
 */
using System.Runtime.InteropServices;
namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct YatoiDetailInfo
    {
        [MarshalAs(UnmanagedType.U1)]
        public byte lineNo;
        [MarshalAs(UnmanagedType.BStr)]     // 支払先・給与の支払を受ける人の住所
        public string Address;
        [MarshalAs(UnmanagedType.BStr)]    // 氏名又は名称
        public string Name;
        /// <summary>
        /// day is a plain 32-bit int with no range check here.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int day;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal genkin;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal genbutsu;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal gensen;
    }
}
