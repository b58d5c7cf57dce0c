/*
 * Uses the same fixed-width JCode and status triples as the member list, but without names,
 * addresses or the disallow group, for one print record exchanged with a COM caller.
 */
using System.Runtime.InteropServices;
namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct WKTPrintDataList
    {
        /// <summary>
        /// JCode uses the same inline 41-character buffer as in WKTMembersDataList. Changing
        /// SizeConst in only one struct would let codes that match in one be truncated differently
        /// in the other.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string JCode;         // 事務所コード(本店・支店)+顧客コード 41
        [MarshalAs(UnmanagedType.I4)]
        public int UpdateDate;       // 申告書送信年月日
        [MarshalAs(UnmanagedType.I4)]
        public int UpdateTime;       // 申告書送信時刻
        [MarshalAs(UnmanagedType.I4)]
        public int ErrchkStatus;     // 申告書エラーチェック状態
        [MarshalAs(UnmanagedType.I4)]
        public int ErrchkDate;       // 申告書エラーチェック実行日
        [MarshalAs(UnmanagedType.I4)]
        public int ErrchkTime;       // 申告書エラーチェック実行時刻
        [MarshalAs(UnmanagedType.I4)]
        public int InputEndStatus;   // データ入力「入力完了」設定状態
        [MarshalAs(UnmanagedType.I4)]
        public int InputEndDate;     // データ入力「入力完了」設定年月日
        [MarshalAs(UnmanagedType.I4)]
        public int InputEndTime;     // データ入力「入力完了」設定時刻
        [MarshalAs(UnmanagedType.I4)]
        public int TaxFinishStatus;  // 申告書作成／印刷「申告書作成終了」設定状態
        [MarshalAs(UnmanagedType.I4)]
        public int TaxFinishDate;    // 申告書作成／印刷「申告書作成終了」設定年月日
        [MarshalAs(UnmanagedType.I4)]
        public int TaxFinishTime;    // 申告書作成／印刷「申告書作成終了」設定時刻
    }
}
