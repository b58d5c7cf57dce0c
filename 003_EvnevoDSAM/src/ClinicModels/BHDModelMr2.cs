/*
 * A serializable, change-notifying model of aggregated insurance-practice figures, which ModelBase
 * stores in the file named by GlobalDef.BHDName. LoadAll reads a collection of these through
 * _LoadProc and stamps each item with the current XMLVersion. SaveAll hands a collection to
 * _SaveProc unchanged. ToBHDInfoList flattens a collection into BHDInfoMr2 structures, one per
 * model, field by field. Most setters pass the old and new value to _IsUpdated before storing,
 * then raise a change notification under the property's own name; Date, IAccDataNo and
 * DenSerNoList only store and notify.
 */
using Evnevo.DSAM.ClinicStructs;
using Evnevo.DSAM.Globals;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

namespace Evnevo.DSAM.ClinicModels
{
    /// <summary>
    /// [医科]保険診療集計（日別）モデルクラス
    /// </summary>
    [Serializable]
    public class BHDModelMr2 : ModelBase
    {
        #region init

        /// <summary>
        /// Sets the defaults for a new model; this override is the only place here that creates the
        /// DenSerNoList collection.
        /// </summary>
        public override void Init()
        {
            this.FileName = GlobalDef.BHDName;
            // AddMonths keeps the day of month but clamps it to the target month's length, so a
            // model initialised on the 31st can land on the 30th or on the last day of February.
            this.Date = DateTime.Today.AddMonths(-2);
            this.DenSerNoList = new ObservableCollection<int>();
        }

        #endregion

        #region LoadAll

        /// <summary>
        /// Returns false, leaving the version stamp undone, when _LoadProc fails or hands back a
        /// null collection. On success every item's Ver is replaced with GlobalDef.XMLVersion,
        /// whatever value the file held.
        /// </summary>
        public bool LoadAll(out ObservableCollection<BHDModelMr2> collection)
        {
            if (!this._LoadProc(out collection) || collection == null)
            {
                return false;
            }
            foreach (var item in collection)
            {
                item.Ver = GlobalDef.XMLVersion;
            }

            return true;
        }

        #endregion

        #region SaveAll

        /// <summary>
        /// The collection is passed on as given; no null check or version stamping happens here.
        /// </summary>
        public void SaveAll(ObservableCollection<BHDModelMr2> collection)
        {
            this._SaveProc(collection);
        }

        #endregion

        #region ToBHDInfoList

