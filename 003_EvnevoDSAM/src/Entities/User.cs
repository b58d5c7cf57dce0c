/*
 * Plain holder for a user's internal code, ID, name and group code.
 */
using Evnevo.DSAM.Constants;

namespace Evnevo.DSAM.Entities
{
    internal class User
    {
        public int UniUCd { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }
        public int UniGrpCd { get; set; }
    }
}
