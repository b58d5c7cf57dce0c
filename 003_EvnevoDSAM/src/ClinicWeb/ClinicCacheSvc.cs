/*
 * Holds in-memory collections of five entity kinds for the service, each kept in its own list and
 * read through a queryable built once over that list. Callers fill the lists with the Add
 * overloads, replace entries by their date key with the Update overloads, and empty everything
 * with ClearAll. Reads go through the entity properties, so each list and its queryable are state
 * shared between the writing methods and readers.
 */
using System;
using System.Linq;
using Evnevo.DSAM.ClinicEntities;
using Evnevo.DSAM.ClinicStructs;

namespace Evnevo.DSAM.ClinicWeb {
    /// <summary>
    /// サービス用キャッシュデータ集
    /// </summary>
    class ClinicCacheSvc : IClinicCacheSvc {
        /// <summary>
        /// Each queryable is created once in the constructor over the matching list below, and the
        /// properties return these same instances rather than new ones.
        /// </summary>
        private readonly IQueryable<MRInfo> _mrMonthQueryable;
        private readonly IQueryable<BHDInfo> _bhdQueryable;
        private readonly IQueryable<DDInfo> _ddQueryable;
        private readonly IQueryable<OptionExclusion> _exclusionQueryable;
        private readonly IQueryable<ClinicLock> _lockQueryable;

        private readonly SafeList<MRInfo> _mrMonthList = new SafeList<MRInfo>();
        private readonly SafeList<BHDInfo> _bhdList = new SafeList<BHDInfo>();
        private readonly SafeList<DDInfo> _ddList = new SafeList<DDInfo>();
        private readonly SafeList<OptionExclusion> _exclusionList = new SafeList<OptionExclusion>();
        private readonly SafeList<ClinicLock> _lockList = new SafeList<ClinicLock>();
        public ClinicCacheSvc() {
            _mrMonthQueryable = _mrMonthList.AsQueryable();
            _bhdQueryable = _bhdList.AsQueryable();
            _ddQueryable = _ddList.AsQueryable();
            _exclusionQueryable = _exclusionList.AsQueryable();
            _lockQueryable = _lockList.AsQueryable();
        }

        /// <summary>
        /// Empties all five lists; the queryable fields are not rebuilt, so they keep referring to
        /// the same list objects.
        /// </summary>
        public void ClearAll() {
            _mrMonthList.Clear();
            _bhdList.Clear();
            _ddList.Clear();
            _exclusionList.Clear();
            _lockList.Clear();
        }

        public IQueryable<MRInfo> MRMonthEntities => _mrMonthQueryable;
        public IQueryable<BHDInfo> BHDEntities => _bhdQueryable;
        public IQueryable<DDInfo> DDEntities => _ddQueryable;
        public IQueryable<OptionExclusion> ExclusionEntities => _exclusionQueryable;
        public IQueryable<ClinicLock> ClinicLockEntities => _lockQueryable;

        /// <summary>
        /// Requires a positive Nengappi, the key that Update later matches on; Add does not look
        /// for an existing entry with that key, so duplicates can be stored.
        /// </summary>
        public void Add(MRInfo entity) {
            if (entity.Nengappi <= 0) throw new ArgumentNullException();
            _mrMonthList.Add(entity);
        }

        public void Add(BHDInfo entity) {
            if (entity.Nengetsu <= 0) throw new ArgumentNullException();
            _bhdList.Add(entity);
        }

        public void Add(DDInfo entity) {
            if (entity.Nengetsu <= 0) throw new ArgumentNullException();
            _ddList.Add(entity);
        }

        /// <summary>
        /// A UniKCd of zero is accepted here, while the ClinicLock overload rejects it: UniKCd 0
        /// passes, -1 throws.
        /// </summary>
        public void Add(OptionExclusion entity) {
            if (entity == null) throw new ArgumentNullException();
            if (entity.UniKCd < 0) throw new ArgumentOutOfRangeException();
            _exclusionList.Add(entity);
        }

        /// <summary>
        /// Both a positive UniKCd and a non-empty TblKB are required; a TblKB of null or "" throws.
        /// </summary>
        public void Add(ClinicLock entity) {
            if (entity == null) throw new ArgumentNullException();
            if (entity.UniKCd <= 0 || string.IsNullOrEmpty(entity.TblKB)) throw new ArgumentOutOfRangeException();
            _lockList.Add(entity);
        }

        public void Update(MRInfo entity) {
            if (entity.Nengappi <= 0) throw new ArgumentNullException();
            // Only the first entry with the same Nengappi is replaced; if none matches, oldData is
            // the default and the position check below throws instead of writing.
            var oldData = _mrMonthList.Where(m => m.Nengappi == entity.Nengappi).FirstOrDefault();
            var pos = _mrMonthList.IndexOf(oldData);
            if (pos < 0) throw new ArgumentNullException();
            _mrMonthList[pos] = entity;
        }

        public void Update(BHDInfo entity) {
            if (entity.Nengetsu <= 0) throw new ArgumentNullException();
            var oldData = _bhdList.Where(m => m.Nengetsu == entity.Nengetsu).FirstOrDefault();
            var pos = _bhdList.IndexOf(oldData);
            if (pos < 0) throw new ArgumentNullException();
            _bhdList[pos] = entity;
        }

        public void Update(DDInfo entity) {
            if (entity.Nengetsu <= 0) throw new ArgumentNullException();
            var oldData = _ddList.Where(m => m.Nengetsu == entity.Nengetsu).FirstOrDefault();
            var pos = _ddList.IndexOf(oldData);
            if (pos < 0) throw new ArgumentNullException();
            _ddList[pos] = entity;
        }
    }
}
