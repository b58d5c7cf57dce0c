/*
 * Keeps one month of clinic tally figures (amounts, points, counts and a lock flag) and stores all
 * months together in one file. Entries are told apart by an ID taken from Date as a yyyyMM
 * integer. Load and Save both read the whole stored collection through LoadAll and look for the
 * entry whose ID matches this instance's month. Load copies that entry's values into this
 * instance; Save replaces or appends this instance and writes the whole collection back. Setters
 * raise change notifications, including for the derived totals that depend on them, and
 * ToBHDInfoList and ToBHD flatten models into structures with integer dates and nulls turned into
 * zero.
 */
using System;
using System.Xml.Serialization;
using Evnevo.DSAM.Globals;
using Evnevo.DSAM.Extensions;
using System.Collections.ObjectModel;
using System.Linq;

namespace Evnevo.DSAM.ClinicModels
{
    #region BHD
    /// <summary>
    /// Each instance stands for one month, and the file holds a list of them. ID is set from Date
    /// in Load and Save and is what separates the entries, so two instances for the same month
    /// overwrite each other on Save.
    /// </summary>
    [Serializable]
    public class BHDModel : ModelBase
    {

        #region メンバー変数
        /// <summary>
        /// Only the year and month of _date matter for the ID, so any day in the same month selects
        /// the same stored record.
        /// </summary>
        private DateTime _date;
        private bool _lock;
        private int _iaccDataNo;
        /// <summary>
        /// ToBHDInfoList carries at most the first 10 entries of this list, and ToBHD does not
        /// carry it at all.
        /// </summary>
        private ObservableCollection<int> _denSerNoList;
        /// <summary>
        /// The figures are nullable so a blank value can be held; both conversion methods turn null
        /// into 0.
        /// </summary>
        private Decimal? _medicGeneral;
        private Decimal? _medic7Rate;
        private Decimal? _medicPerson;
        private Decimal? _medicFamily;
        private Decimal? _medic6Age;
        private Decimal? _publicAndMedic;
        private Decimal? _publicAndPublic;
        private Decimal? _publicOnly;
        private Decimal? _allCount;
        private Decimal? _nationalPoint;
        private Decimal? _nationalCount;
        private Decimal? _seniorPoint;
        private Decimal? _seniorCount;
        private Decimal? _medicGeneralAndPublic;
        private Decimal? _medic7RateAndPublic;
        private Decimal? _medicPersonAndPublic;
        private Decimal? _medicFamilyAndPublic;
        private Decimal? _medic6AgeAndPublic;
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// The file name and today's date are set before SetDefaultValue, because that method
        /// resets every figure but leaves Date, and so the month, untouched.
        /// </summary>
        public override void Init()
        {
            FileName = GlobalDef.BHDName;
            Date = DateTime.Today;
            _denSerNoList = new ObservableCollection<int>();
            SetDefaultValue();
        }

        /// <summary>
        /// Resets the flags, the transfer number, the list and every figure to 0 rather than null.
        /// Date and ID are left as they are, so the instance still points at the same month. Load
        /// calls this when the file can't be read or has no entry for the month.
        /// </summary>
        public void SetDefaultValue()
        {
            Lock = false;
            IsSynced = false;
            IsUpdated = false;
            IAccDataNo = 0;
            DenSerNoList = new ObservableCollection<int>();
            MedicGeneral = 0;
            Medic7Rate = 0;
            MedicPerson = 0;
            MedicFamily = 0;
            Medic6Age = 0;
            PublicAndMedic = 0;
            PublicAndPublic = 0;
            PublicOnly = 0;
            AllCount = 0;
            NationalPoint = 0;
            NationalCount = 0;
            SeniorPoint = 0;
            SeniorCount = 0;
            MedicGeneralAndPublic = 0;
            Medic7RateAndPublic = 0;
            MedicPersonAndPublic = 0;
            MedicFamilyAndPublic = 0;
            Medic6AgeAndPublic = 0;
        }

