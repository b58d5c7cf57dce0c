/*
 * One expense-settlement type entry for the accounting link: a management code, a type code, a
 * name and a display flag for the person in charge. The code and name go through ToStringExt in
 * both directions, while UniKCd and TantoFlg are passed unchanged.
 */
using System.Runtime.Serialization;
using Evnevo.VCAM.Extensions;

namespace Evnevo.VCAM.Web.Result
{
    [DataContract]
    internal class GetKnyListData
    {
        /// <summary>コンストラクタ</summary>
        public GetKnyListData()
        {
            // -1 remains in UniKCd when the wire data never sets it.
            this.UniKCd = -1;
            this.KnyCd = null;
            this.KnyName = null;
            // Defaults to 0 and is sent as a plain int.
            this.TantoFlg = 0;
        }

        /// <summary>管理コード</summary>
        [DataMember(Name = "UniKCd")]
        long UniKCdDataMember { get { return UniKCd; } set { UniKCd = value; } }
        /// <summary>管理コード</summary>
        [IgnoreDataMember]
        public long UniKCd { get; set; }
        /// <summary>経理連携経費精算種別コード</summary>
        [DataMember(Name = "KnyCd")]
        string KnyCdDataMember { get { return KnyCd.ToStringExt(); } set { KnyCd = value.ToStringExt(); } }
        /// <summary>経理連携経費精算種別コード</summary>
        [IgnoreDataMember]
        public string KnyCd { get; set; }
        /// <summary>経理連携経費精算種別名称</summary>
        [DataMember(Name = "KnyName")]
        string KnyNameDataMember { get { return KnyName.ToStringExt(); } set { KnyName = value.ToStringExt(); } }
        /// <summary>経理連携経費精算種別名称</summary>
        [IgnoreDataMember]
        public string KnyName { get; set; }
        /// <summary>経理連携経費精算担当者表示フラグ</summary>
        [DataMember(Name = "TantoFlg")]
        int TantoFlgDataMember { get { return TantoFlg; } set { TantoFlg = value; } }
        /// <summary>経理連携経費精算担当者表示フラグ</summary>
        [IgnoreDataMember]
        public int TantoFlg { get; set; }
    }
}
