/*
 * Plain holder pairing a role code with a user ID and user name.
 */
using Evnevo.DSAM.Constants;

namespace Evnevo.DSAM.Entities
{
    internal class KanyoUser
    {
        public int UniRCd { get; set; }
        public string RyshId { get; set; }
        public string RyshName { get; set; }
    }
}