        /// <summary>
        /// Returns false when the stored file can't be read or yields no collection, and callers
        /// must not use the out value then. On success every loaded entry is stamped with the
        /// current XMLVersion, so a later save writes all entries under that version.
        /// </summary>
        public bool LoadAll(out ObservableCollection<BHDModel> collection)
        {
            // XMLファイルの読み込み（デシリアライズ）
            if (!_LoadProc(out collection) || collection == null)
                return false;

            foreach (BHDModel x in collection)
                x.Ver = GlobalDef.XMLVersion;
            return true;
        }

        /// <summary>
        /// IsLoaded stays false during the read and is set true on every path that returns
        /// normally, whether the values came from the file or from defaults.
        /// </summary>
        public void Load()
        {
            IsLoaded = false;
            ObservableCollection<BHDModel> collection;

            if (LoadAll(out collection))
            {
                // ID is the month of Date written as yyyyMM and parsed to an int, that is year*100
                // + month. Invariant culture keeps the year Gregorian and the digits plain, so the
                // result parses as an int.
                ID = int.Parse(Date.ToString("yyyyMM", System.Globalization.CultureInfo.InvariantCulture));
                var bhd = collection.Where(x => x.ID == ID).FirstOrDefault();  // 該当する項目を取得。無い場合はnullが返る
                // When no entry matches, bhd is null and IndexOf returns -1, provided the list
                // holds no null entry, which leads to the default branch.
                int idx = collection.IndexOf(bhd);         // リストのインデックス取得

                if (idx == -1)
                {
                    SetDefaultValue();
                    IsLoaded = true;
                    return;
                }
                // Values are copied field by field through the setters, so bindings on this
                // instance see each change. ID is not copied because it was just computed.
                // DenSerNoList is assigned by reference, so this instance and the loaded entry
                // share one list.
                Lock                   = bhd.Lock;
                IAccDataNo             = bhd.IAccDataNo;
                DenSerNoList           = bhd.DenSerNoList;
                IsSynced               = bhd.IsSynced;
                IsUpdated              = bhd.IsUpdated;
                MedicGeneral           = bhd.MedicGeneral;
                Medic7Rate             = bhd.Medic7Rate;
                MedicPerson            = bhd.MedicPerson;
                MedicFamily            = bhd.MedicFamily;
                Medic6Age              = bhd.Medic6Age;
                PublicAndMedic         = bhd.PublicAndMedic;
                PublicAndPublic        = bhd.PublicAndPublic;
                PublicOnly             = bhd.PublicOnly;
                AllCount               = bhd.AllCount;
                NationalPoint          = bhd.NationalPoint;
                SeniorPoint            = bhd.SeniorPoint;
                NationalCount          = bhd.NationalCount;
                SeniorCount            = bhd.SeniorCount;
                MedicGeneralAndPublic  = bhd.MedicGeneralAndPublic;
                Medic7RateAndPublic    = bhd.Medic7RateAndPublic;
                MedicPersonAndPublic   = bhd.MedicPersonAndPublic;
                MedicFamilyAndPublic   = bhd.MedicFamilyAndPublic;
                Medic6AgeAndPublic     = bhd.Medic6AgeAndPublic;
            }
            else
                SetDefaultValue();
            
            IsLoaded = true;
        }

        /// <summary>
        /// Passes the caller's collection straight to _SaveProc with no ID matching, so the caller
        /// decides which months it holds.
        /// </summary>
        public void SaveAll(ObservableCollection<BHDModel> collection)
        {
            _SaveProc(collection);
        }

        public void Save()
        {
            // ID is recomputed from Date first, so moving Date to another month saves under that
            // month's ID rather than the one last loaded.
            ID = int.Parse(Date.ToString("yyyyMM", System.Globalization.CultureInfo.InvariantCulture));
            if (LoadAll(out ObservableCollection<BHDModel> collection))
            {
                var vm = collection.Where(x => x.ID == ID).FirstOrDefault();   // 該当する項目を取得。無い場合はnullが返る
                var idx = collection.IndexOf(vm);                              // リストのインデックス取得
                // A matching month is replaced by this very instance rather than a copy, which
                // keeps one entry per ID; a new month is appended at the end.
                if (idx == -1)
                    collection.Add(this);
                else
                    collection[idx] = this;
            }
            else
            {
                // If the stored collection can't be loaded, the file is written with this record
                // as its only entry.
                collection = new ObservableCollection<BHDModel>();
                collection.Add(this);
            }

            _SaveProc(collection);
        }

