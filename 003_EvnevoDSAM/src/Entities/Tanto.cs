/*
 * Plain holder linking a user code to a client code.
 */
using Evnevo.DSAM.Constants;

namespace Evnevo.DSAM.Entities
{
    internal class Tanto
    {
        public int UniUCd { get; set; }
        public long UniKCd { get; set; }
    }
}
