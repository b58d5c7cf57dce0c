/*
 * Keeps one record of these amounts per calendar month in a shared file, as an XML-serializable,
 * change-notifying model. Records are keyed by an ID built from Date as yyyyMM. Load and Save both
 * go through LoadAll, which reads every stored month and stamps each with the current XML version.
 * Load copies the matching month into this instance, or resets to defaults when none exists. Save
 * replaces or appends this instance in that list and writes the whole list back. ToDDInfoList and
 * ToDD flatten models into integer-dated, non-nullable structures, substituting zero for null
 * amounts.
 */
using Evnevo.DSAM.ClinicEntities;
using Evnevo.DSAM.ClinicStructs;
using Evnevo.DSAM.Extensions;
using Evnevo.DSAM.Globals;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

namespace Evnevo.DSAM.ClinicModels
{
    /// <summary>
    /// [医科]工伝2モデルクラス
    /// </summary>
    [Serializable]
    public class DDModelMr2 : ModelBase
    {
        #region init

        /// <summary>
        /// Prepares a fresh instance: it points at the shared file, picks a default month, and then
        /// fills every field from that month.
        /// </summary>
        public override void Init()
        {
            this.FileName = GlobalDef.DDName;
            // The default month is two months before today. Day and time are kept here, but the ID
            // and every derived date use only year and month.
            this.Date = DateTime.Today.AddMonths(-2);
            this.DenSerNoList = new ObservableCollection<int>();
            // Must run after Date is set, because SetDefaultValue builds its three dates from
            // Date's year and month.
            this.SetDefaultValue();
        }

        #endregion

        #region SetDefaultValue

        /// <summary>
        /// Resets every stored value to zero, false or an empty list, and sets the three dates to
        /// the first day of Date's month. Load also calls it when no record matches, so a month
        /// with no data looks exactly like a new one.
        /// </summary>
        public void SetDefaultValue()
        {
            // The flags are cleared before the amount setters below run, and each of those setters
            // passes through _IsUpdated.
            this.Lock = false;
            this.IsSynced = false;
            this.IsUpdated = false;
            this.IAccDataNo = 0;
            this.DenSerNoList = new ObservableCollection<int>();
            // For example, a Date in month 7 of year 1999 gives 1999-07-01. That is above the
            // 1900-01-01 floor in the date setters, so the assignment is always accepted.
            this.SocialDate = new DateTime(this.Date.Year, this.Date.Month, 1);
            this.MedicService = 0;
            this.MedicSource = 0;
            this.MedicSpecific = 0;
            this.MedicChildbirth = 0;
            this.MedicEtax = 0;
            this.NationalDate1 = new DateTime(this.Date.Year, this.Date.Month, 1);
            this.NationalPay1 = 0;
            this.NationalBusiness1 = 0;
            this.SeniorPay1 = 0;
            this.SeniorBusiness1 = 0;
            this.NationalFixed1 = 0;
            this.NationalDate2 = new DateTime(this.Date.Year, this.Date.Month, 1);
            this.NationalPay2 = 0;
            this.NationalBusiness2 = 0;
            this.SeniorPay2 = 0;
            this.SeniorBusiness2 = 0;
            this.NationalFixed2 = 0;
            this.NationalTotal = 0;
        }
        #endregion

        #region LoadAll

        /// <summary>
        /// Reads all stored monthly records through the base load routine. It returns false, with
        /// no usable list, when that routine fails or yields null. Callers treat false as "nothing
        /// stored yet".
        /// </summary>
        public bool LoadAll(out ObservableCollection<DDModelMr2> collection)
        {
            if (!this._LoadProc(out collection) || collection == null)
            {
                return false;
            }
            // Each loaded item is stamped with the current XML version, so a list written back by
            // Save or SaveAll carries it on every record.
            foreach (var item in collection)
            {
                item.Ver = GlobalDef.XMLVersion;
            }

            return true;
        }

        #endregion

        #region Load

