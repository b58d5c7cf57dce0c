/*
 * Keeps an in-memory cache of eight kinds of master records, each stored in its own SafeList and
 * exposed through a read-only property as an IQueryable that is built once over that list. Callers
 * fill the cache through the Add overloads, which reject null and out-of-range key values before
 * appending, and they query it through the properties. ClearAll empties the lists in place without
 * replacing them, so each property keeps returning a query bound to the same list. Add does no
 * duplicate check, so adding the same record twice stores it twice.
 */
using System.Linq;
using System;
using System.ServiceModel;
using Evnevo.DSAM.Entities;
using Evnevo.DSAM.ClinicEntities;

namespace Evnevo.DSAM
{
    /// <summary>
    /// 登録されたキャッシュの管理を行うクラス
    /// </summary>
    class MasterCacheService : IMasterCacheService
    {
        /// <summary>
        /// 検査除外キャッシュ：一時データ
        /// </summary>
        public IQueryable<Exclusion> ExclusionEntites
        {
            get { return _exclusionQueryable; }
        }
        /// <summary>
        /// Set only in the constructor and never reassigned, so this queryable stays bound to
        /// _exclusionList for the life of the service; queries built on it read that list when they
        /// are enumerated.
        /// </summary>
        private readonly IQueryable<Exclusion> _exclusionQueryable;
        private readonly SafeList<Exclusion> _exclusionList = new SafeList<Exclusion>();

        /// <summary>
        /// オプション除外キャッシュ：一時データ
        /// </summary>
        public IQueryable<OptionExclusion> OptionExclusionEntities
        {
            get { return _OptionexclusionQueryable; }
        }
        private readonly IQueryable<OptionExclusion> _OptionexclusionQueryable;
        private readonly SafeList<OptionExclusion> _OptionexclusionList = new SafeList<OptionExclusion>();

        /// <summary>
        /// 検査群、オプション群キャッシュ：一時データ(クライアント保存対象外)
        /// </summary>
        public IQueryable<Group> GroupEntites
        {
            get { return _groupQueryable; }
        }
        private readonly IQueryable<Group> _groupQueryable;
        private readonly SafeList<Group> _groupList = new SafeList<Group>();

        /// <summary>
        /// 健康診査キャッシュ：一時データ
        /// </summary>
        public IQueryable<Kanyo> KanyoEntities
        {
            get { return _kanyoQueryable; }
        }
        private readonly IQueryable<Kanyo> _kanyoQueryable;
        private readonly SafeList<Kanyo> _kanyoList = new SafeList<Kanyo>();

        /// <summary>
        /// オプション健康診査キャッシュ：一時データ
        /// </summary>
        public IQueryable<OptionKanyo> OptionKanyoEntities
        {
            get { return _OptionkanyoQueryable; }
        }
        private readonly IQueryable<OptionKanyo> _OptionkanyoQueryable;
        private readonly SafeList<OptionKanyo> _OptionkanyoList = new SafeList<OptionKanyo>();

        /// <summary>
        /// 健康診査・ユーザキャッシュ：一時データ
        /// </summary>
        public IQueryable<KanyoUser> KanyoUserEntities
        {
            get { return _kanyoUserQueryable; }
        }
        private readonly IQueryable<KanyoUser> _kanyoUserQueryable;
        private readonly SafeList<KanyoUser> _kanyoUserList = new SafeList<KanyoUser>();

        /// <summary>
        /// 担当者マスタ
        /// </summary>
        public IQueryable<Tanto> TantoEntites
        {
            get { return _tantoQueryable; }
        }
        private readonly IQueryable<Tanto> _tantoQueryable;
        private readonly SafeList<Tanto> _tantoList = new SafeList<Tanto>();

        /// <summary>
        /// ユーザ情報
        /// </summary>
        public IQueryable<User> UserEntities
        {
            get { return _userQueryable; }
        }
        private readonly IQueryable<User> _userQueryable;
        private readonly SafeList<User> _userList = new SafeList<User>();