        /// <summary>
        /// Converts every model in bhdList and reads nothing from this instance. Select is lazy, so
        /// the mapping runs only when ToArray at the end enumerates it.
        /// </summary>
        public DSAM.ClinicStructs.BHDInfo[] ToBHDInfoList(ObservableCollection<BHDModel> bhdList)
        {
            var bhdInfoList = bhdList.Select(a =>
            {
                // Nengetsu is yyyyMMdd with the day fixed at 1, so month 4 of year Y gives Y*10000
                // + 400 + 1. The serial array always has 10 zero-filled slots, which the loop
                // below fills, and null figures become 0.
                var bhd = new DSAM.ClinicStructs.BHDInfo
                {
                    Nengetsu = a.Date.Year * 10000 + a.Date.Month * 100 + 1,
                    MeisaiLock = a.Lock ? 1 : 0,
                    TorikomiIAccDataNo = a.IAccDataNo,
                    TorikomiDenSerNo = new int[10],
                    IryoTandokuIppan = a.MedicGeneral ?? 0,
                    IryoTandoku7Wari = a.Medic7Rate ?? 0,
                    IryoTandokuHonin = a.MedicPerson ?? 0,
                    IryoTandoku6Sai = a.Medic6Age ?? 0,
                    IryoTandokuKazoku = a.MedicFamily ?? 0,
                    KohiHutanIhoHeiyo = a.PublicAndMedic ?? 0,
                    KohiHutanKohiHeiyo = a.PublicAndPublic ?? 0,
                    KohiTandoku = a.PublicOnly ?? 0,
                    KokiKoreishabunSeikyuTensu = a.SeniorPoint ?? 0,
                    KokuhobunSeikyuTensu = a.NationalPoint ?? 0,
                    MedicGeneralAndPublic = a.MedicGeneralAndPublic ?? 0,
                    Medic7RateAndPublic = a.Medic7RateAndPublic ?? 0,
                    MedicPersonAndPublic = a.MedicPersonAndPublic ?? 0,
                    Medic6AgeAndPublic = a.Medic6AgeAndPublic ?? 0,
                    MedicFamilyAndPublic = a.MedicFamilyAndPublic ?? 0
                };

                // Only the first 10 list entries fit. For a list of 12, entries 0 to 9 are copied
                // and the last two are dropped; for a list of 3, slots 3 to 9 stay 0.
                if (a.DenSerNoList != null)
                {
                    var idx = 0;
                    foreach (var l in a.DenSerNoList)
                    {
                        if (idx >= 10) break;
                        bhd.TorikomiDenSerNo[idx] = l;
                        idx++;
                    }
                }
                return bhd;
            });

            return bhdInfoList.ToArray();
        }

