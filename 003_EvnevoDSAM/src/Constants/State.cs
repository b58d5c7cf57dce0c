namespace Evnevo.DSAM.Constants
{
    /// <summary>
    /// 関与先の利用状態（ExclusionHelper の判定結果）
    /// </summary>
    public enum State
    {
        None = 0,           // 判定不能
        Exist = 1,          // 存在（誰も使っていない）
        Used = 2,           // 他ユーザー利用中
        Update = 3,         // 自身が修正中
        Add = 4,            // 自身が登録中
        Read = 5,           // 自身が照会中
        NonRegistered = 6,  // 未登録
    }
}
