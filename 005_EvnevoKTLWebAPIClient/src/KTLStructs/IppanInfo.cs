/*
 * Holds one CURRENCY amount and one BSTR text field for COM callers, laid out in declaration
 * order.
 */
using System.Runtime.InteropServices;

namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct IppanInfo
    {
        [MarshalAs(UnmanagedType.Currency)]
        public decimal senjuKoji;
        [MarshalAs(UnmanagedType.BStr)]
        public string tokushu;
    }
}
