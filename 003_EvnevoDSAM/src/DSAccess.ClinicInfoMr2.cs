/*
 * Keeps a patient's clinic records in the in-memory cache _ctx.ClinicCacheMr2 between loading and
 * saving. The MAGet methods each load every stored model of one category from the folder that
 * FileMgr.GetCommonPath gives for the patient UID and _ctx.AccSymbol. They convert those models to
 * info values, pick the requested day or month and return it, and add it to the cache unless an
 * entry with the same key is already there. The MAUpdate methods hand a changed value to the cache
 * only. MASaveClinicDataMr2 reloads the stored models, copies the account data number, lock flag
 * and slip serial numbers from each cached entity onto the matching model, and saves every model
 * of that category, so cached edits reach storage only when it is called.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Evnevo.DSAM.ClinicModels;
using Evnevo.DSAM.ClinicStructs;
using Evnevo.DSAM.Mgrs;
using Evnevo.DSAM.Extensions;

namespace Evnevo.DSAM
{
    public partial class DSAccess : IDSAccess
    {
        #region IDSAccess Methods

        /// <summary>
        /// メモリ内に保持した患者医事基礎データを、指定の病医院データフォルダ内にある保存先にコミット保存します。
        /// </summary>
        /// <param name="UniKCd">患者UID</param>
        /// <param name="errorMessage">返り値が0以外の場合、エラーメッセージをセットします。</param>
        /// <returns>0:¥(正常終了)、901:¥(例外発生)</returns>
        public int MASaveClinicDataMr2(long UniKCd, out String errorMessage)
        {
            // errorMessage stays null on the success path; only the catch block fills it.
            errorMessage = null;

            try
            {
                //保存先パス取得
                FileMgr acFileMgr = new FileMgr();
                // Every category below is loaded from and saved to this one folder, built from the
                // patient UID and the current account symbol. It is the same folder the MAGet
                // methods read, so saved data is what they load next.
                string toFilePath = acFileMgr.GetCommonPath(UniKCd, _ctx.AccSymbol);

                #region MR取得データを保存
                //MR取得データを保存
                if (_ctx.ClinicCacheMr2.MRMonthEntities != null && _ctx.ClinicCacheMr2.MRMonthEntities.Count() > 0)
                {
                    //MRモデル作成
                    MRModelMr2 model = new MRModelMr2();
                    //MRModel用リスト
                    ObservableCollection<MRModelMr2> oModels = new ObservableCollection<MRModelMr2>();
                    // This block runs only when the cache holds MR entities; with none cached, the
                    // stored MR data is neither loaded nor rewritten.
                    model.SetXmlFolderPath(toFilePath);
                    // The whole stored set is loaded so that SaveAll can write it back complete,
                    // with only the matched entries changed.
                    model.LoadAll(out oModels);

                    //該当コマに会計データ番号、ロック、伝票番号を設定
                    foreach (var mrinfo in _ctx.ClinicCacheMr2.MRMonthEntities)
                    {
                        DateTime dtMRHead;
                        // Each MR model stands for a month: its ID is compared with Nengappi
                        // divided by 100, which drops the last two digits, e.g. Nengappi 12345678
                        // looks up ID 123456.
                        MRModelMr2 libItem = oModels.FirstOrDefault(m => m.ID == mrinfo.Nengappi / 100);
                        int IndexMR = oModels.IndexOf(libItem);

                        // A negative index means no stored month matched this cached entity, so it
                        // is skipped and no new model is created for it.
                        if (IndexMR >= 0)
                        {
                            libItem.SetXmlFolderPath(toFilePath);
                            // Within the month, the koma for the day is found by exact equality of
                            // Koma.Date with the converted Nengappi.
                            dtMRHead = mrinfo.Nengappi.ToDateTime();
                            KomaModelMr2 libKomaItme = libItem.Koma.Where(K => K.Date == dtMRHead).FirstOrDefault();
                            int IndexKM = libItem.Koma.IndexOf(libKomaItme);

                            // A negative index means the month has no koma for that day, and
                            // nothing from this entity is copied.
                            if (IndexKM >= 0)
                            {
                                // Only the account data number, the lock flag and the slip serial
                                // numbers are copied from the cache; other fields of the cached
                                // entity do not reach the saved model.
                                libKomaItme.IAccDataNo = mrinfo.TorikomiIAccDataNo;
                                // MeisaiLock is a numeric flag: 1 sets Lock, and any other value,
                                // 0 included, clears it.
                                libKomaItme.Lock  = mrinfo.MeisaiLock == 1;

                                // In the MR block, a null or empty serial number array leaves the
                                // koma's existing DenSerNoList as it is; the other categories
                                // clear their list first.
                                if (mrinfo.TorikomiDenSerNo != null && mrinfo.TorikomiDenSerNo.Length > 0 )
                                {
                                    // The list is replaced, not merged: it is cleared, then
                                    // refilled with the nonzero numbers only, so zeros act as
                                    // empty slots and are dropped, e.g. {5, 0, 7} stores 5 and 7.
                                    libKomaItme.DenSerNoList.Clear();
                                    foreach (int targetItem in mrinfo.TorikomiDenSerNo.Where(a => a != 0))
                                    {
                                        libKomaItme.DenSerNoList.Add(targetItem);
                                    }

                                    // The changed koma and month are put back at the indexes found
                                    // above, before the full set is saved.
                                    libItem.Koma[IndexKM] = libKomaItme;
                                    oModels[IndexMR] = libItem;
                                }
                            }
                        }
                    }

                    // SaveAll writes the complete loaded set, including months that no cached
                    // entity touched.
                    model.SaveAll(oModels);
                }
                #endregion

                #region BHD取得データを保存
                // The BHD block merges cached month entities into the stored models that match by
                // date, then saves the full set; it runs only when the BHD cache list has entries.
                if (_ctx.ClinicCacheMr2.BHDEntities != null && _ctx.ClinicCacheMr2.BHDEntities.Count() > 0)
                {
                    BHDModelMr2 model = new BHDModelMr2();
                    ObservableCollection<BHDModelMr2> oModels = new ObservableCollection<BHDModelMr2>();

                    model.SetXmlFolderPath(toFilePath);
                    // As with MR, the full set is loaded so nothing unmatched is lost when it is
                    // written back.
                    model.LoadAll(out oModels);

                    foreach (var bhdinfo in _ctx.ClinicCacheMr2.BHDEntities)
                    {
                        // Nengetsu is converted with ToDateTime inside the predicate, once per
                        // model compared, and matching needs exact Date equality.
                        BHDModelMr2 libItem = oModels.FirstOrDefault(b => b.Date == bhdinfo.Nengetsu.ToDateTime());
                        int Index = oModels.IndexOf(libItem);
                        // A negative index means no stored model has this month; the entity is
                        // skipped.
                        if (Index >= 0)
                        {
                            // Here DenSerNoList is always cleared first, so a null
                            // TorikomiDenSerNo leaves the model with an empty list, and zeros are
                            // again dropped.
                            libItem.DenSerNoList.Clear();
                            if (bhdinfo.TorikomiDenSerNo != null)
                            {
                                foreach(int targetItem in bhdinfo.TorikomiDenSerNo.Where(a => a != 0))
                                {
                                    libItem.DenSerNoList.Add(targetItem);
                                }
                            }

                            // The account data number and the lock flag (MeisaiLock 1 gives true)
                            // are set whether or not serial numbers were supplied.
                            libItem.IAccDataNo = bhdinfo.TorikomiIAccDataNo;
                            libItem.Lock = bhdinfo.MeisaiLock == 1;
                            oModels[Index] = libItem;
                        }
                    }

                    // Each category is saved before the next is processed, so an exception in a
                    // later block returns 901 after the earlier SaveAll calls have already run.
                    model.SaveAll(oModels);
                }
                #endregion

                #region DD取得データを保存
                // DD entities are merged the same way as BHD: matched by converted Nengetsu,
                // serial list cleared and refilled with nonzero values, number and lock copied.
                if (_ctx.ClinicCacheMr2.DDEntities != null && _ctx.ClinicCacheMr2.DDEntities.Count() > 0)
                {
                    DDModelMr2 model = new DDModelMr2();
                    ObservableCollection<DDModelMr2> oModels = new ObservableCollection<DDModelMr2>();

                    model.SetXmlFolderPath(toFilePath);
                    model.LoadAll(out oModels);

                    foreach (var ddinfo in _ctx.ClinicCacheMr2.DDEntities)
                    {
                        DDModelMr2 libItem = oModels.FirstOrDefault(b => b.Date == ddinfo.Nengetsu.ToDateTime());
                        int Index = oModels.IndexOf(libItem);
                        if (Index >= 0)
                        {
                            // Clearing comes before the null check, so an entity without serial
                            // numbers empties the stored list.
                            libItem.DenSerNoList.Clear();
                            if (ddinfo.TorikomiDenSerNo != null)
                            {
                                foreach (int targetItem in ddinfo.TorikomiDenSerNo.Where(a => a != 0))
                                {
                                    libItem.DenSerNoList.Add(targetItem);
                                }
                            }

                            libItem.IAccDataNo = ddinfo.TorikomiIAccDataNo;
                            libItem.Lock = ddinfo.MeisaiLock == 1;
                            oModels[Index] = libItem;
                        }
                    }

                    // The complete DD set is written back, touched or not.
                    model.SaveAll(oModels);
                }
                #endregion

                #region SK取得データを保存
                // SK entities follow the same month-matching merge as BHD and DD.
                if (_ctx.ClinicCacheMr2.SKEntities != null && _ctx.ClinicCacheMr2.SKEntities.Count() > 0)
                {
                    SKModelMr2 model = new SKModelMr2();
                    ObservableCollection<SKModelMr2> oModels = new ObservableCollection<SKModelMr2>();

                    model.SetXmlFolderPath(toFilePath);
                    model.LoadAll(out oModels);

                    foreach (var skinfo in _ctx.ClinicCacheMr2.SKEntities)
                    {
                        SKModelMr2 libItem = oModels.FirstOrDefault(b => b.Date == skinfo.Nengetsu.ToDateTime());
                        int Index = oModels.IndexOf(libItem);
                        if (Index >= 0)
                        {
                            // As in BHD and DD, the list is emptied even when the cached array is
                            // null.
                            libItem.DenSerNoList.Clear();
                            if (skinfo.TorikomiDenSerNo != null)
                            {
                                foreach (int targetItem in skinfo.TorikomiDenSerNo.Where(a => a != 0))
                                {
                                    libItem.DenSerNoList.Add(targetItem);
                                }
                            }

                            libItem.IAccDataNo = skinfo.TorikomiIAccDataNo;
                            libItem.Lock = skinfo.MeisaiLock == 1;
                        }
                    }

                    // The full SK set is saved after the merge.
                    model.SaveAll(oModels);
                }
                #endregion

                #region SS取得データを保存
                // SS entities follow the same month-matching merge; this is the last category, so
                // a failure here comes after all earlier saves.
                if (_ctx.ClinicCacheMr2.SSEntities != null && _ctx.ClinicCacheMr2.SSEntities.Count() > 0)
                {
                    SSModelMr2 model = new SSModelMr2();
                    ObservableCollection<SSModelMr2> oModels = new ObservableCollection<SSModelMr2>();

                    model.SetXmlFolderPath(toFilePath);
                    model.LoadAll(out oModels);

                    foreach (var ssinfo in _ctx.ClinicCacheMr2.SSEntities)
                    {
                        SSModelMr2 libItem = oModels.FirstOrDefault(b => b.Date == ssinfo.Nengetsu.ToDateTime());
                        int Index = oModels.IndexOf(libItem);
                        if (Index >= 0)
                        {
                            // Clearing before the null check again leaves an empty list for a null
                            // array.
                            libItem.DenSerNoList.Clear();
                            if (ssinfo.TorikomiDenSerNo != null)
                            {
                                foreach (int targetItem in ssinfo.TorikomiDenSerNo.Where(a => a != 0))
                                {
                                    libItem.DenSerNoList.Add(targetItem);
                                }
                            }

                            libItem.IAccDataNo = ssinfo.TorikomiIAccDataNo;
                            libItem.Lock = ssinfo.MeisaiLock == 1;
                        }
                    }

                    // The full SS set is saved after the merge.
                    model.SaveAll(oModels);
                }
                #endregion

                // 0 is returned even when every cache list was empty and nothing was saved, and
                // when no cached entity matched any stored model.
                return 0;
            }
            catch (Exception ex)
            {
                // ToString returns the exception type, message and stack trace, and all of it is
                // passed back in errorMessage.
                errorMessage = ex.ToString();
                return 901;
            }
        }

        /// <summary>
        /// 指定の医事会計環境から、指定の年月日を含む診療データを取得します。取得結果はメモリ上に一時保持されます。
        /// </summary>
        /// <param name="UniKCd">患者UID</param>
        /// <param name="SDate">取得対象の診療年月日の開始日</param>
        /// <param name="EDate">取得対象の診療年月日の終了日</param>
        /// <param name="MRInfos">返り値が0の場合、指定期間の診療データ情報配列</param>
        /// <param name="errorMessage">返り値が0以外の場合、エラーメッセージをセットします。</param>
        /// <returns>0:¥(正常終了)、901:¥(例外発生)、903:¥(未認証)、905:¥(取得データなし)</returns>
        public int MAGetMRInfoListMr2(long UniKCd, int SDate, int EDate, out MRInfoMr2[] MRInfos, out String errorMessage)
        {
            errorMessage = null;
            // MRInfos starts as null, so every non-zero return leaves it null.
            MRInfos = null;

            try
            {
                // Authentication is checked before any file access; an unauthenticated call
                // returns 903 with both outputs null.
                if(!_ctx.IsAuthenticated)
                {
                    MRInfos = null;
                    errorMessage = null;
                    return 903;
                }

                FileMgr acFileMgr = new FileMgr();
                // Same folder as MASaveClinicDataMr2, so data it saved is what is read back here.
                string toFilePath = acFileMgr.GetCommonPath(UniKCd, _ctx.AccSymbol);

                //MRモデル作成
                MRModelMr2 model = new MRModelMr2();
                ObservableCollection<MRModelMr2> oModels = new ObservableCollection<MRModelMr2>();
                model.SetXmlFolderPath(toFilePath);
                // A failed load is reported as 905, not 901, and errorMessage stays null.
                if (!model.LoadAll(out oModels))
                {
                    return 905;
                }
                // A load that succeeds but finds no models is also 905.
                if(oModels.Count() == 0)
                {
                    return 905;
                }

                // ToMRInfoList turns the loaded models into the info values that are both returned
                // and cached.
                MRInfoMr2[] items = model.ToMRInfoList(oModels);

                //開始日と終了日が指定されている場合は区間で絞り込む
                if (SDate > 0 && EDate > 0)
                {
                    // The range filter applies only when both SDate and EDate are positive and
                    // includes both ends, e.g. SDate 10 and EDate 20 keep Nengappi 10 through 20;
                    // if either is 0 or negative, every converted item is kept.
                    items =
                        items.Where(m => m.Nengappi >= SDate && m.Nengappi <= EDate).ToArray();
                }

                // An empty result after filtering gives 905 with MRInfos null.
                if(items.Length == 0)
                {
                    MRInfos = null;
                    return 905;
                }
                else
                {
                    // MRInfos is set before caching; if caching throws, the catch resets it to
                    // null and returns 901.
                    MRInfos = items;
                }

                foreach (MRInfoMr2 mrInfo in items)
                {
                    // An item is added only if no cached MR entity has the same Nengappi, so a
                    // value already in memory, including one changed through MAUpdateMRInfoMr2, is
                    // kept rather than replaced by the freshly loaded one.
                    if (!_ctx.ClinicCacheMr2.MRMonthEntities.Any(m => m.Nengappi == mrInfo.Nengappi))
                    {
                        _ctx.ClinicCacheMr2.Add(mrInfo);
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                MRInfos = null;
                errorMessage = ex.ToString();
                return 901;
            }
        }

        /// <summary>
        /// 指定の保険診療会計環境から、診療データを取得します。
        /// </summary>
        /// <param name="UniKCd">患者UID</param>
        /// <param name="Date">取得対象の診療年月日</param>
        /// <param name="MRInfo">返り値が0の場合、指定した診療データ情報</param>
        /// <param name="errorMessage">返り値が0以外の場合、エラーメッセージをセットします。</param>
        /// <returns>0:¥(正常終了)、901:¥(例外発生)、903:¥(未認証)、905:¥(取得データなし)</returns>
        public int MAGetMRInfoMr2(long UniKCd, int Date, out MRInfoMr2 MRInfo, out String errorMessage)
        {
            errorMessage = null;

            try
            {
                // MRInfo is set to default first so that each early return leaves a defined value
                // in it.
                MRInfo = default;
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                ObservableCollection<MRModelMr2> oModels = new ObservableCollection<MRModelMr2>();
                MRModelMr2 oModel = new MRModelMr2();

                FileMgr acFileMgr = new FileMgr();
                string toFilePath = acFileMgr.GetCommonPath(UniKCd, _ctx.AccSymbol);

                oModel.SetXmlFolderPath(toFilePath);
                // A failed load and an empty load both give 905 with errorMessage null.
                if (!oModel.LoadAll(out oModels))
                {
                    return 905;
                }
                if (oModels.Count() == 0)
                {
                    return 905;
                }

                MRInfoMr2[] items = oModel.ToMRInfoList(oModels);
                // Only the first item whose Nengappi equals Date is taken; later duplicates are
                // ignored.
                MRInfoMr2 chkMR =
                    items.Where(m => m.Nengappi == Date).FirstOrDefault();

                // When nothing matches, FirstOrDefault yields the default value, whose Nengappi is
                // 0, and that zero key is the not-found test leading to 905.
                if(chkMR.Nengappi == 0)
                {
                    return 905;
                }
                else
                {
                    MRInfo = chkMR;
                }

                // Cached under the same rule as the list method: added only if no cached entity
                // has this Nengappi.
                if (!_ctx.ClinicCacheMr2.MRMonthEntities.Any(m => m.Nengappi == chkMR.Nengappi))
                {
                    _ctx.ClinicCacheMr2.Add(chkMR);
                }

                return 0;
            }
            catch (Exception ex)
            {
                MRInfo = default;
                errorMessage = ex.ToString();
                return 901;
            }
        }

        /// <summary>
        /// メモリ保持されている診療データを対象に、診療データを更新します。
        /// </summary>
        /// <param name="UniKCd">患者UID</param>
        /// <param name="MRInfo">更新後のMRInfo</param>
        /// <param name="errorMessage">返り値が0以外の場合、エラーメッセージをセットします。</param>
        /// <returns>0:¥(正常終了)、901:¥(例外発生)、903:¥(未認証)</returns>
        public int MAUpdateMRInfoMr2(long UniKCd, ref MRInfoMr2 MRInfo, out String errorMessage)
        {
            errorMessage = null;

            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                // Only the cache changes here; storage is written later by MASaveClinicDataMr2,
                // which carries over just the account data number, lock flag and serial numbers.
                _ctx.ClinicCacheMr2.Update(MRInfo);

                return 0;
            }
            catch (Exception ex)
            {
                // Because MRInfo is passed by ref, an exception resets the caller's variable to
                // default, discarding the value passed in.
                MRInfo = default;
                errorMessage = ex.ToString();
                return 901;
            }
        }

        /// <summary>
        /// 指定の医事会計環境から、「指定した診療年月日に関連付いている保険診療データ及び行為明細の診療行為区分毎の集計データ」を取得します。
        /// </summary>
        /// <param name="UniKCd">患者UID</param>
        /// <param name="Nengetsu">取得対象の診療年月</param>
        /// <param name="BHDInfo">返り値が0の場合、医科診療行為区分毎集計情報</param>
        /// <param name="errorMessage">返り値が0以外の場合、エラーメッセージをセットします。</param>
        /// <returns>0:¥(正常終了)、901:¥(例外発生)、903:¥(未認証)、905:¥(取得データなし)</returns>
        public int MAGetBHDInfoMr2(long UniKCd, int Nengetsu, out BHDInfoMr2 BHDInfo, out String errorMessage)
        {
            errorMessage = null;

            try
            {
                // BHDInfo gets its default value before the checks, so every non-zero return hands
                // back that default.
                BHDInfo = default;
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                ObservableCollection<BHDModelMr2> oModels = new ObservableCollection<BHDModelMr2>();
                BHDModelMr2 oModel = new BHDModelMr2();

                FileMgr acFileMgr = new FileMgr();
                string toFilePath = acFileMgr.GetCommonPath(UniKCd, _ctx.AccSymbol);

                oModel.SetXmlFolderPath(toFilePath);
                // A failed or empty load gives 905 without an error message.
                if (!oModel.LoadAll(out oModels))
                {
                    return 905;
                }
                if (oModels.Count() == 0)
                {
                    return 905;
                }

                BHDInfoMr2[] items = oModel.ToBHDInfoList(oModels);
                // The match is on Nengetsu, the month key; only the first match is used.
                BHDInfoMr2 chkBHD =
                    items.Where(b => b.Nengetsu == Nengetsu).FirstOrDefault();

                // A default result has Nengetsu 0, which is treated as no match and gives 905.
                if (chkBHD.Nengetsu == 0)
                {
                    return 905;
                }
                else
                {
                    BHDInfo = chkBHD;
                }

                // Added to the cache only when no cached BHD entity has this Nengetsu, so an
                // earlier edit in memory is not overwritten.
                if (!_ctx.ClinicCacheMr2.BHDEntities.Any(m => m.Nengetsu == chkBHD.Nengetsu))
                {
                    _ctx.ClinicCacheMr2.Add(chkBHD);
                }

                return 0;
            }
            catch (Exception ex)
            {
                BHDInfo = default;
                errorMessage = ex.ToString();
                return 901;
            }
        }

        /// <summary>
        /// メモリ保持されている「保険診療データ及び行為明細の診療行為区分毎の集計データ」を更新します。
        /// </summary>
        /// <param name="UniKCd">患者UID</param>
        /// <param name="BHDInfo">更新後の医科診療行為区分毎集計Entity</param>
        /// <param name="errorMessage">返り値が0以外の場合、エラーメッセージをセットします。</param>
        /// <returns>0:¥(正常終了)、901:¥(例外発生)、903:¥(未認証)</returns>
        public int MAUpdateBHDInfoMr2(long UniKCd, ref BHDInfoMr2 BHDInfo, out String errorMessage)
        {
            errorMessage = null;

            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                // The update goes to the cache only; it reaches storage when MASaveClinicDataMr2
                // runs.
                _ctx.ClinicCacheMr2.Update(BHDInfo);

                return 0;
            }
            catch (Exception ex)
            {
                // The ref argument is reset to default when an exception is caught.
                BHDInfo = default;
                errorMessage = ex.ToString();
                return 901;
            }
        }

        /// <summary>
        /// 指定の医事会計環境から、「指定した診療年月日に関連付いている柔整診療データ及び行為明細の診療行為区分毎の集計データ」を取得します。
        /// </summary>
        /// <param name="UniKCd">患者UID</param>
        /// <param name="Nengetsu">取得対象の診療年月</param>
        /// <param name="DDInfo">返り値が0の場合、診療行為区分毎集計情報</param>
        /// <param name="errorMessage">返り値が0以外の場合、エラーメッセージをセットします。</param>
        /// <returns>0:¥(正常終了)、901:¥(例外発生)、903:¥(未認証)、905:¥(取得データなし)</returns>
        public int MAGetDDInfoMr2(long UniKCd, int Nengetsu, out DDInfoMr2 DDInfo, out String errorMessage)
        {
            errorMessage = null;

            try
            {
                // DDInfo is defaulted before the checks, as in the BHD method.
                DDInfo = default;
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                ObservableCollection<DDModelMr2> oModels = new ObservableCollection<DDModelMr2>();
                DDModelMr2 oModel = new DDModelMr2();

                FileMgr acFileMgr = new FileMgr();
                string toFilePath = acFileMgr.GetCommonPath(UniKCd, _ctx.AccSymbol);

                oModel.SetXmlFolderPath(toFilePath);
                // A failed or empty DD load gives 905.
                if (!oModel.LoadAll(out oModels))
                {
                    return 905;
                }
                if (oModels.Count() == 0)
                {
                    return 905;
                }

                DDInfoMr2[] items = oModel.ToDDInfoList(oModels);
                // Matching on Nengetsu takes the first DD item for the requested month.
                DDInfoMr2 chkDD =
                    items.Where(d => d.Nengetsu == Nengetsu).FirstOrDefault();

                // Nengetsu 0 from the default value marks not found.
                if (chkDD.Nengetsu == 0)
                {
                    return 905;
                }
                else
                {
                    DDInfo = chkDD;
                }

                // An existing cached DD entry for the month is kept; the loaded one is added only
                // when none is cached.
                if (!_ctx.ClinicCacheMr2.DDEntities.Any(m => m.Nengetsu == chkDD.Nengetsu))
                {
                    _ctx.ClinicCacheMr2.Add(chkDD);
                }

                return 0;
            }
            catch (Exception ex)
            {
                DDInfo = default;
                errorMessage = ex.ToString();
                return 901;
            }
        }

        /// <summary>
        /// メモリ保持されている「柔整診療データ及び行為明細の診療行為区分毎の集計データ」を更新します。
        /// </summary>
        /// <param name="UniKCd">患者UID</param>
        /// <param name="DDInfo">更新後の柔整診療行為区分毎集計Entity</param>
        /// <param name="errorMessage">返り値が0以外の場合、エラーメッセージをセットします。</param>
        /// <returns>0:¥(正常終了)、901:¥(例外発生)、903:¥(未認証)</returns>
        public int MAUpdateDDInfoMr2(long UniKCd, ref DDInfoMr2 DDInfo, out String errorMessage)
        {
            errorMessage = null;

            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                // Cache-only update; MASaveClinicDataMr2 persists the number, lock and serial
                // numbers.
                _ctx.ClinicCacheMr2.Update(DDInfo);

                return 0;
            }
            catch (Exception ex)
            {
                // An exception resets the caller's ref variable to default.
                DDInfo = default;
                errorMessage = ex.ToString();
                return 901;
            }
        }

        /// <summary>
        /// 指定の医事会計環境から、指定した診療年月のSK集計データを取得します。
        /// </summary>
        /// <param name="UniKCd">患者UID</param>
        /// <param name="NenGetsu">取得対象の診療年月</param>
        /// <param name="SKInfo">返り値が0の場合、SK集計情報</param>
        /// <param name="errorMessage">返り値が0以外の場合、エラーメッセージをセットします。</param>
        /// <returns>0:¥(正常終了)、901:¥(例外発生)、903:¥(未認証)、905:¥(取得データなし)</returns>
        public int MAGetSKInfoMr2(long UniKCd, int NenGetsu, out SKInfoMr2 SKInfo, out String errorMessage)
        {
            errorMessage = null;

            try
            {
                // SKInfo is defaulted before the checks, so early returns hand back the default
                // value.
                SKInfo = default;
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                ObservableCollection<SKModelMr2> oModels = new ObservableCollection<SKModelMr2>();
                SKModelMr2 oModel = new SKModelMr2();

                FileMgr acFileMgr = new FileMgr();
                string toFilePath = acFileMgr.GetCommonPath(UniKCd, _ctx.AccSymbol);

                oModel.SetXmlFolderPath(toFilePath);
                // A failed or empty SK load gives 905.
                if (!oModel.LoadAll(out oModels))
                {
                    return 905;
                }
                if (oModels.Count() == 0)
                {
                    return 905;
                }

                SKInfoMr2[] items = oModel.ToSKInfoList(oModels);
                // The first SK item whose Nengetsu equals NenGetsu is taken.
                SKInfoMr2 chkSK =
                    items.Where(d => d.Nengetsu == NenGetsu).FirstOrDefault();

                // Nengetsu 0 from the default value marks not found.
                if (chkSK.Nengetsu == 0)
                {
                    return 905;
                }
                else
                {
                    SKInfo = chkSK;
                }

                // The cache keeps any SK entry it already holds for this month; the loaded value
                // is added only when none exists.
                if (!_ctx.ClinicCacheMr2.SKEntities.Any(m => m.Nengetsu == chkSK.Nengetsu))
                {
                    _ctx.ClinicCacheMr2.Add(chkSK);
                }

                return 0;
            }
            catch (Exception ex)
            {
                SKInfo = default;
                errorMessage = ex.ToString();
                return 901;
            }
        }

        /// <summary>
        /// メモリ保持されているSK集計データを更新します。
        /// </summary>
        /// <param name="UniKCd">患者UID</param>
        /// <param name="SKInfo">更新後のSK集計Entity</param>
        /// <param name="errorMessage">返り値が0以外の場合、エラーメッセージをセットします。</param>
        /// <returns>0:¥(正常終了)、901:¥(例外発生)、903:¥(未認証)</returns>
        public int MAUpdateSKInfoMr2(long UniKCd, ref SKInfoMr2 SKInfo, out String errorMessage)
        {
            errorMessage = null;

            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                // Cache-only update, persisted through MASaveClinicDataMr2.
                _ctx.ClinicCacheMr2.Update(SKInfo);

                return 0;
            }
            catch (Exception ex)
            {
                // An exception resets the caller's ref variable to default before 901 is returned.
                SKInfo = default;
                errorMessage = ex.ToString();
                return 901;
            }
        }

        #endregion
    }
}
