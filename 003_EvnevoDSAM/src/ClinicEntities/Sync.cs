using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Evnevo.DSAM.ClinicEntities
{
    /// <summary>
    /// SS_DATA3 ORCA同期テーブル
    /// データを同期しているproxyに返す
    /// </summary>
    [DataContract]
    internal class Sync
    {
        /// <summary>
        /// 同期の種類
        /// </summary>
        [DataMember(Name = "SyncMode")]
        public int SyncMode { get; set; }
    }
}
