/*
 * Carries one family-member row between .NET and COM callers as a value type. A C# struct without
 * a StructLayout attribute is laid out sequentially, so declaration order fixes its unmanaged
 * layout. Strings cross as BSTR, whole numbers as 1- or 4-byte integers and decimal amounts as OLE
 * CURRENCY. Adding, removing, reordering or retyping a field therefore changes what the COM side
 * reads.
 */
using System.Runtime.InteropServices;

namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct FamilyInfo
    {
        /// <summary>
        /// U1 makes this a single unsigned byte, so row numbers above 255 cannot be stored.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public byte LineNo;
        [MarshalAs(UnmanagedType.I4)]
        public int EmployeeNo;
        [MarshalAs(UnmanagedType.I4)]
        public int DependentNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;
        [MarshalAs(UnmanagedType.BStr)]
        public string Kana;
        [MarshalAs(UnmanagedType.U1)]
        public byte Sex;
        [MarshalAs(UnmanagedType.I4)]
        public int BirthDay;
        [MarshalAs(UnmanagedType.BStr)]
        public string Zoku;
        [MarshalAs(UnmanagedType.U1)]
        public byte Spouse;
        [MarshalAs(UnmanagedType.U1)]
        public byte Dependent;
        [MarshalAs(UnmanagedType.U1)]
        public byte UnDependent;
        [MarshalAs(UnmanagedType.U1)]
        public byte CityFulltimediv;
        [MarshalAs(UnmanagedType.U1)]
        public byte Separate;
        [MarshalAs(UnmanagedType.BStr)]
        public string SeparateAddress;
        [MarshalAs(UnmanagedType.U1)]
        public byte Handicap;
        [MarshalAs(UnmanagedType.U1)]
        public byte JigyoType;
        [MarshalAs(UnmanagedType.U1)]
        public byte Tsuki;
        /// <summary>
        /// CURRENCY is a 64-bit integer scaled by 10,000: 1234.5 is carried as 12,345,000, so only
        /// four decimal places survive and values beyond about ±922 trillion cannot be marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public decimal MonthlyKyuryo;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal Kyuryo;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal Shoyo;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal Gensen;
        [MarshalAs(UnmanagedType.U1)]
        public byte AjustFix;
        [MarshalAs(UnmanagedType.U1)]
        public byte SpouseNonResident;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal SpouseRemittance;
        [MarshalAs(UnmanagedType.U1)]
        public byte RelativeType;
        [MarshalAs(UnmanagedType.U1)]
        public byte Adjustfinishdiv;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal AllIncome;
        [MarshalAs(UnmanagedType.U1)]
        public byte Retirediv;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal RetireOtherAmt;
        [MarshalAs(UnmanagedType.BStr)]
        public string Workdetail;
        [MarshalAs(UnmanagedType.BStr)]
        public string Handimemo;
    }
}
