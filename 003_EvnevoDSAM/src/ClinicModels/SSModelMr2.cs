/*
 * Holds one year-month record of amounts, a lock flag, a memo, a count and up to twenty slip
 * serial numbers. Records are persisted as a collection through ModelBase's _LoadProc and
 * _SaveProc and converted to SSInfoMr2 arrays or an SS_MR2 object for sending. Init sets the file
 * name, today's date and default values. Load and Save then key the record by a year-month ID
 * derived from Date, so the first entry with that ID is read or replaced. Setters raise change
 * notifications, and the lock, count and amount setters also pass old and new values to
 * _IsUpdated.
 */
using Evnevo.DSAM.ClinicEntities;
using Evnevo.DSAM.ClinicStructs;
using Evnevo.DSAM.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using Evnevo.DSAM.Globals;

namespace Evnevo.DSAM.ClinicModels
{
    /// <summary>
    /// 診療報酬関連MW第12号様式決定テーブル用モデル
    /// </summary>
    [Serializable]
    public class SSModelMr2 : ModelBase
    {
        /// <summary>
        /// Prepares a fresh instance: the file name from GlobalDef, today's date as the month key,
        /// and default values. SetDefaultValue does not touch Date, so the month key is only set
        /// here or by callers.
        /// </summary>
        public override void Init()
        {
            FileName = GlobalDef.SSName;
            Date = DateTime.Today;
            // Assigns the field directly, without a notification; SetDefaultValue then replaces
            // the list again through the property.
            _denSerNoList = new ObservableCollection<int>();
            SetDefaultValue();
        }

        /// <summary>
        /// Resets every stored value except Date, ID and FileName, so the month key survives a
        /// reset. Amounts become 0 rather than null, and the memo becomes null. Init calls it, and
        /// so does Load when no record exists for the month or loading fails.
        /// </summary>
        public void SetDefaultValue()
        {
            // Lock is set before IsUpdated is cleared, while the count and amount setters, which
            // also call _IsUpdated, run after it.
            Lock = false;
            IsSynced = false;
            IsUpdated = false;
            Zinin = 0;
            SikyuItem1 = 0;
            KoujoItem1 = 0;
            KoujoItem2 = 0;
            KoujoItem3 = 0;
            KoujoItem4 = 0;
            KoujoItem5 = 0;
            ChoseiItem1 = 0;
            ChoseiItem2 = 0;
            ChoseiItem3 = 0;
            ChoseiItem4 = 0;
            ChoseiItem5 = 0;
            ChoseiItem6 = 0;
            ChoseiItem7 = 0;
            EtcItem1 = 0;
            EtcItem2 = 0;
            Memo = null;
            IAccDataNo = 0;
            // A new empty list, so a reset record never shares the list object of a previously
            // loaded record.
            DenSerNoList = new ObservableCollection<int>();
        }

