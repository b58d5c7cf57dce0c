/*
 * Holds counts and land areas in the three groups marked by the existing comments, for COM callers
 * in declaration order. Each count is marshaled as a 4-byte integer and each area as CURRENCY.
 */
using System.Runtime.InteropServices;

namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct HoyuInfo
    {
        // 住宅用
        [MarshalAs(UnmanagedType.I4)]
        public int housingHouse;
        [MarshalAs(UnmanagedType.I4)]
        public int housingNonHouse;
        [MarshalAs(UnmanagedType.I4)]
        public int housingLandCount;
        /// <summary>
        /// Area is CURRENCY rather than an integer, so fractional values keep up to four decimal
        /// places.
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public decimal housingLandArea;
        // 非住宅用
        [MarshalAs(UnmanagedType.I4)]
        public int nonHousingHouse;
        [MarshalAs(UnmanagedType.I4)]
        public int nonHousingNonHouse;
        [MarshalAs(UnmanagedType.I4)]
        public int nonHousingLandCount;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal nonHousingLandArea;
        // 駐車場
        [MarshalAs(UnmanagedType.I4)]
        public int ParkingGarage;
        [MarshalAs(UnmanagedType.I4)]
        public int parkingSpace;
    }
}
