/*
 * Keeps seven in-memory collections of clinic entities in SafeList instances and exposes each one
 * through an IQueryable built over it in the constructor, so callers read with LINQ but change
 * contents only through this class. Add checks a key or required field and then appends. Update
 * finds the first stored entry with the same date or month key and overwrites it at the same
 * index. ClearAll empties every list. The MR, BHD, DD, SK and SS collections share the same Add
 * and Update steps, while the exclusion and lock collections can only be added to or cleared.
 */
using System;
using System.Linq;
using Evnevo.DSAM.ClinicEntities;
using Evnevo.DSAM.ClinicStructs;

namespace Evnevo.DSAM.ClinicWeb {
    /// <summary>
    /// サービス用キャッシュデータ集（Mr2）
    /// </summary>
    class ClinicCacheSvcMr2 : IClinicCacheSvcMr2 {
        /// <summary>
        /// These views are what the public properties return, in place of the lists themselves, so
        /// outside code can query the contents but cannot add or remove items directly.
        /// </summary>
        private readonly IQueryable<MRInfoMr2> _mrMonthQueryable;
        private readonly IQueryable<BHDInfoMr2> _bhdQueryable;
        private readonly IQueryable<DDInfoMr2> _ddQueryable;
        private readonly IQueryable<SKInfoMr2> _skQueryable;
        private readonly IQueryable<SSInfoMr2> _ssQueryable;
        private readonly IQueryable<OptionExclusion> _exclusionQueryable;
        private readonly IQueryable<ClinicLock> _lockQueryable;

        private readonly SafeList<MRInfoMr2> _mrMonthList = new SafeList<MRInfoMr2>();
        private readonly SafeList<BHDInfoMr2> _bhdList = new SafeList<BHDInfoMr2>();
        private readonly SafeList<DDInfoMr2> _ddList = new SafeList<DDInfoMr2>();
        private readonly SafeList<SKInfoMr2> _skList = new SafeList<SKInfoMr2>();
        private readonly SafeList<SSInfoMr2> _ssList = new SafeList<SSInfoMr2>();
        private readonly SafeList<OptionExclusion> _exclusionList = new SafeList<OptionExclusion>();
        private readonly SafeList<ClinicLock> _lockList = new SafeList<ClinicLock>();
        /// <summary>
        /// Each view is created once here over its list, and the same queryable instance serves
        /// every later read of that collection.
        /// </summary>
        public ClinicCacheSvcMr2() {
            _mrMonthQueryable = _mrMonthList.AsQueryable();
            _bhdQueryable = _bhdList.AsQueryable();
            _ddQueryable = _ddList.AsQueryable();
            _skQueryable = _skList.AsQueryable();
            _ssQueryable = _ssList.AsQueryable();
            _exclusionQueryable = _exclusionList.AsQueryable();
            _lockQueryable = _lockList.AsQueryable();
        }

        /// <summary>
        /// Only the list contents are removed; the queryable view objects stay the same instances.
        /// </summary>
        public void ClearAll() {
            _mrMonthList.Clear();
            _bhdList.Clear();
            _ddList.Clear();
            _skList.Clear();
            _ssList.Clear();
            _exclusionList.Clear();
            _lockList.Clear();
        }

        public IQueryable<MRInfoMr2> MRMonthEntities => _mrMonthQueryable;
        public IQueryable<BHDInfoMr2> BHDEntities => _bhdQueryable;
        public IQueryable<DDInfoMr2> DDEntities => _ddQueryable;
        public IQueryable<SKInfoMr2> SKEntities => _skQueryable;
        public IQueryable<SSInfoMr2> SSEntities => _ssQueryable;
        public IQueryable<OptionExclusion> ExclusionEntities => _exclusionQueryable;
        public IQueryable<ClinicLock> ClinicLockEntities => _lockQueryable;

