/*
 * Plain holder pairing a group's internal code with its display code and name.
 */
using Evnevo.DSAM.Constants;

namespace Evnevo.DSAM.Entities
{
    internal class Group
    {
        public int UniGrpCd { get; set; }
        public int GroupCode { get; set; }
        public string GroupName { get; set; }
    }
}
