/*
 * Carries one journal line between the client and the service as a data contract. Each public
 * property is IgnoreDataMember and has a private string twin that holds the wire name. On
 * serialization the twin's getter formats the value as text. On deserialization its setter
 * converts the text back, using ConvertUtil.ToString for text fields, ConvertUtil.ToInt32 for
 * codes, flags and the date, and ConvertUtil.ToDecimal for the amount. Every member is therefore a
 * string on the wire whatever its C# type, and the wire names differ from some property names, for
 * example KMKTNm for KamokuNm.
 */
using Evnevo.DSAM.Constants.TabletKaikei;
using Evnevo.DSAM.Utilities;

namespace Evnevo.DSAM.Models.TabletKaikei {
    /// <summary>
    /// 仕訳明細
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class AccountStatementDetail {
        /// <summary>
        /// 相手勘定科目名
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "AccountNm")]
        private string AccountNmDataMember {
            get {
                // Text fields also go through ConvertUtil.ToString in both directions, so they
                // follow the same conversion rules as the numeric fields.
                return ConvertUtil.ToString(this.AccountNm);
            }
            set {
                // The incoming text is passed through ConvertUtil.ToString before it is stored,
                // not assigned directly.
                this.AccountNm = ConvertUtil.ToString(value);
            }
        }
        /// <summary>
        /// 相手勘定科目名
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public string AccountNm { get; set; }
        /// <summary>
        /// 相手勘定科目区分
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "AccountType")]
        private string AccountTypeDataMember {
            get {
                return ConvertUtil.ToString(this.AccountType);
            }
            set {
                // AccountType arrives as text and is kept as an int code. Its meaning lies in the
                // values the service sends, not in this class.
                this.AccountType = ConvertUtil.ToInt32(value);
            }
        }
        /// <summary>
        /// 相手勘定科目区分
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int AccountType { get; set; }
        /// <summary>
        /// 取引区分
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "TradeType")]
        private string TradeTypeDataMember {
            get {
                return ConvertUtil.ToString(this.TradeType);
            }
            set {
                // TradeType is parsed the same way as AccountType, so both codes are compared as
                // ints after load.
                this.TradeType = ConvertUtil.ToInt32(value);
            }
        }
        /// <summary>
        /// 取引区分
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int TradeType { get; set; }
        /// <summary>
        /// 勘定科目名
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "KMKTNm")]
        private string KMKTNmDataMember {
            get {
                // The wire member KMKTNm maps to KamokuNm. The serializer matches on the Name
                // string, so the C# property name has no effect on the contract.
                return ConvertUtil.ToString(this.KamokuNm);
            }
            set {
                this.KamokuNm = ConvertUtil.ToString(value);
            }
        }
        /// <summary>
        /// 勘定科目名
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public string KamokuNm { get; set; }
        /// <summary>
        /// 年月日
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Date")]
        private string DateDataMember {
            get {
                return ConvertUtil.ToString(this.Date);
            }
            set {
                // Date is parsed into an int, so its digits are kept as one number with no date
                // type or validation applied here.
                this.Date = ConvertUtil.ToInt32(value);
            }
        }
        /// <summary>
        /// 年月日
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int Date { get; set; }
        /// <summary>
        /// 金額
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Amount")]
        private string AmountDataMember {
            get {
                // The decimal is formatted as text by ConvertUtil.ToString, so the digits sent
                // depend on how that method renders a decimal.
                return ConvertUtil.ToString(this.Amount);
            }
            set {
                // Amount is the only member parsed with ToDecimal. Fractional amounts survive the
                // round trip here, whereas the int fields would drop them.
                this.Amount = ConvertUtil.ToDecimal(value);
            }
        }
        /// <summary>
        /// 金額
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public decimal Amount { get; set; }
        /// <summary>
        /// 摘要
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Tekiyo")]
        private string TekiyoDataMember {
            get {
                return ConvertUtil.ToString(this.Tekiyo);
            }
            set {
                this.Tekiyo = ConvertUtil.ToString(value);
            }
        }
        /// <summary>
        /// 摘要
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public string Tekiyo { get; set; }
        /// <summary>
        /// 副摘要
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "SubTekiyo")]
        private string SubTekiyoDataMember {
            get {
                return ConvertUtil.ToString(this.SubTekiyo);
            }
            set {
                // SubTekiyo is handled exactly like Tekiyo, as text converted through
                // ConvertUtil.ToString in both directions.
                this.SubTekiyo = ConvertUtil.ToString(value);
            }
        }
        /// <summary>
        /// 副摘要
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public string SubTekiyo { get; set; }
        /// <summary>
        /// 手入力フラグ
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "ManualFlg")]
        private string ManualFlgDataMember {
            get {
                return ConvertUtil.ToString(this.ManualFlg);
            }
            set {
                // ManualFlg is stored as an int, not a bool, so any nonzero value the service
                // sends is kept exactly as sent.
                this.ManualFlg = ConvertUtil.ToInt32(value);
            }
        }
        /// <summary>
        /// 手入力フラグ
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int ManualFlg { get; set; }
    }
}
