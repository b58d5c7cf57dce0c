/*
 * Defines the COM-visible set of result codes and the conversions between them and plain numbers
 * or text. Conversion always lands on a defined member. Anything that doesn't name one, whether an
 * unlisted number, unparsable text or null, becomes UnknownCode. ToInt gives the raw number back.
 */
using System.Runtime.InteropServices;

namespace Evnevo.KTLWebAPI.Client.Constants
{
    //    PHP_CLOUD接続設計書の「レスポンスデータ」から編集したもの
    [ComVisible(true)]
    public enum KTLResultCode : int
    {
        /// <summary>
        /// Unlisted numbers have no member, so the conversions below turn them into UnknownCode.
        /// These include 16, 23 to 100 and 122 to 200.
        /// </summary>
        Succeeded = 0,
        BadUrl = -1,
        InvalidAccountingFirm = 1,
        InvalidUser = 2,
        InvalidMaintenanceContract = 3,
        KanyoNotFound = 4,
        GroupNotFound = 5,
        ExclusionNotFound = 6,
        FileNotFound = 7,
        SyncLocked = 8,
        FileAlreadyExists = 9,
        WriteLocked = 10,
        LockedMyself = 11,
        LockedOtherProduct = 12,
        MAC_Mukou = 13,
        MAC_NoData = 14,
        KanyoUser = 15,
        TabKaiErr17 = 17,
        TabKaiErr18 = 18,
        TabKaiErr19 = 19,
        TabKaiErr20 = 20,
        TabKaiErr21 = 21,
        TabKaiErr22 = 22,

        Auth101 = 101,
        Auth102 = 102,
        Auth103 = 103,
        Auth104 = 104,
        Auth105 = 105,
        Auth106 = 106,
        Auth107 = 107,
        Auth108 = 108,
        Auth109 = 109,
        Auth110 = 110,
        Auth111 = 111,
        Auth112 = 112,
        Auth113 = 113,
        Auth114 = 114,
        Auth115 = 115,
        Auth116 = 116,
        Get117 = 117,
        Auth118 = 118,
        Post119 = 119,
        Auth120 = 120,
        Auth121 = 121,

        Update201 = 201,
        Update202 = 202,
        Update203 = 203,
        Update204 = 204,

        ServerException = 801,
        ClientException = 901,
        Cancelled = 902,
        Unauthenticated = 903,
        UnknownCode = 904,
        NoClinicData = 905,
        Busy = 906,
        RequestDataNotFound = 1100,    // リクエストデータが見つからない
        InvalidVersion = 1104,         // 不正なバージョン
        YearDataNotFound = 1105,       // 年度データがない
        ShokokaiNotFound = 1106,         // 商工会が見つからない
        ClientNotFound = 1110,              // 契約者が見つからない
        UserNotFound = 1111,                // ユーザが見つからない
        UserNotPermitted = 1112,                // ユーザに権限がない
        InvalidValueDesignated = 1150,          // 無効な値が指定された
        InvalidCheckListSize = 1151,            // チェックリストのサイズ不正
        InvalidCheckListValue = 1152,           // チェックリストに不正な値が入っている
        EXCLUSIVELY_SELECTED = 1401,		   // 更新中のため、処理できません
        SETTLEMENT_COMPLETED = 1402,		   // 精算済みのため、処理できません
        JOIN_DISALLOWED = 1403,		   // 訂正中のため、処理できません
}

    public static class KTLResultCodeExtension
    {
        /// <summary>
        /// Goes through the string overload, so the int's decimal text is what gets parsed. For
        /// example, 7 becomes FileNotFound, -1 becomes BadUrl, and 16, which has no member, becomes
        /// UnknownCode.
        /// </summary>
        public static KTLResultCode ToKTLResultCode(this int source)
        {
            return source.ToString().ToKTLResultCode();
        }

        public static KTLResultCode ToKTLResultCode(this string source)
        {
            try
            {
                // Enum.Parse accepts a member name as well as a number. For a number with no
                // member it returns that number cast to the enum without complaint, which is why
                // IsDefined is checked next. Null, empty or unparsable text throws and ends in the
                // catch.
                var code = (KTLResultCode)System.Enum.Parse(typeof(KTLResultCode), source);
                return System.Enum.IsDefined(typeof(KTLResultCode), code) ? code : KTLResultCode.UnknownCode;
            }
            catch
            {
                return KTLResultCode.UnknownCode;
            }
        }

        public static int ToInt(this KTLResultCode source)
        {
            try
            {
                // The cast yields the underlying value, e.g. Cancelled gives 902 and BadUrl gives
                // -1.
                return (int)source;
            }
            catch
            {
                return KTLResultCode.UnknownCode.ToInt();
            }
        }
    }
}
