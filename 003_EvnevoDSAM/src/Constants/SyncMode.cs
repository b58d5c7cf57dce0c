using System.Runtime.InteropServices;

namespace Evnevo.DSAM.Constants
{
    /// <summary>
    /// 同期モード（排他の種類）
    /// </summary>
    [ComVisible(true)]
    public enum SyncMode : byte
    {
        None = 0,           // なし
        Update = 1,         // 修正
        Updating = Update,  // 修正中（排他情報）
        Add = 2,            // 予約追加
        Stored = Add,       // 登録中（排他情報）
        Read = 3,           // 照会
        Modeless = 5,       // 排他を取らない
    }
}
