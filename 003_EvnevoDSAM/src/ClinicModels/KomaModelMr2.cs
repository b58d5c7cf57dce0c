/*
 * Holds one day's row of a monthly record: a date, a lock flag, an import file number, a memo, a
 * list of slip numbers and three groups of nullable counts and amounts. Each setter stores its
 * value and then raises a property-changed notification through ModelBase, so bound views refresh;
 * only Lock also reports its old and new value to _IsUpdated. Rows are serialized with
 * XmlSerializer as part of MRModelMr2.Koma. MRModelMr2.ToMRInfoArray later reads each property to
 * build a per-day struct, turning null amounts into zero. The row's ID is not stored but derived
 * from Date.
 */
namespace Evnevo.DSAM.ClinicModels
{
    using Evnevo.DSAM.ClinicStructs;
    using Evnevo.DSAM.Extensions;
    using Evnevo.DSAM.Globals;
    using System;
    using System.Xml.Serialization;
    using System.Globalization;
    using System.Collections.ObjectModel;

    /// <summary>
    ///     月療明細モデルMr2クラス
    /// </summary>
    [Serializable()]
    public class KomaModelMr2 : ModelBase
    {
        #region Public フィールド

        /// <summary>
        ///     日付
        /// </summary>
        private System.DateTime _date;

        /// <summary>
        ///     ロック
        /// </summary>
        private bool _lock;

        /// <summary>
        ///     取込AccデータFile№
        /// </summary>
        private int _iaccDataNo;

        /// <summary>
        ///     メモ
        /// </summary>
        private string _memo;
        #region 21請求
        /// <summary>
        ///     初診
        /// </summary>
        private System.Nullable<int> _ninShosin;
        /// <summary>
        ///     再診
        /// </summary>
        private System.Nullable<int> _ninSaisin;
        /// <summary>
        ///     項目1
        /// </summary>
        private System.Nullable<int> _ninItem1;
        #endregion 21請求
        #region 10原点
        /// <summary>
        ///     社保
        /// </summary>
        private System.Nullable<decimal> _genShaho;
        /// <summary>
        ///     国保
        /// </summary>
        private System.Nullable<decimal> _genKokuho;
        /// <summary>
        ///     後期
        /// </summary>
        private System.Nullable<decimal> _genKouki;
        /// <summary>
        ///     自費
        /// </summary>
        private System.Nullable<decimal> _genZihi;
        /// <summary>
        ///     雑
        /// </summary>
        private System.Nullable<decimal> _genZatu;
        /// <summary>
        ///     不足
        /// </summary>
        private System.Nullable<decimal> _genFusoku;
        /// <summary>
        ///     項目1
        /// </summary>
        private System.Nullable<decimal> _genItem1;
        /// <summary>
        ///     項目2
        /// </summary>
        private System.Nullable<decimal> _genItem2;
        /// <summary>
        ///     項目3
        /// </summary>
        private System.Nullable<decimal> _genItem3;
        /// <summary>
        ///     項目4
        /// </summary>
        private System.Nullable<decimal> _genItem4;
        /// <summary>
        ///     項目5
        /// </summary>
        private System.Nullable<decimal> _genItem5;
        /// <summary>
        ///     項目6
        /// </summary>
        private System.Nullable<decimal> _genItem6;
        /// <summary>
        ///     項目7
        /// </summary>
        private System.Nullable<decimal> _genItem7;
        /// <summary>
        ///     項目8
        /// </summary>
        private System.Nullable<decimal> _genItem8;
        /// <summary>
        ///     項目9
        /// </summary>
        private System.Nullable<decimal> _genItem9;
        #endregion 10原点
        #region 07会計
        /// <summary>
        ///     保険
        /// </summary>
        private System.Nullable<decimal> _cardHoken;
        /// <summary>
        ///     自費
        /// </summary>
        private System.Nullable<decimal> _cardZihi;
        /// <summary>
        ///     雑
        /// </summary>
        private System.Nullable<decimal> _cardZatu;
        /// <summary>
        ///     項目1
        /// </summary>
        private System.Nullable<decimal> _cardItem1;
        /// <summary>
        ///     項目2
        /// </summary>
        private System.Nullable<decimal> _cardItem2;
        #endregion 07会計
        /// <summary>
        ///     伝票番号リスト
        /// </summary>
        private ObservableCollection<int> _denSerNoList;
        #endregion Public フィールド

