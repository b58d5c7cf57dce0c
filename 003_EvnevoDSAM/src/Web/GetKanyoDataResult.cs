/*
 * Receives a Kanyo record in which every field travels as an encrypted string, and converts it
 * into an Entities.Kanyo. ToKanyo decrypts each field through
 * PassProtectExtension.DecryptStringAES and parses the numeric ones. It also splits the individual
 * number into two halves. Last, it blanks the registration-dependent fields when RegistryData
 * marks the record as unregistered.
 */
namespace Evnevo.DSAM.Web
{
    using Evnevo.DSAM.Constants;
    using System.Runtime.Serialization;

    [DataContract()]
    internal class GetKanyoDataResult : ResultBase
    {
        /// <summary>
        /// 関与先コード
        /// </summary>
        [DataMember(Name = "KnyCd")]
        public string KnyCd { get; set; }
        /// <summary>
        /// 関与先名
        /// </summary>
        [DataMember(Name = "KnyName")]
        public string KnyName { get; set; }
        /// <summary>
        /// 個人番号
        /// </summary>
        [DataMember(Name = "KshCode")]
        public string KshCode { get; set; }
        /// <summary>
        /// 個人名
        /// </summary>
        [DataMember(Name = "KshName")]
        public string KshName { get; set; }
        /// <summary>
        /// 法人区分
        /// </summary>
        [DataMember(Name = "HojinKojinKubun")]
        public string HojinKojinKubun { get; set; }
        /// <summary>
        /// 関と先マスタの決算日
        /// </summary>
        [DataMember(Name = "KimatsuDate")]
        public string KimatsuDate { get; set; }
        /// <summary>
        /// スキーマバージョン
        /// </summary>
        [DataMember(Name = "SchemaVersion")]
        public string SchemaVersion { get; set; }
        /// <summary>
        /// 備考
        /// </summary>
        [DataMember(Name = "Bikou")]
        public string Bikou { get; set; }
        /// <summary>
        /// 登録基礎データ
        /// </summary>
        [DataMember(Name = "RegistryData")]
        public string RegistryData { get; set; }
        /// <summary>
        /// タブ会計データ連携
        /// </summary>
        [DataMember(Name = "ZeroLinkData")]
        public string TabKaiLinkData { get; set; }
        /// <summary>
        /// タブ会計データ連携状態
        /// </summary>
        [DataMember(Name = "ZeroLinkStatus")]
        public string TabKaiLinkStatus { get; set; }
        /// <summary>
        /// タブ会計データ連携初回処理状態
        /// </summary>
        [DataMember(Name = "ZEROLinkFirst")]
        public string TabKaiLinkFirst { get; set; }
        /// <summary>
        /// タブ会計最終処理日付
        /// </summary>
        [DataMember(Name = "LastLinkDate")]
        public string TabKaiLastImportDate { get; set; }
        /// <summary>
        /// タブ会計最終処理時刻
        /// </summary>
        [DataMember(Name = "LastLinkTime")]
        public string TabKaiLastImportTime { get; set; }
        /// <summary>
        /// 登録事業区分(1:法人、2:個人、9:その他)
        /// </summary>
        [DataMember(Name = "MrType")]
        public string MrType { get; set; }
        /// <summary>
        /// 運用事業区分
        /// </summary>
        [DataMember(Name = "sbr_cd")]
        public string SbrCd { get; set; }
        /// <summary>
        /// ml種類
        /// </summary>
        [DataMember(Name = "MlType")]
        public string MlType { get; set; }

