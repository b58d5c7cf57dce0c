/*
 * Groups two CURRENCY amounts and one BSTR text field, marshaled in declaration order as a
 * COM-visible value type.
 */
using System.Runtime.InteropServices;

namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct FudosanInfo
    {
        [MarshalAs(UnmanagedType.Currency)]
        public decimal fusaiRishi;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal senjuKoji;
        [MarshalAs(UnmanagedType.BStr)]
        public string tokushu;
    }
}
