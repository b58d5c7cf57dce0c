using System.Runtime.Serialization;

namespace Evnevo.Kda.Api.Client.Models
{
  /// <summary>
  /// 育成計情報クラス
  /// </summary>
  /// <remarks>
  /// IKDDA01_DAIKUKEIHYOU Structure
  /// </remarks>
  [DataContract]
  public class DaIkuKeiHyou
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
    /// 登録区分 ０：当初登録 １：転換登録
    /// </summary>
    [DataMember(Name="toroku_kbn")]
    public int Toroku_Kbn { get; set; }

    /// <summary>
    /// 期首金
    /// </summary>
    [DataMember(Name="kisyu_kin")]
    public decimal Kisyu_Kin { get; set; }

    /// <summary>
    /// 調整金
    /// </summary>
    [DataMember(Name="chosei_kin")]
    public decimal Chosei_Kin { get; set; }

    /// <summary>
    /// 育成金
    /// </summary>
    [DataMember(Name="ikusei_kin")]
    public decimal Ikusei_Kin { get; set; }

    /// <summary>
    /// 名称
    /// </summary>
    [DataMember(Name="name")]
    public string Name { get; set; }

    /// <summary>
    /// 転出年月日
    /// </summary>
    [DataMember(Name="tensyu_day")]
    public string Tensyu_Day { get; set; }

    /// <summary>
    /// 転出頭数
    /// </summary>
    [DataMember(Name="tensyu_reisuu")]
    public int Tensyu_reisuu { get; set; }

    /// <summary>
    /// 転出事由
    /// </summary>
    [DataMember(Name="tensyu_riyu")]
    public short Tensyu_Riyu { get; set; }

    /// <summary>
    /// 転出金
    /// </summary>
    [DataMember(Name="tensyu_kin")]
    public decimal Tensyu_Kin { get; set; }

    /// <summary>
    /// 生年月日
    /// </summary>
    [DataMember(Name="birth_day")]
    public string Birth_Day { get; set; }

    /// <summary>
    /// 取得年月日
    /// </summary>
    [DataMember(Name="syutok_day")]
    public string Syutok_Day { get; set; }

    /// <summary>
    /// 取得金
    /// </summary>
    [DataMember(Name="syutok_kin")]
    public decimal Syutok_Kin { get; set; }

    /// <summary>
    /// 共済金
    /// </summary>
    [DataMember(Name="kyousai_kin")]
    public decimal Kyousai_Kin { get; set; }

    /// <summary>
    /// 対象 ０：搾乳牛 １：乾乳牛 ２：育成牛
    /// </summary>
    [DataMember(Name="target")]
    public short Target { get; set; }

    /// <summary>
    /// 成育年月日
    /// </summary>
    [DataMember(Name="seichiku_day")]
    public string Seichiku_Day { get; set; }

    /// <summary>
    /// 飼育年月日
    /// </summary>
    [DataMember(Name="hiiku_day")]
    public string Hiiku_Day { get; set; }
  }
}