        /// <summary>
        /// Uses the same date rule as ToBHDInfoList, the first day of the month as a yyyyMMdd
        /// integer, but converts this instance. Each nullable figure becomes a long, with null
        /// mapped to 0, and the list is not passed on.
        /// </summary>
        internal DSAM.ClinicEntities.BHD ToBHD()
        {
            var bhd = new DSAM.ClinicEntities.BHD();
            bhd.Date = Date.Year * 10000 + Date.Month * 100 + 1;
            bhd.Lock = Lock ? 1 : 0;
            bhd.IAccDataNo = IAccDataNo;
            bhd.MedicGeneral = MedicGeneral == null ? 0 : MedicGeneral.ToInt64();
            bhd.Medic7Rate = Medic7Rate == null ? 0 : Medic7Rate.ToInt64();
            bhd.MedicPerson = MedicPerson == null ? 0 : MedicPerson.ToInt64();
            bhd.MedicFamily = MedicFamily == null ? 0 : MedicFamily.ToInt64();
            bhd.Medic6Age = Medic6Age == null ? 0 : Medic6Age.ToInt64();
            bhd.PublicAndMedic = PublicAndMedic == null ? 0 : PublicAndMedic.ToInt64();
            bhd.PublicAndPublic = PublicAndPublic == null ? 0 : PublicAndPublic.ToInt64();
            bhd.PublicOnly = PublicOnly == null ? 0 : PublicOnly.ToInt64();
            bhd.AllCount = AllCount == null ? 0 : AllCount.ToInt64();
            bhd.NationalCount = NationalCount == null ? 0 : NationalCount.ToInt64();
            bhd.NationalPoint = NationalPoint == null ? 0 : NationalPoint.ToInt64();
            bhd.SeniorCount = SeniorCount == null ? 0 : SeniorCount.ToInt64();
            bhd.SeniorPoint = SeniorPoint == null ? 0 : SeniorPoint.ToInt64();
            bhd.MedicGeneralAndPublic = MedicGeneralAndPublic == null ? 0 : MedicGeneralAndPublic.ToInt64();
            bhd.Medic7RateAndPublic = Medic7RateAndPublic == null ? 0 : Medic7RateAndPublic.ToInt64();
            bhd.MedicPersonAndPublic = MedicPersonAndPublic == null ? 0 : MedicPersonAndPublic.ToInt64();
            bhd.MedicFamilyAndPublic = MedicFamilyAndPublic == null ? 0 : MedicFamilyAndPublic.ToInt64();
            bhd.Medic6AgeAndPublic = Medic6AgeAndPublic == null ? 0 : Medic6AgeAndPublic.ToInt64();
            bhd.DenSerNoList = null;

            return bhd;
        }

        #endregion

        #region プロパティ
        /// <summary>
        /// DataType date makes XmlSerializer write only the calendar date, so any time of day in
        /// Date is lost on a save and load round trip.
        /// </summary>
        [XmlElement("Date",DataType="date")]
        public DateTime Date
        {
            get => _date;
            set
            {
                _date = value;
                _NotifyPropertyChanged(nameof(Date));
            }
        }

        [XmlElement]
        public bool Lock
        {
            get => _lock;
            set
            {
                _IsUpdated(_lock, value);
                _lock = value;
                _NotifyPropertyChanged(nameof(Lock));
                // Lock_GetOnly reads the same field, so it is notified here as well; without this
                // it would show a stale value.
                _NotifyPropertyChanged(nameof(Lock_GetOnly));
            }
        }

        [XmlElement("IAccDataNo")]
        public int IAccDataNo
        {
            get => _iaccDataNo;
            set
            {
                // Unlike Lock and the figures, this setter does not call _IsUpdated and only
                // raises the notification.
                _iaccDataNo = value;
                _NotifyPropertyChanged(nameof(IAccDataNo));
            }
        }

        [XmlElement("DenSerNoList")]
        public ObservableCollection<int> DenSerNoList
        {
            get => _denSerNoList;
            set
            {
                _denSerNoList = value;
                // This notifies only when the whole list is replaced; adding or removing items
                // raises the collection's own change events instead.
                _NotifyPropertyChanged("DenSerNoList");
            }
        }

        /// <summary>
        /// A read-only mirror of Lock that is not serialized. The empty setter lets a binding write
        /// to it without effect, so the value can only change through Lock.
        /// </summary>
        [XmlIgnore]
        public bool Lock_GetOnly
        {
            get => _lock;
            set { ; }
        }

        [XmlElement]
        public Decimal? MedicGeneral
        {
            get => _medicGeneral;
            set
            {
                // Each amount setter passes the old and new values to _IsUpdated before storing.
                // It then notifies both TotalMoney1 and TotalMoney2, because both sums include
                // this field.
                _IsUpdated(_medicGeneral, value);
                _medicGeneral = value;
                _NotifyPropertyChanged(nameof(MedicGeneral));
                _NotifyPropertyChanged(nameof(TotalMoney1));
                _NotifyPropertyChanged(nameof(TotalMoney2));
            }
        }

        [XmlElement]
        public Decimal? Medic7Rate
        {
            get => _medic7Rate;
            set
            {
                _IsUpdated(_medic7Rate, value);
                _medic7Rate = value;
                _NotifyPropertyChanged(nameof(Medic7Rate));
                _NotifyPropertyChanged(nameof(TotalMoney1));
                _NotifyPropertyChanged(nameof(TotalMoney2));
            }
        }

