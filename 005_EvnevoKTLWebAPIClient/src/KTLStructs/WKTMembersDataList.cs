/*
 * Holds one member's identity and workflow status for a COM caller. It combines a fixed-width
 * code, BSTR text, and integer status, date and time triples for the error check, disallow, input
 * completion and tax finish steps.
 */
using System.Runtime.InteropServices;
namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct WKTMembersDataList
    {
        /// <summary>
        /// ByValTStr embeds JCode inline as a 41-character buffer instead of a pointer. At most 40
        /// characters plus the terminating null are passed, and a longer string is truncated. The
        /// struct's native size also depends on this constant.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string JCode;          // Ｊコード(事務所コード(本店・支店)+顧客コード)41
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;           // 氏名又は名称
        [MarshalAs(UnmanagedType.BStr)]
        public string Kana;
        [MarshalAs(UnmanagedType.I4)]
        public int Birthday;          // 誕生日(Ver3.10)
        [MarshalAs(UnmanagedType.BStr)]
        public string Addr1;          // 一段目住所
        [MarshalAs(UnmanagedType.BStr)]
        public string Addr2;          // 二段目住所
        [MarshalAs(UnmanagedType.BStr)]
        public string DataID;         // データＩＤ(データ連携用)
        [MarshalAs(UnmanagedType.I4)]
        public int UpdateDate;        // データ送信日
        [MarshalAs(UnmanagedType.I4)]
        public int UpdateTime;        // データ送信時刻
        /// <summary>
        /// Each Status, Date and Time group is three independent ints. Nothing in this struct ties
        /// them together or checks that they agree.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int ErrchkStatus;      // エラーチェック状態
        [MarshalAs(UnmanagedType.I4)]
        public int ErrchkDate;        // エラーチェック処理日
        [MarshalAs(UnmanagedType.I4)]
        public int ErrchkTime;        // エラーチェック処理時刻
        [MarshalAs(UnmanagedType.I4)]
        public int DisallowedStatus;  // エラーチェック「不許可」設定状態
        [MarshalAs(UnmanagedType.I4)]
        public int InputEndStatus;    // データ入力「入力完了」設定状態
        [MarshalAs(UnmanagedType.I4)]
        public int InputEndDate;      // データ入力「入力完了」設定年月日
        [MarshalAs(UnmanagedType.I4)]
        public int InputEndTime;      // データ入力「入力完了」設定時刻
        [MarshalAs(UnmanagedType.I4)]
        public int TaxFinishStatus;   // 申告書作成／印刷「申告書作成終了」設定状態
        [MarshalAs(UnmanagedType.I4)]
        public int TaxFinishDate;     // 申告書作成／印刷「申告書作成終了」設定年月日
        [MarshalAs(UnmanagedType.I4)]
        public int TaxFinishTime;     // 申告書作成／印刷「申告書作成終了」設定時刻
    }     // システムデータリストセット用構造体
}