        #region プロパティ
        /// <summary>
        /// 年月日
        /// </summary>
        private DateTime _date;
        /// <summary>
        /// DataType "date" makes XmlSerializer write only the calendar date, so the time of day is
        /// not stored; Load and Save use only the year and month anyway.
        /// </summary>
        [XmlElement("Date", DataType = "date")]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                _date = value;
                // Unlike Lock and the amounts, this setter does not pass through _IsUpdated.
                _NotifyPropertyChanged("Date");
            }
        }

        /// <summary>
        /// 明細ロック状態
        /// </summary>
        private bool _lock;
        [XmlElement]
        public bool Lock
        {
            get { return _lock; }
            set
            {
                // Old and new values are passed before the field is overwritten, so _IsUpdated
                // sees the previous state; every amount setter below follows the same order.
                _IsUpdated(_lock, value);
                _lock = value;
                _NotifyPropertyChanged("Lock");
                // Lock_GetOnly reads the same field, so it is notified here as well, or bindings
                // to it would keep showing the old state.
                _NotifyPropertyChanged("Lock_GetOnly");
            }
        }

        /// <summary>
        /// 今回取込み処理の入金データ処理通番
        /// </summary>
        private int _iaccDataNo;
        [XmlElement]
        public int IAccDataNo
        {
            get { return _iaccDataNo; }
            set
            {
                // No _IsUpdated call here, so this number is not reported through it.
                _iaccDataNo = value;
                _NotifyPropertyChanged("IAccDataNo");
            }
        }

        /// <summary>
        /// 今回取込み処理の診療伝票通番（１伝票に付き１個の要素・２０件分の配列）
        /// </summary>
        private ObservableCollection<int> _denSerNoList;
        [XmlElement]
        public ObservableCollection<int> DenSerNoList
        {
            get { return _denSerNoList; }
            set
            {
                // Stores the reference as given, without copying; null is accepted, and
                // ToSSInfoList then sends twenty zeros.
                _denSerNoList = value;
                _NotifyPropertyChanged("DenSerNoList");
            }
        }

        /// <summary>
        /// 明細ロックのGetOnly版
        /// </summary>
        [XmlIgnore]
        public bool Lock_GetOnly
        {
            // Mirrors _lock; the empty setter discards writes, so a two-way binding to this
            // property cannot change the lock.
            get { return _lock; }
            set {
            }
        }

        /// <summary>
        /// 算定数：保険（6歳～69歳）
        /// </summary>
        private short _zinin;
        [XmlElement]
        public short Zinin
        {
            get { return _zinin; }
            set
            {
                // Sent as is by ToSSInfoList, but ToSS does not copy it.
                _IsUpdated(_zinin, value);
                _zinin = value;
                _NotifyPropertyChanged("Zinin");
            }
        }

        private string _memo;
        [XmlElement]
        public string Memo
        {
            get { return _memo; }
            set
            {
                // No _IsUpdated call; ToSSInfoList sends a null memo as an empty string, and ToSS
                // does not copy it.
                _memo = value;
                _NotifyPropertyChanged("Memo");
            }
        }

        /// <summary>
        /// 月末時点の未納額（請求分①）
        /// </summary>
        private decimal? _sikyuItem1;
        [XmlElement]
        public decimal? SikyuItem1
        {
            get { return _sikyuItem1; }
            set
            {
                // Null means unset; both conversion methods send null as zero, although
                // SetDefaultValue stores 0 rather than null.
                _IsUpdated(_sikyuItem1, value);
                _sikyuItem1 = value;
                _NotifyPropertyChanged("SikyuItem1");
            }
        }

        /// <summary>
        /// 貸倒額①
        /// </summary>
        private decimal? _koujoItem1;
        [XmlElement]
        public decimal? KoujoItem1
        {
            get { return _koujoItem1; }
            set
            {
                // KoujoItem1 to KoujoItem5, ChoseiItem1 to ChoseiItem7 and EtcItem1 to EtcItem2
                // repeat this nullable pattern and are converted the same way.
                _IsUpdated(_koujoItem1, value);
                _koujoItem1 = value;
                _NotifyPropertyChanged("KoujoItem1");
            }
        }

        /// <summary>
        /// 貸倒額②
        /// </summary>
        private decimal? _koujoItem2;
        [XmlElement]
        public decimal? KoujoItem2
        {
            get { return _koujoItem2; }
            set
            {
                _IsUpdated(_koujoItem2, value);
                _koujoItem2 = value;
                _NotifyPropertyChanged("KoujoItem2");
            }
        }

        /// <summary>
        /// 貸倒額③
        /// </summary>
        private decimal? _koujoItem3;
        [XmlElement]
        public decimal? KoujoItem3
        {
            get { return _koujoItem3; }
            set
            {
                _IsUpdated(_koujoItem3, value);
                _koujoItem3 = value;
                _NotifyPropertyChanged("KoujoItem3");
            }
        }

        /// <summary>
        /// 貸倒額④
        /// </summary>
        private decimal? _koujoItem4;
        [XmlElement]
        public decimal? KoujoItem4
        {
            get { return _koujoItem4; }
            set
            {
                _IsUpdated(_koujoItem4, value);
                _koujoItem4 = value;
                _NotifyPropertyChanged("KoujoItem4");
            }
        }

        /// <summary>
        /// 貸倒額⑤
        /// </summary>
        private decimal? _koujoItem5;
        [XmlElement]
        public decimal? KoujoItem5
        {
            get { return _koujoItem5; }
            set
            {
                _IsUpdated(_koujoItem5, value);
                _koujoItem5 = value;
                _NotifyPropertyChanged("KoujoItem5");
            }
        }

        /// <summary>
        /// 保険調整区分①
        /// </summary>
        private decimal? _choseiItem1;
        [XmlElement]
        public decimal? ChoseiItem1
        {
            get { return _choseiItem1; }
            set
            {
                _IsUpdated(_choseiItem1, value);
                _choseiItem1 = value;
                _NotifyPropertyChanged("ChoseiItem1");
            }
        }

        /// <summary>
        /// 保険調整区分②
        /// </summary>
        private decimal? _choseiItem2;
        [XmlElement]
        public decimal? ChoseiItem2
        {
            get { return _choseiItem2; }
            set
            {
                _IsUpdated(_choseiItem2, value);
                _choseiItem2 = value;
                _NotifyPropertyChanged("ChoseiItem2");
            }
        }

        /// <summary>
        /// 保険調整区分③
        /// </summary>
        private decimal? _choseiItem3;
        [XmlElement]
        public decimal? ChoseiItem3
        {
            get { return _choseiItem3; }
            set
            {
                _IsUpdated(_choseiItem3, value);
                _choseiItem3 = value;
                _NotifyPropertyChanged("ChoseiItem3");
            }
        }

        /// <summary>
        /// 保険調整区分④
        /// </summary>
        private decimal? _choseiItem4;
        [XmlElement]
        public decimal? ChoseiItem4
        {
            get { return _choseiItem4; }
            set
            {
                _IsUpdated(_choseiItem4, value);
                _choseiItem4 = value;
                _NotifyPropertyChanged("ChoseiItem4");
            }
        }

        /// <summary>
        /// 保険調整区分⑤
        /// </summary>
        private decimal? _choseiItem5;
        [XmlElement]
        public decimal? ChoseiItem5
        {
            get { return _choseiItem5; }
            set
            {
                _IsUpdated(_choseiItem5, value);
                _choseiItem5 = value;
                _NotifyPropertyChanged("ChoseiItem5");
            }
        }

        /// <summary>
        /// 保険調整区分⑥
        /// </summary>
        private decimal? _choseiItem6;
        [XmlElement]
        public decimal? ChoseiItem6
        {
            get { return _choseiItem6; }
            set
            {
                _IsUpdated(_choseiItem6, value);
                _choseiItem6 = value;
                _NotifyPropertyChanged("ChoseiItem6");
            }
        }

        /// <summary>
        /// 保険調整区分⑦
        /// </summary>
        private decimal? _choseiItem7;
        [XmlElement]
        public decimal? ChoseiItem7
        {
            get { return _choseiItem7; }
            set
            {
                _IsUpdated(_choseiItem7, value);
                _choseiItem7 = value;
                _NotifyPropertyChanged("ChoseiItem7");
            }
        }

        /// <summary>
        /// その他（１）
        /// </summary>
        private decimal? _etcItem1;
        [XmlElement]
        public decimal? EtcItem1
        {
            get { return _etcItem1; }
            set
            {
                _IsUpdated(_etcItem1, value);
                _etcItem1 = value;
                _NotifyPropertyChanged("EtcItem1");
            }
        }

        /// <summary>
        /// その他（２）
        /// </summary>
        private decimal? _etcItem2;
        [XmlElement]
        public decimal? EtcItem2
        {
            get { return _etcItem2; }
            set
            {
                // Last of the nullable amounts; ToSS maps it to EtcItem2 just like the others.
                _IsUpdated(_etcItem2, value);
                _etcItem2 = value;
                _NotifyPropertyChanged("EtcItem2");
            }
        }
        #endregion
        #region メソッド
        /// <summary>
        /// 診療報酬関連MW第12号様式（決定テーブル）全件を取得してコレクションに格納する
        /// </summary>
        public bool LoadAll(out ObservableCollection<SSModelMr2> collection)
        {
            // A failed load or a null collection both return false, and callers then fall back to
            // defaults or a new collection.
            if (!this._LoadProc(out collection) || collection == null) { return false; }

            foreach (var entity in collection)
            {
                // Each loaded entry is stamped with the current XML version, so a later Save
                // writes that version for every entry, including ones this instance did not touch.
                entity.Ver = GlobalDef.XMLVersion;
            }
            return true;
        }

        /// <summary>
        /// 診療報酬関連MW第12号様式（決定テーブル）を読込んで各プロパティーに格納する
        /// </summary>
        public void Load()
        {
            // IsLoaded is cleared first and set true on every normal return, including the
            // not-found and failed-load paths; an exception from parsing or loading leaves it
            // false.
            IsLoaded = false;
            ObservableCollection<SSModelMr2> collection;
            if (LoadAll(out collection))
            {
                // The ID is the four-digit year followed by the two-digit month, so month 3 gives
                // an ID ending in 03; day and time are ignored.
                ID = int.Parse(Date.ToString("yyyyMM"));
                // FirstOrDefault yields null when nothing matches, and IndexOf(null) is then -1 as
                // long as the collection holds no null entries.
                var model = collection.Where(x => x.ID == this.ID).FirstOrDefault();
                if (collection.IndexOf(model) == -1)
                {
                    SetDefaultValue();
                    IsLoaded = true;
                    return;
                }
                // Copies through the setters, so every property raises its notification; ID, Date
                // and FileName stay this instance's own values, and DenSerNoList shares the loaded
                // list instead of copying it.
                this.Lock = model.Lock;
				this.IsSynced = model.IsSynced;
                // IsUpdated is copied after Lock but before the count and amount setters, which
                // still pass the previous and loaded values to _IsUpdated.
                this.IsUpdated = model.IsUpdated;
                this.Zinin = model.Zinin;
                this.Memo = model.Memo;
                this.IAccDataNo = model.IAccDataNo;
                this.DenSerNoList = model.DenSerNoList;
                this.SikyuItem1 = model.SikyuItem1;
                this.KoujoItem1 = model.KoujoItem1;
                this.KoujoItem2 = model.KoujoItem2;
                this.KoujoItem3 = model.KoujoItem3;
                this.KoujoItem4 = model.KoujoItem4;
                this.KoujoItem5 = model.KoujoItem5;
                this.ChoseiItem1 = model.ChoseiItem1;
                this.ChoseiItem2 = model.ChoseiItem2;
                this.ChoseiItem3 = model.ChoseiItem3;
                this.ChoseiItem4 = model.ChoseiItem4;
                this.ChoseiItem5 = model.ChoseiItem5;
                this.ChoseiItem6 = model.ChoseiItem6;
                this.ChoseiItem7 = model.ChoseiItem7;
                this.EtcItem1 = model.EtcItem1;
                this.EtcItem2 = model.EtcItem2;
            }
            else
            {
                // A failed load ends in the same defaults as a month with no entry.
                SetDefaultValue();
            }
            IsLoaded = true;
        }

        /// <summary>
        /// 診療報酬関連MW第12号様式（決定テーブル）をコレクションに格納して全件を保存する
        /// </summary>
        public void SaveAll(ObservableCollection<SSModelMr2> collection)
        {
            // Passes the collection as is; each entry keeps whatever Ver it carries, for example
            // the one LoadAll set.
            this._SaveProc(collection);
        }

        /// <summary>
        /// 診療報酬関連MW第12号様式（決定テーブル）を保存する
        /// </summary>
        public void Save()
        {
            // Uses the same year-month key as Load, so after Date moves to another month, saving
            // writes a separate entry and leaves the old one in place.
            this.ID = int.Parse(Date.ToString("yyyyMM"));
            ObservableCollection<SSModelMr2> collection;
            if (LoadAll(out collection))
            {
                var model = collection.Where(x => x.ID == this.ID).FirstOrDefault();
                int idx = collection.IndexOf(model);
                // Only the first entry with this ID is replaced; when none exists, this instance
                // is appended.
                if (idx == -1)
                {
                    collection.Add(this);
                }
                else
                {
                    collection[idx] = this;
                }
            }
            else
            {
                // When loading fails, the collection passed to _SaveProc contains this record
                // alone.
                collection = new ObservableCollection<SSModelMr2>();
                collection.Add(this);
            }

            this._SaveProc(collection);
        }

        /// <summary>
        /// 診療報酬関連MW第12号様式（決定テーブル）をSSInfoMr2の配列に変換する（SSL_SendCollectionPayにて送信データ生成する時に必要）
        /// </summary>
        public SSInfoMr2[] ToSSInfoList(ObservableCollection<SSModelMr2> ssList)
        {
            // Converts the given ssList, not this instance; a null ssList makes Select throw
            // ArgumentNullException. Nengetsu is year times 10000 plus month times 100 plus 1, so
            // month 7 of year Y becomes Y*10000 + 701, the first day of that month whatever day
            // Date holds.
            return ssList.Select(a => new SSInfoMr2
            {
                Nengetsu = a.Date.Year * 10000 + a.Date.Month * 100 + 1,
                MeisaiLock = (a.Lock == false) ? 0 : 1,
                TorikomiIAccDataNo = a.IAccDataNo,
                TorikomiDenSerNo = ((Func<int[]>)(() =>
                {
                    // Always twenty slots: list elements are copied in order, so 3 elements fill
                    // indices 0 to 2 and leave 3 to 19 at zero, while 25 elements fill all 20 and
                    // drop the last 5. A null list leaves all zeros.
                    var arr = new int[20];
                    if (a.DenSerNoList != null)
                    {
                        int cnt = 0;
                        foreach (var elm in a.DenSerNoList)
                        {
                            if (cnt >= 20) { break; }
                            arr[cnt] = elm;
                            cnt++;
                        }
                    }
                    return arr;
                }))(),
                Zinin = a.Zinin,
                Memo = a.Memo ?? string.Empty,
                SikyuItem1 = a.SikyuItem1 ?? 0,
                KoujoItem1 = a.KoujoItem1 ?? 0,
                KoujoItem2 = a.KoujoItem2 ?? 0,
                KoujoItem3 = a.KoujoItem3 ?? 0,
                KoujoItem4 = a.KoujoItem4 ?? 0,
                KoujoItem5 = a.KoujoItem5 ?? 0,
                ChoseiItem1 = a.ChoseiItem1 ?? 0,
                ChoseiItem2 = a.ChoseiItem2 ?? 0,
                ChoseiItem3 = a.ChoseiItem3 ?? 0,
                ChoseiItem4 = a.ChoseiItem4 ?? 0,
                ChoseiItem5 = a.ChoseiItem5 ?? 0,
                ChoseiItem6 = a.ChoseiItem6 ?? 0,
                ChoseiItem7 = a.ChoseiItem7 ?? 0,
                EtcItem1 = a.EtcItem1 ?? 0,
                EtcItem2 = a.EtcItem2 ?? 0,
            }).ToArray();
        }

        /// <summary>
        /// 診療報酬関連MW第12号様式（決定テーブル）をデータベース送信可能なMW12型SS_MR2クラスに変換する
        /// </summary>
        internal SS_MR2 ToSS()
        {
            // Builds the object sent to the database; Date uses the same first-of-month number as
            // Nengetsu in ToSSInfoList.
            SS_MR2 ss_mr2 = new SS_MR2();
            ss_mr2.Date = this.Date.Year * 10000 + this.Date.Month * 100 + 1;
            // False becomes 0 and true becomes 1, matching MeisaiLock in ToSSInfoList.
            ss_mr2.Lock = (this.Lock == false) ? 0 : 1;
            ss_mr2.IAccDataNo = this.IAccDataNo;
            // Null amounts become 0L; other values are converted through the ToInt64 extension.
            ss_mr2.SikyuItem1 = this.SikyuItem1.HasValue ? this.SikyuItem1.ToInt64() : 0L;
            ss_mr2.KoujoItem1 = this.KoujoItem1.HasValue ? this.KoujoItem1.ToInt64() : 0L;
            ss_mr2.KoujoItem2 = this.KoujoItem2.HasValue ? this.KoujoItem2.ToInt64() : 0L;
            ss_mr2.KoujoItem3 = this.KoujoItem3.HasValue ? this.KoujoItem3.ToInt64() : 0L;
            ss_mr2.KoujoItem4 = this.KoujoItem4.HasValue ? this.KoujoItem4.ToInt64() : 0L;
            ss_mr2.KoujoItem5 = this.KoujoItem5.HasValue ? this.KoujoItem5.ToInt64() : 0L;
            ss_mr2.ChoseiItem1 = this.ChoseiItem1.HasValue ? this.ChoseiItem1.ToInt64() : 0L;
            ss_mr2.ChoseiItem2 = this.ChoseiItem2.HasValue ? this.ChoseiItem2.ToInt64() : 0L;
            ss_mr2.ChoseiItem3 = this.ChoseiItem3.HasValue ? this.ChoseiItem3.ToInt64() : 0L;
            ss_mr2.ChoseiItem4 = this.ChoseiItem4.HasValue ? this.ChoseiItem4.ToInt64() : 0L;
            ss_mr2.ChoseiItem5 = this.ChoseiItem5.HasValue ? this.ChoseiItem5.ToInt64() : 0L;
            ss_mr2.ChoseiItem6 = this.ChoseiItem6.HasValue ? this.ChoseiItem6.ToInt64() : 0L;
            ss_mr2.ChoseiItem7 = this.ChoseiItem7.HasValue ? this.ChoseiItem7.ToInt64() : 0L;
            ss_mr2.EtcItem1 = this.EtcItem1.HasValue ? this.EtcItem1.ToInt64() : 0L;
            ss_mr2.EtcItem2 = this.EtcItem2.HasValue ? this.EtcItem2.ToInt64() : 0L;
            // Set to null whatever this instance holds, so slip serial numbers are not carried by
            // this conversion; Zinin and Memo are not assigned either.
            ss_mr2.DenSerNoList = null;
            return ss_mr2;
        }
        #endregion
    }
}