        /// <summary>
        /// Fills this instance from the stored record whose ID equals this Date's yyyyMM. IsLoaded
        /// stays false until one of the paths below finishes.
        /// </summary>
        public void Load()
        {
            this.IsLoaded = false;
            ObservableCollection<DDModelMr2> collection;

            if (this.LoadAll(out collection))
            {
                // The ID is recomputed from Date on every load. Changing Date and calling Load
                // again therefore switches to that month's record.
                this.ID = int.Parse(this.Date.ToString("yyyyMM", System.Globalization.CultureInfo.InvariantCulture));
                var model = collection.Where(x => x.ID == this.ID).FirstOrDefault();

                // FirstOrDefault returns null when no ID matches, and IndexOf(null) then gives -1.
                // That is the "no data" case.
                if (collection.IndexOf(model) == -1)
                {
                    //データがなかった…初期化だけして終了
                    this.SetDefaultValue();
                    this.IsLoaded = true;
                    return;
                }

                // The values are copied one by one rather than replacing the object, so bindings
                // on this instance see each change. DenSerNoList, however, receives the stored
                // item's collection object itself.
                this.IsSynced = model.IsSynced;
                this.IAccDataNo = model.IAccDataNo;
                this.DenSerNoList = model.DenSerNoList;
                this.IsUpdated = model.IsUpdated;
                this.Lock = model.Lock;
                // Dates that were never written deserialize as DateTime.MinValue. Passing that to
                // the setter would be ignored by its 1900 floor and leave the previous value in
                // place, so the first day of this month is used instead.
                this.SocialDate = model.SocialDate == DateTime.MinValue ? new DateTime(this.Date.Year, this.Date.Month, 1) : model.SocialDate;
                this.MedicService = model.MedicService;
                this.MedicSource = model.MedicSource;
                this.MedicSpecific = model.MedicSpecific;
                this.MedicChildbirth = model.MedicChildbirth;
                this.MedicEtax = model.MedicEtax;
                this.NationalDate1 = model.NationalDate1 == DateTime.MinValue ? new DateTime(this.Date.Year, this.Date.Month, 1) : model.NationalDate1;
                this.NationalPay1 = model.NationalPay1;
                this.NationalBusiness1 = model.NationalBusiness1;
                this.SeniorPay1 = model.SeniorPay1;
                this.SeniorBusiness1 = model.SeniorBusiness1;
                this.NationalFixed1 = model.NationalFixed1;
                this.NationalDate2 = model.NationalDate2 == DateTime.MinValue ? new DateTime(this.Date.Year, this.Date.Month, 1) : model.NationalDate2;
                this.NationalPay2 = model.NationalPay2;
                this.NationalBusiness2 = model.NationalBusiness2;
                this.SeniorPay2 = model.SeniorPay2;
                this.SeniorBusiness2 = model.SeniorBusiness2;
                this.NationalFixed2 = model.NationalFixed2;
                this.NationalTotal = model.NationalTotal;
            }
            else
            {
                //データがなかった…初期化
                this.SetDefaultValue();
            }

            // Reached both after copying a stored record and after resetting to defaults, so
            // IsLoaded ends true whenever Load returns normally.
            this.IsLoaded = true;
        }
        #endregion

        #region SaveAll

        /// <summary>
        /// Writes the given list as the complete stored content, with no matching by ID and no
        /// version stamping.
        /// </summary>
        public void SaveAll(ObservableCollection<DDModelMr2> collection)
        {
            this._SaveProc(collection);
        }

        #endregion

        #region Save

        /// <summary>
        /// Upserts this instance by month. It loads everything, replaces the first record with the
        /// same yyyyMM ID or appends, and writes the whole list.
        /// </summary>
        public void Save()
        {
            // ID must be refreshed from Date before the lookup. Otherwise a Date changed since the
            // last Load would overwrite the wrong month.
            this.ID = int.Parse(this.Date.ToString("yyyyMM", System.Globalization.CultureInfo.InvariantCulture));

            ObservableCollection<DDModelMr2> collection;
            if (this.LoadAll(out collection))
            {
                // Only the first match is replaced. If duplicates share an ID, the others are
                // written back unchanged.
                var sameYmMode = collection.Where(x => x.ID == this.ID).FirstOrDefault();
                int i = collection.IndexOf(sameYmMode);
                if (i == -1)
                {
                    //無かったら追加
                    collection.Add(this);
                }
                else
                {
                    //あったら書き換え
                    collection[i] = this;
                }
            }
            else
            {
                // When loading fails, the new list holds only this instance, and that single-item
                // list is what gets written.
                collection = new ObservableCollection<DDModelMr2>();
                collection.Add(this);
            }

            this._SaveProc(collection);
        }
        #endregion

