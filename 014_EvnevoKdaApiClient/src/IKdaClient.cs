/*
 * Exposes the client to COM through a dual interface whose methods report their outcome as a
 * ResultValue code and hand back data through three structs. Settable properties hold a user ID,
 * password and query keys that match by name and type the parameters of IKdaApiProxy.GetToken and
 * its Get methods, while Authenticate and the Get methods here take no such parameters. Each
 * struct repeats the fields of one model class.
 */
using System;
using System.Runtime.InteropServices;

namespace Evnevo.Kda.Api.Client
{
#pragma warning disable 1591
    /// <summary>
    /// Server failures reuse HTTP status numbers, 0 means success and -1 covers anything else, so
    /// COM callers can test the result as a plain integer.
    /// </summary>
    [ComVisible(true)]
    public enum ResultValue : int
    {
        Success               = 0,

        /// <summary>
        /// Values equal the matching System.Net.HttpStatusCode members, for example 404 for
        /// NotFound, so a status casts across by value; casting a status not listed here gives an
        /// unnamed value, not OtherError.
        /// </summary>
        BadRequest            = 400,
        Unauthorized          = 401,
        Forbidden             = 403,
        NotFound              = 404,
        Conflict              = 409,
        UnsupportedMediaType  = 415,
        InternalServerError   = 500,
        
        OtherError            = -1,
    };


    /// <summary>
    /// Dual lets COM clients call members both by IDispatch late binding, as scripting hosts do,
    /// and through the vtable.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IKdaClient
    {
        string UserId { get; set; }
        string Password { get; set; }
        int Year { get; set; }
        int JaCode { get; set; }
        string KCode { get; set; }

        int ErrorCode { get; }
        string ErrorMessage { get; }

        /// <summary>
        /// The two set-up paths line up with IKdaApiProxy.LoadKdaConnectionSetting and
        /// SetConnection: one reads two setting files, the other takes a base URL directly.
        /// </summary>
        ResultValue Initialize(string serverSettingFilePath, string proxySettingFilePath);
        ResultValue InitializeUrl(string baseURL);

        ResultValue Authenticate();

        /// <summary>
        /// Out arrays let one call return both a ResultValue and the rows; by default COM interop
        /// passes them as SAFEARRAYs of the structs below.
        /// </summary>
        ResultValue GetKijun(out StDaIkuseiKijun[] kijuns);
        ResultValue GetKeisan(out StDaIkuKeiHyou[] keisans);
        ResultValue GetGenka(out StDaGenkaKeiHyou[] genkas);
    };

