using System.Runtime.Serialization;

#nullable disable
namespace Evnevo.DSAM
{
    /// <summary>
    /// 連合会全帳票一括印刷設定
    /// </summary>
    [DataContract]
    class RengokaiShokokaiSettings
    {
        /// <summary>連合会設定</summary>
        [DataMember(Name = "RengoBatchPrint")]
        public GeneralSettings_RO RengoBatchPrint { get; set; }

        /// <summary>商工会設定</summary>
        [DataMember(Name = "ShokokaiBatchPrint")]
        public ShokokaiSettings ShokokaiBatchPrint { get; set; }
    }
}
