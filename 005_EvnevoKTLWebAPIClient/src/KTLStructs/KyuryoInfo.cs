/*
 * A struct exposed to COM that carries a single integer field.
 */
using System.Runtime.InteropServices;

namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct KyuryoInfo
    {
        /// <summary>
        /// Fixed as a 4-byte signed integer when marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int sonota;
    }
}
