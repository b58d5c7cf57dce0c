/*
 * COM-visible int enum with exactly two values, NO as 0 and YES as 1.
 */
using System.Runtime.InteropServices;

namespace Evnevo.DSAM.Constants
{
    // バックアップ出力権限区分
    [ComVisible(true)]
    public enum BackupRoleKbn : int
    {
        NO = 0,     // なし
        YES = 1,    // あり
    }
}
