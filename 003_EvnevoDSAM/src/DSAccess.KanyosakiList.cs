/*
 * Lists 関与先 rows for the signed-in user as a KanyosakiInfo array. It builds one IQueryable<Kanyo>
 * by stacking optional filters from findInfo: the KshCode halves, the name, the group, KnyCd, the
 * 担当 scope, the 法人個人区分 flags and the 期末 month flags. It then projects each row with a state from
 * ExclusionHelper, sorts by the chosen DispOrder and runs the query once with ToArray. Results
 * come back through out parameters, with the int return as the status. Any exception becomes 901
 * with its text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evnevo.DSAM.Entities;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Extensions;

namespace Evnevo.DSAM
{
    /// <summary>
    /// キャリア伝接続クラス
    /// </summary>
    public partial class DSAccess : IDSAccess
    {
        /// <summary>
        /// 関与先一覧を取得する
        /// </summary>
        /// <returns>結果</returns>
        public int GetKanyosakiInfoList(ref FindInfo findInfo, out KanyosakiInfo[] kanyosakiInfos, out string errorMessage)
        {
            try
            {
                // When the context is not authenticated, no query runs and 903 is returned with
                // both outputs null.
                if (!_ctx.IsAuthenticated)
                {
                    kanyosakiInfos = null;
                    errorMessage = null;
                    return 903;
                }

                var DataDuringSyncList = _ctx.Service.ExclusionEntites
                                            .Join(_ctx.Service.UserEntities, t => t.UniUCd, u => u.UniUCd, (t, u) => new { t, u })
                                            .Where(h => h.u.UserId == _ctx.UserId)
                                            .Where(h => h.t.SyncMode != SyncMode.None)
                                            .Select(h => h.t.UniKCd).ToArray();

                var kanyoQuery = _ctx.Service.KanyoEntities as IQueryable<Kanyo>;

                // The halves are copied to locals because lambdas cannot capture a ref parameter
                // such as findInfo. Null or empty halves stay as they are and add no filter.
                var KshCode1st = string.IsNullOrEmpty(findInfo.KshCode1stHalf) ? findInfo.KshCode1stHalf : findInfo.KshCode1stHalf.PadLeftSjis(4, '0');
                var KshCode2nd = string.IsNullOrEmpty(findInfo.KshCode2ndHalf) ? findInfo.KshCode2ndHalf : findInfo.KshCode2ndHalf.PadLeftSjis(4, '0');

                // Both halves give an exact match on "first-second". Only the first gives a prefix
                // match on "first-". Only the second gives a suffix match on "-second".
                if (!string.IsNullOrEmpty(KshCode1st) && !string.IsNullOrEmpty(KshCode2nd))
                {
                    kanyoQuery = kanyoQuery.Where(k => k.KshCode.Equals(KshCode1st + "-" + KshCode2nd));
                }
                else if (!string.IsNullOrEmpty(KshCode1st))
                {
                    kanyoQuery = kanyoQuery.Where(k => k.KshCode.StartsWith(KshCode1st + "-"));
                }
                else if (!string.IsNullOrEmpty(KshCode2nd))
                {
                    kanyoQuery = kanyoQuery.Where(k => k.KshCode.EndsWith("-" + KshCode2nd));
                }

                if (!string.IsNullOrEmpty(findInfo.KshName))
                {
                    // Copied to a local for the same ref-capture reason, so the name is a
                    // substring match.
                    var KshName = findInfo.KshName;
                    kanyoQuery = kanyoQuery.Where(k => k.KnyName.Contains(KshName));
                }

                // Zero or negative UniGrpCd means no group filter. Otherwise only 関与先 that have a
                // Tanto row whose user is in that group are kept.
                if (findInfo.UniGrpCd > 0)
                {
                    var grpCode = findInfo.UniGrpCd;
                    var kCodeList = _ctx.Service.TantoEntites
                        .Join(_ctx.Service.UserEntities, t => t.UniUCd, u => u.UniUCd, (t, u) => new { t, u })
                        .Where(h => h.u.UniGrpCd == grpCode)
                        .Select(h => h.t.UniKCd).ToArray();
                    // kCodeList is already an in-memory array here, so Contains tests membership
                    // against that fixed list.
                    kanyoQuery = kanyoQuery.Where(k => kCodeList.Contains(k.UniKCd));
                }
 
                if (!string.IsNullOrEmpty(findInfo.KnyCd))
                {
                    var KnyCd = findInfo.KnyCd;
                    // KnyCd is also a substring match, not an exact code match.
                    kanyoQuery = kanyoQuery.Where(k => k.KnyCd.Contains(KnyCd));
                }

                // When Tantougai is false, rows are limited to UniKCd values that have a Tanto row
                // for the current user.
                if (!findInfo.Tantougai)
                {
                    var kCodeList = _ctx.Service.TantoEntites
                        .Join(_ctx.Service.UserEntities, t => t.UniUCd, u => u.UniUCd, (t, u) => new { t, u })
                        .Where(h => h.u.UserId == _ctx.UserId)
                        .Select(h => h.t.UniKCd).ToArray();

                    if (findInfo.DispTantogaiDataDuringSync)
                    {
                        kanyoQuery = kanyoQuery.Where(k => kCodeList.Contains(k.UniKCd) || DataDuringSyncList.Contains(k.UniKCd));
                    }
                    else
                    {
                        kanyoQuery = kanyoQuery.Where(k => kCodeList.Contains(k.UniKCd));
                    }
                }


                //選択された法人個人区分を検索条件に設定
                List<HojinKojinKbn> lstKojinHoujinKbn = new List<HojinKojinKbn>();
                // Each checked flag adds its category, giving between zero and four entries.
                if (findInfo.Hojin)
                {
                    lstKojinHoujinKbn.Add(HojinKojinKbn.Hojin);
                }
                if (findInfo.Kojin)
                {
                    lstKojinHoujinKbn.Add(HojinKojinKbn.Kojin);
                }
                if (findInfo.Npo)
                {
                    lstKojinHoujinKbn.Add(HojinKojinKbn.Npo);
                }
                if (findInfo.Kaigo)
                {
                    lstKojinHoujinKbn.Add(HojinKojinKbn.Kaigo);
                }

                // With no category checked, 0 is returned and kanyosakiInfos is null, not an empty
                // array, so callers must handle null.
                if (lstKojinHoujinKbn.Count == 0)
                {
                    kanyosakiInfos = null;
                    errorMessage = null;
                    return 0;
                }

                // With all four checked, no filter is added, so rows with any HojinKojinKubun
                // value pass, including values outside these four.
                if (lstKojinHoujinKbn.Count < 4)
                {
                    HojinKojinKbn[] srchKbn = lstKojinHoujinKbn.ToArray();

                    kanyoQuery = kanyoQuery.Where(k => srchKbn.Contains(k.HojinKojinKubun));
                }

                //選択された月を検索条件に設定
                List<long> srchMonthList = new List<long>();

                // Month numbers 1 to 12 are gathered from the twelve flags, in the same way as the
                // categories.
                if (findInfo.Jan)
                {
                    srchMonthList.Add(1);
                }
                if (findInfo.Feb)
                {
                    srchMonthList.Add(2);
                }
                if (findInfo.Mar)
                {
                    srchMonthList.Add(3);
                }
                if (findInfo.Apr)
                {
                    srchMonthList.Add(4);
                }
                if (findInfo.May)
                {
                    srchMonthList.Add(5);
                }
                if (findInfo.Jun)
                {
                    srchMonthList.Add(6);
                }
                if (findInfo.Jul)
                {
                    srchMonthList.Add(7);
                }
                if (findInfo.Aug)
                {
                    srchMonthList.Add(8);
                }
                if (findInfo.Sep)
                {
                    srchMonthList.Add(9);
                }
                if (findInfo.Oct)
                {
                    srchMonthList.Add(10);
                }
                if (findInfo.Nov)
                {
                    srchMonthList.Add(11);
                }
                if (findInfo.Dec)
                {
                    srchMonthList.Add(12);
                }

                if (srchMonthList.Count == 0)
                {
                    kanyosakiInfos = null;
                    errorMessage = null;
                    return 0;
                }

                if (srchMonthList.Count < 12)
                {
                    // The month is read from the third and fourth digits from the right of
                    // KimatsuDate. For example, 1231 % 10000 = 1231, and 1231 / 100 = 12. With all
                    // twelve months checked, this filter is skipped.
                    kanyoQuery = kanyoQuery.Where(k => srchMonthList.Contains((long)((k.KimatsuDate % 10000) / 100)));
                }

                // Initialize must be called with the service before GetState is used in the
                // projection below.
                var helper = new ExclusionHelper();
                helper.Initialize(_ctx.Service);

                // Builds a lazy projection. State is computed per row for the current user, and
                // the enums are narrowed to byte and int for the output type.
                var query1 = kanyoQuery.Select(k => new KanyosakiInfo()
                {
                    UniKCd                     = k.UniKCd,
                    KnyCd                      = k.KnyCd,
                    KnyName                    = k.KnyName,
                    KshCode                    = k.KshCode,
                    KshName                    = k.KshName,
                    HojinKojinKubun            = (byte)k.HojinKojinKubun,
                    KimatsuDate                = k.KimatsuDate,
                    SchemaVersion              = k.SchemaVersion,
                    State                      = (byte)helper.GetState(_ctx.UserId, k),
                    Bikou                      = k.Bikou,
                    TabKaiRenkeiStatus         = (int)k.TabKaiRenkeiStatus,
                    TabKaiLastImportDate       = k.TabKaiLastImportDate,
                    TabKaiLastImportTime       = k.TabKaiLastImportTime,
                    MrType                     = k.MrType,
                });

                // Each order sorts first on its main key, then on the other columns in a fixed
                // tie-break order, so equal keys still sort the same way each time.
                switch (findInfo.Order.ToDispOrder())
                {
                    case DispOrder.State:
                        query1 = query1.OrderBy(k => k.State).ThenBy(k => k.KshCode).ThenBy(k => k.KnyName).ThenBy(k => k.HojinKojinKubun).ThenBy(k => k.KimatsuDate).ThenBy(k => k.SchemaVersion).ThenBy(k => k.Bikou);
                        break;
                    case DispOrder.KshCode:
                        query1 = query1.OrderBy(k => k.KshCode).ThenBy(k => k.KnyName).ThenBy(k => k.HojinKojinKubun).ThenBy(k => k.KimatsuDate).ThenBy(k => k.SchemaVersion).ThenBy(k => k.Bikou).ThenBy(k => k.State);
                        break;
                    case DispOrder.KshName:
                        query1 = query1.OrderBy(k => k.KnyName).ThenBy(k => k.KshCode).ThenBy(k => k.HojinKojinKubun).ThenBy(k => k.KimatsuDate).ThenBy(k => k.SchemaVersion).ThenBy(k => k.Bikou).ThenBy(k => k.State);
                        break;
                    case DispOrder.KimatuDate:
                        query1 = query1.OrderBy(k => k.KimatsuDate).ThenBy(k => k.KshCode).ThenBy(k => k.KnyName).ThenBy(k => k.HojinKojinKubun).ThenBy(k => k.SchemaVersion).ThenBy(k => k.Bikou).ThenBy(k => k.State);
                        break;
                    case DispOrder.KnyCd:
                        query1 = query1.OrderBy(k => k.KnyCd).ThenBy(k => k.KshCode).ThenBy(k => k.KnyName).ThenBy(k => k.HojinKojinKubun).ThenBy(k => k.KimatsuDate).ThenBy(k => k.SchemaVersion).ThenBy(k => k.Bikou).ThenBy(k => k.State);
                        break;
                    // An Order that maps to no known DispOrder returns 0 with a null array, like
                    // the empty-selection cases.
                    default:
                        kanyosakiInfos = null;
                        errorMessage = null;
                        return 0;
                }

                // The query runs only here, so every filter and the ordering are applied in one
                // execution.
                kanyosakiInfos = query1.ToArray();
                    errorMessage = null;
                    return 0;
            }
            catch (Exception e)
            {
                // Any exception from building or running the query returns 901. errorMessage holds
                // the full exception text and the array is null.
                kanyosakiInfos = null;
                errorMessage = e.ToString();
                return 901;
            }
        }
    }
}
