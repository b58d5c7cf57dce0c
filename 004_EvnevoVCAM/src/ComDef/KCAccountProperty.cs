/*
 * Carries the account credentials and a JWT token across COM, with the office code marshaled as a
 * four-byte int and the strings as BSTR.
 */
using System.Runtime.InteropServices;

namespace Evnevo.VCAM.ComDef
{
    public struct KCAccountProperty
    {
        [MarshalAs(UnmanagedType.I4)]
        public int KaikeiJimushoCode;

        [MarshalAs(UnmanagedType.BStr)]
        public string UserId;

        [MarshalAs(UnmanagedType.BStr)]
        public string Password;

        [MarshalAs(UnmanagedType.BStr)]
        public string JwtToken;
    }
}
