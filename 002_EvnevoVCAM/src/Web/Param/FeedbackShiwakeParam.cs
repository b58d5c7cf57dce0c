/*
 * Carries a token, a UniCCd number, a list of FBShiwakeWithKaikeiInfo items and a SecondCall value
 * as a data contract. Each wire key is mapped through a private wrapper to a public property, and
 * only the token passes through ToStringExt.
 */
namespace Evnevo.VCAM.Web.Param
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Evnevo.VCAM.Extensions;

    /// <summary>
    /// 仕訳フィードバックパラメータクラス
    /// </summary>
    [DataContract]
    class FeedbackShiwakeParam
    {
        [DataMember(Name = "Token")]
        private string TokenDataMember
        {
            get { return this.Token.ToStringExt(); }
            set { this.Token = value.ToStringExt(); }
        }
        [DataMember(Name = "UniCCd")]
        private long UniCCdDataMember
        {
            get { return this.UniCCd; }
            set { this.UniCCd = value; }
        }
        /// <summary>
        /// The list is handed over by reference in both directions, so later changes the caller
        /// makes to it show up in what is serialized.
        /// </summary>
        [DataMember(Name = "Shiwakes")]
        private List<FBShiwakeWithKaikeiInfo> ShiwakesDataMember
        {
            get { return this.Shiwakes; }
            set { this.Shiwakes = value; }
        }
        [DataMember(Name = "SecondCall")]
        private int SecondCallDataMember
        {
            get { return this.SecondCall; }
            set { this.SecondCall = value; }
        }
        [IgnoreDataMember]
        public string Token { get; set; }
        [IgnoreDataMember]
        public long UniCCd { get; set; }
        [IgnoreDataMember]
        public List<FBShiwakeWithKaikeiInfo> Shiwakes { get; set; }
        [IgnoreDataMember]
        public int SecondCall { get; set; }

        /// <summary>
        /// インスタンス生成しながら各値の初期化を行うコンストラクタ
        /// </summary>
        public FeedbackShiwakeParam()
        {
            this.Token = null;
            // On instances built with new, the -1 lets a UniCCd that was never assigned be told
            // apart from a real value; a serializer that skips constructors leaves it at 0
            // instead.
            this.UniCCd = (long)-1;
            this.Shiwakes = null;
            this.SecondCall = (int)0;
        }
    }
}
