/*
 * Says whether an upload ends by discarding the sent files or publishing them.
 */
using System.Runtime.InteropServices;

namespace Evnevo.DSAM.Constants
{
    /// <summary>
    /// アップロード終了モード
    /// </summary>
    [ComVisible(true)]
    public enum UploadMode : byte
    {
        Cancel = 0,         // 取消（送ったファイルを破棄）
        Update = 1,         // 確定（送ったファイルを公開）
    }
}
