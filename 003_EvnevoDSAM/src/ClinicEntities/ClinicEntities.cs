/*
 * Defines data-contract types for clinic records: user role codes, an application master record
 * that carries a list of numeric ranges, and a daily report with its detail rows. Each serialized
 * name comes from the DataMember Name, which in places differs from the C# property: midday is
 * "AmPmKB", description is "Description", deficit is "Deficit" and HojinKojinKubunWeb is
 * "MngForm". MRDay.ToKomaModel is the only behaviour here. It turns one daily report and its
 * DetailData rows into a KomaModel holding one KomaMsModel per row, converting integer codes to
 * booleans and long amounts to decimal.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Evnevo.DSAM.ClinicModels;
using Evnevo.DSAM.Extensions;
using Constants = Evnevo.DSAM.Constants;
using System.Runtime.Serialization;

namespace Evnevo.DSAM.ClinicEntities
{
    /// <summary>
    /// 医療機関・事業主
    /// </summary>
    [DataContract]
    internal class ClinicUserRole
    {
        /// <summary>
        /// ユーザー分類ロール
        /// </summary>
        [DataMember(Name = "UserClassification")]
        public int UserClassification { get; set; }
    
        /// <summary>
        /// Windowsロール
        /// </summary>
        [DataMember(Name = "WindowsRoll")]
        public int WindowsRoll { get; set; }

        /// <summary>
        /// 月過税ロール
        /// </summary>
        [DataMember(Name = "TaxRoll")]
        public int TaxRoll { get; set; }

        /// <summary>
        /// 入出金帳===準備段階===
        /// </summary>
        [DataMember(Name = "InSiwakeRoll")]
        public int InSiwakeRoll { get; set; }

        /// <summary>
        /// 汎用分析ロール
        /// </summary>
        [DataMember(Name = "AnalyzerRoll")]
        public int AnalyzerRoll { get; set; }
    }

    /// <summary>
    /// 予防申込み情報管理マスタ
    /// </summary>
    [DataContract]
    internal class OptionKanyo
    {
    
        /// <summary>
        /// 受検券記号
        /// </summary>
        [DataMember(Name = "KnyCd")]
        public string KnyCd { get; set; }
    
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "KnyName")]
        public string KnyName { get; set; }
    
        /// <summary>
        ///その他データ
        /// </summary>
        [DataMember(Name = "RegistryData")]
        public byte RegistryData { get; set; }
    
        /// <summary>
        /// 管理コード
        /// </summary>
        [DataMember(Name = "UniKCd", IsRequired = true)]
        public long UniKCd { get; set; }

        /// <summary>
        /// 範囲リスト
        /// </summary>
        [DataMember(Name = "RangeList")]
        public List<RangeData> RangeList { get; set; }

        /// <summary>
        ///備考１
        /// </summary>
        [DataMember(Name = "Bikou")]
        public string Bikou { get; set; }

        /// <summary>
        /// 所属機関コード
        /// </summary>
        [DataMember(Name = "KshCode")]
        public string KshCode { get; set; }

        /// <summary>
        /// 所属機関名称
        /// </summary>
        [DataMember(Name = "KshName")]
        public string KshName { get; set; }

        /// <summary>
        /// 法人個人区分
        /// </summary>
        [DataMember(Name = "HojinKojinKubun")]
        public Constants.HojinKojinKbn HojinKojinKubun { get; set; }

        /// <summary>
        /// 法人個人区分(Web)
        /// </summary>
        [DataMember(Name = "MngForm")]
        public Constants.HojinKojinKbn HojinKojinKubunWeb { get; set; }

        /// <summary>
        /// 月決日
        /// </summary>
        [DataMember(Name = "KimatsuDate")]
        public int KimatsuDate { get; set; }

        /// <summary>
        /// スキーマバージョン
        /// </summary>
        [DataMember(Name = "SchemaVersion")]
        public string SchemaVersion { get; set; }
    }

    /// <summary>
    /// One numeric range with a division code, held in OptionKanyo.RangeList; Start and End are
    /// plain ints and their order is not enforced in this class.
    /// </summary>
    [DataContract]
    internal class RangeData
    {
        /// <summary>
        /// 区分
        /// </summary>
        [DataMember(Name = "KB")]
        public string KB { get; set; }
        /// <summary>
        /// 開始
        /// </summary>
        [DataMember(Name = "Start")]
        public int Start { get; set; }
        /// <summary>
        /// 終了
        /// </summary>
        [DataMember(Name = "End")]
        public int End { get; set; }

        /// <summary>
        /// A range created with new starts with no division code and the span 0 to 0.
        /// </summary>
        public RangeData()
        {
            this.KB = null;
            this.Start = 0;
            this.End = 0;
        }
    }

    /// <summary>
    /// 日計表
    /// </summary>
    [DataContract]
    internal class MRDay
    {
        /// <summary>
        /// 日付
        /// </summary>
        [DataMember(Name = "Date")]
        public int Date { get; set; }
        /// <summary>
        /// AMPM区分
        /// </summary>
        [DataMember(Name = "AmPmKB")]
        public int midday { get; set; }
        /// <summary>
        /// 前日残
        /// </summary>
        [DataMember(Name = "Regi")]
        public long Regi { get; set; }
        /// <summary>
        /// 明細リスト
        /// </summary>
        [DataMember(Name = "DetailList")]
        public IEnumerable<DetailData> DetailList { get; set; }

        /// <summary>
        /// KomaModelへの変換
        /// </summary>
        /// <returns></returns>
        public KomaModel ToKomaModel()
        {
            // Date goes through the ToDateTime extension and Regi becomes the opening balance
            // Sum_Begin_OAS. AMPM is true only when midday is exactly 0, so 1 or any other
            // non-zero code gives false. Every converted model starts unlocked, is marked as
            // synced, and has an empty row collection that the loop below fills.
            KomaModel model = new KomaModel
            {
                Date = Date.ToDateTime(),
                AMPM = (midday == 0), // 日計表では AM = 0, PM = 1
                Lock = false,
                Sum_Begin_OAS = Regi,
                IsSynced = true,
                KomaMs = new ObservableCollection<KomaMsModel>()
            };

            // DetailList must be set before the call, because foreach over a null sequence throws
            // NullReferenceException. An empty list yields a model with no rows, and rows keep
            // their input order.
            foreach (var item in DetailList)
            {
                // Visitor is true only for PatientKB 1, so 0 and any other code both give false.
                // The five long amounts are converted by the ToDecimal extension, with deficit
                // feeding OversAndShorts and description feeding Notes.
                var kmsModel = new KomaMsModel
                {
                    ID = item.No,
                    Visitor = (item.PatientKB == 1), // 日計表では 受診者 = 1、予約者 = 0
                    Name = item.Name,
                    Insurance = item.Hoken.ToDecimal(),
                    Ownexpense = item.Zihi.ToDecimal(),
                    UncollectedInsurance = item.NotHoken.ToDecimal(),
                    UncollectedOwnexpense = item.NotZihi.ToDecimal(),
                    OversAndShorts = item.deficit.ToDecimal(),
                    Notes = item.description
                };
                // Each Add raises the collection's CollectionChanged event, but no handler can be
                // attached yet because the model has not left this method.
                model.KomaMs.Add(kmsModel);
            }

            // Each call builds a new model, so two calls give two independent models over the same
            // DetailData values.
            return model;
        }
    }

    /// <summary>
    /// 明細
    /// </summary>
    [DataContract]
    internal class DetailData
    {
        /// <summary>
        /// 予約番号
        /// </summary>
        [DataMember(Name = "No")]
        public int No { get; set; }
        /// <summary>
        /// 受診者・予約者
        /// </summary>
        [DataMember(Name = "PatientKB")]
        public int PatientKB { get; set; }
        /// <summary>
        /// 氏名
        /// </summary>
        [DataMember(Name = "Name")]
        public string Name { get; set; }
        /// <summary>
        /// 健保負担金
        /// </summary>
        [DataMember(Name = "Hoken")]
        public long Hoken { get; set; }
        /// <summary>
        /// 自費負担金
        /// </summary>
        [DataMember(Name = "Zihi")]
        public long Zihi { get; set; }
        /// <summary>
        /// 未収健保
        /// </summary>
        [DataMember(Name = "NotHoken")]
        public long NotHoken { get; set; }
        /// <summary>
        /// 未収自費
        /// </summary>
        [DataMember(Name = "NotZihi")]
        public long NotZihi { get; set; }
        /// <summary>
        /// 摘要
        /// </summary>
        [DataMember(Name = "Description")]
        public string description { get; set; }
        /// <summary>
        /// 過不足
        /// </summary>
        [DataMember(Name = "Deficit")]
        public long deficit { get; set; }
    }
}
