namespace Evnevo.VCAM.ComDef {
    using System.Runtime.InteropServices;

    /// <summary>
    /// KCAccessのエラーコード帯域
    /// </summary>
    public enum KCAMErrCodeType {
        TypLocal = 0x2710,       // ローカルエラー
        TypWebApi = 0x4E20,      // WebAPIエラー
        TypHttp = 0x7530,        // Httpエラー
    }

    /// <summary>
    /// ユーザー区分
    /// </summary>
    public enum UserClassification {
        /// <summary>識別コード 0、不明  </summary>
        Unknown = 0,
        /// <summary>識別コード 1、会計事務所  </summary>
        KaikeiJimusho = 1,
        /// <summary>識別コード 2、納税者  </summary>
        KanyoSaki = 2,
    }

    public struct KCAccountProperty {

        [MarshalAs(UnmanagedType.BStr)]
        public string UserId;

        [MarshalAs(UnmanagedType.BStr)]
        public string Password;
    }
}
