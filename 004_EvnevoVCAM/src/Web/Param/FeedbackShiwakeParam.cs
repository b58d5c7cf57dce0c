/*
 * Request that sends journal entries back to the server. Token, UniKCd and SecondCall use the same
 * pattern as the other requests, where a private wrapper is the serialized member. Shiwakes is a
 * list of FBShiwakeWithKaikeiInfo, and each entry is a ShiwakePresume journal line extended with
 * accounting-period and company attributes such as period start and end, settlement count,
 * business type and tax handling. Those entry classes are public and put DataMember directly on
 * their public properties, so each wire name is given explicitly.
 */
using Evnevo.VCAM.Extensions;
using Evnevo.VCAM.Web.Result;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evnevo.VCAM.Web.Param
{
    /// <summary>
    /// 仕訳データ分移送リクエスト
    /// </summary>
    [DataContract()]
    internal class FeedbackShiwakeParam
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FeedbackShiwakeParam()
        {
            // Null until set. The wrapper passes it through ToStringExt before serializing, so the
            // wire form of an unset token is whatever that extension makes of null.
            this.Token = null;
            // -1 goes out unchanged if the caller never sets it, because the long wrapper does no
            // conversion.
            this.UniKCd = -1;
            // Stays null until set, and the wrapper passes the list straight through, so an unset
            // list reaches the serializer as null rather than as an empty list.
            this.Shiwakes = null;
            // Defaults to 0 and is sent as a plain int.
            this.SecondCall = 0;
        }

        /// <summary>
        /// 認証トークン
        /// </summary>
        [DataMember(Name = "Token")]
        string TokenDataMember { get { return this.Token.ToStringExt(); } set { this.Token = value.ToStringExt(); } }

        /// <summary>
        /// 認証トークン
        /// </summary>
        [IgnoreDataMember]
        public string Token { get; set; }

        /// <summary>
        /// 管理コード
        /// </summary>
        [DataMember(Name = "UniKCd")]
        long UniKCdDataMember { get { return this.UniKCd; } set { this.UniKCd = value; } }

        /// <summary>
        /// 管理コード
        /// </summary>
        [IgnoreDataMember]
        public long UniKCd { get; set; }

        /// <summary>
        /// フィードバック仕訳データ
        /// </summary>
        [DataMember(Name = "Shiwakes")]
        List<FBShiwakeWithKaikeiInfo> ShiwakesDataMember { get { return this.Shiwakes; } set { this.Shiwakes = value; } }

        /// <summary>
        /// フィードバック仕訳データ
        /// </summary>
        [IgnoreDataMember]
        public List<FBShiwakeWithKaikeiInfo> Shiwakes { get; set; }

        /// <summary>
        /// Webにて多重発行しているかどうか
        /// </summary>
        [DataMember(Name = "SecondCall")]
        int SecondCallDataMember { get { return this.SecondCall; } set { this.SecondCall = value; } }

        /// <summary>
        /// Webにて多重発行しているかどうか
        /// </summary>
        [IgnoreDataMember]
        public int SecondCall { get; set; }
    }

    /// <summary>
    /// 仕訳データ分移送リクエスト（会計システム情報付き）
    /// </summary>
    [DataContract()]
    public class FBShiwakeWithKaikeiInfo : ShiwakePresume
    {
        /// <summary>会計期首年月日</summary>
        [DataMember(Name = "KishuDate")] public int KishuDate { get; set; }
        /// <summary>会計期末年月日</summary>
        [DataMember(Name = "KimatsuDate")] public int KimatsuDate { get; set; }
        /// <summary>決算回数</summary>
        [DataMember(Name = "Kessanki")] public Int16 Kessanki { get; set; }
        /// <summary>付加コスト科目有無区分</summary>
        [DataMember(Name = "CostKomokuYN")] public Int32 CostKomokuYN { get; set; }
        /// <summary>中間決算区分</summary>
        [DataMember(Name = "ChukanKessan")] public Int32 ChukanKessan { get; set; }
        /// <summary>業種区分</summary>
        [DataMember(Name = "Gyoshu")] public Byte Gyoshu { get; set; }
        /// <summary>法人個人区分</summary>
        [DataMember(Name = "HojinKojinKubun")] public Byte HojinKojinKubun { get; set; }
        /// <summary>会社法対応区分</summary>
        [DataMember(Name = "KaishahouTaiou")] public Byte KaishahouTaiou { get; set; }
        /// <summary>個人申告形態区分</summary>
        [DataMember(Name = "KojinSinkokuType")] public Byte KojinSinkokuType { get; set; }
        /// <summary>NPOデータ区分</summary>
        [DataMember(Name = "NpoDataType")] public Int32 NpoDataType { get; set; }
        /// <summary>軽自動車データ区分</summary>
        [DataMember(Name = "CarDataType")] public Byte CarDataType { get; set; }
        /// <summary>最新の郵便番号</summary>
        [DataMember(Name = "SaishinPostcode")] public String SaishinPostcode { get; set; }
        /// <summary>会社設立年月日</summary>
        [DataMember(Name = "KaishaSetsuritsuDate")] public Int32 KaishaSetsuritsuDate { get; set; }
        /// <summary>申告区分</summary>
        [DataMember(Name = "ShinkokuKubun")] public Byte ShinkokuKubun { get; set; }
        /// <summary>事業分類</summary>
        [DataMember(Name = "JigyoBunrui")] public Byte JigyoBunrui { get; set; }
        /// <summary>税処理</summary>
        [DataMember(Name = "Zeishori")] public Byte Zeishori { get; set; }
        /// <summary>端数処理</summary>
        [DataMember(Name = "HasuShori")] public Byte HasuShori { get; set; }
        /// <summary>仕入控除処理</summary>
        [DataMember(Name = "KazeiShiireKojo")] public Byte KazeiShiireKojo { get; set; }
        /// <summary>経理方式</summary>
        [DataMember(Name = "KeiriHoshiki")] public Byte KeiriHoshiki { get; set; }
    }
}