        #region ToDDInfoList

        /// <summary>
        /// Converts each model in ddList, not this instance, into a DDInfoMr2 in the same order.
        /// Null amounts become 0 and dates become yyyymmdd integers.
        /// </summary>
        public DDInfoMr2[] ToDDInfoList(ObservableCollection<DDModelMr2> ddList)
        {
            return ddList.Select(a =>
            {
                var ret = new DDInfoMr2();
                // The month is packed with the day fixed at 1. For example, year 1999 and month 7
                // give 1999*10000 + 7*100 + 1 = 19990701.
                ret.Nengetsu = (a.Date.Year * 10000 + a.Date.Month * 100 + 1);
                // Lock becomes 1 when true and 0 when false.
                ret.MeisaiLock = (a.Lock == false) ? 0 : 1;
                ret.TorikomiIAccDataNo = (int)a.IAccDataNo;
                // Always 20 slots. Numbers beyond the twentieth are dropped, and unused slots stay
                // 0, as do all slots when the list is null.
                ret.TorikomiDenSerNo = new int[20];
                if (a.DenSerNoList != null)
                {
                    int idx = 0;
                    foreach (var b in a.DenSerNoList)
                    {
                        if (idx >= 20)
                        {
                            break;
                        }
                        ret.TorikomiDenSerNo[idx] = (int)b;
                        ++idx;
                    }
                }
                // Unlike Nengetsu, the real day is kept here. A SocialDate on day 15 of that month
                // gives 19990715.
                ret.SocialDate = a.SocialDate.Year * 10000 + a.SocialDate.Month * 100 + a.SocialDate.Day;
                // GetValueOrDefault maps a null amount to 0, so an empty field and an explicit
                // zero look the same afterwards.
                ret.MedicService = a.MedicService.GetValueOrDefault();
                ret.MedicSource = a.MedicSource.GetValueOrDefault();
                ret.MedicSpecific = a.MedicSpecific.GetValueOrDefault();
                ret.MedicChildbirth = a.MedicChildbirth.GetValueOrDefault();
                ret.MedicEtax = a.MedicEtax.GetValueOrDefault();
                ret.NationalDate1 = (a.NationalDate1.Year * 10000 + a.NationalDate1.Month * 100 + a.NationalDate1.Day);
                ret.NationalPay1 = a.NationalPay1.GetValueOrDefault();
                ret.NationalBusiness1 = a.NationalBusiness1.GetValueOrDefault();
                ret.SeniorPay1 = a.SeniorPay1.GetValueOrDefault();
                ret.SeniorBusiness1 = a.SeniorBusiness1.GetValueOrDefault();
                ret.NationalFixed1 = a.NationalFixed1.GetValueOrDefault();
                ret.NationalDate2 = (a.NationalDate2.Year * 10000 + a.NationalDate2.Month * 100 + a.NationalDate2.Day);
                ret.NationalPay2 = a.NationalPay2.GetValueOrDefault();
                ret.NationalBusiness2 = a.NationalBusiness2.GetValueOrDefault();
                ret.SeniorPay2 = a.SeniorPay2.GetValueOrDefault();
                ret.SeniorBusiness2 = a.SeniorBusiness2.GetValueOrDefault();
                ret.NationalFixed2 = a.NationalFixed2.GetValueOrDefault();
                ret.NationalTotal = a.NationalTotal.GetValueOrDefault();

                return ret;
            }).ToArray();
        }
        #endregion

        #region ToDD

