/*
 * Data-contract shape for one lock change: the user who changed it, which table was affected (the
 * summary lists HD, MA or SS), and the new and old lock values held as integers. It has no
 * behaviour of its own.
 */
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Evnevo.DSAM.ClinicEntities
{
    [DataContract]
    internal class ClinicLock
    {
        /// <summary>
        /// ロック操作したユーザID
        /// </summary>
        [DataMember(Name = "UniKCd")]
        public int UniKCd { get; set; }

        /// <summary>
        /// ロック操作したテーブル
        /// HD/MA/SS
        /// </summary>
        [DataMember(Name = "TblKB")]
        public string TblKB { get; set; }

        /// <summary>
        /// 新しいロックの状態
        /// </summary>
        [DataMember(Name = "NewLckDate")]
        public int NewLckDate { get; set; }

        /// <summary>
        /// 古いロックの状態
        /// </summary>
        [DataMember(Name = "OldLckDate")]
        public int OldLckDate { get; set; }
    }
}
