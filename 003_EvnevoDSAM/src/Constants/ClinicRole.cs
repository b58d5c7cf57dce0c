/*
 * COM-visible int enum of five role values, from None at 0 through Analyze at 4, numbered without
 * gaps.
 */
using System.Runtime.InteropServices;

namespace Evnevo.DSAM.Constants
{
    // 権限フラグ
    [ComVisible(true)]
    public enum ClinicRole : int
    {
        None = 0,           // ない
        InputMRDR = 1,      // 入力（MR・DR）
        InputTax = 2,       // 入力（課税区分）
        ImportSiwake = 3,   // スキャンメイト取り込み
        Analyze = 4,        // 分析
    }
}
