/*
 * Holds one link from a source to a destination accounting-subject code, with its table row number
 * and ShukeiDosa, for data contract serialization. As in AccKamoku, each typed property is hidden
 * from the serializer, and a private string wrapper carries the wire name and converts with
 * ConvertUtil in both directions.
 */
using System.Runtime.Serialization;
using Evnevo.DSAM.Utilities;

namespace Evnevo.DSAM.Models.TabletKaikei
{
    /// <summary>
    /// 税リンク科目情報（AccKamokuLink）
    /// </summary>
    [DataContractAttribute]
    public class AccKamokuLink
    {
        /// <summary>
        /// テーブルデータ番号
        /// </summary>
        [DataMemberAttribute(Name = "IACCDataNo")]
        private string IAccDataNoDataMember
        {
            get => ConvertUtil.ToString(IAccDataNo);
            set => IAccDataNo = ConvertUtil.ToInt32(value);
        }
        [IgnoreDataMember]
        public int IAccDataNo { get; set; }

        /// <summary>
        /// リンク元会計科目ｺｰﾄﾞ
        /// </summary>
        [DataMemberAttribute(Name = "LinkMoto_KMKT_Code")]
        private string LinkMotoKmkCodeDataMember
        {
            get => ConvertUtil.ToString(LinkMotoKmkCode);
            // The source and destination codes are plain ints under the two KMKT_Code wire names;
            // if an element is missing, its property stays 0 because the setter is never called.
            set => LinkMotoKmkCode = ConvertUtil.ToInt32(value);
        }
        [IgnoreDataMember]
        public int LinkMotoKmkCode { get; set; }

        /// <summary>
        /// リンク先会計科目コード
        /// </summary>
        [DataMemberAttribute(Name = "LinkSaki_KMKT_Code")]
        private string LinkSakiKmkCodeDataMember
        {
            get => ConvertUtil.ToString(LinkSakiKmkCode);
            set => LinkSakiKmkCode = ConvertUtil.ToInt32(value);
        }
        [IgnoreDataMember]
        public int LinkSakiKmkCode { get; set; }

        /// <summary>
        /// 集計度差
        /// </summary>
        [DataMemberAttribute(Name = "ShukeiDosa")]
        private string ShukeiDosaDataMember
        {
            get => ConvertUtil.ToString(ShukeiDosa);
            // ToByte limits ShukeiDosa to 0–255, narrower than the int used for the same wire name
            // in AccKamoku; for example, text of 300 does not fit here but would in AccKamoku.
            set => ShukeiDosa = ConvertUtil.ToByte(value);
        }
        [IgnoreDataMember]
        public byte ShukeiDosa { get; set; }


    }
}
