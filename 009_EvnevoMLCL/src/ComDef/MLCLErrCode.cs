/*
 * Result codes returned by Init, SendResults and PresumeRequest: OK 0, NG 1, Cancelled 2.
 */
using System.Runtime.InteropServices;

namespace Evnevo.MLCL.ComDef
{
    [ComVisible(true)]
    public enum MLCLErrCode
    {
        OK,
        NG,
        Cancelled,
    }
}