        /// <summary>
        /// A Nengappi of zero or less is refused. There is no check for an existing entry with the
        /// same Nengappi, so duplicates can be stored, and Update later reaches only the first of
        /// them.
        /// </summary>
        public void Add(MRInfoMr2 entity) {
            if (entity.Nengappi <= 0) throw new ArgumentNullException();
            _mrMonthList.Add(entity);
        }

        public void Add(BHDInfoMr2 entity) {
            if (entity.Nengetsu <= 0) throw new ArgumentNullException();
            _bhdList.Add(entity);
        }

        public void Add(DDInfoMr2 entity) {
            if (entity.Nengetsu <= 0) throw new ArgumentNullException();
            _ddList.Add(entity);
        }

        public void Add(SKInfoMr2 entity) {
            if (entity.Nengetsu <= 0) throw new ArgumentNullException();
            _skList.Add(entity);
        }

        public void Add(SSInfoMr2 entity) {
            if (entity.Nengetsu <= 0) throw new ArgumentNullException();
            _ssList.Add(entity);
        }

        /// <summary>
        /// Unlike the month-keyed overloads, these two reject a null entity. OptionExclusion
        /// accepts a UniKCd of zero, while ClinicLock needs a positive UniKCd and a non-empty
        /// TblKB.
        /// </summary>
        public void Add(OptionExclusion entity) {
            if (entity == null) throw new ArgumentNullException();
            if (entity.UniKCd < 0) throw new ArgumentOutOfRangeException();
            _exclusionList.Add(entity);
        }

        public void Add(ClinicLock entity) {
            if (entity == null) throw new ArgumentNullException();
            if (entity.UniKCd <= 0 || string.IsNullOrEmpty(entity.TblKB)) throw new ArgumentOutOfRangeException();
            _lockList.Add(entity);
        }

        /// <summary>
        /// Replaces the first stored entry whose Nengappi equals the new one's and keeps its
        /// position. For example, with entries keyed 1, 2, 2, an update keyed 2 overwrites index 1
        /// only. The Nengetsu-keyed overloads below follow the same steps.
        /// </summary>
        public void Update(MRInfoMr2 entity) {
            if (entity.Nengappi <= 0) throw new ArgumentNullException();
            var oldData = _mrMonthList.Where(m => m.Nengappi == entity.Nengappi).FirstOrDefault();
            var pos = _mrMonthList.IndexOf(oldData);
            // The code treats a negative position as no stored entry with that key, so the update
            // is refused with an exception rather than turned into an add.
            if (pos < 0) throw new ArgumentNullException();
            _mrMonthList[pos] = entity;
        }

        public void Update(BHDInfoMr2 entity) {
            if (entity.Nengetsu <= 0) throw new ArgumentNullException();
            var oldData = _bhdList.Where(m => m.Nengetsu == entity.Nengetsu).FirstOrDefault();
            var pos = _bhdList.IndexOf(oldData);
            if (pos < 0) throw new ArgumentNullException();
            _bhdList[pos] = entity;
        }

        public void Update(DDInfoMr2 entity) {
            if (entity.Nengetsu <= 0) throw new ArgumentNullException();
            var oldData = _ddList.Where(m => m.Nengetsu == entity.Nengetsu).FirstOrDefault();
            var pos = _ddList.IndexOf(oldData);
            if (pos < 0) throw new ArgumentNullException();
            _ddList[pos] = entity;
        }

        public void Update(SKInfoMr2 entity) {
            if (entity.Nengetsu <= 0) throw new ArgumentNullException();
            var oldData = _skList.Where(m => m.Nengetsu == entity.Nengetsu).FirstOrDefault();
            var pos = _skList.IndexOf(oldData);
            if (pos < 0) throw new ArgumentNullException();
            _skList[pos] = entity;
        }

        public void Update(SSInfoMr2 entity) {
            if (entity.Nengetsu <= 0) throw new ArgumentNullException();
            var oldData = _ssList.Where(m => m.Nengetsu == entity.Nengetsu).FirstOrDefault();
            var pos = _ssList.IndexOf(oldData);
            if (pos < 0) throw new ArgumentNullException();
            _ssList[pos] = entity;
        }
    }
}
