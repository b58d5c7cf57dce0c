/*
 * Declares a cache of master entities. Each of the eight entity types is read through an
 * IQueryable property and added through its own Add overload, and ClearAll empties the cache. The
 * same file also defines the BNFKubun enum in the clinic-entities namespace.
 */
using System.Linq;
using Evnevo.DSAM.Entities;
using Evnevo.DSAM.ClinicEntities;

namespace Evnevo.DSAM
{
    interface IMasterCacheService
    {
        void ClearAll();

        IQueryable<Exclusion> ExclusionEntites { get; }
        IQueryable<OptionExclusion> OptionExclusionEntities { get; }
        IQueryable<Group> GroupEntites { get; }
        IQueryable<Kanyo> KanyoEntities { get; }
        IQueryable<OptionKanyo> OptionKanyoEntities { get; }
        IQueryable<KanyoUser> KanyoUserEntities { get; }
        IQueryable<Tanto> TantoEntites { get; }
        IQueryable<User> UserEntities { get; }
        void Add(Exclusion entity);
        void Add(OptionExclusion entity);
        void Add(Group entity);
        void Add(Kanyo entity);
        void Add(OptionKanyo entity);
        void Add(KanyoUser entity);
        void Add(Tanto entity);
        void Add(User entity);
    }
}

namespace Evnevo.DSAM.ClinicEntities
{
    public enum BNFKubun
    {
        /// <summary>
        /// All is zero, so a BNFKubun field that is never assigned reads as All.
        /// </summary>
        All = 0,
        HokenIncome = 1,
        FreeIncome = 2,
        HojinIncome = 3,
        KojinIncome = 4
    }
}
