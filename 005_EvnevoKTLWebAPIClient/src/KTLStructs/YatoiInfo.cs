/*
 * Wraps a single 32-bit integer, sonota, for a COM caller.
 */
using System.Runtime.InteropServices;

namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct YatoiInfo
    {
        [MarshalAs(UnmanagedType.I4)]
        public int sonota;
    }
}
