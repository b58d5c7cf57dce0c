/*
 * Holds one month of clinic records as a collection of KomaModel entries, two per calendar day
 * told apart by AMPM, next to a set of stored month totals (the Batch_* values). Every monthly
 * total switches on BatchFlg: when it is false the figure is summed from Koma, when it is true the
 * stored Batch_* value is returned instead. Load and Save read and rewrite a file holding every
 * month through the base class's _LoadProc and _SaveProc, and pick this month's entry by an ID
 * derived from Date. The To* methods turn the same data into MRInfo, MRDay and MRMonth records,
 * and SetBatchInfo(MRMonth) reads stored totals back. Init must run before Load, Save or MakeMs,
 * because those use Koma without creating it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using Evnevo.DSAM.ClinicEntities;
using Evnevo.DSAM.ClinicStructs;
using Evnevo.DSAM.Extensions;
using Evnevo.DSAM.Globals;

namespace Evnevo.DSAM.ClinicModels
{
    /// <summary>
    /// Setters pass old and new values to _IsUpdated where edits should mark the record changed,
    /// and raise a change notice for each derived total that reads the field.
    /// </summary>
    [Serializable]
    public class MRModel : ModelBase
    {
        #region バッチ用
        /// <summary>
        /// Saved as an XML attribute rather than an element. It is reset by SetDefaultValue and
        /// copied by SetBatchInfo(MRModel).
        /// </summary>
        private bool _isSyncedBatch;
        [XmlAttribute]
        public virtual bool IsSyncedBatch
        {
            get { return _isSyncedBatch; }
            set
            {
                _isSyncedBatch = value;
                _NotifyPropertyChanged("IsSyncedBatch");
            }
        }

        private DateTime _date;
        /// <summary>
        /// The date type writes only the calendar day, so a reloaded Date has no time part. The ID
        /// in Load and Save and the exact Date matches in the Sum_*_Daily getters both rely on
        /// this.
        /// </summary>
        [XmlElement(DataType = "date")] // ※必ずDataType=dateがないとだめ （string←DateTime 変換の際にStartSpanが１分になる）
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
        /// When true, every Sum_*_Monthly getter returns the stored Batch_* value instead of
        /// summing Koma. InitBatchInfo is the method that captures those values before setting the
        /// flag.
        /// </summary>
        private bool _batchflg;
        [XmlElement]
        public bool BatchFlg
        {
            get { return _batchflg; }
            set
            {
                // Called before the field is overwritten so the base class can compare the old
                // value with the new one.
                _IsUpdated(_batchflg, value);
                _batchflg = value;
                _NotifyPropertyChanged("BatchFlg");
                _NotifyPropertyChanged("BatchFlg_GetOnly");
            }
        }

        /// <summary>
        /// Mirrors _batchflg and discards any value assigned to it, so the flag only changes
        /// through BatchFlg, which also raises this mirror's change notice. XmlIgnore keeps it out
        /// of the file.
        /// </summary>
        [XmlIgnore]
        public bool BatchFlg_GetOnly
        {
            get { return _batchflg; }
            set { return; }
        }

        private bool _batchlock;
        [XmlElement]
        public bool BatchLock
        {
            get { return _batchlock; }
            set
            {
                _IsUpdated(_batchlock, value);
                _batchlock = value;
                _NotifyPropertyChanged("BatchLock");
                _NotifyPropertyChanged("BatchLock_GetOnly");
            }
        }
        [XmlIgnore]
        public bool BatchLock_GetOnly
        {
            get { return _batchlock; }
            set { return; }
        }

        private int _batchIaccDataNo;
        [XmlElement]
        public int BatchIAccDataNo
        {
            get { return _batchIaccDataNo; }
            set
            {
                _batchIaccDataNo = value;
                _NotifyPropertyChanged("BatchIAccDataNo");
            }
        }

        /// <summary>
        /// Holds numbers that ToMRInfoArray pads or cuts to exactly ten entries.
        /// SetBatchInfo(MRMonth) appends to this list rather than replacing it, so the list must
        /// already exist.
        /// </summary>
        private ObservableCollection<int> _batchDenSerNoList;
        [XmlElement]
        public ObservableCollection<int> BatchDenSerNoList
        {
            get { return _batchDenSerNoList; }
            set
            {
                _batchDenSerNoList = value;
                _NotifyPropertyChanged("BatchDenSerNoList");
            }
        }

        // 集計用管理データ
        private int? _batch_visitor;
        [XmlElement]
        public int? Batch_Visitor
        {
            get { return _batch_visitor; }
            set
            {
                _IsUpdated(_batch_visitor, value);
                _batch_visitor = value;
                _NotifyPropertyChanged("Batch_Visitor");
                // Sum_IPeople_Monthly is notified as well because in batch mode it is computed as
                // Batch_Visitor + Batch_Revisitor.
                _NotifyPropertyChanged("Sum_Visitor_Monthly");
                _NotifyPropertyChanged("Sum_IPeople_Monthly");
            }
        }
        private int? _batch_revisitor;
        [XmlElement]
        public int? Batch_Revisitor
        {
            get { return _batch_revisitor; }
            set
            {
                _IsUpdated(_batch_revisitor, value);
                _batch_revisitor = value;
                _NotifyPropertyChanged("Batch_Revisitor");
                _NotifyPropertyChanged("Sum_Revisitor_Monthly");
                _NotifyPropertyChanged("Sum_IPeople_Monthly");
            }
        }
        private int? _batch_koma;
        [XmlElement]
        public int? Batch_Koma
        {
            get { return _batch_koma; }
            set
            {
                _IsUpdated(_batch_koma, value);
                _batch_koma = value;
                _NotifyPropertyChanged("Batch_Koma");
                _NotifyPropertyChanged("Sum_Koma_Monthly");
            }
        }

        private int? _batch_opeople;
        [XmlElement]
        public int? Batch_OPeople
        {
            get { return _batch_opeople; }
            set
            {
                _IsUpdated(_batch_opeople, value);
                _batch_opeople = value;
                _NotifyPropertyChanged("Batch_OPeople");
                _NotifyPropertyChanged("Sum_OPeople_Monthly");
            }
        }

        /// <summary>
        /// Each amount setter notifies the matching monthly total, the group totals that include
        /// it, and Batch_Receipts, which is derived from this field.
        /// </summary>
        private decimal? _batch_i;
        [XmlElement]
        public decimal? Batch_I
        {
            get { return _batch_i; }
            set
            {
                _IsUpdated(_batch_i, value);
                _batch_i = value;
                _NotifyPropertyChanged("Batch_I");
                _NotifyPropertyChanged("Sum_I_Monthly");
                _NotifyPropertyChanged("Sum_NMoney_Monthly");
                _NotifyPropertyChanged("Sum_Money_Monthly");
                _NotifyPropertyChanged("Batch_Receipts");
                _NotifyPropertyChanged("Sum_Receipts_Monthly");
            }
        }
        private decimal? _batch_o;
        [XmlElement]
        public decimal? Batch_O
        {
            get { return _batch_o; }
            set
            {
                _IsUpdated(_batch_o, value);
                _batch_o = value;
                _NotifyPropertyChanged("Batch_O");
                _NotifyPropertyChanged("Sum_O_Monthly");
                _NotifyPropertyChanged("Sum_NMoney_Monthly");
                _NotifyPropertyChanged("Sum_Money_Monthly");
                _NotifyPropertyChanged("Batch_Receipts");
                _NotifyPropertyChanged("Sum_Receipts_Monthly");
            }
        }
        private decimal? _batch_ui;
        [XmlElement]
        public decimal? Batch_UI
        {
            get { return _batch_ui; }
            set
            {
                _IsUpdated(_batch_ui, value);
                _batch_ui = value;
                _NotifyPropertyChanged("Batch_UI");
                _NotifyPropertyChanged("Sum_UI_Monthly");
                _NotifyPropertyChanged("Sum_UMoney_Monthly");
                _NotifyPropertyChanged("Sum_Money_Monthly");
                _NotifyPropertyChanged("Batch_Receipts");
                _NotifyPropertyChanged("Sum_Receipts_Monthly");
            }
        }
        private decimal? _batch_uo;
        [XmlElement]
        public decimal? Batch_UO
        {
            get { return _batch_uo; }
            set
            {
                _IsUpdated(_batch_uo, value);
                _batch_uo = value;
                _NotifyPropertyChanged("Batch_UO");
                _NotifyPropertyChanged("Sum_UO_Monthly");
                _NotifyPropertyChanged("Sum_UMoney_Monthly");
                _NotifyPropertyChanged("Sum_Money_Monthly");
                _NotifyPropertyChanged("Batch_Receipts");
                _NotifyPropertyChanged("Sum_Receipts_Monthly");
            }
        }
        private decimal? _batch_oas;
        [XmlElement]
        public decimal? Batch_OAS
        {
            get { return _batch_oas; }
            set
            {
                _IsUpdated(_batch_oas, value);
                _batch_oas = value;
                _NotifyPropertyChanged("Batch_OAS");
                _NotifyPropertyChanged("Sum_OAS_Monthly");
                _NotifyPropertyChanged("Batch_Receipts");
                _NotifyPropertyChanged("Sum_Receipts_Monthly");
            }
        }
        /// <summary>
        /// XmlSerializer writes only properties with a public getter and setter, so the empty
        /// setter keeps this computed value in the file. Any value assigned to it, including on
        /// load, is discarded.
        /// </summary>
        [XmlElement]
        public decimal? Batch_Receipts
        {
            // Adds the five stored amounts through GlobalProc.Sum, so the value always follows the
            // current fields.
            get { return GlobalProc.Sum(_batch_i, _batch_o, _batch_ui, _batch_uo, _batch_oas); }
            set { return; }
        }
        #endregion

        #region Instance variables
        /// <summary>
        /// Backing list for Koma. It is replaced as a whole by Init, Load and MakeMs, and only
        /// changed in place by Clear, Add and ChangeLock.
        /// </summary>
        private ObservableCollection<KomaModel> _koma;
        #endregion


        #region Constructor

        #endregion


    #region Public method
        /// <summary>
        /// コーディネータオブジェクトの初期化
        /// </summary>
        public override void Init()
        {
            // Init creates the empty Koma collection that Load, MakeMs and the sum getters all
            // need, so it has to run before them.
            FileName = GlobalDef.MRName;
            Date = DateTime.Today;
            Koma = new ObservableCollection<KomaModel>();
            ExistFile = false;

            // Runs last, so BatchFlg ends false and every monthly total is summed from the new,
            // empty Koma.
            SetDefaultValue();
        }

        /// <summary>
        /// Sets every batch field to false, zero or a new empty list. Load calls it whenever this
        /// month has no saved entry.
        /// </summary>
        public void SetDefaultValue()
        {
            IsSyncedBatch = false;

            BatchFlg = false;
            BatchLock = false;
            BatchIAccDataNo = 0;
            BatchDenSerNoList = new ObservableCollection<int>();
            Batch_Visitor = 0;
            Batch_Revisitor = 0;
            Batch_Koma = 0;
            Batch_OPeople = 0;
            Batch_I = 0;
            Batch_O = 0;
            Batch_UI = 0;
            Batch_UO = 0;
            Batch_OAS = 0;
            Batch_Receipts = 0;

        }
        /// <summary>
        /// カルテファイルの読込関数
        /// </summary>
        /// <param name="collection">検索したカルテ</param>
        /// <returns>正常に読込が出来たか</returns>
        public bool LoadAll(out ObservableCollection<MRModel> collection)
        {
            // A failed read and a read that returns null both report false, and callers then treat
            // the month as new.
            if (!_LoadProc<ObservableCollection<MRModel>>(out collection) || collection == null)
            {
                return false;
            }
            // Stamps the current XMLVersion on every model, every Koma entry and every KomaMs row
            // that was read, so a later Save writes them all with that version.
            foreach (var info in collection)
            {
                info.Ver = GlobalDef.XMLVersion;
                foreach (var koma in info.Koma)
                {
                    koma.Ver = GlobalDef.XMLVersion;
                    foreach (var ms in koma.KomaMs)
                    {
                        ms.Ver = GlobalDef.XMLVersion;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Fills this instance for the month of Date, either from the saved file or, when there is
        /// no entry, as an empty grid built by MakeMs.
        /// </summary>
        public void Load()
        {
            if (LoadAll(out ObservableCollection<MRModel> collection))
            {
                // yyyyMM turns the year and month into one six-digit number (year*100 + month, so
                // month 3 of a year Y becomes Y03). Save builds the same key, so the two methods
                // find the same entry.
                ID = int.Parse(Date.ToString("yyyyMM"));

                var info = (from x in collection where x.ID.Equals(ID) select x).FirstOrDefault();

                // When no entry matches, FirstOrDefault gives null and IndexOf returns -1, which
                // sends this month down the new-month path.
                if (collection.IndexOf(info) == -1)
                {
                    ExistFile = false;

                    Koma.Clear();
                    MakeMs();

                    SetDefaultValue();
                }
                else
                {
                    // Takes the loaded entry's Koma collection itself rather than a copy, so edits
                    // made here change the objects held in the loaded collection.
                    Koma = info.Koma;
                    IsUpdated = info.IsUpdated;
                    SetBatchInfo(info);
                }
            }
            else
            {
                Koma.Clear();
                MakeMs();

                SetDefaultValue();
            }

            // Runs on every path, including after MakeMs, so each entry in Koma is marked loaded
            // before the model itself.
            for (int i = 0; i < Koma.Count; i++)
            {
                ((KomaModel)Koma[i]).IsLoaded = true;
            }

            IsLoaded = true;
        }

        /// <summary>
        /// カルテデータを保存する関数
        /// </summary>
        /// <param name="collection">保存するカルテ</param>
        public void SaveAll(ObservableCollection<MRModel> collection)
        {
            _SaveProc(collection);
        }
        /// <summary>
        /// Reads the whole file again, swaps in or appends this month, and writes every month back,
        /// so other months are kept exactly as they were read.
        /// </summary>
        public void Save()
        {
            ID = int.Parse(Date.ToString("yyyyMM"));

            // The ID is set before the lookup, so a change to Date since the last load moves the
            // save to the new month's slot.
            if (LoadAll(out ObservableCollection<MRModel> collection))
            {
                var sinfo = (from x in collection where x.ID.Equals(ID) select x).FirstOrDefault();

                var index = collection.IndexOf(sinfo);
                if (index == -1)
                {
                    // The instance itself is stored, not a copy, and is then written out together
                    // with the other months.
                    collection.Add(this);
                }
                else
                {
                    collection[index] = this;
                }
            }
            else
            {
                // When the file cannot be read, a new collection is written holding only this
                // month.
                collection = new ObservableCollection<MRModel>();
                collection.Add(this);
            }
            _SaveProc(collection);
        }

        /// <summary>
        /// Copies the batch fields from another model. BatchDenSerNoList is assigned by reference,
        /// and the Batch_Receipts assignment is discarded because that property is always computed.
        /// </summary>
        public void SetBatchInfo(MRModel tmp)
        {
            IsSyncedBatch = tmp.IsSyncedBatch;
            BatchFlg = tmp.BatchFlg;
            BatchLock = tmp.BatchLock;
            BatchIAccDataNo = tmp.BatchIAccDataNo;
            // After this line both models hold the same list object.
            BatchDenSerNoList = tmp.BatchDenSerNoList;
            Batch_Visitor = tmp.Batch_Visitor;
            Batch_Revisitor = tmp.Batch_Revisitor;
            Batch_Koma = tmp.Batch_Koma;
            Batch_OPeople = tmp.Batch_OPeople;
            Batch_I = tmp.Batch_I;
            Batch_O = tmp.Batch_O;
            Batch_UI = tmp.Batch_UI;
            Batch_UO = tmp.Batch_UO;
            Batch_OAS = tmp.Batch_OAS;
            Batch_Receipts = tmp.Batch_Receipts;
        }
        /// <summary>
        /// Maps a saved MRMonth back onto the batch fields. The integer flags count as true only
        /// when they equal 1, so 0 and 2 both give false.
        /// </summary>
        internal void SetBatchInfo(MRMonth tmp)
        {
            BatchFlg = (tmp.BatchFlg == 1);
            BatchLock = (tmp.BatchLock == 1);
            Batch_Visitor = tmp.BatchCntPatient;
            Batch_Revisitor = tmp.BatchCntOther;
            Batch_Koma = tmp.BatchSegment;
            Batch_OPeople = tmp.BatchCntZihi;
            Batch_I = tmp.BatchSumHoken;
            Batch_O = tmp.BatchSumZihi;
            Batch_UI = tmp.BatchSumNotHoken;
            Batch_UO = tmp.BatchSumNotZihi;
            Batch_OAS = tmp.BatchDeficit;
            Batch_Receipts = tmp.BatchIncome;
            BatchIAccDataNo = tmp.BatchIAccDataNo;
            // Each DenSerNo is appended to the current BatchDenSerNoList, so any numbers already
            // in it stay there.
            if (tmp.BatchDenSerNoList != null)
            {
                tmp.BatchDenSerNoList.ForEach(a => { BatchDenSerNoList.Add(a.DenSerNo); });
            }
        }
        /// <summary>
        /// 指定した日付の列を取り出す
        /// </summary>
        /// <param name="dt">日付</param>
        /// <returns>取得した列のインデックス</returns>
        public void GetDataByDate(DateTime dt, out List<int> index)
        {
            // Collects the position of every Koma entry whose Date equals dt exactly, time
            // included. The list is empty when nothing matches.
            index = new List<int>();
            foreach (KomaModel d in Koma.Where(x => x.Date == dt))
            {
                index.Add(Koma.IndexOf(d));
            }
        }
        /// <summary>
        /// 指定した日付・午前/午後の列を取り出す
        /// </summary>
        /// <param name="dt">日付</param>
        /// <returns>取得した列のインデックス</returns>
        public void GetDataByDateAndAMPM(DateTime dt, bool ampm, out int index)
        {
            // True selects entries with AMPM true and false selects entries with AMPM false,
            // always for the same exact date.
            IEnumerable<KomaModel> tmp = ampm ? Koma.Where(x => x.Date == dt && x.AMPM == true) : Koma.Where(x => x.Date == dt && x.AMPM == false);
            // Gives the position of the first match, or -1 when there is no entry for that date
            // and half.
            index = (tmp == null || tmp.Count() == 0) ? -1 : Koma.IndexOf(tmp.First());
        }
        /// <summary>
        /// 本日の釣銭
        /// </summary>
        /// <returns>釣銭</returns>
        public decimal? GetRejiBegin(bool ampm)
        {
            // レジの金額 午前⇔午後の切り替わりは夜間になる
            DateTime targetDate = ampm ? Date.AddDays(-1) : Date;
            // 前月となる場合は月再読込
            MRModel tmpMR = new MRModel();
            // From day 8 on, seven days back still falls inside the current month. Only days 1 to
            // 7 can reach the previous month, so tmpMR is loaded only in that case.
            if (Date.Day < 8)
            {
                tmpMR.SetXmlFolderPath(System.IO.Path.GetDirectoryName(FilePath));
                tmpMR.Date = Date.AddDays(-7);
                tmpMR.Load();
            }

            // Searches back day by day until seven days before Date. With ampm false the search
            // starts on Date and covers eight days; with ampm true it starts the day before and
            // covers seven. If Date is day 3 and ampm is true, the search runs from day 2 back to
            // day 31, 30 or 28 of the previous month, depending on its length.
            while (Date.AddDays(-7).Date <= targetDate.Date)
            {
                List<decimal?> koma = new List<decimal?>();
                // Only in the first step with ampm false is the search limited to the AMPM true
                // entry of Date itself. Later steps take either half of the day.
                if (Date.Date == targetDate.Date && !ampm)
                {
                    koma = Koma.Where(x => x.Date == targetDate && x.AMPM == true && x.Sum_End_OAS != 0)
                        .Select(x => x.Sum_End_OAS).ToList();
                }
                else
                {
                    // Days before the first of the month are looked up in tmpMR, the previous
                    // month loaded above.
                    if (!Date.IsSameMonth(targetDate))
                    {
                        // OrderBy on a bool puts false before true, so when both halves of a day
                        // have a nonzero Sum_End_OAS, the AMPM false entry's value is returned.
                        koma = tmpMR.Koma.Where(x => x.Date == targetDate && x.Sum_End_OAS != 0)
                            .OrderBy(x => x.AMPM).Select(x => x.Sum_End_OAS).ToList();
                    }
                    else
                    {
                        koma = Koma.Where(x => x.Date == targetDate && x.Sum_End_OAS != 0)
                            .OrderBy(x => x.AMPM).Select(x => x.Sum_End_OAS).ToList();
                    }
                }
                // The first day that has a nonzero value ends the search, so later days are never
                // looked at.
                if (koma.Count() > 0)
                {
                    return koma[0];
                }

                targetDate = targetDate.AddDays(-1); // 釣銭を求めるには一つ上の日付を検索
            }
            // Returns 0 when no day in the search window has a nonzero Sum_End_OAS.
            return 0;
        }

        public bool IsBatchFlgTrue(DateTime dtStart, DateTime dtEnd)
        {
            if (!LoadAll(out ObservableCollection<MRModel> collection))
            {
                return false;
            }
            // Compares only year-month keys, so any month from the month of dtStart to the month
            // of dtEnd counts when its BatchFlg is set. Also returns false when the file cannot be
            // read.
            return collection.Where(x => x.Date.ToInt("yyyyMM") >= dtStart.ToInt("yyyyMM") &&
                    x.Date.ToInt("yyyyMM") <= dtEnd.ToInt("yyyyMM") && x.BatchFlg).Count() > 0; // 「>0」はtrueを意味する
        }

        public MRInfo[] ToMRInfoList(ObservableCollection<MRModel> mrList)
        {
            // Joins the MRInfo arrays of every given month and sorts them by Nengappi, so the
            // order does not depend on the order of mrList.
            return mrList.SelectMany(a => a.ToMRInfoArray()).OrderBy(a => a.Nengappi).ToArray();
        }
        /// <summary>
        /// Builds one MRInfo per day of Date's month and keeps only the days that have Koma
        /// entries, plus the last day when it carries batch data.
        /// </summary>
        public MRInfo[] ToMRInfoArray()
        {
            // Koma内をグループ化(Date)
            var koma = Koma.ToLookup(a => a.Date.Date);
            // 当月の日付だけ生成
            var days = Enumerable.Range(1, DateTime.DaysInMonth(Date.Year, Date.Month)).Select(a => new DateTime(Date.Year, Date.Month, a, new System.Globalization.GregorianCalendar()));
            // DB登録用配列を作成
            List<MRInfo> mrInfo = new List<MRInfo>();
            // Every field starts at zero or an array of ten zeros, so a kept day without that kind
            // of data still sends complete values.
            foreach (var tmp in days)
            {
                MRInfo info = new MRInfo();
                // Becomes true when the day has Koma entries or when batch data is written on the
                // last day. Days left false are dropped from the result.
                bool entered = false; //登録データがあるか

                info.Nengappi = tmp.ToInt();
                info.BatchFlg = BatchFlg ? 1 : 0; // 毎月0:00で更新されるまでバッチは動かないのでBatchFlg(false or true)もこのタイミングで更新

                // 月単位
                info.MeisaiLock = 0;
                info.TorikomiIAccDataNo = 0;
                info.TorikomiDenSerNo = new int[10];
                info.HokenKingaku = 0M;
                info.HokenMishuKingaku = 0M;
                info.JihiKingaku = 0M;
                info.JihiMishuKingaku = 0M;
                info.GenkinKabusoku = 0M;

                // バッチ用は日単位を月単位に区切り＋その末日のみ登録
                info.BatchMeisaiLock = 0;
                info.BatchTorikomiIAccDataNo = 0;
                info.BatchTorikomiDenSerNo = new int[10];
                info.BatchHokenKingaku = 0M;
                info.BatchHokenMishuKingaku = 0M;
                info.BatchJihiKingaku = 0M;
                info.BatchJihiMishuKingaku = 0M;
                info.BatchGenkinKabusoku = 0M;

                // 月単位
                if (koma.Contains(tmp))
                {
                    entered = true;
                    var komaInMonth = koma[tmp];
                    // The lock flag and the two number fields come only from the first entry of
                    // the day, while the amounts below are summed over all of that day's entries.
                    var komaInDay = komaInMonth.FirstOrDefault();

                    if (komaInDay != null)
                    {
                        info.MeisaiLock = (komaInDay.Lock) ? 1 : 0;
                        info.TorikomiIAccDataNo = komaInDay.IAccDataNo;
                        if (komaInDay.DenSerNoList != null)
                        {
                            // Concat with ten zeros followed by Take(10) gives exactly ten
                            // numbers: a list of 5 and 7 becomes 5, 7 and eight zeros, and a list
                            // of twelve keeps only its first ten.
                            info.TorikomiDenSerNo = komaInDay.DenSerNoList.Concat(new int[10]).Take(10).ToArray();
                        }
                        else
                        {
                            info.TorikomiDenSerNo = new int[10];
                        }
                    }
                    // A null amount counts as 0M, so a day whose entries are all empty sums to
                    // zero rather than null.
                    info.HokenKingaku = komaInMonth.Sum(a => a.Koma_I ?? 0M);
                    info.HokenMishuKingaku = komaInMonth.Sum(a => a.Koma_UI ?? 0M);
                    info.JihiKingaku = komaInMonth.Sum(a => a.Koma_O ?? 0M);
                    info.JihiMishuKingaku = komaInMonth.Sum(a => a.Koma_UO ?? 0M);
                    info.GenkinKabusoku = komaInMonth.Sum(a => a.Koma_OAS ?? 0M);
                }

                // バッチ用
                if (tmp.IsLastDayOfMonth())
                {
                    // The last day is kept if the flag is set or either identifier field holds
                    // something. The batch fields below are filled on the last day whether or not
                    // it is kept.
                    if (BatchFlg || BatchIAccDataNo != 0 || BatchDenSerNoList.Any())
                    {
                        entered = true;
                    }
                    info.BatchMeisaiLock = (BatchLock) ? 1 : 0;
                    info.BatchTorikomiIAccDataNo = BatchIAccDataNo;
                    if (BatchDenSerNoList != null)
                    {
                        info.BatchTorikomiDenSerNo = BatchDenSerNoList.Concat(new int[10]).Take(10).ToArray();
                    }
                    else
                    {
                        info.BatchTorikomiDenSerNo = new int[10];
                    }
                    info.BatchHokenKingaku = Batch_I ?? 0M;
                    info.BatchHokenMishuKingaku = Batch_UI ?? 0M;
                    info.BatchJihiKingaku = Batch_O ?? 0M;
                    info.BatchJihiMishuKingaku = Batch_UO ?? 0M;
                    info.BatchGenkinKabusoku = Batch_OAS ?? 0M;
                }

                if (entered)
                {
                    mrInfo.Add(info);
                }
            }
            return mrInfo.ToArray();
        }

        /// <summary>
        /// Gives one MRDay per Koma entry, in the same order as Koma, each holding one DetailData
        /// per KomaMs row.
        /// </summary>
        internal List<MRDay> ToMRDay()
        {
            List<MRDay> outputML = new List<MRDay>();
            foreach (KomaModel km in Koma)
            {
                MRDay mrd = new MRDay();
                // Packs the date as year*10000 + month*100 + day, so day 5 of month 3 of a year Y
                // is written as Y0305.
                mrd.Date = km.Date.Date.Year * 10000 + km.Date.Date.Month * 100 + km.Date.Date.Day;
                // midday is 1 for entries with AMPM false and 0 for entries with AMPM true.
                mrd.midday = (km.AMPM == false) ? 1 : 0;
                // The explicit cast to long drops any fraction of the decimal amount, and a null
                // amount becomes 0.
                mrd.Regi = (km.Sum_Begin_OAS.HasValue) ? (long)km.Sum_Begin_OAS.Value : 0;

                List<DetailData> detail = new List<DetailData>();
                foreach (var ms in km.KomaMs)
                {
                    DetailData dd = new DetailData()
                    {
                        No = ms.ID,
                        PatientKB = (ms.Visitor == true) ? 1 : 0,
                        Name = ms.Name,
                        Hoken = (ms.Insurance.HasValue) ? ms.Insurance.ToInt64() : 0,
                        Zihi = (ms.Ownexpense.HasValue) ? ms.Ownexpense.ToInt64() : 0,
                        NotHoken = (ms.UncollectedInsurance.HasValue) ? ms.UncollectedInsurance.ToInt64() : 0,
                        NotZihi = (ms.UncollectedOwnexpense.HasValue) ? ms.UncollectedOwnexpense.ToInt64() : 0,
                        description = ms.Notes,
                        deficit = (ms.OversAndShorts.HasValue) ? ms.OversAndShorts.ToInt64() : 0,
                    };
                    detail.Add(dd);
                }
                mrd.DetailList = detail;
                outputML.Add(mrd);
            }
            return outputML;
        }
        /// <summary>
        /// Gives one MRMonth for each distinct date in Koma, in the order those dates first appear.
        /// The month-end record also carries the batch totals.
        /// </summary>
        internal List<MRMonth> ToMRMonth()
        {
            List<MRMonth> outputML = new List<MRMonth>();

            List<DateTime> lstDate = new List<DateTime>();
            foreach (var km in Koma)
            {
                lstDate.Add(km.Date);
            }
            // Distinct removes the second entry of each day, so each date gets one MRMonth holding
            // both of its halves.
            lstDate = lstDate.Distinct().ToList();

            // A date is the month's last day when the next day is the 1st. If Koma has no such
            // date, the last day of Date's month is added so the batch totals still have a record
            // to go in, with an empty DataList.
            if (lstDate.Where(x => x.AddDays(1).Day == 1).Count() == 0)
            {
                lstDate.Add(new DateTime(Date.Year, Date.Month, 1, new System.Globalization.GregorianCalendar()).AddMonths(1).AddDays(-1));
            }

            foreach (var date in lstDate)
            {
                List<KomaModel> tmpl = Koma.Where(d => d.Date == date).ToList();
                MRMonth mrd = new MRMonth();

                mrd.Date = date.Date.Year * 10000 + date.Date.Month * 100 + date.Date.Day;

                // Lock is overwritten on each pass, so the record keeps the lock of the last entry
                // for that date.
                foreach (var koma in tmpl)
                {
                    // ロック
                    mrd.Lock = (koma.Lock == true) ? 1 : 0;

                    ClinicData dt = new ClinicData()
                    {
                        AmPmKB = (koma.AMPM == false) ? 1 : 0,
                        CntPatient = (koma.Koma_Visitor == null) ? 0 : koma.Koma_Visitor.ToInt32(),
                        CntOther = (koma.Koma_Revisitor == null) ? 0 : koma.Koma_Revisitor.ToInt32(),
                        CntHoken = (koma.Koma_IPeople == null) ? 0 : koma.Koma_IPeople.ToInt32(),
                        SumHoken = (koma.Koma_I == null) ? 0 : koma.Koma_I.ToInt64(),
                        CntZihi = (koma.Koma_OPeople == null) ? 0 : koma.Koma_OPeople.ToInt32(),
                        SumZihi = (koma.Koma_O == null) ? 0 : koma.Koma_O.ToInt64(),
                        SumNotHoken = (koma.Koma_UI == null) ? 0 : koma.Koma_UI.ToInt64(),
                        SumNotZihi = (koma.Koma_UO == null) ? 0 : koma.Koma_UO.ToInt64(),
                        deficit = (koma.Koma_OAS == null) ? 0 : koma.Koma_OAS.ToInt64()
                    };
                    mrd.DataList.Add(dt);
                }
                // バッチ用管理情報
                if ((date.AddDays(1).Day == 1))
                {
                    // Copies this model's batch fields into the record for the last day of the
                    // month.
                    mrd.SetBatchInfo(this);
                }
                outputML.Add(mrd);
            }
            return outputML;
        }

        /// <summary>
        /// 月末まで埋めるように列を追加する関数
        /// </summary>
        public void MakeMs()
        {
            // Fills Koma with an AMPM true entry and an AMPM false entry for every day of Date's
            // month, keeping entries that already exist.
            DateTime dtTmp = new DateTime(Date.Year, Date.Month, 1, new System.Globalization.GregorianCalendar()); ;

            // Runs from the 1st until AddDays steps into the next month, so it covers 28 to 31
            // days depending on the month.
            while (Date.Month == dtTmp.Month) // 指定月の月末まで
            {
                bool amFind = false; // 午前の検査データがあったかどうか
                bool pmFind = false; // 午後の検査データがあったかどうか

                bool isSynced = false; // レセコンと同期しているかどうか
                bool isLocked = false; // ユーザのデータをロックしている・直前と同様で午前/午後が読み込まれる

                // Matches on the day number alone, so an entry from another month with the same
                // day number also counts as found.
                foreach (KomaModel tmpms in Koma.Where(n => n.Date.Day == dtTmp.Day))
                {
                    amFind = (tmpms.AMPM) ? true : amFind;
                    pmFind = (!tmpms.AMPM) ? true : pmFind;
                    // A day that already has any entry makes its new partner entry synced and
                    // locked as well. A day with no entries gets two entries with both flags
                    // false.
                    isSynced = true;
                    isLocked = true;
                }

                if (!amFind)
                {
                    KomaModel tmpms = new KomaModel();
                    tmpms.Date = dtTmp;
                    tmpms.AMPM = true;
                    tmpms.IsSynced = isSynced;
                    tmpms.Lock = isLocked;
                    Koma.Add(tmpms);
                }

                if (!pmFind)
                {
                    KomaModel tmpms = new KomaModel();
                    tmpms.Date = dtTmp;
                    tmpms.AMPM = false;
                    tmpms.IsSynced = isSynced;
                    tmpms.Lock = isLocked;
                    Koma.Add(tmpms);
                }
                dtTmp = dtTmp.AddDays(1);
            }
            // LINQ OrderBy is a stable sort, so the final OrderBy sorts by Date and keeps the
            // earlier AMPM-descending order within each date: the AMPM true entry comes before the
            // false entry each day. Assigning through Koma raises the change notices for the
            // totals.
            Koma = new ObservableCollection<KomaModel>(Koma.OrderByDescending(n => n.AMPM).OrderBy(n => n.Date).ToList());
        }
        #endregion

        #region パブリック・プロパティ

        /// <summary>
        /// KomaModelのCollectionの取得、及び設定
        /// </summary>
        [XmlElement]
        public ObservableCollection<KomaModel> Koma
        {
            get { return _koma; }
            set
            {
                // Replacing the collection changes every total at once, so each monthly and daily
                // sum is notified here. Changes inside the collection are not notified by this
                // setter.
                _koma = value;
                _NotifyPropertyChanged("Sum_I_Monthly");
                _NotifyPropertyChanged("Sum_O_Monthly");
                _NotifyPropertyChanged("Sum_UI_Monthly");
                _NotifyPropertyChanged("Sum_UO_Monthly");
                _NotifyPropertyChanged("Sum_Money_Monthly");
                _NotifyPropertyChanged("Sum_NMoney_Monthly");
                _NotifyPropertyChanged("Sum_UMoney_Monthly");
                _NotifyPropertyChanged("Sum_IPeople_Monthly");
                _NotifyPropertyChanged("Sum_OPeople_Monthly");
                _NotifyPropertyChanged("Sum_Visitor_Monthly");
                _NotifyPropertyChanged("Sum_Revisitor_Monthly");
                _NotifyPropertyChanged("Sum_MExam_Monthly");
                _NotifyPropertyChanged("Sum_Koma_Monthly");
                _NotifyPropertyChanged("Sum_OAS_Monthly");
                _NotifyPropertyChanged("Sum_Receipts_Monthly");
                _NotifyPropertyChanged("Sum_I_Daily");
                _NotifyPropertyChanged("Sum_O_Daily");
                _NotifyPropertyChanged("Sum_UI_Daily");
                _NotifyPropertyChanged("Sum_UO_Daily");
                _NotifyPropertyChanged("Sum_Money_Daily");
                _NotifyPropertyChanged("Sum_IPeople_Daily");
                _NotifyPropertyChanged("Sum_OPeople_Daily");
                _NotifyPropertyChanged("Sum_Visitor_Daily");
                _NotifyPropertyChanged("Sum_Revisitor_Daily");
                _NotifyPropertyChanged("Sum_MExam_Daily");
            }
        }

        [XmlIgnore]
        public decimal? Sum_I_Monthly
        {
            get
            {
                // In batch mode the stored value is returned even when Koma has changed since
                // InitBatchInfo captured it.
                if (BatchFlg)
                {
                    return Batch_I;
                }
                // Enumerable.Sum over nullable values skips nulls and gives 0 for an empty or
                // all-null Koma, so outside batch mode the result is never null.
                return Koma.Sum(x => x.Koma_I);
            }
        }
        [XmlIgnore]
        public decimal? Sum_O_Monthly
        {
            get
            {
                if (BatchFlg)
                {
                    return Batch_O;
                }
                return Koma.Sum(x => x.Koma_O);
            }
        }
        [XmlIgnore]
        public decimal? Sum_UI_Monthly
        {
            get
            {
                if (BatchFlg)
                {
                    return Batch_UI;
                }
                return Koma.Sum(x => x.Koma_UI);
            }
        }
        [XmlIgnore]
        public decimal? Sum_UO_Monthly
        {
            get
            {
                if (BatchFlg)
                {
                    return Batch_UO;
                }
                return Koma.Sum(x => x.Koma_UO);
            }
        }
        [XmlIgnore]
        public decimal? Sum_Money_Monthly
        {
            // Uses the lifted + operator, so if either group total is null, as a null Batch_*
            // value in batch mode gives, the result is null.
            get { return Sum_NMoney_Monthly + Sum_UMoney_Monthly; }
        }
        [XmlIgnore]
        public decimal? Sum_NMoney_Monthly
        {
            get { return Sum_I_Monthly + Sum_O_Monthly; }
        }
        [XmlIgnore]
        public decimal? Sum_UMoney_Monthly
        {
            get { return Sum_UI_Monthly + Sum_UO_Monthly; }
        }

        [XmlIgnore]
        public int? Sum_Koma_Monthly
        {
            get
            {
                if (BatchFlg)
                {
                    return Batch_Koma;
                }
                // Counts the entries, not people: an entry counts once when any of its three head
                // counts is nonzero, and null counts as zero.
                return Koma.Count(x => (x.Koma_Visitor ?? 0) != 0 || (x.Koma_Revisitor ?? 0) != 0 || (x.Koma_OPeople ?? 0) != 0);
            }
        }
        [XmlIgnore]
        public int? Sum_MExam_Monthly
        {
            get { return GlobalProc.Sum(Sum_Visitor_Monthly, Sum_Revisitor_Monthly); }
        }
        [XmlIgnore]
        public int? Sum_Visitor_Monthly
        {
            get
            {
                if (BatchFlg)
                {
                    return Batch_Visitor;
                }
                return Koma.Sum(x => x.Koma_Visitor);
            }
        }
        [XmlIgnore]
        public int? Sum_Revisitor_Monthly
        {
            get
            {
                if (BatchFlg)
                {
                    return Batch_Revisitor;
                }
                return Koma.Sum(x => x.Koma_Revisitor);
            }
        }
        [XmlIgnore]
        public int? Sum_IPeople_Monthly
        {
            get
            {
                if (BatchFlg)
                {
                    // In batch mode this is the sum of the two stored head counts and is null when
                    // either is null. Outside batch mode it sums Koma_IPeople.
                    return Batch_Visitor + Batch_Revisitor;
                }
                return Koma.Sum(x => x.Koma_IPeople);
            }
        }
        [XmlIgnore]
        public int? Sum_OPeople_Monthly
        {
            get
            {
                if (BatchFlg)
                {
                    return Batch_OPeople;
                }
                return Koma.Sum(x => x.Koma_OPeople);
            }
        }
        [XmlIgnore]
        public decimal? Sum_OAS_Monthly
        {
            get
            {
                if (BatchFlg)
                {
                    return Batch_OAS;
                }
                return Koma.Sum(x => x.Koma_OAS);
            }
        }
        [XmlIgnore]
        public decimal? Sum_Receipts_Monthly
        {
            get
            {
                if (BatchFlg)
                {
                    return Batch_Receipts;
                }
                // Adds the five monthly totals. Each of them already follows BatchFlg, but in
                // batch mode the stored Batch_Receipts is returned first.
                return GlobalProc.Sum(Sum_I_Monthly, Sum_O_Monthly, Sum_UI_Monthly, Sum_UO_Monthly, Sum_OAS_Monthly);
            }
        }
        [XmlIgnore]
        public decimal? Sum_I_Daily
        {
            get
            {
                // Daily totals take only the entries whose Date equals Date exactly, including the
                // time. They never switch to stored batch values.
                return Koma.Where(x => x.Date == Date).Sum(x => x.Koma_I);
            }
        }
        [XmlIgnore]
        public decimal? Sum_O_Daily
        {
            get
            {
                return Koma.Where(x => x.Date == Date).Sum(x => x.Koma_O);
            }
        }
        [XmlIgnore]
        public decimal? Sum_UI_Daily
        {
            get
            {
                return Koma.Where(x => x.Date == Date).Sum(x => x.Koma_UI);
            }
        }
        [XmlIgnore]
        public decimal? Sum_UO_Daily
        {
            get
            {
                return Koma.Where(x => x.Date == Date).Sum(x => x.Koma_UO);
            }
        }
        [XmlIgnore]
        public int? Sum_MExam_Daily
        {
            get { return GlobalProc.Sum(Sum_Visitor_Daily, Sum_Revisitor_Daily); }
        }
        [XmlIgnore]
        public int? Sum_Visitor_Daily
        {
            get
            {
                return Koma.Where(x => x.Date == Date).Sum(x => x.Koma_Visitor);
            }
        }
        [XmlIgnore]
        public int? Sum_Revisitor_Daily
        {
            get
            {
                return Koma.Where(x => x.Date == Date).Sum(x => x.Koma_Revisitor);
            }
        }

        [XmlIgnore]
        public int? Sum_IPeople_Daily
        {
            get
            {
                return Koma.Where(x => x.Date == Date).Sum(x => x.Koma_IPeople);
            }
        }
        [XmlIgnore]
        public int? Sum_OPeople_Daily
        {
            get
            {
                return Koma.Where(x => x.Date == Date).Sum(x => x.Koma_OPeople);
            }
        }
        [XmlIgnore]
        public decimal? Sum_Money_Daily
        {
            // Adds the four daily amount totals through GlobalProc.Sum. The OAS amount is not part
            // of this total.
            get { return GlobalProc.Sum(Sum_I_Daily, Sum_O_Daily, Sum_UI_Daily, Sum_UO_Daily); }
        }

        #endregion

        #region Private method

        #endregion

        /// <summary>
        /// 列の「ロック」を変更する関数
        /// </summary>
        /// <param name="value">ロックをかける場合はtrue、解除する場合はfalse</param>
        public void ChangeLock(bool value)
        {
            // Sets Lock on every entry of the month, including the empty entries added by MakeMs.
            for (int i = 0; i < Koma.Count; i++)
            {
                Koma[i].Lock = value;
            }
        }

        public bool IsKomaSynced()
        {
            // True when at least one entry is synced. An empty Koma gives false.
            return Koma.Where(x => x.IsSynced).Count() > 0;
        }

        /// <summary>
        /// With true, copies the current monthly totals into the Batch_* fields and then turns
        /// batch mode on. With false, zeroes them and turns it off.
        /// </summary>
        public void InitBatchInfo(bool batchFlg)
        {
            // The totals are read while BatchFlg still holds its old value. Outside batch mode the
            // Sum_* getters sum Koma here, but if BatchFlg were set first they would return the
            // Batch_* fields instead of the Koma totals.
            Batch_Visitor = (batchFlg) ? Sum_Visitor_Monthly : 0;
            Batch_Revisitor = (batchFlg) ? Sum_Revisitor_Monthly : 0;
            Batch_Koma = (batchFlg) ? Sum_Koma_Monthly : 0;
            Batch_OPeople = (batchFlg) ? Sum_OPeople_Monthly : 0;
            Batch_I = (batchFlg) ? Sum_I_Monthly : 0M;
            Batch_O = (batchFlg) ? Sum_O_Monthly : 0M;
            Batch_UI = (batchFlg) ? Sum_UI_Monthly : 0M;
            Batch_UO = (batchFlg) ? Sum_UO_Monthly : 0M;
            Batch_OAS = (batchFlg) ? Sum_OAS_Monthly : 0M;
            Batch_Receipts = (batchFlg) ? Sum_Receipts_Monthly : 0M;
            // Set last, so every Batch_* value above was taken from the totals as they stood
            // before the switch.
            BatchFlg = batchFlg;
        }
    }
}
