/*
 * Represents one month of records: a date whose year and month form the key, a batch flag and the
 * list of daily KomaModelMr2 rows. LoadAll reads the list of all stored months through _LoadProc.
 * Load and Save both start from that list, find the entry whose ID equals the yyyyMM number of
 * Date, and then copy from it or replace it before _SaveProc writes the list back. ToMRInfoArray
 * turns one month into per-day MRInfoMr2 structs, and ToMRInfoList joins several months into one
 * list sorted by day. Init must run before Load, since Load clears Koma in place.
 */
namespace Evnevo.DSAM.ClinicModels
{
    using Evnevo.DSAM.ClinicStructs;
    using Evnevo.DSAM.Extensions;
    using Evnevo.DSAM.Globals;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Serialization;

    /// <summary>
    ///     月療モデルMr2クラス
    /// </summary>
    [System.Serializable()]
    public class MRModelMr2 : ModelBase
    {
        #region Public フィールド

        /// <summary>
        ///     日付
        /// </summary>
        private System.DateTime _date;

        #endregion Public フィールド

        #region Public プロパティ

        /// <summary>
        ///     日付を取得/設定
        /// </summary>
        [XmlElement("Date", DataType = "date")]
        public System.DateTime Date
        {
            get
            {
                return this._date;
            }

            set
            {
                this._date = value;
                this._NotifyPropertyChanged("Date");
            }
        }

        /// <summary>
        ///     バッチフラグ(排他チェック無効)を取得/設定
        /// </summary>
        [XmlElement]
        public bool BatchFlg
        {
            get
            {
                return this._batchflg;
            }

            set
            {
                // As with KomaModelMr2.Lock, the old and new values go to _IsUpdated before the
                // field changes.
                this._IsUpdated(this._batchflg, value);
                this._batchflg = value;
                this._NotifyPropertyChanged("BatchFlg");
                this._NotifyPropertyChanged("BatchFlg_GetOnly");
            }
        }

        /// <summary>
        ///     Xml出力用：バッチフラグ(排他チェック無効)を取得/設定
        /// </summary>
        [XmlIgnore]
        public bool BatchFlg_GetOnly
        {
            get
            {
                return this._batchflg;
            }

            // Writes are discarded; this XmlIgnore mirror is only meant to be read.
            set
            {
            }
        }

        /// <summary>
        ///     バッチフラグ(排他チェック無効)
        /// </summary>
        private bool _batchflg;

        /// <summary>
        ///     明細リストを取得/設定
        /// </summary>
        [XmlElement]
        public ObservableCollection<KomaModelMr2> Koma
        {
            get
            {
                return this._koma;
            }

            set
            {
                // Unlike the other setters, this raises no property-changed notification, so a
                // view bound to Koma is not told when Load swaps in another collection.
                this._koma = value;
            }
        }

        /// <summary>
        ///     明細
        /// </summary>
        private ObservableCollection<KomaModelMr2> _koma;

        #endregion Public プロパティ

        #region Public メソッド

        /// <summary>
        ///     初期化
        /// </summary>
        public override void Init()
        {
            // FileName, from ModelBase, is set to GlobalDef.MRName before any load or save.
            this.FileName = GlobalDef.MRName;
            this.Date = System.DateTime.Today;
            this.Koma = new ObservableCollection<KomaModelMr2>();
            this.ExistFile = false;
            // BatchFlg is reset through its setter, which also calls _IsUpdated.
            this.SetDefaultValue();
        }

        /// <summary>
        ///     デフォルト値を設定
        /// </summary>
        public void SetDefaultValue()
        {
            this.BatchFlg = false;
        }

        /// <summary>
        ///     リストを取得
        /// </summary>
        /// <param name="collection">【戻り値】月療リスト</param>
        /// <returns>true=読み込み成功、false=読み込み失敗</returns>
        public bool LoadAll(out ObservableCollection<MRModelMr2> collection)
        {
            // 読み込みできなければ処理終了
            if (!this._LoadProc(out collection) || collection == null)
            {
                // Returns false both when reading fails and when it yields no list; collection may
                // then be null, so callers must not use it.
                return false;
            }

            foreach (var model in collection)
            {
                // Each loaded month is stamped with the current GlobalDef.XMLVersion, so the
                // models carry that version whatever the file held.
                model.Ver = GlobalDef.XMLVersion;
            }

            return true;
        }