        [XmlElement]
        public Decimal? MedicPerson
        {
            get => _medicPerson;
            set
            {
                _IsUpdated(_medicPerson, value);
                _medicPerson = value;
                _NotifyPropertyChanged(nameof(MedicPerson));
                _NotifyPropertyChanged(nameof(TotalMoney1));
                _NotifyPropertyChanged(nameof(TotalMoney2));
            }
        }

        [XmlElement]
        public Decimal? MedicFamily
        {
            get => _medicFamily;
            set
            {
                _IsUpdated(_medicFamily, value);
                _medicFamily = value;
                _NotifyPropertyChanged(nameof(MedicFamily));
                _NotifyPropertyChanged(nameof(TotalMoney1));
                _NotifyPropertyChanged(nameof(TotalMoney2));
            }
        }

        [XmlElement]
        public Decimal? Medic6Age
        {
            get => _medic6Age;
            set
            {
                _IsUpdated(_medic6Age, value);
                _medic6Age = value;
                _NotifyPropertyChanged(nameof(Medic6Age));
                _NotifyPropertyChanged(nameof(TotalMoney1));
                _NotifyPropertyChanged(nameof(TotalMoney2));
            }
        }

        [XmlElement]
        public Decimal? PublicAndMedic
        {
            get => _publicAndMedic;
            set
            {
                _IsUpdated(_publicAndMedic, value);
                _publicAndMedic = value;
                _NotifyPropertyChanged(nameof(PublicAndMedic));
                _NotifyPropertyChanged(nameof(TotalMoney1));
                _NotifyPropertyChanged(nameof(TotalMoney2));
            }
        }

        [XmlElement]
        public Decimal? PublicAndPublic
        {
            get => _publicAndPublic;
            set
            {
                _IsUpdated(_publicAndPublic, value);
                _publicAndPublic = value;
                _NotifyPropertyChanged(nameof(PublicAndPublic));
                _NotifyPropertyChanged(nameof(TotalMoney1));
                _NotifyPropertyChanged(nameof(TotalMoney2));
            }
        }

        [XmlElement]
        public Decimal? PublicOnly
        {
            get => _publicOnly;
            set
            {
                _IsUpdated(_publicOnly, value);
                _publicOnly = value;
                _NotifyPropertyChanged(nameof(PublicOnly));
                _NotifyPropertyChanged(nameof(TotalMoney1));
                _NotifyPropertyChanged(nameof(TotalMoney2));
            }
        }

        /// <summary>
        /// 件数の合計[0] c列 (集計表 c15)
        /// </summary>
        [XmlElement]
        public Decimal? AllCount
        {
            get => _allCount;
            set
            {
                _IsUpdated(_allCount, value);
                _allCount = value;
                _NotifyPropertyChanged(nameof(AllCount));
                // Counts feed only TotalCount2, so only that total is notified.
                _NotifyPropertyChanged(nameof(TotalCount2));
            }
        }

        [XmlElement]
        public Decimal? NationalPoint
        {
            get => _nationalPoint;
            set
            {
                _IsUpdated(_nationalPoint, value);
                _nationalPoint = value;
                _NotifyPropertyChanged(nameof(NationalPoint));
                // Points are part of TotalMoney2 but not of TotalMoney1, so only TotalMoney2 is
                // notified.
                _NotifyPropertyChanged(nameof(TotalMoney2));
            }
        }

        /// <summary>
        /// 件数の国保[0] d列 (集計表 d15)
        /// </summary>
        [XmlElement]
        public Decimal? NationalCount
        {
            get => _nationalCount;
            set
            {
                _IsUpdated(_nationalCount, value);
                _nationalCount = value;
                _NotifyPropertyChanged(nameof(NationalCount));
                _NotifyPropertyChanged(nameof(TotalCount2));
            }
        }

        [XmlElement]
        public Decimal? SeniorPoint
        {
            get => _seniorPoint;
            set
            {
                _IsUpdated(_seniorPoint, value);
                _seniorPoint = value;
                _NotifyPropertyChanged(nameof(SeniorPoint));
                _NotifyPropertyChanged(nameof(TotalMoney2));
            }
        }