        /// <summary>
        /// Select with a null bhdList throws ArgumentNullException, and ToArray runs the projection
        /// at once, so every model is read during this call, in collection order.
        /// </summary>
        public BHDInfoMr2[] ToBHDInfoList(ObservableCollection<BHDModelMr2> bhdList)
        {
            return bhdList.Select(a =>
            {
                var ret = new BHDInfoMr2();
                // Nengetsu packs year, month and a fixed day of 1: a Date in July 2023 gives 2023
                // * 10000 + 7 * 100 + 1 = 20230701, whatever the Date's actual day.
                ret.Nengetsu = (a.Date.Year * 10000 + a.Date.Month * 100 + 1);
                // false maps to 0 and true to 1.
                ret.MeisaiLock = (a.Lock == false) ? 0 : 1;
                ret.TorikomiIAccDataNo = (int)a.IAccDataNo;
                // The target always has exactly 20 slots; unused slots stay 0.
                ret.TorikomiDenSerNo = new int[20];
                // A null list leaves all 20 slots at 0 instead of throwing.
                if (a.DenSerNoList != null)
                {
                    int idx = 0;
                    foreach (var b in a.DenSerNoList)
                    {
                        // Numbers past the twentieth are dropped: a list of 25 keeps its first 20
                        // in order and loses the last 5.
                        if (idx >= 20)
                        {
                            break;
                        }
                        ret.TorikomiDenSerNo[idx] = (int)b;
                        ++idx;
                    }
                }
                // From here each figure is copied to the BHDInfoMr2 field with the same name and
                // number; a new figure needs its property, its backing field and a line here.
                ret.SinryoDayKei = a.SinryoDayKei;
                ret.ShaJitusu1 = a.ShaJitusu1;
                ret.ShaJitusu2 = a.ShaJitusu2;
                ret.ShaJitusu3 = a.ShaJitusu3;
                ret.ShaJitusu4 = a.ShaJitusu4;
                ret.ShaJitusu5 = a.ShaJitusu5;
                ret.ShaJitusu6 = a.ShaJitusu6;
                ret.ShaJitusu7 = a.ShaJitusu7;
                ret.ShaJitusu8 = a.ShaJitusu8;
                ret.ShaJitusu9 = a.ShaJitusu9;
                ret.ShaJitusu10 = a.ShaJitusu10;
                ret.ShaNobesu1 = a.ShaNobesu1;
                ret.ShaNobesu2 = a.ShaNobesu2;
                ret.ShaNobesu3 = a.ShaNobesu3;
                ret.ShaNobesu4 = a.ShaNobesu4;
                ret.ShaNobesu5 = a.ShaNobesu5;
                ret.ShaNobesu6 = a.ShaNobesu6;
                ret.ShaNobesu7 = a.ShaNobesu7;
                ret.ShaNobesu8 = a.ShaNobesu8;
                ret.ShaNobesu9 = a.ShaNobesu9;
                ret.ShaNobesu10 = a.ShaNobesu10;
                // A null income amount becomes 0 through GetValueOrDefault, so the output cannot
                // tell "no value" from zero.
                ret.ShaShunyu1 = a.ShaShunyu1.GetValueOrDefault();
                ret.ShaShunyu2 = a.ShaShunyu2.GetValueOrDefault();
                ret.ShaShunyu3 = a.ShaShunyu3.GetValueOrDefault();
                ret.ShaShunyu4 = a.ShaShunyu4.GetValueOrDefault();
                ret.ShaShunyu5 = a.ShaShunyu5.GetValueOrDefault();
                ret.ShaShunyu6 = a.ShaShunyu6.GetValueOrDefault();
                ret.ShaShunyu7 = a.ShaShunyu7.GetValueOrDefault();
                ret.ShaShunyu8 = a.ShaShunyu8.GetValueOrDefault();
                ret.ShaShunyu9 = a.ShaShunyu9.GetValueOrDefault();
                ret.ShaShunyu10 = a.ShaShunyu10.GetValueOrDefault();
                // The Kok group has five numbered slots, against ten for the Sha group above.
                ret.KokJitusu1 = a.KokJitusu1;
                ret.KokJitusu2 = a.KokJitusu2;
                ret.KokJitusu3 = a.KokJitusu3;
                ret.KokJitusu4 = a.KokJitusu4;
                ret.KokJitusu5 = a.KokJitusu5;
                ret.KokNobesu1 = a.KokNobesu1;
                ret.KokNobesu2 = a.KokNobesu2;
                ret.KokNobesu3 = a.KokNobesu3;
                ret.KokNobesu4 = a.KokNobesu4;
                ret.KokNobesu5 = a.KokNobesu5;
                ret.KokShunyu1 = a.KokShunyu1.GetValueOrDefault();
                ret.KokShunyu2 = a.KokShunyu2.GetValueOrDefault();
                ret.KokShunyu3 = a.KokShunyu3.GetValueOrDefault();
                ret.KokShunyu4 = a.KokShunyu4.GetValueOrDefault();
                ret.KokShunyu5 = a.KokShunyu5.GetValueOrDefault();
                ret.EtcJitusu1 = a.EtcJitusu1;
                ret.EtcJitusu2 = a.EtcJitusu2;
                ret.EtcNobesu1 = a.EtcNobesu1;
                ret.EtcNobesu2 = a.EtcNobesu2;
                // Etc income is a plain int here, so it needs no null handling, unlike the Sha and
                // Kok income amounts.
                ret.EtcShunyu1 = a.EtcShunyu1;
                ret.EtcShunyu2 = a.EtcShunyu2;
                // The remaining counters are copied one to one with no conversion.
                ret.Komasu = a.Komasu;
                ret.JunShosin = a.JunShosin;
                ret.SaiShosin = a.SaiShosin;
                ret.Kanjasu = a.Kanjasu;
                ret.Yoyakusu = a.Yoyakusu;
                ret.CancelMudan = a.CancelMudan;
                ret.CancelRenraku = a.CancelRenraku;
                ret.Kyukan = a.Kyukan;
                ret.ShuryoKansu = a.ShuryoKansu;
                ret.ShokaiKansu = a.ShokaiKansu;
                ret.TeikiKensinsu = a.TeikiKensinsu;
                ret.Shasu = a.Shasu;
                ret.Koksu = a.Koksu;
                ret.Koukisu = a.Koukisu;

                return ret;
            }).ToArray();
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// DataType "date" makes XmlSerializer write only the calendar date, so any time of day is
        /// lost after a save and load.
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
                // This setter does not call _IsUpdated; changing Date only raises the
                // notification.
                this._date = value;
                this._NotifyPropertyChanged("Date");
            }
        }
        private DateTime _date;

