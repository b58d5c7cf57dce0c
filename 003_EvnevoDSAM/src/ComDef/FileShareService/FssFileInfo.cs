/*
 * Sequential, Unicode, COM-visible struct of three BSTR strings and two four-byte ints;
 * declaration order is the marshaled layout, so reordering fields changes what unmanaged code
 * reads.
 */
using System.Runtime.InteropServices;

namespace Evnevo.DSAM.ComDef.FileShareService
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    [ComVisible(true)]
    public struct FssFileInfo
    {
        [MarshalAs(UnmanagedType.BStr)] public string Id;
        [MarshalAs(UnmanagedType.BStr)] public string Name;
        [MarshalAs(UnmanagedType.BStr)] public string Memo;
        [MarshalAs(UnmanagedType.I4)] public int UpdateDate;
        [MarshalAs(UnmanagedType.I4)] public int UpdateTime;
    }
}
