/*
 * Holds two CURRENCY amounts and one BSTR text field, marshaled in declaration order for COM
 * callers.
 */
using System.Runtime.InteropServices;

namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct NogyoInfo
    {
        [MarshalAs(UnmanagedType.Currency)]
        public decimal nikuyoKin;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal senjuKoji;
        [MarshalAs(UnmanagedType.BStr)]
        public string tokushu;
    }
}
