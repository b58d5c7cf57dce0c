/*
 * Carries one member record between .NET and COM code as a sequentially laid out value type. It
 * mixes BSTR strings, integers of 1, 2, 4 and 8 bytes, and two 4-byte booleans. Field order fixes
 * the unmanaged layout, so moving or retyping any member changes what the COM side reads.
 */
using System.Runtime.InteropServices;

namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct MemberInfo
    {
        [MarshalAs(UnmanagedType.I4)]
        public int AgriCode;
        [MarshalAs(UnmanagedType.I4)]
        public int BranchCode;
        /// <summary>
        /// memberCode alone is marshaled as a 64-bit I8, so it holds values beyond the 4-byte range
        /// used by AgriCode and BranchCode.
        /// </summary>
        [MarshalAs(UnmanagedType.I8)]
        public long memberCode;
        [MarshalAs(UnmanagedType.BStr)]
        public string memberName;
        [MarshalAs(UnmanagedType.BStr)]
        public string memberKana;
        [MarshalAs(UnmanagedType.BStr)]
        public string zipCode;
        [MarshalAs(UnmanagedType.BStr)]
        public string address1;
        [MarshalAs(UnmanagedType.BStr)]
        public string address2;
        [MarshalAs(UnmanagedType.BStr)]
        public string tel;
        [MarshalAs(UnmanagedType.I4)]
        public int BirthDay;
        [MarshalAs(UnmanagedType.U1)]
        public byte Sex;
        [MarshalAs(UnmanagedType.U1)]
        public byte shinkokuType;
        [MarshalAs(UnmanagedType.BStr)]
        public string etaxUserId;
        [MarshalAs(UnmanagedType.BStr)]
        public string SettlementTime;
        /// <summary>
        /// A signed 2-byte integer, so codes above 32767 cannot be stored.
        /// </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short TaxOfficeCode;
        [MarshalAs(UnmanagedType.BStr)]
        public string TaxOfficeName;
        [MarshalAs(UnmanagedType.BStr)]
        public string LoginId;
        [MarshalAs(UnmanagedType.BStr)]
        public string Password;
        [MarshalAs(UnmanagedType.BStr)]
        public string Memo;
        /// <summary>
        /// UnmanagedType.Bool is the 4-byte Win32 BOOL, where any nonzero value reads as true. This
        /// differs from the single-byte fields used for flags elsewhere.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool IsBwh;
        [MarshalAs(UnmanagedType.I4)]
        public int fisicalyear;
        [MarshalAs(UnmanagedType.BStr)]
        public string SrcName;
        [MarshalAs(UnmanagedType.Bool)]
        public bool CanInsertReporter;
        [MarshalAs(UnmanagedType.U1)]
        public byte ImportMode;
        [MarshalAs(UnmanagedType.U1)]
        public byte ImportBase;
        [MarshalAs(UnmanagedType.U1)]
        public byte ImportMain;
        [MarshalAs(UnmanagedType.U1)]
        public byte ImportMainDetail;
        [MarshalAs(UnmanagedType.BStr)]
        public string DataID;
    }
}
