/*
 * Pairs a one-byte code and a one-byte flag with a BSTR name, in a COM-visible sequential layout.
 */
using System.Runtime.InteropServices;

namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct GenkaKubunInfo
    {
        [MarshalAs(UnmanagedType.U1)]
        public byte Code;
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;
        [MarshalAs(UnmanagedType.U1)]
        public byte FixedFlag;
    }
}
