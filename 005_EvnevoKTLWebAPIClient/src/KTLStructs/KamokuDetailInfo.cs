/*
 * Carries an integer code, a BSTR name and two CURRENCY balances for one row, exchanged with COM
 * code as a sequential value type.
 */
using System.Runtime.InteropServices;

namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct KamokuDetailInfo
    {
        [MarshalAs(UnmanagedType.I4)]
        public int code;
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal kishu;   // 期首残高
        [MarshalAs(UnmanagedType.Currency)]
        public decimal kimatsu; // 期末残高
    }
}
