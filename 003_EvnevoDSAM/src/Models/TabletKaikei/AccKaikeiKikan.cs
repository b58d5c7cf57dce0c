/*
 * Holds one accounting period as it travels through a data contract. Each public int property is
 * marked IgnoreDataMember and is paired with a private string property that carries the wire name.
 * Serialization reads the string getter, which formats the int with ConvertUtil.ToString.
 * Deserialization calls the string setter, which parses the text with ConvertUtil.ToInt32 and
 * stores the result in the public property, so callers only ever see ints.
 */
using Evnevo.DSAM.Utilities;

namespace Evnevo.DSAM.Models.TabletKaikei {
    /// <summary>
    /// 会計期間
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class AccKaikeiKikan {
        /// <summary>
        /// システムデータ番号(会計期間)
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "IACCDataNo")]
        private string IAccDataNoDataMember {
            get {
                // Serialization reads this getter, so the wire member IACCDataNo is written as
                // text even though the value is numeric.
                return ConvertUtil.ToString(this.IAccDataNo);
            }
            set {
                // Only the parsed int is kept, not the raw string, so whatever ConvertUtil.ToInt32
                // yields for non-numeric text becomes the stored number.
                this.IAccDataNo = ConvertUtil.ToInt32(value);
            }
        }
        /// <summary>
        /// システムデータ番号(会計期間)
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int IAccDataNo { get; set; }
        /// <summary>
        /// 開始年月日
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "kai_day_s")]
        private string StartDateDataMember {
            get {
                // kai_day_s is text on the wire but is held here as a plain int, so any comparison
                // with EndDate is a numeric one.
                return ConvertUtil.ToString(this.StartDate);
            }
            set {
                this.StartDate = ConvertUtil.ToInt32(value);
            }
        }
        /// <summary>
        /// 開始年月日
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int StartDate { get; set; }
        /// <summary>
        /// 終了年月日
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "kai_day_e")]
        private string EndDateDataMember {
            get {
                return ConvertUtil.ToString(this.EndDate);
            }
            set {
                // kai_day_e is parsed the same way as the start date, so the two bounds share one
                // numeric form.
                this.EndDate = ConvertUtil.ToInt32(value);
            }
        }
        /// <summary>
        /// 終了年月日
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int EndDate { get; set; }
        /// <summary>
        /// 最新年度フラグ
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "lstYearFlg")]
        private string ShinkoNendoDataMember {
            get {
                return ConvertUtil.ToString(this.ShinkoNendo);
            }
            set {
                // The wire name lstYearFlg is bound to ShinkoNendo only through the DataMember
                // Name. Renaming the C# property leaves the contract unchanged, but editing Name
                // breaks the mapping.
                this.ShinkoNendo = ConvertUtil.ToInt32(value);
            }
        }
        /// <summary>
        /// 最新年度フラグ
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int ShinkoNendo { get; set; }
        /// <summary>
        /// タブレット会計連携対象
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "linkDataFlg")]
        private string TabKaiRenkeiTaishoDataMember {
            get {
                return ConvertUtil.ToString(this.TabKaiRenkeiTaisho);
            }
            set {
                // linkDataFlg feeds TabKaiRenkeiTaisho through the same Name binding. The parsed
                // int is stored, not the text.
                this.TabKaiRenkeiTaisho = ConvertUtil.ToInt32(value);
            }
        }
        /// <summary>
        /// タブレット会計連携対象
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int TabKaiRenkeiTaisho { get; set; }
    }
}
