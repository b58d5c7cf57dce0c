using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Evnevo.DSAM
{
    /// <summary>
    /// KmkMasterList Wrapperクラス
    /// </summary>
    [DataContract]
    public struct KmkMasterListWrapper
    {
        /// <summary>科目マスタリスト</summary>
        [DataMember(Name = "KmkMaster")]
        public List<KmkMaster> KmkMasterList { get; set; }
    }

    /// <summary>
    /// BmnMasterList Wrapperクラス
    /// </summary>
    [DataContract]
    public struct BmnMasterListWrapper
    {
        /// <summary>部門マスタリスト</summary>
        [DataMember(Name = "BmnMaster")]
        public List<BmnMaster> BmnMasterList { get; set; }
    }

    /// <summary>科目マスタ情報を格納する構造体</summary>
    [DataContract]
    public struct KmkMaster
    {
        /// <summary>取得数値（次の科目勘定科目を取得させるため）</summary>
        [DataMember(Name = "KmkNo")]
        public int KmkNo { get; set; }
        /// <summary>科目コード（勘定科目コードに相当）</summary>
        [DataMember(Name = "KmkCode")]
        public int KmkCode { get; set; }
        /// <summary>親科目コード（勘定科目コードに相当）</summary>
        [DataMember(Name = "KmkParentCode")]
        public int KmkParentCode { get; set; }
        /// <summary>科目名（漢字）</summary>
        [DataMember(Name = "KmkName")]
        public String KmkName { get; set; }
        /// <summary>科目短縮名（漢字）</summary>
        [DataMember(Name = "KmkShortName")]
        public String KmkShortName { get; set; }
        /// <summary>科目名連想カナ</summary>
        [DataMember(Name = "KmkRensoName")]
        public String KmkRensoName { get; set; }
        /// <summary>貸借区分（科目種別）1:資産 2:負債 3:資本 4:収益 5:原価 6:経費</summary>
        [DataMember(Name = "KmkType")]
        public int KmkType { get; set; }
        /// <summary>科目貸借区分（0：貸借、1：借のみ、2：貸のみ）</summary>
        [DataMember(Name = "KmkTaishakuKubun")]
        public int KmkTaishakuKubun { get; set; }
        /// <summary>科目初期借方課税コード</summary>
        [DataMember(Name = "KmkDRKazeiCode")]
        public int KmkDRKazeiCode { get; set; }
        /// <summary>科目初期貸方課税コード</summary>
        [DataMember(Name = "KmkCRKazeiCode")]
        public int KmkCRKazeiCode { get; set; }
        /// <summary>科目事業分類</summary>
        [DataMember(Name = "KmkJigyoBunrui")]
        public int KmkJigyoBunrui { get; set; }
        /// <summary>科目消費税率</summary>
        [DataMember(Name = "KmkShohizeiRate")]
        public int KmkShohizeiRate { get; set; }
        /// <summary>科目経過処理コード</summary>
        [DataMember(Name = "KmkKeikaCode")]
        public int KmkKeikaCode { get; set; }
        /// <summary>科目性格コード</summary>
        [DataMember(Name = "KmkSeikaku")]
        public int KmkSeikaku { get; set; }
    }

    /// <summary>部門マスタ情報を格納する構造体</summary>
    [DataContract]
    public struct BmnMaster
    {
        /// <summary>取得数値（次の部門名称を取得させるため）</summary>
        [DataMember(Name = "BmnNo")]
        public int BmnNo { get; set; }
        /// <summary>部門コード（補助科目コードに相当）</summary>
        [DataMember(Name = "BmnCode")]
        public int BmnCode { get; set; }
        /// <summary>親部門コード（補助科目コードに相当）</summary>
        [DataMember(Name = "BmnParentCode")]
        public int BmnParentCode { get; set; }
        /// <summary>部門名称</summary>
        [DataMember(Name = "BmnName")]
        public String BmnName { get; set; }
        /// <summary>部門短縮名称</summary>
        [DataMember(Name = "BmnShortName")]
        public String BmnShortName { get; set; }
        /// <summary>部門連想カナ</summary>
        [DataMember(Name = "BmnRensoName")]
        public String BmnRensoName { get; set; }
        /// <summary>貸借区分（補助科目種別）1:資産 2:負債 3:資本 4:収益 5:原価 6:経費</summary>
        [DataMember(Name = "BmnType")]
        public int BmnType { get; set; }
        /// <summary>部門事業区分</summary>
        [DataMember(Name = "BmnJigyoBunrui")]
        public int BmnJigyoBunrui { get; set; }
        /// <summary>部門制御レベル（集計用の科目に設定してある制御レベルを設定）</summary>
        [DataMember(Name = "BmnLevel")]
        public int BmnLevel { get; set; }
    }
}