    /// <summary>
    /// Mirrors DaIkuseiKijun field by field in the same order, except that the model's AgriCode is
    /// called JaCode here; Nen0 to Nen30 give 31 groups, as in the model.
    /// </summary>
    [ComVisible(true)]
    public struct StDaIkuseiKijun
    {
        public short Target;
        public int JaCode;
        public int Year;
        public int Seichiku_geturei;
        public int Kessan_Day;
        public short From_Kisyukagaku;
        public int Nen0_Syutoku;
        public int Nen0_Ikusei;
        public Int64 Nen0_Kijun;
        public int Nen1_Syutoku;
        public int Nen1_Ikusei;
        public Int64 Nen1_Kijun;
        public int Nen2_Syutoku;
        public int Nen2_Ikusei;
        public Int64 Nen2_Kijun;
        public int Nen3_Syutoku;
        public int Nen3_Ikusei;
        public Int64 Nen3_Kijun;
        public int Nen4_Syutoku;
        public int Nen4_Ikusei;
        public Int64 Nen4_Kijun;
        public int Nen5_Syutoku;
        public int Nen5_Ikusei;
        public Int64 Nen5_Kijun;
        public int Nen6_Syutoku;
        public int Nen6_Ikusei;
        public Int64 Nen6_Kijun;
        public int Nen7_Syutoku;
        public int Nen7_Ikusei;
        public Int64 Nen7_Kijun;
        public int Nen8_Syutoku;
        public int Nen8_Ikusei;
        public Int64 Nen8_Kijun;
        public int Nen9_Syutoku;
        public int Nen9_Ikusei;
        public Int64 Nen9_Kijun;
        public int Nen10_Syutoku;
        public int Nen10_Ikusei;
        public Int64 Nen10_Kijun;
        public int Nen11_Syutoku;
        public int Nen11_Ikusei;
        public Int64 Nen11_Kijun;
        public int Nen12_Syutoku;
        public int Nen12_Ikusei;
        public Int64 Nen12_Kijun;
        public int Nen13_Syutoku;
        public int Nen13_Ikusei;
        public Int64 Nen13_Kijun;
        public int Nen14_Syutoku;
        public int Nen14_Ikusei;
        public Int64 Nen14_Kijun;
        public int Nen15_Syutoku;
        public int Nen15_Ikusei;
        public Int64 Nen15_Kijun;
        public int Nen16_Syutoku;
        public int Nen16_Ikusei;
        public Int64 Nen16_Kijun;
        public int Nen17_Syutoku;
        public int Nen17_Ikusei;
        public Int64 Nen17_Kijun;
        public int Nen18_Syutoku;
        public int Nen18_Ikusei;
        public Int64 Nen18_Kijun;
        public int Nen19_Syutoku;
        public int Nen19_Ikusei;
        public Int64 Nen19_Kijun;
        public int Nen20_Syutoku;
        public int Nen20_Ikusei;
        public Int64 Nen20_Kijun;
        public int Nen21_Syutoku;
        public int Nen21_Ikusei;
        public Int64 Nen21_Kijun;
        public int Nen22_Syutoku;
        public int Nen22_Ikusei;
        public Int64 Nen22_Kijun;
        public int Nen23_Syutoku;
        public int Nen23_Ikusei;
        public Int64 Nen23_Kijun;
        public int Nen24_Syutoku;
        public int Nen24_Ikusei;
        public Int64 Nen24_Kijun;
        public int Nen25_Syutoku;
        public int Nen25_Ikusei;
        public Int64 Nen25_Kijun;
        public int Nen26_Syutoku;
        public int Nen26_Ikusei;
        public Int64 Nen26_Kijun;
        public int Nen27_Syutoku;
        public int Nen27_Ikusei;
        public Int64 Nen27_Kijun;
        public int Nen28_Syutoku;
        public int Nen28_Ikusei;
        public Int64 Nen28_Kijun;
        public int Nen29_Syutoku;
        public int Nen29_Ikusei;
        public Int64 Nen29_Kijun;
        public int Nen30_Syutoku;
        public int Nen30_Ikusei;
        public Int64 Nen30_Kijun;
    };

    /// <summary>
    /// String fields are marked BStr so COM clients receive them as BSTRs; the date-like fields are
    /// strings, not DateTime, so their format is set by whatever fills them.
    /// </summary>
    [ComVisible(true)]
    public struct StDaIkuKeiHyou
    {
        public int JaCode;
        public Int64 Sikibetu_No;
        public int Year;
        public int Toroku_Kbn;
        /// <summary>
        /// decimal marshals as the COM DECIMAL type, so amounts stay exact instead of rounding
        /// through a double.
        /// </summary>
        public decimal Kisyu_Kin;
        public decimal Chosei_Kin;
        public decimal Ikusei_Kin;
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;
        [MarshalAs(UnmanagedType.BStr)]
        public string Tensyu_Day;
        public int Tensyu_reisuu;
        public short Tensyu_Riyu;
        public decimal Tensyu_Kin;
        [MarshalAs(UnmanagedType.BStr)]
        public string Birth_Day;
        [MarshalAs(UnmanagedType.BStr)]
        public string Syutok_Day;
        public decimal Syutok_Kin;
        public decimal Kyousai_Kin;
        public Int16 Target;
        [MarshalAs(UnmanagedType.BStr)]
        public string Seichiku_Day;
        [MarshalAs(UnmanagedType.BStr)]
        public string Hiiku_Day;
    };

    /// <summary>
    /// Shares several fields with StDaIkuKeiHyou, but Tensyu_Riyu is a BSTR here and a short there,
    /// so copying that field between the two needs a conversion.
    /// </summary>
    [ComVisible(true)]
    public struct StDaGenkaKeiHyou
    {
        public int JaCode;
        public Int64 Sikibetu_No;
        public int Year;
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;
        public decimal Syutok_Kin;
        public decimal Kisyu_Kin;
        public decimal Syoukyaku_Kin;
        public decimal Syoukyaku_Zandaka;
        [MarshalAs(UnmanagedType.BStr)]
        public string Syutok_Day;
        /// <summary>
        /// Int16 limits Taiyo_Nen and Syokyaku_Kikan to at most 32,767.
        /// </summary>
        public Int16 Taiyo_Nen;
        public Int16 Syokyaku_Kikan;
        [MarshalAs(UnmanagedType.BStr)]
        public string Tensyu_Day;
        [MarshalAs(UnmanagedType.BStr)]
        public string Tensyu_Riyu;
        public decimal Tensyu_Kin;
    };

#pragma warning restore 1591
}
