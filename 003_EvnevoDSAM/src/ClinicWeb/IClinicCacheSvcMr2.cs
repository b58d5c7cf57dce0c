/*
 * Declares an internal contract over cached clinic records: seven IQueryable sets, one Add for
 * each set, and a ClearAll.
 */
using System.Linq;

using Evnevo.DSAM.ClinicEntities;
using Evnevo.DSAM.ClinicStructs;

namespace Evnevo.DSAM.ClinicWeb
{
    interface IClinicCacheSvcMr2
    {
        /// <summary>
        /// ClearAll takes no arguments and returns nothing, so callers see its effect only through
        /// the queryable properties.
        /// </summary>
        void ClearAll();

        System.Linq.IQueryable<MRInfoMr2> MRMonthEntities { get; }
        System.Linq.IQueryable<BHDInfoMr2> BHDEntities { get; }
        System.Linq.IQueryable<DDInfoMr2> DDEntities { get; }
        System.Linq.IQueryable<SKInfoMr2> SKEntities { get; }
        System.Linq.IQueryable<SSInfoMr2> SSEntities { get; }

        System.Linq.IQueryable<OptionExclusion> ExclusionEntities { get; }

        System.Linq.IQueryable<ClinicLock> ClinicLockEntities { get; }

        void Add(MRInfoMr2 entity);
        void Add(BHDInfoMr2 entity);
        void Add(DDInfoMr2 entity);
        void Add(SKInfoMr2 entity);
        void Add(SSInfoMr2 entity);

        void Add(OptionExclusion entity);

        void Add(ClinicLock entity);

        /// <summary>
        /// Update exists only for the five Mr2 record types; OptionExclusion and ClinicLock entries
        /// can be added but have no Update here.
        /// </summary>
        void Update(MRInfoMr2 entity);
        void Update(BHDInfoMr2 entity);
        void Update(DDInfoMr2 entity);
        void Update(SKInfoMr2 entity);
        void Update(SSInfoMr2 entity);

    }
}
