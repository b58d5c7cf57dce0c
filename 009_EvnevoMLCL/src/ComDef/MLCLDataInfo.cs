/*
 * Holds one data set's accounting settings as a COM-visible struct, passed by reference into
 * SendResults and on to IMLCLModel.SendResults. Every numeric field marshals as a 4-byte integer
 * and the postcode as a BSTR. C# structs are sequential by default, so declaration order is the
 * layout a COM caller must match.
 */
using System.Runtime.InteropServices;

namespace Evnevo.MLCL.ComDef
{
    /// <summary>
    /// Declaration order is the layout, so adding, removing or reordering a field moves the offset
    /// of every field after it for existing COM callers. Because SendResults marks the reference
    /// [In], changes made by the callee are not marshalled back.
    /// </summary>
    [ComVisible(true)]
    public struct MLCLDataInfo
    {
        /// <summary>着手日</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int KishuDate;

        /// <summary>期末日</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int KimatsuDate;

        /// <summary>決算期</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int Kessanki;

        /// <summary>対象表示フラグ</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int CostKomokuYN;

        /// <summary>中間決算フラグ</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int ChukanKessan;

        /// <summary>業種</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int Gyoshu;

        /// <summary>法人・個人区分</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int HojinKojinKubun;

        /// <summary>会社法対応</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int KaishahouTaiou;

        /// <summary>個人申告区分</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int KojinSinkokuType;

        /// <summary>NPO区分</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int NpoDataType;

        /// <summary>自動車区分</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int CarDataType;

        /// <summary>郵便番号</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string SaishinPostcode;

        /// <summary>会社設立日</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int KaishaSetsuritsuDate;

        /// <summary>申告区分</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int ShinkokuKubun;

        /// <summary>事業区分</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int JigyoBunrui;
    
        /// <summary>税込→税抜き、税抜→税込み</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int Zeishori;
    
        /// <summary>端数処理（借方）</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int HasuShori;

        /// <summary>仕入税額控除方式</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int KazeiShiireKojo;

        /// <summary>経理方式</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int KeiriHoshiki;
    }
}
