/*
 * Log levels for Init. None is an alias of Lv0, so both equal 0.
 */
using System.Runtime.InteropServices;

namespace Evnevo.MLCL.ComDef
{
    [ComVisible(true)]
    public enum MLCLLogLv
    {
        Lv0,
        Lv1,
        None = Lv0,
    }
}