        #region Public プロパティ

        /// <summary>
        ///     日付を取得/設定
        /// </summary>
        [XmlElement("Date", DataType = "date")]
        public System.DateTime Date
        {
            // Date is written to XML with DataType "date", so only the calendar day is kept and
            // any time part is lost on a round trip; ToMRInfoArray also matches rows on Date.Date.
            get
            {
                return this._date;
            }

            set
            {
                // Assigning Date also changes the value returned by ID, yet only "Date" is
                // announced here, so listeners bound to ID are not told.
                this._date = value;
                this._NotifyPropertyChanged("Date");
            }
        }

        /// <summary>
        ///     ロックを取得/設定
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
                // _IsUpdated receives the previous and the new value before the field is
                // overwritten; swapping these two lines would hand it the new value twice.
                this._IsUpdated(this._lock, value);
                this._lock = value;
                this._NotifyPropertyChanged("Lock");
                // Lock_GetOnly reads the same field, so its listeners must be told here as well,
                // or they would keep showing the old lock state.
                this._NotifyPropertyChanged("Lock_GetOnly");
            }
        }

        /// <summary>
        ///     Xml出力用：ロックを取得/設定
        /// </summary>
        [XmlIgnore]
        public bool Lock_GetOnly
        {
            // Read-only mirror of Lock for binding; it is XmlIgnore, so the lock state is written
            // to XML once, through Lock.
            get
            {
                return this._lock;
            }

            // Any write, for instance from a two-way binding, is discarded and leaves _lock and
            // the update state untouched.
            set
            {
            }
        }

        /// <summary>
        ///     取込AccデータFile№を取得/設定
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
                // The import file number is stored as given with no range check, and ToMRInfoArray
                // copies it unchanged into TorikomiIAccDataNo.
                this._iaccDataNo = value;
                this._NotifyPropertyChanged("IAccDataNo");
            }
        }

        /// <summary>
        ///     伝票番号リストを取得/設定
        /// </summary>
        [XmlElement]
        public ObservableCollection<int> DenSerNoList
        {
            get
            {
                // Can be null when Init has not run and nothing was assigned; ToMRInfoArray treats
                // a null list as empty and emits twenty zero slip numbers.
                return this._denSerNoList;
            }

            set
            {
                // The collection reference is stored, not copied, so the caller's later Add or
                // Remove calls change this row without any notification for DenSerNoList; only
                // replacing the whole list raises one. ToMRInfoArray keeps at most the first
                // twenty numbers.
                this._denSerNoList = value;
                this._NotifyPropertyChanged("DenSerNoList");
            }
        }

        /// <summary>
        ///     メモを取得/設定
        /// </summary>
        [XmlElement]
        public string Memo
        {
            get
            {
                return this._memo;
            }

            set
            {
                // Memo is serialized with the row but is not copied into the struct by
                // ToMRInfoArray.
                this._memo = value;
                this._NotifyPropertyChanged("Memo");
            }
        }

        #region 21請求
        /// <summary>
        ///     初診を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<int> NinShosin
        {
            get
            {
                return this._ninShosin;
            }

            set
            {
                // Null and zero are kept apart here, but ToMRInfoArray turns null into 0, so an
                // unset count and an explicit 0 end up as the same struct value.
                this._ninShosin = value;
                this._NotifyPropertyChanged("NinShosin");
            }
        }

        /// <summary>
        ///     再診を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<int> NinSaisin
        {
            get
            {
                return this._ninSaisin;
            }

            set
            {
                // Same pattern as NinShosin; ToMRInfoArray copies it into NinSaisin, reading null
                // as 0.
                this._ninSaisin = value;
                this._NotifyPropertyChanged("NinSaisin");
            }
        }

        /// <summary>
        ///     項目1を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<int> NinItem1
        {
            get
            {
                return this._ninItem1;
            }

            set
            {
                // NinItem1 is the only int-typed item; the items of the other two groups are
                // decimal.
                this._ninItem1 = value;
                this._NotifyPropertyChanged("NinItem1");
            }
        }
        #endregion 21請求
        #region 10原点
        /// <summary>
        ///     社保を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<decimal> GenShaho
        {
            get
            {
                return this._genShaho;
            }

            set
            {
                // Decimal keeps amounts exact, without binary rounding when they are summed or
                // compared; no range or sign check is made, so negative values pass through to
                // ToMRInfoArray as entered.
                this._genShaho = value;
                this._NotifyPropertyChanged("GenShaho");
            }
        }

        /// <summary>
        ///     国保を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<decimal> GenKokuho
        {
            get
            {
                return this._genKokuho;
            }

            set
            {
                this._genKokuho = value;
                this._NotifyPropertyChanged("GenKokuho");
            }
        }

        /// <summary>
        ///     後期を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<decimal> GenKouki
        {
            get
            {
                return this._genKouki;
            }

            set
            {
                this._genKouki = value;
                this._NotifyPropertyChanged("GenKouki");
            }
        }

        /// <summary>
        ///     自費を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<decimal> GenZihi
        {
            get
            {
                return this._genZihi;
            }

            set
            {
                // GenZihi is a separate field from CardZihi in the 07会計 group; setting one never
                // changes the other.
                this._genZihi = value;
                this._NotifyPropertyChanged("GenZihi");
            }
        }

        /// <summary>
        ///     雑を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<decimal> GenZatu
        {
            get
            {
                return this._genZatu;
            }

            set
            {
                this._genZatu = value;
                this._NotifyPropertyChanged("GenZatu");
            }
        }

        /// <summary>
        ///     不足を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<decimal> GenFusoku
        {
            get
            {
                return this._genFusoku;
            }

            set
            {
                // Stored like the other amounts; nothing in this class derives it from the other
                // fields of the group, so any value must be computed by the caller.
                this._genFusoku = value;
                this._NotifyPropertyChanged("GenFusoku");
            }
        }

        /// <summary>
        ///     項目1を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<decimal> GenItem1
        {
            get
            {
                return this._genItem1;
            }

            set
            {
                // GenItem1 to GenItem9 share one pattern: each maps one-to-one onto the field of
                // the same name in MRInfoMr2 through ToMRInfoArray, where null becomes 0.
                this._genItem1 = value;
                this._NotifyPropertyChanged("GenItem1");
            }
        }

        /// <summary>
        ///     項目2を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<decimal> GenItem2
        {
            get
            {
                return this._genItem2;
            }

            set
            {
                this._genItem2 = value;
                this._NotifyPropertyChanged("GenItem2");
            }
        }

        /// <summary>
        ///     項目3を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<decimal> GenItem3
        {
            get
            {
                return this._genItem3;
            }

            set
            {
                this._genItem3 = value;
                this._NotifyPropertyChanged("GenItem3");
            }
        }

        /// <summary>
        ///     項目4を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<decimal> GenItem4
        {
            get
            {
                return this._genItem4;
            }

            set
            {
                this._genItem4 = value;
                this._NotifyPropertyChanged("GenItem4");
            }
        }

        /// <summary>
        ///     項目5を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<decimal> GenItem5
        {
            get
            {
                return this._genItem5;
            }

            set
            {
                this._genItem5 = value;
                this._NotifyPropertyChanged("GenItem5");
            }
        }

        /// <summary>
        ///     項目6を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<decimal> GenItem6
        {
            get
            {
                return this._genItem6;
            }

            set
            {
                this._genItem6 = value;
                this._NotifyPropertyChanged("GenItem6");
            }
        }

        /// <summary>
        ///     項目7を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<decimal> GenItem7
        {
            get
            {
                return this._genItem7;
            }

            set
            {
                this._genItem7 = value;
                this._NotifyPropertyChanged("GenItem7");
            }
        }

        /// <summary>
        ///     項目8を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<decimal> GenItem8
        {
            get
            {
                return this._genItem8;
            }

            set
            {
                this._genItem8 = value;
                this._NotifyPropertyChanged("GenItem8");
            }
        }

        /// <summary>
        ///     項目9を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<decimal> GenItem9
        {
            get
            {
                return this._genItem9;
            }

            set
            {
                this._genItem9 = value;
                this._NotifyPropertyChanged("GenItem9");
            }
        }
        #endregion 10原点
        #region 07会計
        /// <summary>
        ///     保険を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<decimal> CardHoken
        {
            get
            {
                return this._cardHoken;
            }

            set
            {
                // The 07会計 amounts are independent of the 10原点 ones; no setter cross-checks or
                // totals them, so the two groups can differ freely.
                this._cardHoken = value;
                this._NotifyPropertyChanged("CardHoken");
            }
        }

        /// <summary>
        ///     自費を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<decimal> CardZihi
        {
            get
            {
                return this._cardZihi;
            }

            set
            {
                this._cardZihi = value;
                this._NotifyPropertyChanged("CardZihi");
            }
        }

        /// <summary>
        ///     雑を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<decimal> CardZatu
        {
            get
            {
                return this._cardZatu;
            }

            set
            {
                this._cardZatu = value;
                this._NotifyPropertyChanged("CardZatu");
            }
        }

        /// <summary>
        ///     項目1を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<decimal> CardItem1
        {
            get
            {
                return this._cardItem1;
            }

            set
            {
                this._cardItem1 = value;
                this._NotifyPropertyChanged("CardItem1");
            }
        }

        /// <summary>
        ///     項目2を取得/設定
        /// </summary>
        [XmlElement]
        public System.Nullable<decimal> CardItem2
        {
            get
            {
                return this._cardItem2;
            }

            set
            {
                // CardItem2 is the last of the twenty-three nullable values that ToMRInfoArray
                // copies into the struct: three counts, fifteen 10原点 amounts and five 07会計
                // amounts.
                this._cardItem2 = value;
                this._NotifyPropertyChanged("CardItem2");
            }
        }
        #endregion 07会計
        #endregion Public プロパティ

        #region Public メソッド

        /// <summary>
        ///     初期化
        /// </summary>
        public override void Init()
        {
            // Goes through the Lock setter, so _IsUpdated is called with the current value and
            // false, and listeners are notified.
            this.Lock = false;
            // Today carries no time part, so ID at once yields the current day's number.
            this.Date = System.DateTime.Today;
            // ExistFile comes from ModelBase and is reset to false here, as MRModelMr2.Init does
            // for the month.
            this.ExistFile = false;
            // A fresh empty list replaces any earlier one; the nullable amounts, IAccDataNo and
            // Memo are not touched, so they keep whatever values the object already had.
            this.DenSerNoList = new ObservableCollection<int>();
        }

        /// <summary>
        ///     ID
        /// </summary>
        [XmlAttribute]
        public override int ID
        {
            get
            {
                // Formats Date as a four-digit year followed by a two-digit month and day and
                // parses that as an int, so IDs sort in date order and two rows on the same day
                // get the same ID. The invariant culture keeps Gregorian years and ASCII digits
                // whatever the current culture. With eight digits at most, the value stays well
                // inside the int range.
                return int.Parse(this.Date.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
            }
        }

        #endregion Public メソッド
    }
}
