/*
 * Carries one numbered payment row for a COM caller: payee text as BSTRs, a 32-bit integer date
 * and two CURRENCY amounts.
 */
using System.Runtime.InteropServices;
namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct ShuzenDetailInfo
    {
        [MarshalAs(UnmanagedType.U1)]
        public byte lineNo;        // 行番号                        1
        [MarshalAs(UnmanagedType.BStr)]
        public string Address;    // 支払先住所                   60
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;       // 氏名又は名称                 40
        [MarshalAs(UnmanagedType.BStr)]
        public string kojiShizai; // 工事又は投資の名細           80
        /// <summary>
        /// shiharaiDate is an int, and an eight-digit value still fits because 99991231 is below
        /// 2,147,483,647.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int shiharaiDate;   // 支払年月日                    8
        [MarshalAs(UnmanagedType.Currency)]
        public decimal shiharaiKin;  // 左の金額                     10
        [MarshalAs(UnmanagedType.Currency)]
        public decimal keihiKin;     // 支払額のうち資産に計上した必要経費に算入した金額 10
    }
}