        /// <summary>
        /// 関与先情報モデルに変換します。
        /// </summary>
        public Evnevo.DSAM.Entities.Kanyo ToKanyo()
        {
            // Every value below is decrypted first. A decrypted field that is not a valid number
            // for its target type makes its Parse call throw, so one bad field fails the whole
            // conversion.
            var kanyo = new Evnevo.DSAM.Entities.Kanyo();
            kanyo.KnyCd = PassProtectExtension.DecryptStringAES(this.KnyCd);
            kanyo.KnyName = PassProtectExtension.DecryptStringAES(this.KnyName);

            kanyo.KshCode = PassProtectExtension.DecryptStringAES(this.KshCode);
            // Only a code containing "-" is split, and only at the first hyphen. "12-345" gives
            // halves 12 and 345, while "12-3-4" leaves "3-4" as the second part, which short.Parse
            // rejects. A code without a hyphen leaves both halves unassigned.
            if (!string.IsNullOrEmpty(kanyo.KshCode) && kanyo.KshCode.Contains("-"))
            {
                var kshCodes = kanyo.KshCode.Split(new string[] { "-" }, 2, System.StringSplitOptions.None);
                kanyo.KshCode1stHalf = short.Parse(kshCodes[0]);
                if (kshCodes.Length > 1)
                {
                    kanyo.KshCode2ndHalf = short.Parse(kshCodes[1]);
                }
            }

            kanyo.KshName = PassProtectExtension.DecryptStringAES(this.KshName);
            var hojinKojinKubun = PassProtectExtension.DecryptStringAES(this.HojinKojinKubun);
            // ToHojinKojinKbn maps the decrypted text to HojinKojinKbn. None is the value the
            // unregistered check below treats as empty.
            kanyo.HojinKojinKubun = hojinKojinKubun.ToHojinKojinKbn();
            kanyo.KimatsuDate = int.Parse(PassProtectExtension.DecryptStringAES(this.KimatsuDate));
            kanyo.SchemaVersion = PassProtectExtension.DecryptStringAES(this.SchemaVersion);
            kanyo.Bikou = PassProtectExtension.DecryptStringAES(this.Bikou);
            // RegistryData and the three link flags after it must each decrypt to a number from 0
            // to 255, since byte.Parse throws outside that range.
            kanyo.RegistryData = byte.Parse(PassProtectExtension.DecryptStringAES(this.RegistryData));
            kanyo.TabKaiLinkData = byte.Parse(PassProtectExtension.DecryptStringAES(this.TabKaiLinkData));
            kanyo.TabKaiLinkStatus = byte.Parse(PassProtectExtension.DecryptStringAES(this.TabKaiLinkStatus));
            kanyo.TabKaiLinkFirst = byte.Parse(PassProtectExtension.DecryptStringAES(this.TabKaiLinkFirst));
            // The link date and time are kept as separate ints, and -1 is what the unregistered
            // branch writes for both.
            kanyo.TabKaiLastImportDate = int.Parse(PassProtectExtension.DecryptStringAES(this.TabKaiLastImportDate));
            kanyo.TabKaiLastImportTime = int.Parse(PassProtectExtension.DecryptStringAES(this.TabKaiLastImportTime));
            kanyo.MrType = int.Parse(PassProtectExtension.DecryptStringAES(this.MrType));
            kanyo.SbrCd = int.Parse(PassProtectExtension.DecryptStringAES(this.SbrCd));
            kanyo.MlType = int.Parse(PassProtectExtension.DecryptStringAES(this.MlType));

            // 「未登録」の場合、「個人番号」「法人区分」「スキーマバージョン」の取得値をNULLを代入します
            if (kanyo.RegistryData == 1)
            {
                // Clearing happens only if at least one of these four fields carries a value. If
                // all four are already empty, the link fields stay as decrypted, even when they
                // are nonzero.
                if (!string.IsNullOrEmpty(kanyo.KshCode) || kanyo.HojinKojinKubun != Constants.HojinKojinKbn.None || !string.IsNullOrEmpty(kanyo.SchemaVersion) || kanyo.KimatsuDate != 0)
                {
                    // KshCode1stHalf and KshCode2ndHalf, set earlier from the code, are not reset
                    // here.
                    kanyo.KshCode = string.Empty;
                    kanyo.HojinKojinKubun = Constants.HojinKojinKbn.None;
                    kanyo.SchemaVersion = string.Empty;
                    kanyo.KimatsuDate = 0;

                    // The link data, status and first-run flags go back to 0, and the last import
                    // date and time go back to -1.
                    kanyo.TabKaiLinkData = 0;
                    kanyo.TabKaiLinkStatus = 0;
                    kanyo.TabKaiLinkFirst = 0;
                    kanyo.TabKaiLastImportDate = -1;
                    kanyo.TabKaiLastImportTime = -1;
                }
            }
            // A record whose RegistryData is not 1 is returned exactly as decrypted and parsed.
            return kanyo;
        }
    }
}
