using System.Runtime.InteropServices;

namespace Evnevo.DSAM.Constants.TabletKaikei
{
    /// <summary>
    /// タブレット会計連携状態
    /// </summary>
    [ComVisible(true)]
    public enum TabKaiRenkeiStatus
    {
        None = 0,           // 連携なし
        Preparation1 = 1,   // 連携準備中（連携状態未設定）
        Preparation2 = 2,   // 連携準備中（初回連携前）
        FirstLinkDone = 3,  // 初回連携済み
    }
}
