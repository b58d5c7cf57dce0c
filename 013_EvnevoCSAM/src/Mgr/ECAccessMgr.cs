/*
 * Converts between the ECAccessMain order-receiving API models and the St* records, and wraps the
 * API's shop and sale calls. The conversion methods map single records in either direction. The
 * fetch and update methods each start by getting an ID and password from the parent's
 * Auth_General, treating a "001" or "003" reply as success. On an APILoginError they
 * re-authenticate once with the retry flag set and repeat the call; one authFlg per method call
 * limits this to a single retry across all API calls in that method. Results come back as
 * "code|text" message strings, with data returned through out arrays.
 */
using Newtonsoft.Json;
using Evnevo.CSAM.Common;
using Evnevo.ECAccess;
using Evnevo.ECAccess.Constants;
using Evnevo.ECAccess.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Evnevo.CSAM.Mgr
{
    /// <summary>
    /// 受注受信モジュールデータ管理クラス
    /// </summary>
    public class ECAccessMgr
    {
        #region メンバー変数

        /// <summary>
        /// 親データアクセスシステムクラス
        /// </summary>
        private ClCSAccess l_parent;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent">親データアクセスシステムクラス</param>
        public ECAccessMgr(ClCSAccess parent)
        {
            // The parent supplies Auth_General, which every API method here calls for the ID and
            // password, so it must be set before any of them run.
            l_parent = parent;
        }

        #endregion

        #region クラス変換

        /// <summary>
        /// ECShopModel型 ⇒ StShop型
        /// </summary>
        /// <param name="tmp">ECShopModel型データ</param>
        /// <returns>StShop型データ</returns>
        public StShop ECShopModelToStShop(ECShopModel tmp)
        {
            // Joins the error codes into one comma-separated string with no leading comma, so
            // codes 3 and 7 become "3,7". A null or empty list gives an empty string.
            string resultCode = String.Empty;
            if (tmp.ErrorList != null)
            {
                foreach (int resultcode in tmp.ErrorList)
                {
                    resultCode += String.IsNullOrEmpty(resultCode) ? resultcode.ToString() : "," + resultcode.ToString();
                }
            }

            // The last sync time becomes text in yyyy/MM/dd HH:mm:ss form, or an empty string when
            // null. iDnpyCnt starts at 0; GetShopArray later fills it with the number of sales
            // found for the shop.
            StShop res = new StShop()
            {
                iShopEDPNo = tmp.iShopEDPNo,
                iECNo = tmp.iECNo,
                cAuthID = tmp.cAuthID,
                cShopNm = tmp.cShopNm,
                iToriKb = tmp.iToriKb,
                cAuthPass = tmp.cAuthPass,
                dLastSyncedTime = tmp.dLastSyncedTime == null ? "" : tmp.dLastSyncedTime.Value.ToString("yyyy/MM/dd HH:mm:ss"),
                dStartDate = DataConverter.DateToLong(tmp.dStartDate),
                iDnpyCnt = 0,
                ErrorList = resultCode,
            };
            return res;
        }

        /// <summary>
        /// StShop型 ⇒ ECShopModel型 
        /// </summary>
        /// <param name="tmp">StShop型データ</param>
        /// <returns>ECShopModel型データ</returns>
        public ECShopModel StShopToECShopModel(StShop tmp)
        {
            // This is not a mirror of ECShopModelToStShop. iShopEDPNo is narrowed to int, the last
            // sync time is always sent as null and the error list is not carried back, while
            // cServiceSerial and both cDkjKmk fields are copied. AddShop and UpdateShop put the
            // client key from GetYahooToken into cDkjKmk1 before calling this.
            ECShopModel res = new ECShopModel()
            {
                iShopEDPNo = (int)tmp.iShopEDPNo,
                iECNo = tmp.iECNo,
                cShopNm = tmp.cShopNm,
                cServiceSerial = tmp.cServiceSerial,
                cAuthID = tmp.cAuthID,
                cAuthPass = tmp.cAuthPass,
                iToriKb = tmp.iToriKb,
                dLastSyncedTime = null,
                dStartDate = DataConverter.LongToDate(tmp.dStartDate),
                cDkjKmk1 = tmp.cDkjKmk1,
                cDkjKmk2 = tmp.cDkjKmk2
            };
            return res;
        }

        /// <summary>
        /// ECSaleModel型 ⇒ StUrgDnpy型
        /// </summary>
        /// <param name="tmp">ECSaleModel型データ</param>
        /// <param name="ms">StUrgDnpyMs型データ</param>
        /// <returns>StUrgDnpy型データ</returns>
        public StUrgDnpy ECSaleModelToStUrgDnpy(ECSaleModel tmp, StUrgDnpyMs[] ms = null)
        {
            // Copies the slip header, casting amounts to decimal and turning null strings into
            // empty ones. The detail rows come in separately through ms and are stored as given,
            // so the default null yields a slip without rows. TkskID and HssskID are expected to
            // already hold the IDs that GetSaleArray assigns.
            StUrgDnpy res = new StUrgDnpy()
            {
                iShopEDPNo = tmp.iShopEDPNo,
                CreateDay = tmp.CreateDate,
                CreateTime = tmp.CreateTime,
                UrgDnpyDay = tmp.OrderDate,
                UrgDnpyTime = tmp.OrderTime,
                cDnpyNo = DataConverter.NullToEmpty(tmp.cDnpyNo),
                iUrgDnpyKb = tmp.iUrgDnpyKb,
                iAkdnSht = tmp.iAkdnSht,
                iAkdnTaiouEDPNo = tmp.iAkdnTaiouEDPNo,
                iHssYoteiDay = tmp.iHssYoteiDay,
                mZnkTaxTtl = (decimal)tmp.mZnkTaxTtl,
                mZkmTaxTtl = (decimal)tmp.mZkmTaxTtl,
                mZnkTtl = (decimal)tmp.mZnkTtl,
                mZkmTtl = (decimal)tmp.mZkmTtl,
                mZeigaiTtl = (decimal)tmp.mZeigaiTtl,
                mTtlKngk = (decimal)tmp.mTtlKngk,
                iMsGyouSu = tmp.iMsGyouSu,
                iSkyYoteiDay = tmp.iSkyYoteiDay,
                Tekiyo = DataConverter.NullToEmpty(tmp.Tekiyo),
                listMs = ms,
                TkskID = DataConverter.NullToEmpty(tmp.TkskID),
                HssskID = DataConverter.NullToEmpty(tmp.HssskID),
            };
            return res;
        }

        /// <summary>
        /// ECSaleMsModel型 ⇒ StUrgDnpyMs型
        /// </summary>
        /// <param name="tmp">ECSaleMsModel型データ</param>
        /// <returns>StUrgDnpyMs型データ</returns>
        public StUrgDnpyMs ECSaleModelToStUrgDnpyMs(ECSaleMsModel tmp)
        {
            // Each nullable field falls back through DataConverter to an empty or zero value, and
            // the money fields go from long to decimal. The exception is mSry, which is read with
            // .Value, so a null quantity throws InvalidOperationException.
            StUrgDnpyMs res = new StUrgDnpyMs();
            res.iUrgMsKb = DataConverter.IntNullToInt(tmp.iUrgMsKb);
            res.iSoukoEDPNo = DataConverter.LongNullToLong(tmp.iSoukoEDPNo);
            res.iHssZumi = DataConverter.IntNullToInt(tmp.iHssZumi);
            res.ShhnID = DataConverter.NullToEmpty(tmp.ShhnID);
            res.cKikkKtbn = DataConverter.NullToEmpty(tmp.cKikkKtbn);
            res.cColor = DataConverter.NullToEmpty(tmp.cColor);
            res.cSize = DataConverter.NullToEmpty(tmp.cSize);
            res.iHnbIriSu = DataConverter.IntNullToInt(tmp.iHnbIriSu);
            res.iHakoSu = DataConverter.IntNullToInt(tmp.iHakoSu);
            res.mSry = (int)tmp.mSry.Value;
            res.cSryTani = DataConverter.NullToEmpty(tmp.cSryTani);
            res.mTnk = DataConverter.LongNullToDecimal(tmp.mTnk);
            res.mGntnk = DataConverter.LongNullToDecimal(tmp.mGntnk);
            res.iTaxRateKbCd = DataConverter.IntNullToInt(tmp.iTaxRateKbCd);
            res.iTaxKb = DataConverter.IntNullToInt(tmp.iTaxKb);
            res.iKaniTaxJgyKb = DataConverter.IntNullToInt(tmp.iKaniTaxJgyKb);
            res.mZnkTaxYn = DataConverter.LongNullToDecimal(tmp.mZnkTaxYn);
            res.mZkmTaxYn = DataConverter.LongNullToDecimal(tmp.mZkmTaxYn);
            res.mChsTaxYn = DataConverter.LongNullToDecimal(tmp.mChsTaxYn);
            res.mKngk = DataConverter.LongNullToDecimal(tmp.mKngk);
            res.cShhnNm = DataConverter.NullToEmpty(tmp.cShhnNm);
            return res;
        }

        /// <summary>
        /// ECSaleModel型 ⇒ StTksk型
        /// </summary>
        /// <param name="tmp">ECSaleModel型データ</param>
        /// <param name="guest">ゲストフラグ</param>
        /// <returns>StTksk型データ</returns>
        public StTksk ECSaleModelToStTksk(ECSaleModel tmp, bool guest)
        {
            // guest marks a customer whose TkskID was generated by GetSaleArray from contact data
            // rather than supplied by the sale. GetSaleArray also matches on this flag when it
            // looks for an earlier guest.
            StTksk res = new StTksk()
            {
                iShopEDPNo = tmp.iShopEDPNo,
                TkskID = DataConverter.NullToEmpty(tmp.TkskID),
                cTkskNm = DataConverter.NullToEmpty(tmp.cTkskNm),
                cTkskTel = DataConverter.NullToEmpty(tmp.cTkskTel),
                cTkskMail = DataConverter.NullToEmpty(tmp.cTkskMail),
                cTkskYubin = DataConverter.NullToEmpty(tmp.cTkskYubin),
                cTkskAddress1 = DataConverter.NullToEmpty(tmp.cTkskAddress1),
                cTkskAddress2 = DataConverter.NullToEmpty(tmp.cTkskAddress2),
                Guest = guest
            };
            return res;
        }

        /// <summary>
        /// ECSaleModel型 ⇒ StHsssk型
        /// </summary>
        /// <param name="tmp">ECSaleModel型データ</param>
        /// <returns>StHsssk型データ</returns>
        public StHsssk ECSaleModelToStHsssk(ECSaleModel tmp)
        {
            // There is no guest flag here because GetSaleArray always matches delivery addresses
            // by content and numbers them itself.
            StHsssk res = new StHsssk()
            {
                iShopEDPNo = tmp.iShopEDPNo,
                HssskID = DataConverter.NullToEmpty(tmp.HssskID),
                cHssskNm = DataConverter.NullToEmpty(tmp.cHssskNm),
                cHssskTel = DataConverter.NullToEmpty(tmp.cHssskTel),
                cHssskYubin = DataConverter.NullToEmpty(tmp.cHssskYubin),
                cHssskAddress1 = DataConverter.NullToEmpty(tmp.cHssskAddress1),
                cHssskAddress2 = DataConverter.NullToEmpty(tmp.cHssskAddress2)
            };
            return res;
        }

        /// <summary>
        /// ECSaleModel型 ⇒ StShhn型
        /// </summary>
        /// <param name="tmp">ECSaleMsModel型データ</param>
        /// <param name="orderdate">受注日</param>
        /// <param name="ordertime">受注時間</param>
        /// <param name="iShopEDPNo">店舗番号</param>
        /// <returns>StShhn型データ</returns>
        public StShhn ECSaleModelToStShhn(ECSaleMsModel tmp, string orderdate, string ordertime, long iShopEDPNo)
        {
            // The shop number is passed in from the parent sale. OrderDateTime is the date text
            // followed by the time text, with null parts treated as empty. GetSaleArray sorts and
            // picks the latest entry by comparing this string, which orders by time only when both
            // parts keep a fixed width.
            StShhn res = new StShhn()
            {
                iShopEDPNo = iShopEDPNo,
                ShhnID = DataConverter.NullToEmpty(tmp.ShhnID),
                cShhnNm = DataConverter.NullToEmpty(tmp.cShhnNm),
                OrderDateTime = DataConverter.NullToEmpty(orderdate) + DataConverter.NullToEmpty(ordertime)
            };
            return res;
        }

        #endregion

        #region 取得系

        /// <summary>
        /// 店舖取得
        /// </summary>
        /// <param name="IsGetECData">True:受注から店舗番号を取得 False:店舗から店舗番号を取得</param>
        /// <param name="arraySShop">店舗情報配列</param>
        /// <param name="arrayShop">店舗情報リスト（取得リストを返す）</param>
        /// <returns>処理結果</returns>
        public string GetShopArray(bool IsGetECData, StSearchShop[] arraySShop, out StShop[] arrayShop)
        {
            string Msg;
            bool authFlg = false;
            ResultCode res;
            Evnevo.ECAccess.ECAccessMain main;
            string id;
            string pass;

            // The out array stays null on every error return, so callers receive data only
            // together with the 001 message.
            arrayShop = null;
            authFlg = false;
            main = new Evnevo.ECAccess.ECAccessMain();
            id = string.Empty;
            pass = string.Empty;

            // First authentication, without the retry flag. "003" (user information changed) is
            // accepted like "001"; any other reply is returned to the caller unchanged.
            Msg = l_parent.Auth_General(out id, out pass, false);
            if (Msg != "001|正常終了" && Msg != "003|利用者情報変更")
            {
                return Msg;
            }

            var listShop = new List<StShop>();
            List<ECShopModel> listshopModel = new List<ECShopModel>();

            //  「101: API認証エラー」対策
            while (true)
            {
                // IsGetECData chooses which API call lists the shops, and both fill listshopModel.
                // NormalEnd leaves the loop and any other failure returns at once. Only the first
                // APILoginError triggers a re-authentication and a repeat of the call.
                res = IsGetECData ? main.GetYahooOrder(id, pass, out listshopModel, out Msg) : main.GetShopList(id, pass, out listshopModel, out Msg);
                if (res == ResultCode.NormalEnd)
                {
                    break;
                }
                else if (authFlg == true || res != ResultCode.APILoginError)
                {
                    return MsgDef.GetMsgFromResultCode(res);
                }

                //  認証リトライ（失敗したら抜ける。リトライは一度のみ）
                Msg = l_parent.Auth_General(out id, out pass, true);
                if (Msg != "001|正常終了" && Msg != "003|利用者情報変更")
                {
                    return Msg;
                }
                authFlg = true;
            }

            // Converted shops carry iDnpyCnt 0 until the counting loop below sets it.
            foreach (var tmp in listshopModel)
            {
                listShop.Add(ECShopModelToStShop(tmp));
            }

            //  受注数取得
            for (var i = 0; i < listShop.Count; i++)
            {
                string startday = null;
                if (arraySShop != null && arraySShop.Count() > 0)
                {
                    // Looks up this shop's search entry to take its start date. The equality check
                    // tells a real match apart from the default value FirstOrDefault returns when
                    // there is none. With no match, or no search entries at all, startday stays
                    // null and is passed to GetSaleList as null.
                    var s = arraySShop.Where(x => x.iShopEDPNo == listShop[i].iShopEDPNo).FirstOrDefault();
                    startday = s.iShopEDPNo == listShop[i].iShopEDPNo ? s.StartDate : startday;
                }

                List<ECSaleModel> listmodel;
                // The sale list is fetched only so it can be counted. This call passes false where
                // GetSaleArray passes true for the same API method.
                res = main.GetSaleList(id, pass, listShop[i].iShopEDPNo.ToString(), startday, false, out listmodel, out Msg);

                //  「101: API認証エラー」対策
                if (authFlg == false && res == ResultCode.APILoginError)
                {
                    // authFlg is shared with the shop-list loop above. If that loop already
                    // re-authenticated, a login error here is not retried and falls to the return
                    // below. Otherwise the credentials are renewed, and i-- with continue repeats
                    // the same shop, so a failure at i = 2 refetches shop 2 rather than skipping
                    // it.
                    Msg = l_parent.Auth_General(out id, out pass, true);
                    if (Msg != "001|正常終了" && Msg != "003|利用者情報変更")
                    {
                        return Msg;
                    }
                    authFlg = true;

                    i--; //  カウントしてしまっているのでデクリメントしておく
                    continue;
                }
                         
                if (res != ResultCode.NormalEnd) //  認証リトライ後、認証エラーのとき
                {
                    return MsgDef.GetMsgFromResultCode(res);
                }

                // The element is read out, changed and written back, so the count lands in the
                // list whether StShop is copied or shared.
                var tmpshop = listShop[i];
                tmpshop.iDnpyCnt = listmodel.Count;
                listShop[i] = tmpshop;
            }

            // Reached only after every shop has been counted; an empty shop list gives an empty
            // array, not null.
            arrayShop = listShop.ToArray();

            return "001|正常終了";
        }

        /// <summary>
        /// 出荷データ取得
        /// </summary>
        /// <param name="arraySShop">店舗情報配列</param>
        /// <param name="arrayU">伝票データ配列</param>
        /// <param name="arrayT">得意先データ配列</param>
        /// <param name="arrayH">配送先データ配列</param>
        /// <param name="arrayS">商品データ配列</param>
        /// <returns>処理結果</returns>
        public string GetSaleArray(StSearchShop[] arraySShop, out StUrgDnpy[] arrayU, out StTksk[] arrayT, out StHsssk[] arrayH, out StShhn[] arrayS)
        {
            string Msg;
            bool authFlg = false;
            ResultCode res;
            Evnevo.ECAccess.ECAccessMain main;
            string id;
            string pass;

            // Each out array is null on an error return and also when its list ends up empty, so
            // callers must check for null even after 001.
            arrayU = null;
            arrayT = null;
            arrayH = null;
            arrayS = null;
            authFlg = false;
            main = new Evnevo.ECAccess.ECAccessMain();
            id = string.Empty;
            pass = string.Empty;
            var listSale = new List<ECSaleModel>();

            Msg = l_parent.Auth_General(out id, out pass, false);
            if (Msg != "001|正常終了" && Msg != "003|利用者情報変更")
            {
                return Msg;
            }

            // arraySShop must not be null, since Count() is called on it. Each shop's sales are
            // read from its own start date and appended to one combined list. The i-- retry works
            // as in GetShopArray, and one re-authentication covers all shops.
            for (var i = 0; i < arraySShop.Count(); i++)
            {
                List<ECSaleModel> listsale;
                res = main.GetSaleList(id, pass, arraySShop[i].iShopEDPNo.ToString(), arraySShop[i].StartDate, true, out listsale, out Msg);

                //  「101: API認証エラー」対策
                if (authFlg == false && res == ResultCode.APILoginError)
                {
                    Msg = l_parent.Auth_General(out id, out pass, true);
                    if (Msg != "001|正常終了" && Msg != "003|利用者情報変更")
                    {
                        return Msg;
                    }
                    authFlg = true;

                    i--; //  カウントしてしまっているのでデクリメントしておく
                    continue;
                }

                if (res != ResultCode.NormalEnd) //  認証リトライ後、認証エラーのとき
                {
                    return MsgDef.GetMsgFromResultCode(res);
                }

                // Sales from all shops are pooled here; the matching below keeps customers and
                // addresses apart per shop through iShopEDPNo.
                listSale.AddRange(listsale);
            }

            var listtksk = new List<StTksk>();
            var listhsssk = new List<StHsssk>();
            // Generated IDs for guests and delivery addresses are plain counters starting at 1,
            // shared across all shops in this call.
            int tkskseq = 1;
            int hssskseq = 1;
            // Sorted newest first, so the first sale seen for a customer or address, whose data is
            // the one stored, is the most recent. The sort key is the date and time strings joined
            // together.
            listSale = listSale.OrderByDescending(x => x.OrderDate + x.OrderTime).ToList();
            for (var i = 0; i < listSale.Count; i++)
            {
                // A sale without a TkskID is a guest. It is matched to an earlier guest of the
                // same shop by exact name, both address lines, phone, postal code and mail.
                if (string.IsNullOrEmpty(listSale[i].TkskID))
                {
                    var tksk = listtksk.Where(x => x.cTkskNm == listSale[i].cTkskNm && x.cTkskAddress1 == listSale[i].cTkskAddress1 && x.cTkskAddress2 == listSale[i].cTkskAddress2 &&
                    x.cTkskTel == listSale[i].cTkskTel && x.cTkskYubin == listSale[i].cTkskYubin && x.cTkskMail == listSale[i].cTkskMail && x.Guest == true && x.iShopEDPNo == listSale[i].iShopEDPNo).FirstOrDefault();
                    // An empty TkskID on the FirstOrDefault result means there was no match. A new
                    // guest gets the next counter value, which is written back into the sale so
                    // its slip points to it, and is inserted at the front. For guest sales A, B, A
                    // (newest first), A gets 1, B gets 2, the second A reuses 1, and the list ends
                    // as B(2), A(1).
                    if (string.IsNullOrEmpty(tksk.TkskID))
                    {
                        listSale[i].TkskID = tkskseq.ToString();
                        listtksk.Insert(0, ECSaleModelToStTksk(listSale[i], true));
                        tkskseq++;
                    }
                    else
                    {
                        listSale[i].TkskID = tksk.TkskID;
                    }
                }
                else
                {
                    // A sale with its own TkskID adds that customer once per shop, appended with
                    // the guest flag false. Since guests are inserted at the front, every guest
                    // ends up before every registered customer.
                    var tksk = listtksk.Where(x => x.TkskID == listSale[i].TkskID && x.iShopEDPNo == listSale[i].iShopEDPNo).FirstOrDefault();
                    if (string.IsNullOrEmpty(tksk.TkskID))
                    {
                        listtksk.Add(ECSaleModelToStTksk(listSale[i], false));
                    }
                }

                // 配送先データ抽出
                var hsssk = listhsssk.Where(x => x.cHssskNm == listSale[i].cHssskNm && x.cHssskAddress1 == listSale[i].cHssskAddress1 && x.cHssskAddress2 == listSale[i].cHssskAddress2 &&
                x.cHssskTel == listSale[i].cHssskTel && x.cHssskYubin == listSale[i].cHssskYubin && x.iShopEDPNo == listSale[i].iShopEDPNo).FirstOrDefault();
                // Delivery addresses are matched by content, like guests, and any HssskID the sale
                // arrived with is ignored. The sale's HssskID is overwritten with either the next
                // counter value or the ID of the matching address.
                if (string.IsNullOrEmpty(hsssk.HssskID))
                {
                    listSale[i].HssskID = hssskseq.ToString();
                    listhsssk.Insert(0, ECSaleModelToStHsssk(listSale[i]));
                    hssskseq++;
                }
                else
                {
                    listSale[i].HssskID = hsssk.HssskID;
                }
            }

            // Empty lists are returned as null rather than as empty arrays.
            arrayT = listtksk.Count == 0 ? null : listtksk.ToArray();
            arrayH = listhsssk.Count == 0 ? null : listhsssk.ToArray();

            // Assigning through listSale[i] changed the sale objects themselves, so the IDs set
            // above appear in the slips built below.
            var listshhn = new List<StShhn>();
            var listurgdnpy = new List<StUrgDnpy>();
            // Sorted ascending by date and time, then by slip number. LINQ's OrderBy is stable, so
            // slips with the same number stay in time order.
            listSale = listSale.OrderBy(x => x.OrderDate + x.OrderTime).ToList();
            foreach (var tmp in listSale.OrderBy(x => x.cDnpyNo).ToList())
            {
                // Every sale must have a non-null listMs. Each detail row yields one product
                // entry, tagged with the sale's date, time and shop, plus one converted row for
                // the slip.
                listshhn.AddRange(tmp.listMs.Select(x => ECSaleModelToStShhn(x, tmp.OrderDate, tmp.OrderTime, tmp.iShopEDPNo)));
                listurgdnpy.Add(ECSaleModelToStUrgDnpy(tmp, tmp.listMs.Select(x => ECSaleModelToStUrgDnpyMs(x)).ToArray()));
            }
            arrayU = listurgdnpy.Count == 0 ? null : listurgdnpy.ToArray();

            //商品IDが入ってないものを削除し、店舗・商品ごとに最新のものを残す
            listshhn = listshhn.Where(x => !string.IsNullOrEmpty(x.ShhnID)).GroupBy(x => new { x.iShopEDPNo, x.ShhnID })
                .Select(x => x.OrderBy(y => y.OrderDateTime).Last()).OrderBy(x => x.OrderDateTime).ToList();

            // Rows without a product ID are dropped. For each shop and product ID, only the entry
            // with the greatest OrderDateTime is kept, so the product name comes from the latest
            // order, and the result is sorted oldest first. For example, one product ordered at
            // two different times leaves only the later entry.
            arrayS = listshhn.Count == 0 ? null : listshhn.ToArray();
            return "001|正常終了";
        }

        #endregion

        #region 更新系

        /// <summary>
        /// 店舗情報登録
        /// </summary>
        /// <param name="shop">店舗情報</param>
        /// <returns>処理結果</returns>
        public string AddShop(StShop shop)
        {
            string Msg;
            string clientkey;
            string sellerid;
            bool authFlg = false;
            ResultCode res;
            Evnevo.ECAccess.ECAccessMain main = new Evnevo.ECAccess.ECAccessMain();
            string id = string.Empty;
            string pass = string.Empty;

            Msg = l_parent.Auth_General(out id, out pass, false);
            if (Msg != "001|正常終了" && Msg != "003|利用者情報変更")
            {
                return Msg;
            }

            //  「101: API認証エラー」対策
            while (true)
            {
                // The shop's cAuthPass is exchanged for a client key, which is stored in cDkjKmk1
                // and sent with the registration below.
                res = main.GetYahooToken(id, pass, shop.cAuthPass, out clientkey, out sellerid, out Msg);
                if (res == ResultCode.NormalEnd)
                {
                    shop.cDkjKmk1 = clientkey;
                    break;
                }
                else if (authFlg == true || res != ResultCode.APILoginError)
                {
                    return MsgDef.GetMsgFromResultCode(res);
                }

                //  認証リトライ（失敗したら抜ける。リトライは一度のみ）
                Msg = l_parent.Auth_General(out id, out pass, true);
                if (Msg != "001|正常終了" && Msg != "003|利用者情報変更")
                {
                    return Msg;
                }
                authFlg = true;
            }

            //  「101: API認証エラー」対策
            while (true)
            {
                // authFlg carries over from the token loop, so if that loop already
                // re-authenticated, a login error here ends the method with no further retry. A
                // token failure returns before anything is registered.
                res = main.AddShop(id, pass, StShopToECShopModel(shop), out Msg);
                if (res == ResultCode.NormalEnd)
                {
                    break;
                }
                else if (authFlg == true || res != ResultCode.APILoginError)
                {
                    return MsgDef.GetMsgFromResultCode(res);
                }

                //  認証リトライ（失敗したら抜ける。リトライは一度のみ）
                Msg = l_parent.Auth_General(out id, out pass, true);
                if (Msg != "001|正常終了" && Msg != "003|利用者情報変更")
                {
                    return Msg;
                }
                authFlg = true;
            }

            return "001|正常終了";
        }

        /// <summary>
        /// 店舗情報更新
        /// </summary>
        /// <param name="shop">店舗情報</param>
        /// <returns>処理結果</returns>
        public string UpdateShop(StShop shop)
        {
            string Msg;
            string clientkey;
            string sellerid;
            bool authFlg = false;
            ResultCode res;
            Evnevo.ECAccess.ECAccessMain main = new Evnevo.ECAccess.ECAccessMain();
            string id = string.Empty;
            string pass = string.Empty;

            Msg = l_parent.Auth_General(out id, out pass, false);
            if (Msg != "001|正常終了" && Msg != "003|利用者情報変更")
            {
                return Msg;
            }

            // A new client key is fetched only when IsChangedPass is set; otherwise the cDkjKmk1
            // value already in shop is sent unchanged.
            if (shop.IsChangedPass)
            {
                //  「101: API認証エラー」対策
                while (true)
                {
                    res = main.GetYahooToken(id, pass, shop.cAuthPass, out clientkey, out sellerid, out Msg);
                    if (res == ResultCode.NormalEnd)
                    {
                        shop.cDkjKmk1 = clientkey;
                        break;
                    }
                    else if (authFlg == true || res != ResultCode.APILoginError)
                    {
                        return MsgDef.GetMsgFromResultCode(res);
                    }

                    //  認証リトライ（失敗したら抜ける。リトライは一度のみ）
                    Msg = l_parent.Auth_General(out id, out pass, true);
                    if (Msg != "001|正常終了" && Msg != "003|利用者情報変更")
                    {
                        return Msg;
                    }
                    authFlg = true;
                }
            }

            //  「101: API認証エラー」対策
            while (true)
            {
                // The same single re-authentication budget applies as in AddShop: a retry used
                // while fetching the token is not repeated here.
                res = main.UpdateShop(id, pass, StShopToECShopModel(shop), out Msg);
                if (res == ResultCode.NormalEnd)
                {
                    break;
                }
                else if (authFlg == true || res != ResultCode.APILoginError)
                {
                    return MsgDef.GetMsgFromResultCode(res);
                }

                //  認証リトライ（失敗したら抜ける。リトライは一度のみ）
                Msg = l_parent.Auth_General(out id, out pass, true);
                if (Msg != "001|正常終了" && Msg != "003|利用者情報変更")
                {
                    return Msg;
                }
                authFlg = true;
            }

            return "001|正常終了";
        }

        /// <summary>
        /// 店舗情報削除
        /// </summary>
        /// <param name="shopEDPNo">店舗番号</param>
        /// <returns>処理結果</returns>
        public string DeleteShop(long shopEDPNo)
        {
            string Msg;
            bool authFlg = false;
            ResultCode res;
            Evnevo.ECAccess.ECAccessMain main = new Evnevo.ECAccess.ECAccessMain();
            string id = string.Empty;
            string pass = string.Empty;
            
            Msg = l_parent.Auth_General(out id, out pass, false);
            if (Msg != "001|正常終了" && Msg != "003|利用者情報変更")
            {
                return Msg;
            }

            //  「101: API認証エラー」対策
            while (true)
            {
                // Deletes by shop number alone, with the same one-time re-authentication on
                // APILoginError.
                res = main.DeleteShop(id, pass, shopEDPNo, out Msg);
                if (res == ResultCode.NormalEnd)
                {
                    break;
                }
                else if (authFlg == true || res != ResultCode.APILoginError)
                {
                    return MsgDef.GetMsgFromResultCode(res);
                }

                //  認証リトライ（失敗したら抜ける。リトライは一度のみ）
                Msg = l_parent.Auth_General(out id, out pass, true);
                if (Msg != "001|正常終了" && Msg != "003|利用者情報変更")
                {
                    return Msg;
                }
                authFlg = true;
            }

            return "001|正常終了";
        }

        #endregion
    }
}