        /// <summary>
        ///     読み込み
        /// </summary>
        public void Load()
        {
            ObservableCollection<MRModelMr2> collection;
            if (this.LoadAll(out collection))
            {
                // ID更新
                this.ID = int.Parse(this.Date.ToString("yyyyMM", CultureInfo.InvariantCulture));
                // The yyyyMM form is year times 100 plus month, e.g. any day of month 7 gives the
                // year times 100 plus 7; the day is ignored, so every date in the same month
                // selects the same entry.
                var model = collection
                    .Where(x => x.ID == this.ID)
                    .FirstOrDefault();
                // FirstOrDefault yields null when no month matches, and IndexOf(null) then returns
                // -1, so this test covers the not-found case.
                if (collection.IndexOf(model) == -1)
                {
                    this.ExistFile = false;
                    // Clear needs Koma to exist, so Init must have run; the rows are emptied in
                    // place rather than replaced.
                    this.Koma.Clear();
                    this.SetDefaultValue();
                }
                else
                {
                    // The loaded month's collection itself is taken over, not copied; Date stays
                    // as this object had it, since only the matching ID is relied on.
                    this.Koma = model.Koma;
                    this.BatchFlg = model.BatchFlg;
                    this.IsUpdated = model.IsUpdated;
                }
            }
            else
            {
                // On a failed read the same reset is done as for a missing month, but ExistFile is
                // left as it was.
                this.Koma.Clear();
                this.SetDefaultValue();
            }

            for (int i = 0; i < this.Koma.Count(); i++)
            {
                // Every row, whether loaded or left empty, is flagged IsLoaded before the month
                // itself.
                this.Koma[i].IsLoaded = true;
            }

            this.IsLoaded = true;
        }

        /// <summary>
        ///     リスト保存
        /// </summary>
        /// <param name="collection">月療リスト</param>
        public void SaveAll(ObservableCollection<MRModelMr2> collection)
        {
            this._SaveProc(collection);
        }

        /// <summary>
        ///     保存
        /// </summary>
        public void Save()
        {
            // ID is recomputed from Date first, so the lookup below and the stored entry both use
            // the current month.
            this.ID = int.Parse(this.Date.ToString("yyyyMM", CultureInfo.InvariantCulture));
            ObservableCollection<MRModelMr2> collection;
            if (this.LoadAll(out collection))
            {
                var model = collection
                    .Where(x => x.ID == this.ID)
                    .FirstOrDefault();
                var index = collection.IndexOf(model);
                if (index == -1)
                {
                    // New months are appended at the end; ToMRInfoList sorts by day, so list order
                    // does not matter there.
                    collection.Add(this);
                }
                else
                {
                    // Replacing keeps the month at its position; the stored entry is this very
                    // object, not a copy.
                    collection[index] = this;
                }
            }
            else
            {
                // When the file cannot be read, the written list holds only this month, so any
                // months an unread file held are not carried over.
                collection = new ObservableCollection<MRModelMr2>();
                collection.Add(this);
            }

            this._SaveProc(collection);
        }
        /// <summary>
        ///     月療情報リスト作成
        /// </summary>
        /// <param name="mrList">月療リストモデル</param>
        /// <returns>年月日順の月療情報リスト</returns>
        public MRInfoMr2[] ToMRInfoList(ObservableCollection<MRModelMr2> mrList)
        {
            // Flattens each month's day rows and sorts them by Nengappi; OrderBy is stable, so
            // rows with equal Nengappi keep their month order.
            return mrList.SelectMany(a => a.ToMRInfoArray())
                .OrderBy(a => a.Nengappi).ToArray();
        }

