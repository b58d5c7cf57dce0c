/*
 * Builds an in-memory lookup of exclusion-lock entries from the master cache and answers what
 * state a record is in for a given user. Initialize or OptionInitialize must run first: each one
 * replaces the shared _exclusionInfos lookup, which is keyed by UniKCd, and every other method
 * throws InvalidOperationException while it is still null. GetState and OptionGetState read the
 * entries for one key, pick the first entry that belongs to the caller, and map its SyncMode onto
 * a State value. GetExclusionInfos hands out the raw entries for a key.
 */
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Entities;
using Evnevo.DSAM.ClinicEntities;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Evnevo.DSAM
{
    /// <summary>
    /// 排他制御クラス
    /// </summary>
    internal class ExclusionHelper
    {
        /// <summary>
        /// Entries grouped by UniKCd, where one key can hold several entries, one per joined user
        /// row. It stays null until one of the initialize methods has run.
        /// </summary>
        private ILookup<long, ExclusionInfo> _exclusionInfos;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="service">マスターCACHEサービス</param>
        public void Initialize(IMasterCacheService service)
        {
            if (service == null)
            {
                throw new ArgumentNullException("service");
            }

            // Exclusion rows joined to UserEntities on UniUCd; a row with no matching user drops
            // out of this inner join.
            var infos1 =
                from e in service.ExclusionEntites
                join u in service.UserEntities on e.UniUCd equals u.UniUCd
                select new
                {
                    UniKCd = e.UniKCd,
                    ExclusionInfo = new ExclusionInfo()
                    {
                        UserId = u.UserId,
                        UserName = u.UserName,
                        SyncMode = (int)e.SyncMode,
                        StartDate = e.StartDateNum,
                        StartTime = e.StartTimeNum,
                        UploadStatus = e.UploadStatus,
                        PcName = e.PcName
                    }
                };

            // The same rows joined to KanyoUserEntities on UniRCd, with the ID and name taken from
            // RyshId and RyshName. A row that matches in both joins appears twice under its key.
            var infos2 =
                from e in service.ExclusionEntites
                join u in service.KanyoUserEntities on e.UniRCd equals u.UniRCd
                select new
                {
                    UniKCd = e.UniKCd,
                    ExclusionInfo = new ExclusionInfo()
                    {
                        UserId = u.RyshId,
                        UserName = u.RyshName,
                        SyncMode = (int)e.SyncMode,
                        StartDate = e.StartDateNum,
                        StartTime = e.StartTimeNum,
                        UploadStatus = e.UploadStatus,
                        PcName = e.PcName
                    }
                };

            // ToLookup runs both queries now, so the lookup holds copies of the values as they are
            // at this call. Later cache changes are not seen until an initialize method runs
            // again.
            this._exclusionInfos = infos1.Concat(infos2).ToLookup(a => a.UniKCd, a => a.ExclusionInfo);
        }

        /// <summary>
        /// 状態判定を取得します。
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <param name="kanyo">対象観察</param>
        /// <returns>状態</returns>
        public State GetState(string userId, Kanyo kanyo)
        {
            if (this._exclusionInfos == null)
            {
                throw new InvalidOperationException("Initializeが呼ばれていない");
            }

            // A missing user or a null record gives None before the lookup is consulted.
            if (string.IsNullOrEmpty(userId) || kanyo == null)
            {
                return State.None;
            }

            // RegistryData equal to 1 returns NonRegistered before any lock check; OptionGetState
            // has no such step.
            if (kanyo.RegistryData == 1)
            {
                return State.NonRegistered;
            }

            // A key with no entries is reported as Exist.
            if (!this._exclusionInfos.Contains(kanyo.UniKCd))
            {
                return State.Exist;
            }

            var infos = this._exclusionInfos[kanyo.UniKCd].ToArray();
            if (infos.Length == 0)
            {
                return State.Exist;
            }
            
            // Only the first entry whose UserId equals userId decides the result; entries of other
            // users on the same key are not examined further.
            var exclusionInfo = infos.FirstOrDefault(e => e.UserId == userId);
            // 現在使用中チェック
            if (string.IsNullOrEmpty(exclusionInfo.UserId))
            {
                return State.Used;
            }
            
            // Any SyncMode other than the three listed falls through to Exist below.
            switch (exclusionInfo.SyncMode)
            {
                // 修正・予約追加
                case (int)SyncMode.Updating:
                    return State.Update;
                // 登録
                case (int)SyncMode.Stored:
                    return State.Add;
                // 照会
                case (int)SyncMode.Read:
                    return State.Read;
            }
            
            return State.Exist;
        }

        /// <summary>
        /// 状態判定を取得します。
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <param name="kanyo">対象観察</param>
        /// <returns>状態</returns>
        public State OptionGetState(string userId, OptionKanyo kanyo)
        {
            if (this._exclusionInfos == null)
            {
                throw new InvalidOperationException("Initializeが呼ばれていない");
            }

            // Same steps as GetState, but without the RegistryData check. It works against
            // whichever lookup the last initialize call built.
            if (string.IsNullOrEmpty(userId) || kanyo == null)
            {
                return State.None;
            }

            if (!this._exclusionInfos.Contains(kanyo.UniKCd))
            {
                return State.Exist;
            }

            var infos = this._exclusionInfos[kanyo.UniKCd].ToArray();
            if (infos.Length == 0)
            {
                return State.Exist;
            }
            
            var exclusionInfo = infos.FirstOrDefault(e => e.UserId == userId);
            // 現在使用中チェック
            if (string.IsNullOrEmpty(exclusionInfo.UserId))
            {
                return State.Used;
            }
            
            switch (exclusionInfo.SyncMode)
            {
                // 修正・予約追加
                case (int)SyncMode.Updating:
                    return State.Update;
                // 登録
                case (int)SyncMode.Stored:
                    return State.Add;
                // 照会
                case (int)SyncMode.Read:
                    return State.Read;
            }
            
            return State.Exist;
        }

        /// <summary>
        /// 排他制御情報を取得します。
        /// </summary>
        /// <param name="uniKCd">UniKCd</param>
        public IEnumerable<ExclusionInfo> GetExclusionInfos(long uniKCd)
        {
            if (this._exclusionInfos == null)
            {
                throw new InvalidOperationException("Initializeが呼ばれていない");
            }

            if (!this._exclusionInfos.Contains(uniKCd))
            {
                // The lookup indexer would yield an empty sequence for an unknown key, but this
                // method returns null instead, so callers must check for null.
                return null;
            }

            // Returns the lookup's own grouping for the key.
            return this._exclusionInfos[uniKCd];
        }

        /// <summary>
        /// Builds the lookup from OptionExclusionEntities, filtered to one ProductCd, and replaces
        /// whatever Initialize or an earlier call stored.
        /// </summary>
        public void OptionInitialize(IMasterCacheService service, string product)
        {
            if (service == null)
            {
                throw new ArgumentNullException("service");
            }

            // StartTime's string form is split into two parts: the first eight characters become
            // StartDate and the rest become StartTime. For example, 12345678901234 gives 12345678
            // and 901234. A string shorter than eight characters makes Substring throw, and
            // int.Parse drops any leading zero in the tail.
            var infos1 =
                from e in service.OptionExclusionEntities
				where e.ProductCd == product
                join u in service.UserEntities on e.UniUCd equals u.UniUCd
                select new
                {
                    UniKCd = e.UniKCd,
                    ExclusionInfo = new ExclusionInfo()
                    {
                        UserId = u.UserId,
                        UserName = u.UserName,
                        SyncMode = (int)e.SyncMode,
                        StartDate = int.Parse(e.StartTime.ToString().Substring(0, 8)),
                        StartTime = int.Parse(e.StartTime.ToString().Substring(8))
                    }
                };

            // This join matches e.UniUCd against u.UniRCd. Neither query in this method sets
            // UploadStatus or PcName.
            var infos2 =
                from e in service.OptionExclusionEntities
				where e.ProductCd == product
                join u in service.KanyoUserEntities on e.UniUCd equals u.UniRCd
                select new
                {
                    UniKCd = e.UniKCd,
                    ExclusionInfo = new ExclusionInfo()
                    {
                        UserId = u.RyshId,
                        UserName = u.RyshName,
                        SyncMode = (int)e.SyncMode,
                        StartDate = int.Parse(e.StartTime.ToString().Substring(0, 8)),
                        StartTime = int.Parse(e.StartTime.ToString().Substring(8))
                    }
                };

            // The deferred queries run here. If parsing fails in any row, the exception leaves
            // OptionInitialize before the assignment, so the previous lookup stays in place.
            this._exclusionInfos = infos1.Concat(infos2).ToLookup(a => a.UniKCd, a => a.ExclusionInfo);
        }
	}
}