        /// <summary>
        /// 件数の後期高齢[0] e列 (集計表 e15)
        /// </summary>
        [XmlElement]
        public Decimal? SeniorCount
        {
            get => _seniorCount;
            set
            {
                _IsUpdated(_seniorCount, value);
                _seniorCount = value;
                _NotifyPropertyChanged(nameof(SeniorCount));
                _NotifyPropertyChanged(nameof(TotalCount2));
            }
        }

        [XmlElement]
        public Decimal? MedicGeneralAndPublic
        {
            get => _medicGeneralAndPublic;
            set
            {
                _IsUpdated(_medicGeneralAndPublic, value);
                _medicGeneralAndPublic = value;
                _NotifyPropertyChanged(nameof(MedicGeneralAndPublic));
                _NotifyPropertyChanged(nameof(TotalMoney1));
                _NotifyPropertyChanged(nameof(TotalMoney2));
            }
        }

        [XmlElement]
        public Decimal? Medic7RateAndPublic
        {
            get => _medic7RateAndPublic;
            set
            {
                _IsUpdated(_medic7RateAndPublic, value);
                _medic7RateAndPublic = value;
                _NotifyPropertyChanged(nameof(Medic7RateAndPublic));
                _NotifyPropertyChanged(nameof(TotalMoney1));
                _NotifyPropertyChanged(nameof(TotalMoney2));
            }
        }

        [XmlElement]
        public Decimal? MedicPersonAndPublic
        {
            get => _medicPersonAndPublic;
            set
            {
                _IsUpdated(_medicPersonAndPublic, value);
                _medicPersonAndPublic = value;
                _NotifyPropertyChanged(nameof(MedicPersonAndPublic));
                _NotifyPropertyChanged(nameof(TotalMoney1));
                _NotifyPropertyChanged(nameof(TotalMoney2));
            }
        }

        [XmlElement]
        public Decimal? MedicFamilyAndPublic
        {
            get => _medicFamilyAndPublic;
            set
            {
                _IsUpdated(_medicFamilyAndPublic, value);
                _medicFamilyAndPublic = value;
                _NotifyPropertyChanged(nameof(MedicFamilyAndPublic));
                _NotifyPropertyChanged(nameof(TotalMoney1));
                _NotifyPropertyChanged(nameof(TotalMoney2));
            }
        }

        [XmlElement]
        public Decimal? Medic6AgeAndPublic
        {
            get => _medic6AgeAndPublic;
            set
            {
                _IsUpdated(_medic6AgeAndPublic, value);
                _medic6AgeAndPublic = value;
                _NotifyPropertyChanged(nameof(Medic6AgeAndPublic));
                _NotifyPropertyChanged(nameof(TotalMoney1));
                _NotifyPropertyChanged(nameof(TotalMoney2));
            }
        }

        /// <summary>
        /// Computed from the backing fields on each read and never serialized. It sums the thirteen
        /// monetary fields, which are all the amounts except the national and senior points.
        /// </summary>
        [XmlIgnore]
        public Decimal? TotalMoney1
        {
            get => GlobalProc.Sum(_medicGeneral, _medic7Rate, _medicPerson, _medicFamily, _medic6Age, 
                _publicAndMedic, _publicAndPublic, _publicOnly, _medicGeneralAndPublic, _medic7RateAndPublic, 
                _medicPersonAndPublic, _medicFamilyAndPublic, _medic6AgeAndPublic);
        }

        [XmlIgnore]
        public Decimal? TotalMoney2
        {
            // Builds on TotalMoney1 and adds the national and senior points, so every setter that
            // affects either part notifies this property.
            get => GlobalProc.Sum(TotalMoney1, _nationalPoint, _seniorPoint);
        }

        [XmlIgnore]
        public Decimal? TotalCount2
        {
            // Sums the three count fields; it is the only total that the counts feed.
            get => GlobalProc.Sum(_allCount, _nationalCount, _seniorCount);
        }

        #endregion
    }
    #endregion
}