        /// <summary>
        /// 実体化エンティティのリストを作成する。
        /// </summary>
        public MasterCacheService()
        {
            // Each readonly queryable must be created here from its matching list, because the
            // fields cannot be assigned anywhere else and the properties would otherwise return
            // null.
            _exclusionQueryable = _exclusionList.AsQueryable();
            _OptionexclusionQueryable = _OptionexclusionList.AsQueryable();
            _groupQueryable = _groupList.AsQueryable();
            _kanyoQueryable = _kanyoList.AsQueryable();
            _OptionkanyoQueryable = _OptionkanyoList.AsQueryable();
            _kanyoUserQueryable = _kanyoUserList.AsQueryable();
            _tantoQueryable = _tantoList.AsQueryable();
            _userQueryable = _userList.AsQueryable();


        }

        /// <summary>
        /// マスタクラスのデータをクリアする
        /// </summary>
        public void ClearAll()
        {
            // Clearing in place, rather than assigning new lists, keeps the queryables built in
            // the constructor pointing at the lists that later Add calls fill.
            _exclusionList.Clear();
            _OptionexclusionList.Clear();
            _groupList.Clear();
            _kanyoList.Clear();
            _OptionkanyoList.Clear();
            _kanyoUserList.Clear();
            _tantoList.Clear();
            _userList.Clear();

        }



        #region 追加系
        /// <summary>
        /// データ追加用
        /// </summary>
        /// <param name="entity">追加するエンティティ</param>
        public void Add(Exclusion entity)
        {
            if (entity == null)
                throw new ArgumentNullException();
            // Because && binds tighter than ||, this rejects a UniKCd of 0 or below, or a UniUCd
            // of 0 or below other than -1. For example, UniKCd 5 with UniUCd -1 is accepted, while
            // UniKCd 5 with UniUCd 0 or -2 is rejected.
            if (entity.UniKCd <= 0 || entity.UniUCd <= 0 && entity.UniUCd != -1)
                throw new System.ArgumentOutOfRangeException();
           
            _exclusionList.Add(entity);
        }

        /// <summary>
        /// Uses the same validation as the Exclusion overload, so a UniUCd of -1 is accepted here
        /// too.
        /// </summary>
        public void Add(OptionExclusion entity)
        {
            if (entity == null)
                throw new ArgumentNullException();
            if (entity.UniKCd <= 0 || entity.UniUCd <= 0 && entity.UniUCd != -1)
                throw new System.ArgumentOutOfRangeException();

            _OptionexclusionList.Add(entity);
        }

        public void Add(Group entity)
        {
            if (entity == null)
                throw new ArgumentNullException();
            // A group needs a positive UniGrpCd; 0 or a negative value throws before anything is
            // stored.
            if (entity.UniGrpCd <= 0)
                throw new System.ArgumentOutOfRangeException();
            _groupList.Add(entity);
        }

        public void Add(Kanyo entity)
        {
            if (entity == null)
                throw new ArgumentNullException();
            // Only UniKCd is checked for this entity and it must be at least 1.
            if (entity.UniKCd <= 0)
                throw new System.ArgumentOutOfRangeException();
            _kanyoList.Add(entity);
        }

        public void Add(OptionKanyo entity)
        {
            if (entity == null)
                throw new ArgumentNullException();

            // Only null is rejected for this entity type; any field values are stored as given.
            _OptionkanyoList.Add(entity);
        }

        public void Add(KanyoUser entity)
        {
            if (entity == null)
                throw new ArgumentNullException();
            // The range check uses UniRCd, unlike the other overloads, and requires it to be at
            // least 1.
            if (entity.UniRCd <= 0)
                throw new System.ArgumentOutOfRangeException();
            _kanyoUserList.Add(entity);
        }

        public void Add(Tanto entity)
        {
            if (entity == null)
                throw new ArgumentNullException();
            // Both codes must be positive. Unlike the exclusion overloads, a UniUCd of -1 is
            // rejected here.
            if ( entity.UniUCd <= 0 || entity.UniKCd <= 0)
                throw new System.ArgumentOutOfRangeException();
            _tantoList.Add(entity);
        }

        public void Add(User entity)
        {
            if (entity == null)
                throw new ArgumentNullException();
            // A User is accepted only with a UniUCd of 1 or more; a rejected entity leaves
            // _userList unchanged because the throw happens before the append.
            if (entity.UniUCd <= 0)
                throw new System.ArgumentOutOfRangeException();
            _userList.Add(entity);

        }

        #endregion

    }
}
