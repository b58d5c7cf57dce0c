using System.Runtime.Serialization;

#nullable disable
namespace Evnevo.DSAM
{
    /// <summary>
    /// 注文サブ番号ごとの出力ファイル情報
    /// </summary>
    [DataContract]
    class OrderSubNoListUnit
    {
        /// <summary>OrderSubNo</summary>
        [DataMember(Name = "Order_sub_no")]
        public int Order_sub_no { get; set; }

        /// <summary>ファイル名</summary>
        [DataMember(Name = "Filename")]
        public string Filename { get; set; }

        /// <summary>pdfページ数</summary>
        [DataMember(Name = "pdf_page_count")]
        public int Page_count { get; set; }
    }
}
