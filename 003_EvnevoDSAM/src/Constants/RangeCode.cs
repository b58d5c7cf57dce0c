/*
 * Internal enum of six range values, DR at 0 through SS at 5.
 */
namespace Evnevo.DSAM.Constants
{
    /// <summary>
    /// サーバー上のデータ範囲区分。
    /// </summary>
    internal enum RangeCode
    {
        DR = 0,
        MR = 1,
        BHD = 2,
        DD = 3,
        SK = 4,
        SS = 5,
    }
}
