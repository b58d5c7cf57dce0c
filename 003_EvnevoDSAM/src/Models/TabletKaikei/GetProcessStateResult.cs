/*
 * Receives the reply of the processing-state request and turns three of its flags into a single
 * link status. Each wire member is a string that the private setter parses with
 * ConvertUtil.ToInt32 into the matching public int. The public TabKaiRenkeiStatus property is
 * IgnoreDataMember, so it is never sent or received. It is recomputed from TabKaiLinkData,
 * TabKaiLinkStatus and TabKaiLinkFirst on every read, which means it reflects whatever those ints
 * hold at that moment.
 */
using Evnevo.DSAM.Utilities;
using Evnevo.DSAM.Constants.TabletKaikei;

namespace Evnevo.DSAM.Models.TabletKaikei {
    /// <summary>
    /// 処理状態取得のRESTリクエストからのリザルトを格納するクラス
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class GetProcessStateResult {
        /// <summary>
        /// 0LINKデータが存在するか否か
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "ZeroLinkData")]
        private string TabKaiLinkDataDataMember {
            get {
                // The wire name ZeroLinkData is bound through Name. Data contract names are
                // case-sensitive, so the exact spelling must match the reply.
                return ConvertUtil.ToString(this.TabKaiLinkData);
            }
            set {
                this.TabKaiLinkData = ConvertUtil.ToInt32(value);
            }
        }
        /// <summary>
        /// 0LINKデータが存在するか否か
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int TabKaiLinkData { get; set; }
        /// <summary>
        /// 0LINKデータステータス
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "ZeroLinkStatus")]
        private string TabKaiLinkStatusDataMember {
            get {
                // ZeroLinkStatus is read as an int. Only the comparison with zero below affects
                // the derived status.
                return ConvertUtil.ToString(this.TabKaiLinkStatus);
            }
            set {
                this.TabKaiLinkStatus = ConvertUtil.ToInt32(value);
            }
        }
        /// <summary>
        /// 0LINKデータステータス
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int TabKaiLinkStatus { get; set; }
        /// <summary>
        /// 0LINK連携準備中または前回エラー
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "ZEROLinkFirst")]
        private string TabKaiLinkFirstDataMember {
            get {
                // The wire name here is ZEROLinkFirst, with a different casing from the two
                // members above. It must match the reply's spelling exactly.
                return ConvertUtil.ToString(this.TabKaiLinkFirst);
            }
            set {
                this.TabKaiLinkFirst = ConvertUtil.ToInt32(value);
            }
        }
        /// <summary>
        /// 0LINK連携準備中または前回エラー
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int TabKaiLinkFirst { get; set; }
        /// <summary>
        /// 最終連携日
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "LastLinkDate")]
        private string TabKaiLastImportDateDataMember {
            get {
                return ConvertUtil.ToString(this.TabKaiLastImportDate);
            }
            set {
                // LastLinkDate and LastLinkTime are parsed into two separate ints. This class
                // never combines them.
                this.TabKaiLastImportDate = ConvertUtil.ToInt32(value);
            }
        }
        /// <summary>
        /// 最終連携日
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int TabKaiLastImportDate { get; set; }
        /// <summary>
        /// 最終連携時刻
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "LastLinkTime")]
        private string TabKaiLastImportTimeDataMember {
            get {
                return ConvertUtil.ToString(this.TabKaiLastImportTime);
            }
            set {
                this.TabKaiLastImportTime = ConvertUtil.ToInt32(value);
            }
        }
        /// <summary>
        /// 最終連携時刻
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int TabKaiLastImportTime { get; set; }
        /// <summary>
        /// 連携作業の状態
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "LinkCondition")]
        private string ProcessConditionDataMember {
            get {
                return ConvertUtil.ToString(this.ProcessCondition);
            }
            set {
                // ProcessCondition and LastProcessResult are kept as raw ints and play no part in
                // the derived status.
                this.ProcessCondition = ConvertUtil.ToInt32(value);
            }
        }
        /// <summary>
        /// 連携作業の状態
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int ProcessCondition { get; set; }
        /// <summary>
        /// 前回実行時の処理結果
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "LinkResult")]
        private string LastProcessResultDataMember {
            get {
                return ConvertUtil.ToString(this.LastProcessResult);
            }
            set {
                this.LastProcessResult = ConvertUtil.ToInt32(value);
            }
        }
        /// <summary>
        /// 前回実行時の処理結果
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int LastProcessResult { get; set; }
        /// <summary>
        /// タブレット会計の連携ステータス
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public TabKaiRenkeiStatus TabKaiRenkeiStatus {
            get {
                // TabKaiLinkData is tested first, so a zero here returns None whatever the other
                // two flags hold.
                if (this.TabKaiLinkData == 0) { //DS側での０ＬＩＮＫデーターの作成有無
                    return TabKaiRenkeiStatus.None;
                }
                else {
                    // This branch is reached only when TabKaiLinkData is nonzero; a zero status
                    // then gives Preparation1. For example, Data=1 and Status=0 gives
                    // Preparation1.
                    if (this.TabKaiLinkStatus == 0) { //０ＬＩＮＫサーバー運用フラグ
                        return TabKaiRenkeiStatus.Preparation1;
                    }
                    else {
                        // Reached only when both earlier flags are nonzero. For example, Data=1,
                        // Status=1 and First=0 gives Preparation2, while First=1, or any other
                        // nonzero value, gives FirstLinkDone.
                        if (this.TabKaiLinkFirst == 0) { //初回用フラグが立っていた場合はNG
                            return TabKaiRenkeiStatus.Preparation2;
                        }
                        else {
                            return TabKaiRenkeiStatus.FirstLinkDone;
                        }
                    }
                }
            }
        }
    }
}