        /// <summary>
        ///     月療情報リスト作成
        /// </summary>
        /// <returns>明細のある日の月療情報リスト</returns>
        public MRInfoMr2[] ToMRInfoArray()
        {
            // 明細
            var komaLookup = this.Koma.ToLookup(a => a.Date.Date);
            // Builds each calendar day of Date's month, e.g. 31 days for month 1 and 28 or 29 for
            // month 2 depending on the leap year; rows dated outside this month are never emitted.
            var allRanges = Enumerable.Range(1, System.DateTime.DaysInMonth(this.Date.Year, this.Date.Month)).Select(a => new System.DateTime(this.Date.Year, this.Date.Month, a));
            var infoList = new System.Collections.Generic.List<MRInfoMr2>();
            foreach (var d in allRanges)
            {
                // default gives zero to every numeric field and null to the TorikomiDenSerNo array
                // until it is set below.
                MRInfoMr2 info = default(MRInfoMr2);
                var exist = false;
                info.Nengappi = d.ToInt();
                info.BatchFlg = this.BatchFlg ? 1 : 0;
                if (komaLookup.Contains(d))
                {
                    exist = true;
                    // When several rows share a day, only the first in Koma order is used and the
                    // rest are ignored.
                    var koma = komaLookup[d].FirstOrDefault();
                    // A lookup group is never empty, so koma is null only when Koma holds a null
                    // entry; that day is still emitted, carrying only its date and batch flag.
                    if (koma != null)
                    {
                        info.MeisaiLock = koma.Lock ? 1 : 0;
                        info.TorikomiIAccDataNo = koma.IAccDataNo;

                        // 21請求
                        info.NinShosin = koma.NinShosin.GetValueOrDefault();
                        info.NinSaisin = koma.NinSaisin.GetValueOrDefault();
                        info.NinItem1 = koma.NinItem1.GetValueOrDefault();

                        // 10原点
                        info.GenShaho = koma.GenShaho.GetValueOrDefault();
                        info.GenKokuho = koma.GenKokuho.GetValueOrDefault();
                        info.GenKouki = koma.GenKouki.GetValueOrDefault();
                        info.GenZihi = koma.GenZihi.GetValueOrDefault();
                        info.GenZatu = koma.GenZatu.GetValueOrDefault();
                        info.GenFusoku = koma.GenFusoku.GetValueOrDefault();
                        info.GenItem1 = koma.GenItem1.GetValueOrDefault();
                        info.GenItem2 = koma.GenItem2.GetValueOrDefault();
                        info.GenItem3 = koma.GenItem3.GetValueOrDefault();
                        info.GenItem4 = koma.GenItem4.GetValueOrDefault();
                        info.GenItem5 = koma.GenItem5.GetValueOrDefault();
                        info.GenItem6 = koma.GenItem6.GetValueOrDefault();
                        info.GenItem7 = koma.GenItem7.GetValueOrDefault();
                        info.GenItem8 = koma.GenItem8.GetValueOrDefault();
                        info.GenItem9 = koma.GenItem9.GetValueOrDefault();

                        // 07会計
                        info.CardHoken = koma.CardHoken.GetValueOrDefault();
                        info.CardZihi = koma.CardZihi.GetValueOrDefault();
                        info.CardZatu = koma.CardZatu.GetValueOrDefault();
                        info.CardItem1 = koma.CardItem1.GetValueOrDefault();
                        info.CardItem2 = koma.CardItem2.GetValueOrDefault();
                        if (koma.DenSerNoList != null)
                        {
                            // Pads with zeros and cuts to exactly twenty slots, e.g. three numbers
                            // give those three followed by seventeen zeros, while twenty-five keep
                            // only the first twenty.
                            info.TorikomiDenSerNo = koma.DenSerNoList.Concat(new int[20]).Take(20).ToArray();
                        }
                        else
                        {
                            info.TorikomiDenSerNo = new int[20];
                        }
                    }
                }

                // Days without a row are skipped, so the array holds only days that have data, in
                // date order.
                if (exist)
                {
                    infoList.Add(info);
                }
            }

            return infoList.ToArray();
        }

        #endregion Public メソッド
    }
}