        /// <summary>
        /// Builds the DD_MR2 form of this instance only. Dates use the ToInt extension except Date,
        /// which is packed like Nengetsu with day 1.
        /// </summary>
        internal DD_MR2 ToDD()
        {
            var ret = new DD_MR2();
            ret.Date = (this.Date.Year * 10000 + this.Date.Month * 100 + 1);
            ret.Lock = (this.Lock == false) ? 0 : 1;
            ret.IAccDataNo = this.IAccDataNo;
            ret.SocialDate = this.SocialDate.ToInt();
            // The explicit decimal-to-long cast drops any fractional part, so 12.9 becomes 12. It
            // throws OverflowException for values outside the long range.
            ret.MedicService = (long)this.MedicService.GetValueOrDefault();
            ret.MedicSource = (long)this.MedicSource.GetValueOrDefault();
            ret.MedicSpecific = (long)this.MedicSpecific.GetValueOrDefault();
            ret.MedicChildbirth = (long)this.MedicChildbirth.GetValueOrDefault();
            ret.MedicEtax = (long)this.MedicEtax.GetValueOrDefault();
            ret.NationalDate1 = this.NationalDate1.ToInt();
            ret.NationalPay1 = (long)this.NationalPay1.GetValueOrDefault();
            ret.NationalBusiness1 = (long)this.NationalBusiness1.GetValueOrDefault();
            ret.SeniorPay1 = (long)this.SeniorPay1.GetValueOrDefault();
            ret.SeniorBusiness1 = (long)this.SeniorBusiness1.GetValueOrDefault();
            ret.NationalFixed1 = (long)this.NationalFixed1.GetValueOrDefault();
            ret.NationalDate2 = this.NationalDate2.ToInt();
            ret.NationalPay2 = (long)this.NationalPay2.GetValueOrDefault();
            ret.NationalBusiness2 = (long)this.NationalBusiness2.GetValueOrDefault();
            ret.SeniorPay2 = (long)this.SeniorPay2.GetValueOrDefault();
            ret.SeniorBusiness2 = (long)this.SeniorBusiness2.GetValueOrDefault();
            ret.NationalFixed2 = (long)this.NationalFixed2.GetValueOrDefault();
            ret.NationalTotal = (long)this.NationalTotal.GetValueOrDefault();
            // The serial numbers are not carried into this structure. The field is explicitly left
            // null.
            ret.DenSerNoList = null;

            return ret;
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// With DataType "date", XmlSerializer writes only the date part, so any time of day is
        /// lost on a save and reload.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime Date
        {
            get
            {
                return this._date;
            }
            set
            {
                // Date does not pass through _IsUpdated, unlike Lock and the amount setters.
                this._date = value;
                this._NotifyPropertyChanged("Date");
            }
        }
        private DateTime _date;

        /// <summary>
        /// The Lock setter passes the old and new value to _IsUpdated before overwriting the field,
        /// since the old value is gone after the assignment.
        /// </summary>
        [XmlElement]
        public bool Lock
        {
            get
            {
                return this._lock;
            }
            set
            {
                this._IsUpdated(this._lock, value);
                this._lock = value;

                this._NotifyPropertyChanged("Lock");
                // Also raised for Lock_GetOnly, because that property reads the same field and its
                // bindings would otherwise not refresh.
                this._NotifyPropertyChanged("Lock_GetOnly");
            }
        }
        private bool _lock;

        /// <summary>
        /// Setterのないプロパティ（データグリッドの列のMode=OneWay用）
        /// </summary>
        [XmlIgnore]
        public bool Lock_GetOnly
        {
            // Excluded from XML and reads the same field as Lock, so it never stores state of its
            // own.
            get
            {
                return this._lock;
            }
            // Writes are accepted and discarded, so a binding that tries to write back cannot
            // change Lock.
            set { }
        }

        /// <summary>
        /// Assigned without _IsUpdated. Changing it only raises the property notification.
        /// </summary>
        [XmlElement]
        public int IAccDataNo
        {
            get
            {
                return this._iaccDataNo;
            }
            set
            {
                this._iaccDataNo = value;

                this._NotifyPropertyChanged("IAccDataNo");
            }
        }
        private int _iaccDataNo;

        /// <summary>
        /// Replacing the collection raises the notification. Adding or removing items raises only
        /// the collection's own events, and neither path calls _IsUpdated.
        /// </summary>
        [XmlElement]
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
        private ObservableCollection<int> _denSerNoList;

        /// <summary>
        /// Serialized as a date only. Values before 1900-01-01 are rejected by the setter.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime SocialDate
        {
            get
            {
                return this._socialDate;
            }
            set
            {
                // A rejected value leaves the field and the update check untouched, yet the
                // notification below still fires. A bound control then re-reads and shows the kept
                // date.
                if (value >= new DateTime(1900, 1, 1))
                {
                    this._IsUpdated(this._socialDate, value);
                    this._socialDate = value;
                }
                this._NotifyPropertyChanged("SocialDate");
            }
        }
        private DateTime _socialDate;

        /// <summary>
        /// The nullable amounts all follow one pattern: old and new value go to _IsUpdated, the
        /// field is stored, then a notification is raised. Null means "not entered", and the export
        /// methods turn it into 0.
        /// </summary>
        [XmlElement]
        public decimal? MedicService
        {
            get
            {
                return this._medicService;
            }
            set
            {
                this._IsUpdated(this._medicService, value);
                this._medicService = value;

                this._NotifyPropertyChanged("MedicService");
            }
        }
        private decimal? _medicService;

        [XmlElement]
        public decimal? MedicSource
        {
            get
            {
                return this._medicSource;
            }
            set
            {
                this._IsUpdated(this._medicSource, value);
                this._medicSource = value;

                this._NotifyPropertyChanged("MedicSource");
            }
        }
        private decimal? _medicSource;

        [XmlElement]
        public decimal? MedicSpecific
        {
            get
            {
                return this._medicSpecific;
            }
            set
            {
                this._IsUpdated(this._medicSpecific, value);
                this._medicSpecific = value;

                this._NotifyPropertyChanged("MedicSpecific");
            }
        }
        private decimal? _medicSpecific;

        [XmlElement]
        public decimal? MedicChildbirth
        {
            get
            {
                return this._medicChildbirth;
            }
            set
            {
                this._IsUpdated(this._medicChildbirth, value);
                this._medicChildbirth = value;

                this._NotifyPropertyChanged("MedicChildbirth");
            }
        }
        private decimal? _medicChildbirth;

        [XmlElement]
        public decimal? MedicEtax
        {
            get
            {
                return this._medicEtax;
            }
            set
            {
                this._IsUpdated(this._medicEtax, value);
                this._medicEtax = value;

                this._NotifyPropertyChanged("MedicEtax");
            }
        }
        private decimal? _medicEtax;

        /// <summary>
        /// The same 1900 floor applies as for SocialDate.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime NationalDate1
        {
            get
            {
                return this._nationalDate1;
            }
            set
            {
                // For example, assigning DateTime.MinValue here changes nothing but still raises
                // NationalDate1's notification.
                if (value >= new DateTime(1900, 1, 1))
                {
                    this._IsUpdated(this._nationalDate1, value);
                    this._nationalDate1 = value;
                }

                this._NotifyPropertyChanged("NationalDate1");
            }
        }
        private DateTime _nationalDate1;

        /// <summary>
        /// This amount and the four after it form the first group, which pairs with NationalDate1.
        /// Pay2 through Fixed2 repeat the layout with NationalDate2.
        /// </summary>
        [XmlElement]
        public decimal? NationalPay1
        {
            get
            {
                return this._nationalPay1;
            }
            set
            {
                this._IsUpdated(this._nationalPay1, value);
                this._nationalPay1 = value;

                this._NotifyPropertyChanged("NationalPay1");
            }
        }
        private decimal? _nationalPay1;

        [XmlElement]
        public decimal? NationalBusiness1
        {
            get
            {
                return this._nationalBusiness1;
            }
            set
            {
                this._IsUpdated(this._nationalBusiness1, value);
                this._nationalBusiness1 = value;

                this._NotifyPropertyChanged("NationalBusiness1");
            }
        }
        private decimal? _nationalBusiness1;

        [XmlElement]
        public decimal? SeniorPay1
        {
            get
            {
                return this._seniorPay1;
            }
            set
            {
                this._IsUpdated(this._seniorPay1, value);
                this._seniorPay1 = value;

                this._NotifyPropertyChanged("SeniorPay1");
            }
        }
        private decimal? _seniorPay1;

        [XmlElement]
        public decimal? SeniorBusiness1
        {
            get
            {
                return this._seniorBusiness1;
            }
            set
            {
                this._IsUpdated(this._seniorBusiness1, value);
                this._seniorBusiness1 = value;

                this._NotifyPropertyChanged("SeniorBusiness1");
            }
        }
        private decimal? _seniorBusiness1;

        [XmlElement]
        public decimal? NationalFixed1
        {
            get
            {
                return this._nationalFixed1;
            }
            set
            {
                this._IsUpdated(this._nationalFixed1, value);
                this._nationalFixed1 = value;

                this._NotifyPropertyChanged("NationalFixed1");
            }
        }
        private decimal? _nationalFixed1;

        /// <summary>
        /// The same 1900 floor and rejected-value behavior apply as for NationalDate1.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime NationalDate2
        {
            get
            {
                return this._nationalDate2;
            }
            set
            {
                // Rejected values skip _IsUpdated, so an out-of-range entry is not counted as a
                // change.
                if (value >= new DateTime(1900, 1, 1))
                {
                    this._IsUpdated(this._nationalDate2, value);
                    this._nationalDate2 = value;
                }
                this._NotifyPropertyChanged("NationalDate2");
            }
        }
        private DateTime _nationalDate2;

        [XmlElement]
        public decimal? NationalPay2
        {
            get
            {
                return this._nationalPay2;
            }
            set
            {
                this._IsUpdated(this._nationalPay2, value);
                this._nationalPay2 = value;

                this._NotifyPropertyChanged("NationalPay2");
            }
        }
        private decimal? _nationalPay2;

        [XmlElement]
        public decimal? NationalBusiness2
        {
            get
            {
                return this._nationalBusiness2;
            }
            set
            {
                this._IsUpdated(this._nationalBusiness2, value);
                this._nationalBusiness2 = value;

                this._NotifyPropertyChanged("NationalBusiness2");
            }
        }
        private decimal? _nationalBusiness2;

        [XmlElement]
        public decimal? SeniorPay2
        {
            get
            {
                return this._seniorPay2;
            }
            set
            {
                this._IsUpdated(this._seniorPay2, value);
                this._seniorPay2 = value;

                this._NotifyPropertyChanged("SeniorPay2");
            }
        }
        private decimal? _seniorPay2;

        [XmlElement]
        public decimal? SeniorBusiness2
        {
            get
            {
                return this._seniorBusiness2;
            }
            set
            {
                this._IsUpdated(this._seniorBusiness2, value);
                this._seniorBusiness2 = value;

                this._NotifyPropertyChanged("SeniorBusiness2");
            }
        }
        private decimal? _seniorBusiness2;

        [XmlElement]
        public decimal? NationalFixed2
        {
            get
            {
                return this._nationalFixed2;
            }
            set
            {
                this._IsUpdated(this._nationalFixed2, value);
                this._nationalFixed2 = value;

                this._NotifyPropertyChanged("NationalFixed2");
            }
        }
        private decimal? _nationalFixed2;

        /// <summary>
        /// Stored as entered. No code shown derives it from the other national amounts.
        /// </summary>
        [XmlElement]
        public decimal? NationalTotal
        {
            get
            {
                return this._nationalTotal;
            }
            set
            {
                // Like the other amounts, _IsUpdated sees the previous value, so it must stay
                // before the assignment.
                this._IsUpdated(this._nationalTotal, value);
                this._nationalTotal = value;

                this._NotifyPropertyChanged("NationalTotal");
            }
        }
        private decimal? _nationalTotal;
        #endregion
    }
}
