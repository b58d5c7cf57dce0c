using System.Runtime.Serialization;

#nullable disable
namespace Evnevo.DSAM
{
    /// <summary>
    /// プリンタトレイ
    /// </summary>
    [DataContract]
    class PrinterTray
    {
        /// <summary>ページID</summary>
        [DataMember(Name = "page_id")]
        public int page_id { get; set; }

        /// <summary>プリンタ</summary>
        [DataMember(Name = "printer")]
        public string printer { get; set; }

        /// <summary>給紙方法</summary>
        [DataMember(Name = "tray")]
        public string tray { get; set; }

        /// <summary>給紙方法_引出</summary>
        [DataMember(Name = "traybottle")]
        public int traybottle { get; set; }
    }
}