        /// <summary>
        /// Stored as a bool here but turned into the int MeisaiLock 0 or 1 by ToBHDInfoList.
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
                // _IsUpdated receives the old value before the field is overwritten; swapping
                // these two lines would pass the same value twice.
                this._IsUpdated(this._lock, value);
                this._lock = value;

                // The name passed must match the property name exactly; renaming the property
                // without this string would leave bindings listening for a name that is never
                // raised.
                this._NotifyPropertyChanged("Lock");
            }
        }
        private bool _lock;

        /// <summary>
        /// Like Date, this setter skips _IsUpdated and only notifies.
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
        /// With XmlElement on a collection, XmlSerializer writes each number as its own repeated
        /// DenSerNoList element instead of one wrapper element.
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
                // Replacing the collection raises this notification, but Add or Remove on the
                // existing collection only raise the ObservableCollection's own CollectionChanged
                // events. A null value is allowed; ToBHDInfoList treats it as no numbers.
                this._denSerNoList = value;

                this._NotifyPropertyChanged("DenSerNoList");
            }
        }
        private ObservableCollection<int> _denSerNoList;

        /// <summary>
        /// Copied unchanged to the SinryoDayKei field of BHDInfoMr2.
        /// </summary>
        [XmlElement]
        public int SinryoDayKei
        {
            get
            {
                return this._sinryoDayKei;
            }
            set
            {
                this._IsUpdated(this._sinryoDayKei, value);
                this._sinryoDayKei = value;

                this._NotifyPropertyChanged("SinryoDayKei");
            }
        }
        private int _sinryoDayKei;

        /// <summary>
        /// First of ten Sha Jitusu slots numbered 1 to 10, each mapped to the same-numbered field
        /// in ToBHDInfoList.
        /// </summary>
        [XmlElement]
        public int ShaJitusu1
        {
            get
            {
                return this._shaJitusu1;
            }
            set
            {
                // The previous value goes to _IsUpdated before assignment, as in every tracked
                // setter of this class.
                this._IsUpdated(this._shaJitusu1, value);
                this._shaJitusu1 = value;

                this._NotifyPropertyChanged("ShaJitusu1");
            }
        }
        private int _shaJitusu1;

        /// <summary>
        /// Slot 2 follows the same store-then-notify pattern as slot 1 with its own backing field.
        /// </summary>
        [XmlElement]
        public int ShaJitusu2
        {
            get
            {
                return this._shaJitusu2;
            }
            set
            {
                this._IsUpdated(this._shaJitusu2, value);
                this._shaJitusu2 = value;

                this._NotifyPropertyChanged("ShaJitusu2");
            }
        }
        private int _shaJitusu2;

        [XmlElement]
        public int ShaJitusu3
        {
            get
            {
                return this._shaJitusu3;
            }
            set
            {
                // Each slot has a separate backing field; sharing one field between two slots
                // would make them overwrite each other.
                this._IsUpdated(this._shaJitusu3, value);
                this._shaJitusu3 = value;

                this._NotifyPropertyChanged("ShaJitusu3");
            }
        }
        private int _shaJitusu3;

        [XmlElement]
        public int ShaJitusu4
        {
            get
            {
                return this._shaJitusu4;
            }
            set
            {
                this._IsUpdated(this._shaJitusu4, value);
                this._shaJitusu4 = value;

                this._NotifyPropertyChanged("ShaJitusu4");
            }
        }
        private int _shaJitusu4;

        /// <summary>
        /// Slot 5 of the ten Sha Jitusu slots.
        /// </summary>
        [XmlElement]
        public int ShaJitusu5
        {
            get
            {
                return this._shaJitusu5;
            }
            set
            {
                this._IsUpdated(this._shaJitusu5, value);
                this._shaJitusu5 = value;

                this._NotifyPropertyChanged("ShaJitusu5");
            }
        }
        private int _shaJitusu5;

        [XmlElement]
        public int ShaJitusu6
        {
            get
            {
                return this._shaJitusu6;
            }
            set
            {
                this._IsUpdated(this._shaJitusu6, value);
                this._shaJitusu6 = value;

                this._NotifyPropertyChanged("ShaJitusu6");
            }
        }
        private int _shaJitusu6;

        /// <summary>
        /// Slot 7; its notification string is "ShaJitusu7" and has to change with any rename.
        /// </summary>
        [XmlElement]
        public int ShaJitusu7
        {
            get
            {
                return this._shaJitusu7;
            }
            set
            {
                this._IsUpdated(this._shaJitusu7, value);
                this._shaJitusu7 = value;

                this._NotifyPropertyChanged("ShaJitusu7");
            }
        }
        private int _shaJitusu7;

        [XmlElement]
        public int ShaJitusu8
        {
            get
            {
                return this._shaJitusu8;
            }
            set
            {
                this._IsUpdated(this._shaJitusu8, value);
                this._shaJitusu8 = value;

                this._NotifyPropertyChanged("ShaJitusu8");
            }
        }
        private int _shaJitusu8;

        [XmlElement]
        public int ShaJitusu9
        {
            get
            {
                return this._shaJitusu9;
            }
            set
            {
                this._IsUpdated(this._shaJitusu9, value);
                this._shaJitusu9 = value;

                this._NotifyPropertyChanged("ShaJitusu9");
            }
        }
        private int _shaJitusu9;

        /// <summary>
        /// Last Sha Jitusu slot; ToBHDInfoList stops its Sha Jitusu copies at ShaJitusu10.
        /// </summary>
        [XmlElement]
        public int ShaJitusu10
        {
            get
            {
                return this._shaJitusu10;
            }
            set
            {
                this._IsUpdated(this._shaJitusu10, value);
                this._shaJitusu10 = value;

                this._NotifyPropertyChanged("ShaJitusu10");
            }
        }
        private int _shaJitusu10;

        /// <summary>
        /// First of ten Sha Nobesu slots, copied one to one like the Jitusu slots.
        /// </summary>
        [XmlElement]
        public int ShaNobesu1
        {
            get
            {
                return this._shaNobesu1;
            }
            set
            {
                // Tracked with _IsUpdated the same way as the Jitusu slots.
                this._IsUpdated(this._shaNobesu1, value);
                this._shaNobesu1 = value;

                this._NotifyPropertyChanged("ShaNobesu1");
            }
        }
        private int _shaNobesu1;

        [XmlElement]
        public int ShaNobesu2
        {
            get
            {
                return this._shaNobesu2;
            }
            set
            {
                this._IsUpdated(this._shaNobesu2, value);
                this._shaNobesu2 = value;

                this._NotifyPropertyChanged("ShaNobesu2");
            }
        }
        private int _shaNobesu2;

        [XmlElement]
        public int ShaNobesu3
        {
            get
            {
                return this._shaNobesu3;
            }
            set
            {
                this._IsUpdated(this._shaNobesu3, value);
                this._shaNobesu3 = value;

                this._NotifyPropertyChanged("ShaNobesu3");
            }
        }
        private int _shaNobesu3;

        [XmlElement]
        public int ShaNobesu4
        {
            get
            {
                return this._shaNobesu4;
            }
            set
            {
                this._IsUpdated(this._shaNobesu4, value);
                this._shaNobesu4 = value;

                this._NotifyPropertyChanged("ShaNobesu4");
            }
        }
        private int _shaNobesu4;

        /// <summary>
        /// Sha Nobesu slot 5.
        /// </summary>
        [XmlElement]
        public int ShaNobesu5
        {
            get
            {
                return this._shaNobesu5;
            }
            set
            {
                this._IsUpdated(this._shaNobesu5, value);
                this._shaNobesu5 = value;

                this._NotifyPropertyChanged("ShaNobesu5");
            }
        }
        private int _shaNobesu5;

        [XmlElement]
        public int ShaNobesu6
        {
            get
            {
                return this._shaNobesu6;
            }
            set
            {
                this._IsUpdated(this._shaNobesu6, value);
                this._shaNobesu6 = value;

                this._NotifyPropertyChanged("ShaNobesu6");
            }
        }
        private int _shaNobesu6;

        [XmlElement]
        public int ShaNobesu7
        {
            get
            {
                return this._shaNobesu7;
            }
            set
            {
                this._IsUpdated(this._shaNobesu7, value);
                this._shaNobesu7 = value;

                this._NotifyPropertyChanged("ShaNobesu7");
            }
        }
        private int _shaNobesu7;

        [XmlElement]
        public int ShaNobesu8
        {
            get
            {
                return this._shaNobesu8;
            }
            set
            {
                this._IsUpdated(this._shaNobesu8, value);
                this._shaNobesu8 = value;

                this._NotifyPropertyChanged("ShaNobesu8");
            }
        }
        private int _shaNobesu8;

        /// <summary>
        /// Sha Nobesu slot 9.
        /// </summary>
        [XmlElement]
        public int ShaNobesu9
        {
            get
            {
                return this._shaNobesu9;
            }
            set
            {
                this._IsUpdated(this._shaNobesu9, value);
                this._shaNobesu9 = value;

                this._NotifyPropertyChanged("ShaNobesu9");
            }
        }
        private int _shaNobesu9;

        /// <summary>
        /// Last of the ten Sha Nobesu slots.
        /// </summary>
        [XmlElement]
        public int ShaNobesu10
        {
            get
            {
                return this._shaNobesu10;
            }
            set
            {
                this._IsUpdated(this._shaNobesu10, value);
                this._shaNobesu10 = value;

                this._NotifyPropertyChanged("ShaNobesu10");
            }
        }
        private int _shaNobesu10;

        /// <summary>
        /// First of ten nullable Sha income amounts; null stays null in the model and only becomes
        /// 0 in ToBHDInfoList.
        /// </summary>
        [XmlElement]
        public decimal? ShaShunyu1
        {
            get
            {
                return this._shaShunyu1;
            }
            set
            {
                // _IsUpdated is given decimal? values here, so a change from null to a number is
                // passed on like any other change.
                this._IsUpdated(this._shaShunyu1, value);
                this._shaShunyu1 = value;

                this._NotifyPropertyChanged("ShaShunyu1");
            }
        }
        private decimal? _shaShunyu1;

        [XmlElement]
        public decimal? ShaShunyu2
        {
            get
            {
                return this._shaShunyu2;
            }
            set
            {
                this._IsUpdated(this._shaShunyu2, value);
                this._shaShunyu2 = value;

                this._NotifyPropertyChanged("ShaShunyu2");
            }
        }
        private decimal? _shaShunyu2;

        [XmlElement]
        public decimal? ShaShunyu3
        {
            get
            {
                return this._shaShunyu3;
            }
            set
            {
                this._IsUpdated(this._shaShunyu3, value);
                this._shaShunyu3 = value;

                this._NotifyPropertyChanged("ShaShunyu3");
            }
        }
        private decimal? _shaShunyu3;

        [XmlElement]
        public decimal? ShaShunyu4
        {
            get
            {
                return this._shaShunyu4;
            }
            set
            {
                this._IsUpdated(this._shaShunyu4, value);
                this._shaShunyu4 = value;

                this._NotifyPropertyChanged("ShaShunyu4");
            }
        }
        private decimal? _shaShunyu4;

        /// <summary>
        /// Sha Shunyu slot 5; still nullable, so readers in this class must handle null.
        /// </summary>
        [XmlElement]
        public decimal? ShaShunyu5
        {
            get
            {
                return this._shaShunyu5;
            }
            set
            {
                this._IsUpdated(this._shaShunyu5, value);
                this._shaShunyu5 = value;

                this._NotifyPropertyChanged("ShaShunyu5");
            }
        }
        private decimal? _shaShunyu5;

        [XmlElement]
        public decimal? ShaShunyu6
        {
            get
            {
                return this._shaShunyu6;
            }
            set
            {
                this._IsUpdated(this._shaShunyu6, value);
                this._shaShunyu6 = value;

                this._NotifyPropertyChanged("ShaShunyu6");
            }
        }
        private decimal? _shaShunyu6;

        [XmlElement]
        public decimal? ShaShunyu7
        {
            get
            {
                return this._shaShunyu7;
            }
            set
            {
                this._IsUpdated(this._shaShunyu7, value);
                this._shaShunyu7 = value;

                this._NotifyPropertyChanged("ShaShunyu7");
            }
        }
        private decimal? _shaShunyu7;

        [XmlElement]
        public decimal? ShaShunyu8
        {
            get
            {
                return this._shaShunyu8;
            }
            set
            {
                this._IsUpdated(this._shaShunyu8, value);
                this._shaShunyu8 = value;

                this._NotifyPropertyChanged("ShaShunyu8");
            }
        }
        private decimal? _shaShunyu8;

        [XmlElement]
        public decimal? ShaShunyu9
        {
            get
            {
                return this._shaShunyu9;
            }
            set
            {
                this._IsUpdated(this._shaShunyu9, value);
                this._shaShunyu9 = value;

                this._NotifyPropertyChanged("ShaShunyu9");
            }
        }
        private decimal? _shaShunyu9;

        /// <summary>
        /// Last Sha income slot; null here becomes 0 in the output as well.
        /// </summary>
        [XmlElement]
        public decimal? ShaShunyu10
        {
            get
            {
                return this._shaShunyu10;
            }
            set
            {
                this._IsUpdated(this._shaShunyu10, value);
                this._shaShunyu10 = value;

                this._NotifyPropertyChanged("ShaShunyu10");
            }
        }
        private decimal? _shaShunyu10;

        /// <summary>
        /// First of five Kok Jitusu slots, half the count of the matching Sha group.
        /// </summary>
        [XmlElement]
        public int KokJitusu1
        {
            get
            {
                return this._kokJitusu1;
            }
            set
            {
                // Old value first, then assignment, then notification, in the same order as every
                // tracked setter.
                this._IsUpdated(this._kokJitusu1, value);
                this._kokJitusu1 = value;

                this._NotifyPropertyChanged("KokJitusu1");
            }
        }
        private int _kokJitusu1;

        [XmlElement]
        public int KokJitusu2
        {
            get
            {
                return this._kokJitusu2;
            }
            set
            {
                this._IsUpdated(this._kokJitusu2, value);
                this._kokJitusu2 = value;

                this._NotifyPropertyChanged("KokJitusu2");
            }
        }
        private int _kokJitusu2;

        [XmlElement]
        public int KokJitusu3
        {
            get
            {
                return this._kokJitusu3;
            }
            set
            {
                this._IsUpdated(this._kokJitusu3, value);
                this._kokJitusu3 = value;

                this._NotifyPropertyChanged("KokJitusu3");
            }
        }
        private int _kokJitusu3;

        [XmlElement]
        public int KokJitusu4
        {
            get
            {
                return this._kokJitusu4;
            }
            set
            {
                this._IsUpdated(this._kokJitusu4, value);
                this._kokJitusu4 = value;

                this._NotifyPropertyChanged("KokJitusu4");
            }
        }
        private int _kokJitusu4;

        /// <summary>
        /// Last Kok Jitusu slot; there is no KokJitusu6.
        /// </summary>
        [XmlElement]
        public int KokJitusu5
        {
            get
            {
                return this._kokJitusu5;
            }
            set
            {
                this._IsUpdated(this._kokJitusu5, value);
                this._kokJitusu5 = value;

                this._NotifyPropertyChanged("KokJitusu5");
            }
        }
        private int _kokJitusu5;

        /// <summary>
        /// First of five Kok Nobesu slots.
        /// </summary>
        [XmlElement]
        public int KokNobesu1
        {
            get
            {
                return this._kokNobesu1;
            }
            set
            {
                this._IsUpdated(this._kokNobesu1, value);
                this._kokNobesu1 = value;

                this._NotifyPropertyChanged("KokNobesu1");
            }
        }
        private int _kokNobesu1;

        [XmlElement]
        public int KokNobesu2
        {
            get
            {
                return this._kokNobesu2;
            }
            set
            {
                this._IsUpdated(this._kokNobesu2, value);
                this._kokNobesu2 = value;

                this._NotifyPropertyChanged("KokNobesu2");
            }
        }
        private int _kokNobesu2;

        [XmlElement]
        public int KokNobesu3
        {
            get
            {
                return this._kokNobesu3;
            }
            set
            {
                this._IsUpdated(this._kokNobesu3, value);
                this._kokNobesu3 = value;

                this._NotifyPropertyChanged("KokNobesu3");
            }
        }
        private int _kokNobesu3;

        [XmlElement]
        public int KokNobesu4
        {
            get
            {
                return this._kokNobesu4;
            }
            set
            {
                this._IsUpdated(this._kokNobesu4, value);
                this._kokNobesu4 = value;

                this._NotifyPropertyChanged("KokNobesu4");
            }
        }
        private int _kokNobesu4;

        /// <summary>
        /// Last Kok Nobesu slot.
        /// </summary>
        [XmlElement]
        public int KokNobesu5
        {
            get
            {
                return this._kokNobesu5;
            }
            set
            {
                this._IsUpdated(this._kokNobesu5, value);
                this._kokNobesu5 = value;

                this._NotifyPropertyChanged("KokNobesu5");
            }
        }
        private int _kokNobesu5;

        /// <summary>
        /// First of five nullable Kok income amounts, mapped through GetValueOrDefault like the Sha
        /// income slots.
        /// </summary>
        [XmlElement]
        public decimal? KokShunyu1
        {
            get
            {
                return this._kokShunyu1;
            }
            set
            {
                this._IsUpdated(this._kokShunyu1, value);
                this._kokShunyu1 = value;

                this._NotifyPropertyChanged("KokShunyu1");
            }
        }
        private decimal? _kokShunyu1;

        [XmlElement]
        public decimal? KokShunyu2
        {
            get
            {
                return this._kokShunyu2;
            }
            set
            {
                this._IsUpdated(this._kokShunyu2, value);
                this._kokShunyu2 = value;

                this._NotifyPropertyChanged("KokShunyu2");
            }
        }
        private decimal? _kokShunyu2;

        [XmlElement]
        public decimal? KokShunyu3
        {
            get
            {
                return this._kokShunyu3;
            }
            set
            {
                this._IsUpdated(this._kokShunyu3, value);
                this._kokShunyu3 = value;

                this._NotifyPropertyChanged("KokShunyu3");
            }
        }
        private decimal? _kokShunyu3;

        [XmlElement]
        public decimal? KokShunyu4
        {
            get
            {
                return this._kokShunyu4;
            }
            set
            {
                this._IsUpdated(this._kokShunyu4, value);
                this._kokShunyu4 = value;

                this._NotifyPropertyChanged("KokShunyu4");
            }
        }
        private decimal? _kokShunyu4;

        /// <summary>
        /// Last Kok income slot.
        /// </summary>
        [XmlElement]
        public decimal? KokShunyu5
        {
            get
            {
                return this._kokShunyu5;
            }
            set
            {
                this._IsUpdated(this._kokShunyu5, value);
                this._kokShunyu5 = value;

                this._NotifyPropertyChanged("KokShunyu5");
            }
        }
        private decimal? _kokShunyu5;

        /// <summary>
        /// The Etc group has two slots for each kind of figure, the fewest of the three groups.
        /// </summary>
        [XmlElement]
        public int EtcJitusu1
        {
            get
            {
                return this._etcJitusu1;
            }
            set
            {
                this._IsUpdated(this._etcJitusu1, value);
                this._etcJitusu1 = value;

                this._NotifyPropertyChanged("EtcJitusu1");
            }
        }
        private int _etcJitusu1;

        [XmlElement]
        public int EtcJitusu2
        {
            get
            {
                return this._etcJitusu2;
            }
            set
            {
                this._IsUpdated(this._etcJitusu2, value);
                this._etcJitusu2 = value;

                this._NotifyPropertyChanged("EtcJitusu2");
            }
        }
        private int _etcJitusu2;

        [XmlElement]
        public int EtcNobesu1
        {
            get
            {
                return this._etcNobesu1;
            }
            set
            {
                this._IsUpdated(this._etcNobesu1, value);
                this._etcNobesu1 = value;

                this._NotifyPropertyChanged("EtcNobesu1");
            }
        }
        private int _etcNobesu1;

        [XmlElement]
        public int EtcNobesu2
        {
            get
            {
                return this._etcNobesu2;
            }
            set
            {
                this._IsUpdated(this._etcNobesu2, value);
                this._etcNobesu2 = value;

                this._NotifyPropertyChanged("EtcNobesu2");
            }
        }
        private int _etcNobesu2;

        /// <summary>
        /// Unlike the Sha and Kok income amounts this one is an int and cannot be null, so an unset
        /// value reads as 0.
        /// </summary>
        [XmlElement]
        public int EtcShunyu1
        {
            get
            {
                return this._etcShunyu1;
            }
            set
            {
                this._IsUpdated(this._etcShunyu1, value);
                this._etcShunyu1 = value;

                this._NotifyPropertyChanged("EtcShunyu1");
            }
        }
        private int _etcShunyu1;

        /// <summary>
        /// Second and last Etc income slot, also a plain int.
        /// </summary>
        [XmlElement]
        public int EtcShunyu2
        {
            get
            {
                return this._etcShunyu2;
            }
            set
            {
                this._IsUpdated(this._etcShunyu2, value);
                this._etcShunyu2 = value;

                this._NotifyPropertyChanged("EtcShunyu2");
            }
        }
        private int _etcShunyu2;

        /// <summary>
        /// From here on the figures are single counters without numbered slots; each is copied
        /// unchanged by ToBHDInfoList.
        /// </summary>
        [XmlElement]
        public int Komasu
        {
            get
            {
                return this._komasu;
            }
            set
            {
                // Change tracking applies to the counters too, not only to the numbered slots.
                this._IsUpdated(this._komasu, value);
                this._komasu = value;

                this._NotifyPropertyChanged("Komasu");
            }
        }
        private int _komasu;

        [XmlElement]
        public int JunShosin
        {
            get
            {
                return this._junShosin;
            }
            set
            {
                this._IsUpdated(this._junShosin, value);
                this._junShosin = value;

                this._NotifyPropertyChanged("JunShosin");
            }
        }
        private int _junShosin;

        [XmlElement]
        public int SaiShosin
        {
            get
            {
                return this._saiShosin;
            }
            set
            {
                this._IsUpdated(this._saiShosin, value);
                this._saiShosin = value;

                this._NotifyPropertyChanged("SaiShosin");
            }
        }
        private int _saiShosin;

        [XmlElement]
        public int Kanjasu
        {
            get
            {
                return this._kanjasu;
            }
            set
            {
                this._IsUpdated(this._kanjasu, value);
                this._kanjasu = value;

                this._NotifyPropertyChanged("Kanjasu");
            }
        }
        private int _kanjasu;

        [XmlElement]
        public int Yoyakusu
        {
            get
            {
                return this._yoyakusu;
            }
            set
            {
                this._IsUpdated(this._yoyakusu, value);
                this._yoyakusu = value;

                this._NotifyPropertyChanged("Yoyakusu");
            }
        }
        private int _yoyakusu;

        /// <summary>
        /// CancelMudan and CancelRenraku below are two separate counters with separate backing
        /// fields.
        /// </summary>
        [XmlElement]
        public int CancelMudan
        {
            get
            {
                return this._cancelMudan;
            }
            set
            {
                this._IsUpdated(this._cancelMudan, value);
                this._cancelMudan = value;

                this._NotifyPropertyChanged("CancelMudan");
            }
        }
        private int _cancelMudan;

        [XmlElement]
        public int CancelRenraku
        {
            get
            {
                return this._cancelRenraku;
            }
            set
            {
                this._IsUpdated(this._cancelRenraku, value);
                this._cancelRenraku = value;

                this._NotifyPropertyChanged("CancelRenraku");
            }
        }
        private int _cancelRenraku;

        [XmlElement]
        public int Kyukan
        {
            get
            {
                return this._kyukan;
            }
            set
            {
                this._IsUpdated(this._kyukan, value);
                this._kyukan = value;

                this._NotifyPropertyChanged("Kyukan");
            }
        }
        private int _kyukan;

        /// <summary>
        /// ShuryoKansu and ShokaiKansu are separate counters even though their names differ by one
        /// syllable; copying one into the other is easy to miss.
        /// </summary>
        [XmlElement]
        public int ShuryoKansu
        {
            get
            {
                return this._shuryoKansu;
            }
            set
            {
                this._IsUpdated(this._shuryoKansu, value);
                this._shuryoKansu = value;

                this._NotifyPropertyChanged("ShuryoKansu");
            }
        }
        private int _shuryoKansu;

        [XmlElement]
        public int ShokaiKansu
        {
            get
            {
                return this._shokaiKansu;
            }
            set
            {
                this._IsUpdated(this._shokaiKansu, value);
                this._shokaiKansu = value;

                this._NotifyPropertyChanged("ShokaiKansu");
            }
        }
        private int _shokaiKansu;

        [XmlElement]
        public int TeikiKensinsu
        {
            get
            {
                return this._teikiKensinsu;
            }
            set
            {
                this._IsUpdated(this._teikiKensinsu, value);
                this._teikiKensinsu = value;

                this._NotifyPropertyChanged("TeikiKensinsu");
            }
        }
        private int _teikiKensinsu;

        /// <summary>
        /// Shasu, Koksu and Koukisu are three separate counters, each copied to its same-named
        /// field.
        /// </summary>
        [XmlElement]
        public int Shasu
        {
            get
            {
                return this._shasu;
            }
            set
            {
                this._IsUpdated(this._shasu, value);
                this._shasu = value;

                this._NotifyPropertyChanged("Shasu");
            }
        }
        private int _shasu;

        [XmlElement]
        public int Koksu
        {
            get
            {
                return this._koksu;
            }
            set
            {
                this._IsUpdated(this._koksu, value);
                this._koksu = value;

                this._NotifyPropertyChanged("Koksu");
            }
        }
        private int _koksu;

        /// <summary>
        /// Last property of the model; ToBHDInfoList's field list ends with this counter, so a new
        /// property must also be added there to reach BHDInfoMr2.
        /// </summary>
        [XmlElement]
        public int Koukisu
        {
            get
            {
                return this._koukisu;
            }
            set
            {
                this._IsUpdated(this._koukisu, value);
                this._koukisu = value;

                this._NotifyPropertyChanged("Koukisu");
            }
        }
        /// <summary>
        /// Backing field for Koukisu, written only through its setter so that tracking and
        /// notification are never skipped.
        /// </summary>
        private int _koukisu;
        #endregion
    }
}
