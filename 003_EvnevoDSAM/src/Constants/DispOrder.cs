/*
 * COM-visible enum; None is 0 and the other five values run 1 to 5, so default(DispOrder) is None.
 */
using System.Runtime.InteropServices;

namespace Evnevo.DSAM.Constants
{
    [ComVisible(true)]
    public enum DispOrder
    {
        None = 0,               // 指定なし
        State = 1,              // 業務状態順
        KshCode = 2,            // 顧問先コード順
        KshName = 3,            // 顧問先名順
        KimatuDate = 4,         // 決算期末日順
        KnyCd = 5,              // 顧問契約コード順
    }
}
