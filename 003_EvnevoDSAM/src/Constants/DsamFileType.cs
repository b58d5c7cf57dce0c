/*
 * COM-visible int enum of file types; Unknown is 0, so default(DsamFileType) is Unknown, and the
 * four kinds take 1 to 4.
 */
using System.Runtime.InteropServices;

namespace Evnevo.DSAM.Constants
{
    [ComVisible(true)]
    public enum DsamFileType : int
    {
        Unknown         = 0,       // 不明
        Backup          = 1,       // バックアップ
        Zaimu           = 2,       // 財務レポート
        ZaimuGetsuji    = 3,       // 月次レポート
        TsuikaShiwake   = 4,       // 追加仕訳
    }
}
