using System.Runtime.Serialization;

namespace Evnevo.Kda.Api.Client.Models
{
  /// <summary>
  /// 現価情報クラス
  /// </summary>
  /// <remarks>
  /// IKDDA99 DAGENKA Structure
  /// </remarks>
  [DataContract]
  public class DaGenkaKeiHyou
  {
    /// <summary>
    /// ja番号
    /// </summary>
    [DataMember(Name="agri_code")]
    public int AgriCode { get; set; }

    /// <summary>
    /// 識別_No
    /// </summary>
    [DataMember(Name="sikibetu_no")]
    public long Sikibetu_No { get; set; }

    /// <summary>
    /// 年度
    /// </summary>
    [DataMember(Name="year")]
    public int Year { get; set; }

    /// <summary>
    /// 名称
    /// </summary>
    [DataMember(Name="name")]
    public string Name { get; set; }

    /// <summary>
    /// 取得金額
    /// </summary>
    [DataMember(Name="syutok_kin")]
    public decimal Syutok_Kin { get; set; }

    /// <summary>
    /// 期首金額
    /// </summary>
    [DataMember(Name="kisyu_kin")]
    public decimal Kisyu_Kin { get; set; }

    /// <summary>
    /// 償却金額
    /// </summary>
    [DataMember(Name="syoukyaku_kin")]
    public decimal Syoukyaku_Kin { get; set; }

    /// <summary>
    /// 償却残高
    /// </summary>
    [DataMember(Name="syoukyaku_zandaka")]
    public decimal Syoukyaku_Zandaka { get; set; }

    /// <summary>
    /// 取得日付
    /// </summary>
    [DataMember(Name="syutok_day")]
    public string Syutok_Day { get; set; }

    /// <summary>
    /// 耐用年数
    /// </summary>
    [DataMember(Name="taiyo_nen")]
    public short Taiyo_Nen { get; set; }

    /// <summary>
    /// 償却期間（年）
    /// </summary>
    [DataMember(Name="syoukyaku_kikan")]
    public short Syokyaku_Kikan { get; set; }

    /// <summary>
    /// 転出年月日
    /// </summary>
    [DataMember(Name="tensyu_day")]
    public string Tensyu_Day { get; set; }

    /// <summary>
    /// 転出理由
    /// </summary>
    [DataMember(Name="tensyu_riyu")]
    public string Tensyu_Riyu { get; set; }

    /// <summary>
    /// 転出金額
    /// </summary>
    [DataMember(Name="tensyu_kin")]
    public decimal Tensyu_Kin { get; set; }
  }
}
