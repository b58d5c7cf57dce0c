using Evnevo.DSAM.ClinicEntities;
using Evnevo.DSAM.ClinicStructs;
using System.Linq;

namespace Evnevo.DSAM.ClinicWeb
{
    internal interface IClinicCacheSvc
    {
        /// <summary> ローカルキャッシュデータを破棄する。 </summary>
        void ClearAll();

        /// <summary> MRInfo 月計情報 </summary>
        IQueryable<MRInfo> MRMonthEntities { get; }

        /// <summary> BHDInfo 残高情報 </summary>
        IQueryable<BHDInfo> BHDEntities { get; }

        /// <summary> DDInfo 伝票情報 </summary>
        IQueryable<DDInfo> DDEntities { get; }


        /// <summary> 請求書除外Entities </summary>
        IQueryable<OptionExclusion> ExclusionEntities { get; }

        /// <summary> クリニックロックEntities </summary>
        IQueryable<ClinicLock> ClinicLockEntities { get; }

        //これ以降、Cache向けの操作をI/F化する

        #region Add{TableName}

        void Add(MRInfo entity);
        void Add(BHDInfo entity);
        void Add(DDInfo entity);
        void Add(OptionExclusion entity);
        void Add(ClinicLock entity);

        #endregion

        #region Update{TableName}

        void Update(MRInfo entity);
        void Update(BHDInfo entity);
        void Update(DDInfo entity);

        #endregion

    }
}
