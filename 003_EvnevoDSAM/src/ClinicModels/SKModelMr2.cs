/*
 * Holds one month's figures as an XML-serializable model that raises change notifications: one
 * sikyu item, five koujo items, seven chosei items, two etc items, a lock flag, a short count, a
 * memo, an int and a list of ints. Records are keyed by ID, the yyyyMM integer taken from Date, so
 * Date must be set before Load or Save. Load reads the whole stored collection through LoadAll and
 * copies the matching month into this instance, or resets to defaults. Save reads the same
 * collection, replaces or appends this instance by ID, and writes the whole collection back.
 * ToSKInfoList and ToSK flatten records into yyyyMM01 integer dates and non-null values.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Serialization;
using Evnevo.DSAM.ClinicStructs;
using Evnevo.DSAM.ClinicEntities;
using Evnevo.DSAM.Extensions;

namespace Evnevo.DSAM.ClinicModels
{
    [Serializable]
    public class SKModelMr2 : ModelBase
    {
        /// <summary>
        /// Backing field for Date, which is the only source of the month ID that Load and Save
        /// compute.
        /// </summary>
        private DateTime _date;
        private bool _lock;

        private int _iaccDataNo;
        /// <summary>
        /// List of ints carried per month; ToSKInfoList pads or cuts it to exactly 20 entries,
        /// while ToSK leaves it out.
        /// </summary>
        private ObservableCollection<int> _denSerNoList;
        private short _zinin;
        private string _memo;
        private decimal? _sikyuItem1;
        private decimal? _koujoItem1;
        private decimal? _koujoItem2;
        private decimal? _koujoItem3;
        private decimal? _koujoItem4;
        private decimal? _koujoItem5;
        private decimal? _choseiItem1;
        private decimal? _choseiItem2;
        private decimal? _choseiItem3;
        private decimal? _choseiItem4;
        private decimal? _choseiItem5;
        private decimal? _choseiItem6;
        private decimal? _choseiItem7;
        private decimal? _etcItem1;
        private decimal? _etcItem2;

        #region パブリックメソッド
        /// <summary>
        /// Prepares a fresh model: sets FileName from GlobalDef, sets Date to today so the model
        /// addresses the current month, then resets every value through SetDefaultValue.
        /// </summary>
        public override void Init()
        {
            FileName = Globals.GlobalDef.SKName;
            Date = DateTime.Today;
            _denSerNoList = new ObservableCollection<int>();
            SetDefaultValue();
        }


        /// <summary>
        /// Resets the flags and every value, but leaves Date and ID alone, so the model still
        /// points at the same month. Nullable amounts are set to zero rather than null, though both
        /// convert to 0 in ToSK and ToSKInfoList.
        /// </summary>
        public void SetDefaultValue()
        {
            Lock = false;
            IsSynced = false;
            IsUpdated = false;

            Zinin = 0;
            Memo = string.Empty;
            IAccDataNo = 0;
            DenSerNoList = new ObservableCollection<int>();
            SikyuItem1 = decimal.Zero;
            KoujoItem1 = decimal.Zero;
            KoujoItem2 = decimal.Zero;
            KoujoItem3 = decimal.Zero;
            KoujoItem4 = decimal.Zero;
            KoujoItem5 = decimal.Zero;
            ChoseiItem1 = decimal.Zero;
            ChoseiItem2 = decimal.Zero;
            ChoseiItem3 = decimal.Zero;
            ChoseiItem4 = decimal.Zero;
            ChoseiItem5 = decimal.Zero;
            ChoseiItem6 = decimal.Zero;
            ChoseiItem7 = decimal.Zero;
            EtcItem1 = decimal.Zero;
            EtcItem2 = decimal.Zero;
        }
        #endregion
        #region LoadAll（全データ読込）
        //------------------------------------------------------------------
        //　全データ取得 [ LoadAll(out ObservableCollection<SKModelMr2>) ]
        //------------------------------------------------------------------
        //      戻り値：
        //                  正常  ： true
        //                  異常  ： false
        //------------------------------------------------------------------
        public bool LoadAll(out ObservableCollection<SKModelMr2> collection)
        {
            // データロード
            if (!_LoadProc(out collection) || collection == null) return false;
            // XML バージョン設定
            foreach (var item in collection) item.Ver = Globals.GlobalDef.XMLVersion;
            // Reached only when _LoadProc succeeded and returned a non-null collection. At this
            // point every record carries the current XMLVersion, so Save writes all records,
            // including other months, back with that version.
            return true;
        }
        #endregion
        #region Load（データ読込）
        //------------------------------------------------------------------
        //　データ取得 [ Load() ]
        //      メンバ変数 Date から年月を計算して読込を行う
        //------------------------------------------------------------------
        public void Load()
        {
            // ロード状態確認
            IsLoaded = false;

            // 会計データ取得
            if (LoadAll(out ObservableCollection<SKModelMr2> collection))
            {
                // IDの指定
                this.ID = int.Parse(this.Date.ToString("yyyyMM"));

                // 当月データを取得
                var data = collection.Where(x => x.ID == this.ID).FirstOrDefault();

                // FirstOrDefault returns null when no record has this month's ID, and
                // IndexOf(null) then gives -1 unless the collection holds a null element.
                if (collection.IndexOf(data) == -1)
                {
                    // A month with no stored record still counts as loaded; ID keeps the newly
                    // computed month, so a later Save appends a new record.
                    SetDefaultValue();
                    IsLoaded = true;
                    return;
                }
                // Values are copied one by one into this instance instead of replacing it, so
                // anything bound to this object gets a change notification for each property.
                Lock = data.Lock;
                IsSynced = data.IsSynced;
                IsUpdated = data.IsUpdated;

                Zinin = data.Zinin;
                Memo = data.Memo;
                IAccDataNo = data.IAccDataNo;
                // Takes the loaded record's list by reference rather than copying its elements.
                DenSerNoList = data.DenSerNoList;
                SikyuItem1 = data.SikyuItem1;
                KoujoItem1 = data.KoujoItem1;
                KoujoItem2 = data.KoujoItem2;
                KoujoItem3 = data.KoujoItem3;
                KoujoItem4 = data.KoujoItem4;
                KoujoItem5 = data.KoujoItem5;
                ChoseiItem1 = data.ChoseiItem1;
                ChoseiItem2 = data.ChoseiItem2;
                ChoseiItem3 = data.ChoseiItem3;
                ChoseiItem4 = data.ChoseiItem4;
                ChoseiItem5 = data.ChoseiItem5;
                ChoseiItem6 = data.ChoseiItem6;
                ChoseiItem7 = data.ChoseiItem7;
                EtcItem1 = data.EtcItem1;
                EtcItem2 = data.EtcItem2;
            }
            else
            {
                // When the load fails or yields null, the month is treated as empty and gets the
                // same defaults as a missing record.
                SetDefaultValue();
            }

            // ロード完了
            IsLoaded = true;
            // IsLoaded is true after both the found and the not-found paths; it is false only
            // while the load is running.
            return;
        }
        #endregion
        #region SaveAll（全データ保存）
        //------------------------------------------------------------------
        //　全データ保存 [ SaveAll() ]
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        public void SaveAll(ObservableCollection<SKModelMr2> collection)
        {
            // Writes the given collection as it is, with no ID lookup and no version stamping,
            // unlike Save.
            _SaveProc(collection);
        }
        #endregion
        #region Save（データ保存）
        //------------------------------------------------------------------
        //　データ保存 [ Save() ]
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        public void Save()
        {
            // IDの指定
            this.ID = int.Parse(Date.ToString("yyyyMM"));

            // 現在のデータを読込
            ObservableCollection<SKModelMr2> collection;
            // The existing collection is read first so other months' records survive, because
            // _SaveProc is given the whole collection to write.
            if (LoadAll(out collection))
            {
                // 会計データの設定
                var data = collection.Where(x => x.ID == this.ID).FirstOrDefault();
                // Same lookup as in Load: -1 means no record holds this month's ID yet.
                int index = collection.IndexOf(data);
                if (index == -1)
                {
                    // Appends this instance itself, not a copy, so the new month goes at the end
                    // of the collection.
                    collection.Add(this);
                }
                else
                {
                    // Replaces the stored record for this month with this instance, in the same
                    // position.
                    collection[index] = this;
                }
            }
            else
            {
                // When nothing could be loaded, the collection written holds only this month's
                // record.
                collection = new ObservableCollection<SKModelMr2>();
                collection.Add(this);
            }

            // 保存
            _SaveProc(collection);
            return;
        }
        #endregion
        #region 変換
        //------------------------------------------------------------------
        //　ToSKInfoList [ ToSKInfoList(ObservableCollection<SKModelMr2>) ]
        //------------------------------------------------------------------
        //------------------------------------------------------------------
        public SKInfoMr2[] ToSKInfoList(ObservableCollection<SKModelMr2> skList)
        {
            // Builds one SKInfoMr2 per record, in collection order, replacing nulls with defaults.
            return (from a in skList
                    select new SKInfoMr2
                    {
                        // Year*10000 + Month*100 + 1 gives an eight-digit yyyyMM01 integer, the
                        // first day of the month. TorikomiDenSerNo is always 20 long: a null list
                        // counts as empty, 20 zeros are appended, and Take(20) cuts the result.
                        // For example, 3 numbers give those 3 followed by 17 zeros, and 25 numbers
                        // keep only the first 20. A null memo becomes an empty string, and a null
                        // amount becomes 0.
                        Nengetsu = a.Date.Year * 10000 + a.Date.Month * 100 + 1,
                        MeisaiLock = a.Lock? (short)1 : (short)0,
                        TorikomiIAccDataNo = a.IAccDataNo,
                        TorikomiDenSerNo = (a.DenSerNoList ?? Enumerable.Empty<int>()).Concat(new int[20]).Take(20).ToArray(),
                        Zinin = a.Zinin,
                        Memo = a.Memo?? string.Empty,
                        SikyuItem1 = a.SikyuItem1 ??default,
                        KoujoItem1 = a.KoujoItem1 ??default,
                        KoujoItem2 = a.KoujoItem2 ??default,
                        KoujoItem3 = a.KoujoItem3 ??default,
                        KoujoItem4 = a.KoujoItem4 ??default,
                        KoujoItem5 = a.KoujoItem5 ??default,
                        ChoseiItem1 = a.ChoseiItem1 ??default,
                        ChoseiItem2 = a.ChoseiItem2 ??default,
                        ChoseiItem3 = a.ChoseiItem3 ??default,
                        ChoseiItem4 = a.ChoseiItem4 ??default,
                        ChoseiItem5 = a.ChoseiItem5 ??default,
                        ChoseiItem6 = a.ChoseiItem6 ??default,
                        ChoseiItem7 = a.ChoseiItem7 ??default,
                        EtcItem1 = a.EtcItem1 ??default,
                        EtcItem2 = a.EtcItem2 ??default
                    }).ToArray();
        }
        #endregion
        /// <summary>
        /// Converts this record into an SK_MR2 entity, using the same yyyyMM01 date and a lock
        /// stored as 1 or 0.
        /// </summary>
        internal SK_MR2 ToSK()
        {
            // Each amount goes through the ToInt64 extension only when it has a value; a null
            // amount becomes 0. DenSerNoList is set to null, and Zinin and Memo are not assigned
            // here.
            var skEntity = new SK_MR2
            {
                Date = this.Date.Year * 10000 + this.Date.Month * 100 + 1,
                Lock = this.Lock? (short)1 : (short)0,

                IAccDataNo = this.IAccDataNo,
                SikyuItem1 = this.SikyuItem1.HasValue ? this.SikyuItem1.ToInt64() : 0,
                KoujoItem1 = this.KoujoItem1.HasValue ? this.KoujoItem1.ToInt64() : 0,
                KoujoItem2 = this.KoujoItem2.HasValue ? this.KoujoItem2.ToInt64() : 0,
                KoujoItem3 = this.KoujoItem3.HasValue ? this.KoujoItem3.ToInt64() : 0,
                KoujoItem4 = this.KoujoItem4.HasValue ? this.KoujoItem4.ToInt64() : 0,
                KoujoItem5 = this.KoujoItem5.HasValue ? this.KoujoItem5.ToInt64() : 0,
                ChoseiItem1 = this.ChoseiItem1.HasValue ? this.ChoseiItem1.ToInt64() : 0,
                ChoseiItem2 = this.ChoseiItem2.HasValue ? this.ChoseiItem2.ToInt64() : 0,
                ChoseiItem3 = this.ChoseiItem3.HasValue ? this.ChoseiItem3.ToInt64() : 0,
                ChoseiItem4 = this.ChoseiItem4.HasValue ? this.ChoseiItem4.ToInt64() : 0,
                ChoseiItem5 = this.ChoseiItem5.HasValue ? this.ChoseiItem5.ToInt64() : 0,
                ChoseiItem6 = this.ChoseiItem6.HasValue ? this.ChoseiItem6.ToInt64() : 0,
                ChoseiItem7 = this.ChoseiItem7.HasValue ? this.ChoseiItem7.ToInt64() : 0,
                EtcItem1 = this.EtcItem1.HasValue ? this.EtcItem1.ToInt64() : 0,
                EtcItem2 = this.EtcItem2.HasValue ? this.EtcItem2.ToInt64() : 0,
                DenSerNoList = null,
            };
            return skEntity;
        }
        #region プロパティ
        /// <summary>
        /// DataType "date" makes XmlSerializer write only the date part, so any time of day is not
        /// kept through a save and load.
        /// </summary>
        [XmlElement("Date", DataType = "date")]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                _date = value;
                _NotifyPropertyChanged(nameof(Date));
            }
        }
        /// <summary>
        /// Notifies Lock_GetOnly as well, because that property reads the same field and would
        /// otherwise show a stale value.
        /// </summary>
        [XmlElement]
        public bool Lock
        {
            get { return _lock; }
            set
            {
                // _IsUpdated receives the old and new values before the field is overwritten,
                // since the old value is lost after the assignment; the amount setters and Zinin
                // follow the same order.
                _IsUpdated(_lock, value);
                _lock = value;
                _NotifyPropertyChanged(nameof(Lock));
                _NotifyPropertyChanged(nameof(Lock_GetOnly));
            }
        }
        [XmlElement]
        public int IAccDataNo
        {
            get { return _iaccDataNo; }
            set
            {
                _iaccDataNo = value;
                _NotifyPropertyChanged(nameof(IAccDataNo));
            }
        }
        /// <summary>
        /// Serialized as repeated elements; the setter swaps the list reference, so changes made
        /// inside the list itself raise only the collection's own events.
        /// </summary>
        [XmlElement]
        public ObservableCollection<int> DenSerNoList
        {
            get { return _denSerNoList; }
            set
            {
                _denSerNoList = value;
                _NotifyPropertyChanged(nameof(DenSerNoList));
            }
        }

        /// <summary>
        /// Read-only view of the lock for binding: the setter discards its value so a two-way
        /// binding cannot change the lock, and XmlIgnore keeps it out of the file.
        /// </summary>
        [XmlIgnore]
        public bool Lock_GetOnly { get => _lock; set { } }

        /// <summary>
        /// Stored as short, and passed straight through to SKInfoMr2 in ToSKInfoList.
        /// </summary>
        [XmlElement]
        public short Zinin
        {
            get { return _zinin; }
            set
            {
                _IsUpdated(_zinin, value);
                _zinin = value;
                _NotifyPropertyChanged(nameof(Zinin));
            }
        }
        /// <summary>
        /// Unlike the amount setters, Memo, Date, IAccDataNo and DenSerNoList do not call
        /// _IsUpdated.
        /// </summary>
        [XmlElement]
        public string Memo
        {
            get { return _memo; }
            set
            {
                _memo = value;
                _NotifyPropertyChanged(nameof(Memo));
            }
        }
        /// <summary>
        /// Nullable, but SetDefaultValue starts it at zero; a null survives only if set explicitly
        /// or read from the file.
        /// </summary>
        [XmlElement]
        public decimal? SikyuItem1
        {
            get { return _sikyuItem1; }
            set
            {
                _IsUpdated(_sikyuItem1, value);
                _sikyuItem1 = value;
                _NotifyPropertyChanged(nameof(SikyuItem1));
            }
        }
        /// <summary>
        /// The five koujo amounts below repeat this pattern: compare through _IsUpdated, store,
        /// then notify.
        /// </summary>
        [XmlElement]
        public decimal? KoujoItem1
        {
            get { return _koujoItem1; }
            set
            {
                _IsUpdated(_koujoItem1, value);
                _koujoItem1 = value;
                _NotifyPropertyChanged(nameof(KoujoItem1));
            }
        }
        [XmlElement]
        public decimal? KoujoItem2
        {
            get { return _koujoItem2; }
            set
            {
                _IsUpdated(_koujoItem2, value);
                _koujoItem2 = value;
                _NotifyPropertyChanged(nameof(KoujoItem2));
            }
        }

        [XmlElement]
        public decimal? KoujoItem3
        {
            get { return _koujoItem3; }
            set
            {
                _IsUpdated(_koujoItem3, value);
                _koujoItem3 = value;
                _NotifyPropertyChanged(nameof(KoujoItem3));
            }
        }

        [XmlElement]
        public decimal? KoujoItem4
        {
            get { return _koujoItem4; }
            set
            {
                _IsUpdated(_koujoItem4, value);
                _koujoItem4 = value;
                _NotifyPropertyChanged(nameof(KoujoItem4));
            }
        }
        [XmlElement]
        public decimal? KoujoItem5
        {
            get { return _koujoItem5; }
            set
            {
                _IsUpdated(_koujoItem5, value);
                _koujoItem5 = value;
                _NotifyPropertyChanged(nameof(KoujoItem5));
            }
        }
        /// <summary>
        /// The seven chosei amounts below follow the same pattern; each one maps one-to-one to a
        /// same-named field in SKInfoMr2 and SK_MR2.
        /// </summary>
        [XmlElement]
        public decimal? ChoseiItem1
        {
            get { return _choseiItem1; }
            set
            {
                _IsUpdated(_choseiItem1, value);
                _choseiItem1 = value;
                _NotifyPropertyChanged(nameof(ChoseiItem1));
            }
        }

        [XmlElement]
        public decimal? ChoseiItem2
        {
            get { return _choseiItem2; }
            set
            {
                _IsUpdated(_choseiItem2, value);
                _choseiItem2 = value;
                _NotifyPropertyChanged(nameof(ChoseiItem2));
            }
        }

        [XmlElement]
        public decimal? ChoseiItem3
        {
            get { return _choseiItem3; }
            set
            {
                _IsUpdated(_choseiItem3, value);
                _choseiItem3 = value;
                _NotifyPropertyChanged(nameof(ChoseiItem3));
            }
        }

        [XmlElement]
        public decimal? ChoseiItem4
        {
            get { return _choseiItem4; }
            set
            {
                _IsUpdated(_choseiItem4, value);
                _choseiItem4 = value;
                _NotifyPropertyChanged(nameof(ChoseiItem4));
            }
        }

        [XmlElement]
        public decimal? ChoseiItem5
        {
            get { return _choseiItem5; }
            set
            {
                _IsUpdated(_choseiItem5, value);
                _choseiItem5 = value;
                _NotifyPropertyChanged(nameof(ChoseiItem5));
            }
        }
        [XmlElement]
        public decimal? ChoseiItem6
        {
            get { return _choseiItem6; }
            set
            {
                _IsUpdated(_choseiItem6, value);
                _choseiItem6 = value;
                _NotifyPropertyChanged(nameof(ChoseiItem6));
            }
        }
        [XmlElement]
        public decimal? ChoseiItem7
        {
            get { return _choseiItem7; }
            set
            {
                _IsUpdated(_choseiItem7, value);
                _choseiItem7 = value;
                _NotifyPropertyChanged(nameof(ChoseiItem7));
            }
        }
        /// <summary>
        /// EtcItem1 and EtcItem2 follow the same pattern and are also set to zero by
        /// SetDefaultValue.
        /// </summary>
        [XmlElement]
        public decimal? EtcItem1
        {
            get { return _etcItem1; }
            set
            {
                _IsUpdated(_etcItem1, value);
                _etcItem1 = value;
                _NotifyPropertyChanged(nameof(EtcItem1));
            }
        }

        /// <summary>
        /// Last of the amounts copied field by field in Load, so a new amount would need matching
        /// lines in Load, SetDefaultValue, ToSKInfoList and ToSK.
        /// </summary>
        [XmlElement]
        public decimal? EtcItem2
        {
            get { return _etcItem2; }
            set
            {
                _IsUpdated(_etcItem2, value);
                _etcItem2 = value;
                _NotifyPropertyChanged(nameof(EtcItem2));
            }
        }
        #endregion
    }
}
