/*
 * Holds one month's insurer payment record for the billing dialog and keeps every month's record
 * in one XML file, keyed by an integer ID built from the month as yyyyMM. Init sets the month and
 * defaults, and the property setters raise change notices and mark the record updated once loading
 * has finished. Load reads the whole file and copies the matching month into this instance or
 * falls back to defaults. Save reads the file, replaces or appends this instance and writes
 * everything back. ToDDInfoList and ToDD flatten records into integer-dated structures for other
 * modules.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using Evnevo.DSAM.Globals;
using Evnevo.DSAM.ClinicEntities;
using Evnevo.DSAM.ClinicStructs;
using Evnevo.DSAM.Extensions;

namespace Evnevo.DSAM.ClinicModels
{
    /// <summary>
    /// 請求ダイヤログのモデル
    /// </summary>
    [Serializable()]
    public class DDModel : ModelBase
    {
        #region プロパティ
        /// <summary>
        /// 診療年月
        /// </summary>
        private DateTime _date;
        /// <summary>
        /// Only the date part is written to XML, and setting this never marks the record updated;
        /// Load and Save derive the record ID from it, so change it before calling either.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                _date = value;
                _NotifyPropertyChanged("Date");
            }
        }

        /// <summary>
        /// 明細ロック
        /// </summary>
        private bool _lock;
        [XmlElement()]
        public bool Lock
        {
            get { return _lock; }
            set
            {
                // The old value must be compared before the field is overwritten, so the check
                // comes first.
                this._IsUpdated(_lock, value);

                _lock = value;

                _NotifyPropertyChanged("Lock");
                _NotifyPropertyChanged("Lock_GetOnly");
            }
        }
        /// <summary>
        /// Xmlデータ保存用
        /// </summary>
        [XmlIgnore()]
        public bool Lock_GetOnly
        {
            // A read-only mirror of the lock for binding; it is not written to XML, so the lock is
            // saved only once, through Lock.
            get { return _lock; }
            // Writes are discarded, which lets a two-way binding attach without changing the lock.
            set { }
        }

        /// <summary>
        /// 自動紐付け元入金(IAccountDataテーブル)
        /// </summary>
        private int _iaccDataNo;
        [XmlElement()]
        public int IAccDataNo
        {
            get { return _iaccDataNo; }
            set
            {
                _iaccDataNo = value;

                _NotifyPropertyChanged("IAccDataNo");
            }
        }

        /// <summary>
        /// 自動紐付け元入金-全消込リスト
        /// </summary>
        private ObservableCollection<int> _denSerNoList;
        /// <summary>
        /// The setter swaps the whole list and notifies; adding or removing items changes the same
        /// list and does not raise this property's notice.
        /// </summary>
        [XmlElement()]
        public ObservableCollection<int> DenSerNoList
        {
            get
            {
                return this._denSerNoList;
            }
            set
            {
                this._denSerNoList = value;
                this._NotifyPropertyChanged("DenSerNoList");
            }
        }

        /// <summary>
        /// 社保振込日
        /// </summary>
        private DateTime _socialDate;
        [XmlElement(DataType = "date")]
        public DateTime SocialDate
        {
            get { return _socialDate; }
            set
            {
                // Dates before 1900-01-01, such as DateTime.MinValue, are ignored and the previous
                // date is kept.
                if (new DateTime(1900, 1, 1, new System.Globalization.GregorianCalendar()) <= value)
                {
                    this._IsUpdated(_socialDate, value);

                    _socialDate = value;
                }
                // The notice is raised even when the value was rejected, so a bound control reads
                // back the kept date instead of showing the rejected input.
                _NotifyPropertyChanged("SocialDate");
            }
        }

        /// <summary>
        /// 国保振込日
        /// </summary>
        private DateTime _nationalDate;
        [XmlElement(DataType = "date")]
        public DateTime NationalDate
        {
            get { return _nationalDate; }
            set
            {
                // Uses the same 1900 floor and re-notify rule as SocialDate.
                if (new DateTime(1900, 1, 1, new System.Globalization.GregorianCalendar()) <= value)
                {
                    this._IsUpdated(_nationalDate, value);

                    _nationalDate = value;
                }
                _NotifyPropertyChanged("NationalDate");
            }
        }

        /// <summary>
        /// 診療報酬
        /// </summary>
        private decimal? _medicService;
        [XmlElement()]
        public decimal? MedicService
        {
            get { return _medicService; }
            set
            {
                // Each amount setter also notifies the computed totals that read this field, so
                // bound totals refresh without a separate recalculation call.
                this._IsUpdated(_medicService, value);

                _medicService = value;

                _NotifyPropertyChanged("MedicService");
                _NotifyPropertyChanged("MedicTotalPay");
                _NotifyPropertyChanged("SocialTotalTransfer");
            }
        }

        /// <summary>
        /// 源泉徴収税
        /// </summary>
        private decimal? _medicSource;
        [XmlElement()]
        public decimal? MedicSource
        {
            get { return _medicSource; }
            set
            {
                this._IsUpdated(_medicSource, value);

                _medicSource = value;

                _NotifyPropertyChanged("MedicSource");
                _NotifyPropertyChanged("MedicTotalPay");
                _NotifyPropertyChanged("SocialTotalTransfer");
            }
        }

        /// <summary>
        /// 特定健診
        /// </summary>
        private decimal? _medicSpecific;
        [XmlElement()]
        public decimal? MedicSpecific
        {
            get { return _medicSpecific; }
            set
            {
                this._IsUpdated(_medicSpecific, value);

                _medicSpecific = value;

                // This amount feeds only the social transfer total, not MedicTotalPay.
                _NotifyPropertyChanged("MedicSpecific");
                _NotifyPropertyChanged("SocialTotalTransfer");
            }
        }

        /// <summary>
        /// 出産一時金
        /// </summary>
        private decimal? _medicChildbirth;
        [XmlElement()]
        public decimal? MedicChildbirth
        {
            get { return _medicChildbirth; }
            set
            {
                this._IsUpdated(_medicChildbirth, value);

                _medicChildbirth = value;

                _NotifyPropertyChanged("MedicChildbirth");
                _NotifyPropertyChanged("SocialTotalTransfer");
            }
        }

        /// <summary>
        /// 電子証明書発行・更新料
        /// </summary>
        private decimal? _medicEtax;
        [XmlElement()]
        public decimal? MedicEtax
        {
            get { return _medicEtax; }
            set
            {
                this._IsUpdated(_medicEtax, value);

                _medicEtax = value;

                _NotifyPropertyChanged("MedicEtax");
                _NotifyPropertyChanged("SocialTotalTransfer");
            }
        }

        /// <summary>
        /// 国保-支払件数
        /// </summary>
        private decimal? _nationalPay;
        [XmlElement()]
        public decimal? NationalPay
        {
            get { return _nationalPay; }
            set
            {
                this._IsUpdated(_nationalPay, value);

                _nationalPay = value;

                _NotifyPropertyChanged("NationalPay");
                // NationalTotalPay adds NationalPay and SeniorPay only, so only those two setters
                // notify it.
                _NotifyPropertyChanged("NationalTotalPay");
            }
        }

        /// <summary>
        /// 国保-事務費
        /// </summary>
        private decimal? _nationalBusiness;
        [XmlElement()]
        public decimal? NationalBusiness
        {
            get { return _nationalBusiness; }
            set
            {
                this._IsUpdated(_nationalBusiness, value);

                _nationalBusiness = value;

                // No computed total reads this field, so only its own notice is raised.
                _NotifyPropertyChanged("NationalBusiness");
            }
        }

        /// <summary>
        /// 後期高齢者-支払件数
        /// </summary>
        private decimal? _seniorPay;
        [XmlElement()]
        public decimal? SeniorPay
        {
            get { return _seniorPay; }
            set
            {
                this._IsUpdated(_seniorPay, value);

                _seniorPay = value;

                _NotifyPropertyChanged("SeniorPay");
                _NotifyPropertyChanged("NationalTotalPay");
            }
        }

        /// <summary>
        /// 後期高齢者-事務費
        /// </summary>
        private decimal? _seniorBusiness;
        [XmlElement()]
        public decimal? SeniorBusiness
        {
            get { return _seniorBusiness; }
            set
            {
                this._IsUpdated(_seniorBusiness, value);

                _seniorBusiness = value;

                _NotifyPropertyChanged("SeniorBusiness");
            }
        }
        #endregion

        #region プロパティ(非保存)
        /// <summary>
        /// 差引支払金額(診療報酬+源泉徴収税)
        /// </summary>
        [XmlIgnore()]
        public decimal? MedicTotalPay
        {
            // Adds the fee and the negated withholding; for example, a fee of 1000 and withholding
            // of 100 give 900. The negation of a null amount stays null, and GlobalProc.Sum
            // decides how nulls are combined.
            get { return GlobalProc.Sum(this._medicService, -this._medicSource); ; }
        }

        /// <summary>
        /// 社保振込額合計
        /// </summary>
        [XmlIgnore()]
        public decimal? SocialTotalTransfer
        {
            // Starts from MedicTotalPay, adds the checkup and childbirth amounts and subtracts the
            // certificate fee; for example, 900 + 50 + 0 − 20 gives 930.
            get {  return GlobalProc.Sum(this.MedicTotalPay, this._medicSpecific, this._medicChildbirth, -this._medicEtax); ; }
        }

        /// <summary>
        /// 国保請求金額(支払+事務)
        /// </summary>
        [XmlIgnore()]
        public decimal? NationalTotalPay
        {
            // For example, a NationalPay of 3000 and a SeniorPay of 500 give 3500; the two
            // office-fee fields are not part of this sum.
            get { return GlobalProc.Sum(this._nationalPay, this._seniorPay); }
        }
        #endregion

        #region 標準関数
        /// <summary>
        /// クラス初期化
        /// </summary>
        public override void Init()
        {
            // 設定ファイル名
            this.FileName = GlobalDef.DDName;

            // The default month is two months before today, and its first day later anchors the
            // default transfer dates.
            this.Date = DateTime.Today.AddMonths(-2);
            this.DenSerNoList = new ObservableCollection<int>();

            // This runs from the base constructor while IsLoaded is still false, so none of the
            // default assignments mark the record updated.
            this.SetDefaultValue();
        }

        /// <summary>
        /// 標準値設定
        /// </summary>
        public void SetDefaultValue()
        {
            this.Lock = false;

            // The flags are cleared before the values are reset, so on a loaded record the resets
            // below can set IsUpdated again: a MedicService of 500 reset to 0 counts as a change.
            this.IsSynced = false;
            this.IsUpdated = false;
            this.IAccDataNo = 0;
            this.DenSerNoList = new ObservableCollection<int>();

            DateTime nextMonth = this.Date.AddMonths(1);//2.1
            DateTime endDateTime = nextMonth.AddDays( - 1);//1.31　
            int last = endDateTime.Day;

            // Both transfer dates default to the first day of the record's month, which passes the
            // 1900 floor in their setters.
            this.SocialDate = new DateTime(this.Date.Year, this.Date.Month, 1, new System.Globalization.GregorianCalendar());
            this.NationalDate = new DateTime(this.Date.Year, this.Date.Month, 1, new System.Globalization.GregorianCalendar());

            // 数値関連は標準値0
            this.MedicService = 0;
            this.MedicSource = 0;
            this.MedicSpecific = 0;
            this.MedicChildbirth = 0;
            this.MedicEtax = 0;

            this.NationalPay = 0;
            this.NationalBusiness = 0;

            this.SeniorPay = 0;
            this.SeniorBusiness = 0;
        }
        #endregion

        #region XLM読込/書出
        /// <summary>
        /// XMLから読込
        /// </summary>
        /// <returns></returns>
        public bool LoadAll(out ObservableCollection<DDModel> collection)
        {
            // Fails when the file is missing or the XML deserializes to null; errors raised by the
            // XML reader are not caught here.
            if (!this._LoadProc(out collection) || collection == null)
            {
                return false;
            }
            foreach (var d in collection)
            {
                // Every loaded record is stamped with the current XML version, so a later SaveAll
                // writes them all with that version.
                d.Ver = GlobalDef.XMLVersion;
            }
            return true;
        }

        /// <summary>
        /// XMLから単独読込
        /// </summary>
        public void Load()
        {
            // Clearing IsLoaded first keeps the copies below from marking the record updated.
            this.IsLoaded = false;

            ObservableCollection<DDModel> collection;
            if (this.LoadAll(out collection))
            {
                // 抽出
                this.ID = int.Parse(this.Date.ToString("yyyyMM", System.Globalization.CultureInfo.InvariantCulture));
                // The ID is yyyyMM as an integer, so month 7 of year Y gives Y*100+7; the first
                // stored record with that ID is used.
                DDModel model = collection.Where(x => (x.ID == this.ID)).FirstOrDefault();

                // 新規
                if (collection.IndexOf(model) == -1)
                {
                    // When no stored record matches, FirstOrDefault yields null, IndexOf returns
                    // −1 and the month starts from defaults.
                    this.SetDefaultValue();
                    this.IsLoaded = true;
                    return;
                }

                // The stored flags are copied as they are, so a record saved as updated or synced
                // stays that way after loading.
                this.IsSynced = model.IsSynced;
                this.IsUpdated = model.IsUpdated;

                this.Lock = model.Lock;

                // 右のテキストボックスに表示
                DateTime nextMonth = this.Date.AddMonths(1);//2.1
                DateTime endDateTime = nextMonth.AddDays( - 1);//1.31　
                int last = endDateTime.Day;
                // A stored date equal to DateTime.MinValue falls back to the first day of the
                // month, matching SetDefaultValue.
                this.SocialDate = (model.SocialDate != DateTime.MinValue)
                    ? model.SocialDate
                    : new DateTime(this.Date.Year, this.Date.Month, 1, new System.Globalization.GregorianCalendar());
                this.NationalDate = (model.NationalDate != DateTime.MinValue)
                    ? model.NationalDate
                    : new DateTime(this.Date.Year, this.Date.Month, 1, new System.Globalization.GregorianCalendar());

                // The lock, the flags, the dates, the linked payment, its clearing list and the
                // amounts are copied from the stored record.
                this.IAccDataNo = model.IAccDataNo;
                this.DenSerNoList = model.DenSerNoList;
                this.MedicService = model.MedicService;
                this.MedicSource = model.MedicSource;
                this.MedicSpecific = model.MedicSpecific;
                this.MedicChildbirth = model.MedicChildbirth;
                this.MedicEtax = model.MedicEtax;

                this.NationalPay = model.NationalPay;
                this.NationalBusiness = model.NationalBusiness;

                this.SeniorPay = model.SeniorPay;
                this.SeniorBusiness = model.SeniorBusiness;
            }
            else
            {
                this.SetDefaultValue();
            }

            // Set in both branches, so updates are tracked from here on.
            this.IsLoaded = true;
        }

        /// <summary>
        /// XMLから書出
        /// </summary>
        public void SaveAll(ObservableCollection<DDModel> collection)
        {
            // Writes the given collection as the whole file, replacing any records not in it.
            this._SaveProc(collection);
        }

        /// <summary>
        /// XMLから書出(単純保存)
        /// </summary>
        public void Save()
        {
            // The key is recomputed from Date, so a record moved to another month is saved under
            // the new month's ID.
            this.ID = int.Parse(this.Date.ToString("yyyyMM", System.Globalization.CultureInfo.InvariantCulture));

            ObservableCollection<DDModel> collection;
            if (this.LoadAll(out collection))
            {
                // 抽出
                DDModel model = collection.Where(x => (x.ID == this.ID)).FirstOrDefault();

                // リストへ追加
                int index = collection.IndexOf(model);
                // This instance itself is stored in the list, replacing a stored record with the
                // same ID or being appended as a new month.
                if (index == -1)
                {
                    collection.Add(this);
                }
                else
                {
                    collection[index] = this;
                }
            }
            else
            {
                // With no file, or one that reads as null, the new file holds only this month.
                collection = new ObservableCollection<DDModel>();
                collection.Add(this);
            }

            // Rewrites the whole file, so every other month is written back with the version
            // stamped in LoadAll.
            this._SaveProc(collection);
        }
        #endregion

        #region クラスメソッド

        /// <summary>
        /// Builds one DDInfo per record in the given list and does not read this instance's own
        /// fields.
        /// </summary>
        public DDInfo[] ToDDInfoList(ObservableCollection<DDModel> ddList)
        {
            return ddList.Select(a =>
            {
                var result = new DDInfo();

                // Gives an integer of the form yyyyMM01, so month 4 of year Y becomes Y*10000+401.
                result.Nengetsu = (a.Date.Year * 10000) + (a.Date.Month * 100) + 1;
                result.MeisaiLock = a.Lock ? 1 : 0;
                result.TorikomiIAccDataNo = a.IAccDataNo;

                // リストが10個になるように腸憶する
                result.TorikomiDenSerNo = new int[10];

                // The array always has 10 slots: with 3 list entries, slots 3 to 9 stay 0; with 12
                // entries, the last two are dropped; a null list leaves all ten slots 0.
                if (a.DenSerNoList != null)
                {
                    var index = 0;
                    foreach (var item in a.DenSerNoList)
                    {
                        if (index >= 10)
                        {
                            break;
                        }
                        result.TorikomiDenSerNo[index] = item;
                        index++;
                    }
                }
                // Transfer dates become yyyyMMdd integers, so day 25 of month 4 in year Y becomes
                // Y*10000+425.
                result.ShahoFurikomibi = (a.SocialDate.Year * 10000) + (a.SocialDate.Month * 100) + (a.SocialDate.Day);
                result.KokuhoFurikomibi = (a.NationalDate.Year * 10000) + (a.NationalDate.Month * 100) + (a.NationalDate.Day);
                // Null amounts are sent as 0, so an empty field and a zero amount look the same to
                // the receiver.
                result.ShinryoHoshuKakuteigaku = a.MedicService ?? 0;
                result.GensenChoshuZeigaku = a.MedicSource ?? 0;
                result.TokuteiKenshinKakuteigaku = a.MedicSpecific ?? 0;
                result.ShussanIchijikinKakuteigaku = a.MedicChildbirth ?? 0;
                result.DenshiShomeishoHakkoKoshinryo = a.MedicEtax ?? 0;
                result.KokuhoShiharaigaku = a.NationalPay ?? 0;
                result.KokuhoJimushorihiKasankin = a.NationalBusiness ?? 0;
                result.KokiKoreishaShiharaigaku = a.SeniorPay ?? 0;
                result.KokiKoreishaJimushorihiKasankin = a.SeniorBusiness ?? 0;

                return result;
            }).ToArray();
        }

        /// <summary>
        /// Converts this record alone; the month is stored as a yyyyMM01 integer and the transfer
        /// dates go through the ToInt extension.
        /// </summary>
        internal DD ToDD()
        {
            var result = new DD();

            //  年月
            result.Date = this.Date.Year * 10000 + this.Date.Month * 100 + 1;
            result.Lock = this.Lock ? 1 : 0;

            // 消込連番
            result.IAccDataNo = this.IAccDataNo;

            // 振込日
            result.SocialDate = this.SocialDate.ToInt();
            // The explicit decimal-to-long conversion drops any fraction toward zero (1234.9
            // becomes 1234) and throws OverflowException for values outside the long range.
            result.MedicService = (long)(this.MedicService ?? 0);
            result.MedicSource = (long)(this.MedicSource ?? 0);
            result.MedicSpecific = (long)(this.MedicSpecific ?? 0);
            result.MedicChildbirth = (long)(this.MedicChildbirth ?? 0);
            result.MedicEtax = (long)(this.MedicEtax ?? 0);
            result.NationalDate = this.NationalDate.ToInt();
            result.NationalPay = (long)(this.NationalPay ?? 0);
            result.NationalBusiness = (long)(this.NationalBusiness ?? 0);
            result.SeniorPay = (long)(this.SeniorPay ?? 0);
            result.SeniorBusiness = (long)(this.SeniorBusiness ?? 0);

            // DD(entity)にリストが含まれていないため
            result.DenSerNoList = null;
            return result;
        }
        #endregion
    }
}
