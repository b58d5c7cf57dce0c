/*
 * Defines a COM-visible record that MAGetBHDInfo returns for a UniKCd and Nengetsu and that
 * MAUpdateBHDInfo takes back by [In] ref. The struct keeps the default sequential layout, so its
 * fields marshal in the order they are declared, and reordering or inserting a field changes the
 * binary layout that COM clients read.
 */
using System;
using System.Runtime.InteropServices;

namespace Evnevo.DSAM.ClinicStructs
{
    [ComVisible(true)]
    public struct BHDInfo
    {
        public Int32 Nengetsu;
        public Int32 MeisaiLock;
        public Int32 TorikomiIAccDataNo;
        /// <summary>
        /// Marshals inline as exactly 10 Int32 values inside the struct, so the managed array must
        /// hold at least 10 elements; a shorter array fails to marshal.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public Int32[] TorikomiDenSerNo;
        /// <summary>
        /// Each Currency field crosses as an OLE CURRENCY, a 64-bit integer scaled by 10,000, so
        /// only four decimal places survive the trip.
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public Decimal IryoTandokuIppan;
        [MarshalAs(UnmanagedType.Currency)]
        public Decimal IryoTandoku7Wari;
        [MarshalAs(UnmanagedType.Currency)]
        public Decimal IryoTandokuHonin;
        [MarshalAs(UnmanagedType.Currency)]
        public Decimal IryoTandokuKazoku;
        [MarshalAs(UnmanagedType.Currency)]
        public Decimal IryoTandoku6Sai;
        [MarshalAs(UnmanagedType.Currency)]
        public Decimal KohiHutanIhoHeiyo;
        [MarshalAs(UnmanagedType.Currency)]
        public Decimal KohiHutanKohiHeiyo;
        [MarshalAs(UnmanagedType.Currency)]
        public Decimal KohiTandoku;
        [MarshalAs(UnmanagedType.Currency)]
        public Decimal KokuhobunSeikyuTensu;
        [MarshalAs(UnmanagedType.Currency)]
        public Decimal KokiKoreishabunSeikyuTensu;
        [MarshalAs(UnmanagedType.Currency)]
        public Decimal MedicGeneralAndPublic;
        [MarshalAs(UnmanagedType.Currency)]
        public Decimal Medic7RateAndPublic;
        [MarshalAs(UnmanagedType.Currency)]
        public Decimal MedicPersonAndPublic;
        [MarshalAs(UnmanagedType.Currency)]
        public Decimal MedicFamilyAndPublic;
        [MarshalAs(UnmanagedType.Currency)]
        public Decimal Medic6AgeAndPublic;
    }
}
