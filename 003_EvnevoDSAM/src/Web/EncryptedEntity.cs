/*
 * Turns records received from the web service into the entity types the rest of the program uses.
 * Every field of these records arrives as an AES-encrypted string. Each Encrypted* class is the
 * data contract for one record kind. Its To* method decrypts each field through DecryptStringAES
 * and parses the plain text into the entity's numeric, enum, date or string value. The
 * Get*ListResult classes wrap a sequence of these records together with the error code and message
 * inherited from ResultBase, so a caller checks the result before converting each list item. A
 * field that fails to decrypt or parse throws, which aborts the conversion of that record.
 */
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Entities;
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Linq;

namespace Evnevo.DSAM.Web
{
    [DataContract()]
    internal class EncryptedExclusion
    {
        /// <summary>
        /// IsRequired makes deserialization fail when this member is absent. The unmarked members
        /// below are left null when absent, and ToExclusion then throws ArgumentNullException from
        /// DecryptStringAES for them.
        /// </summary>
        [DataMember(Name = "UniKCd", IsRequired = true)]
        public string UniKCd { get; set; }
        [DataMember(Name = "UniUCd", IsRequired = true)]
        public string UniUCd { get; set; }
        [DataMember(Name = "UniRCd", IsRequired = true)]
        public string UniRCd { get; set; }
        [DataMember(Name = "UserClassification")]
        public string UserClassification { get; set; }
        [DataMember(Name = "SyncMode")]
        public string SyncMode { get; set; }
        /// <summary>
        /// The wire name is StartTime, but the value holds a full date and time that ToExclusion
        /// reads with Convert.ToDateTime.
        /// </summary>
        [DataMember(Name = "StartTime")]
        public string StartDateTime { get; set; }
        [DataMember(Name = "UploadStatus")]
        public string UploadStatus { get; set; }
        [DataMember(Name = "PcName")]
        public string PcName { get; set; }

        /// <summary>
        /// Builds an Exclusion field by field. Besides the decrypted values, it derives
        /// StartDateNum and StartTimeNum from the parsed start time, so those two numbers always
        /// agree with StartDateTime.
        /// </summary>
        public Exclusion ToExclusion()
        {
            var exc = new Exclusion();

            // UniKCd is read as a 64-bit value and the other two keys as 32-bit values, so text
            // outside those ranges throws OverflowException and non-numeric text throws
            // FormatException.
            exc.UniKCd = long.Parse(this.UniKCd.DecryptStringAES());
            exc.UniUCd = int.Parse(this.UniUCd.DecryptStringAES());
            exc.UniRCd = int.Parse(this.UniRCd.DecryptStringAES());
            // Decrypted text is converted to the enum through ToUserClassification, and the sync
            // mode below is converted the same way through ToSyncMode.
            var decTustCls = this.UserClassification.DecryptStringAES();
            exc.UserClassification = decTustCls.ToUserClassification();
            var decSyncMode = this.SyncMode.DecryptStringAES();
            exc.SyncMode = decSyncMode.ToSyncMode();
            // A ja-JP culture with its calendar set to GregorianCalendar fixes how the decrypted
            // date text is parsed, so the year is read as a Gregorian year whatever the current
            // culture of the process is.
            var jpCulture = new CultureInfo("ja-JP", true);
            jpCulture.DateTimeFormat.Calendar = new GregorianCalendar();
            exc.StartDateTime = Convert.ToDateTime(this.StartDateTime.DecryptStringAES(), jpCulture);
            // Packs the date as yyyymmdd in one integer: month 3 and day 5 contribute 305 on top
            // of the year times 10000.
            exc.StartDateNum = exc.StartDateTime.Year * 10000 + exc.StartDateTime.Month * 100 + exc.StartDateTime.Day;
            // Packs the time as hhmmss in the same way, so 14:07:09 becomes 140709. Date and time
            // are kept as two separate numbers.
            exc.StartTimeNum = exc.StartDateTime.Hour * 10000 + exc.StartDateTime.Minute * 100 + exc.StartDateTime.Second;
            // byte.Parse accepts only 0 to 255, so larger or negative text throws
            // OverflowException.
            exc.UploadStatus = byte.Parse(this.UploadStatus.DecryptStringAES());
            exc.PcName = this.PcName.DecryptStringAES();

            return exc;
        }
    }

    [DataContract]
    internal class EncryptedGroup
    {
        [DataMember(Name = "UniGrpCd", IsRequired = true)]
        public string UniGrpCd { get; set; }
        [DataMember(Name = "GroupCode")]
        public string GroupCode { get; set; }
        [DataMember(Name = "GroupName")]
        public string GroupName { get; set; }

        /// <summary>
        /// Decrypts the three fields. Both codes must decrypt to integer text, while GroupName is
        /// kept as text.
        /// </summary>
        public Group ToGroup()
        {
            return new Group()
            {
                UniGrpCd = int.Parse(this.UniGrpCd.DecryptStringAES()),
                GroupCode = int.Parse(this.GroupCode.DecryptStringAES()),
                GroupName = this.GroupName.DecryptStringAES()
            };
        }
    }

    [DataContract()]
    internal class EncryptedKanyo
    {
        [DataMember(Name = "UniKCd", IsRequired = true)]
        public string UniKCd { get; set; }
        [DataMember(Name = "KnyCd")]
        public string KnyCd { get; set; }
        [DataMember(Name = "KnyName")]
        public string KnyName { get; set; }
        [DataMember(Name = "KshCode")]
        public string KshCode { get; set; }
        [DataMember(Name = "KshName")]
        public string KshName { get; set; }
        [DataMember(Name = "HojinKojinKubun")]
        public string HojinKojinKubun { get; set; }
        [DataMember(Name = "KimatsuDate")]
        public string KimatsuDate { get; set; }
        [DataMember(Name = "SchemaVersion")]
        public string SchemaVersion { get; set; }
        [DataMember(Name = "Bikou")]
        public string Bikou { get; set; }
        [DataMember(Name = "RegistryData")]
        public string RegistryData { get; set; }
        /// <summary>
        /// These wire names differ from the property names: ZeroLinkData, ZeroLinkStatus,
        /// ZEROLinkFirst, LastLinkDate and LastLinkTime are bound to the TabKai* properties. Each
        /// name, including its casing, must match what the sender writes.
        /// </summary>
        [DataMember(Name = "ZeroLinkData")]
        public string TabKaiLinkData { get; set; }
        [DataMember(Name = "ZeroLinkStatus")]
        public string TabKaiLinkStatus { get; set; }
        [DataMember(Name = "ZEROLinkFirst")]
        public string TabKaiLinkFirst { get; set; }
        [DataMember(Name = "LastLinkDate")]
        public string TabKaiLastImportDate { get; set; }
        [DataMember(Name = "LastLinkTime")]
        public string TabKaiLastImportTime { get; set; }
        [DataMember(Name = "MrType")]
        public string MrType { get; set; }

        /// <summary>
        /// Decrypts and parses every field and splits KshCode into two short halves when it
        /// contains a hyphen. When RegistryData is 1, it then blanks KshCode, HojinKojinKubun,
        /// SchemaVersion and KimatsuDate together with the TabKai link state.
        /// </summary>
        public Kanyo ToKanyo()
        {
            var kanyo = new Kanyo();

            kanyo.UniKCd = long.Parse(this.UniKCd.DecryptStringAES());
            kanyo.KnyCd = this.KnyCd.DecryptStringAES();
            kanyo.KnyName = this.KnyName.DecryptStringAES();

            kanyo.KshCode = this.KshCode.DecryptStringAES();

            // Only a code containing a hyphen is split, so a code without one leaves
            // KshCode1stHalf and KshCode2ndHalf as the new Kanyo set them.
            if (!string.IsNullOrEmpty(kanyo.KshCode) && kanyo.KshCode.Contains("-"))
            {
                // The split is limited to two parts, so "12-34" gives 12 and 34. Both parts must
                // parse as short, so an empty part, as in "12-", throws FormatException.
                var kshCodes = kanyo.KshCode.Split(new string[] { "-" }, 2, StringSplitOptions.None);
                kanyo.KshCode1stHalf = short.Parse(kshCodes[0]);
                if (kshCodes.Length > 1) { kanyo.KshCode2ndHalf = short.Parse(kshCodes[1]); }
            }
 
            kanyo.KshName = this.KshName.DecryptStringAES();

            var decHojinKojinKbn = this.HojinKojinKubun.DecryptStringAES();
            kanyo.HojinKojinKubun = decHojinKojinKbn.ToHojinKojinKbn();

            // The registry check below treats a KimatsuDate of 0 as empty, provided KshCode and
            // SchemaVersion are also empty and HojinKojinKubun is None.
            kanyo.KimatsuDate = int.Parse(this.KimatsuDate.DecryptStringAES());
            kanyo.SchemaVersion = this.SchemaVersion.DecryptStringAES();
            kanyo.Bikou = this.Bikou.DecryptStringAES(); // 備考
            kanyo.RegistryData = byte.Parse(this.RegistryData.DecryptStringAES()); // 登記簿データ

            kanyo.TabKaiLinkData = byte.Parse(this.TabKaiLinkData.DecryptStringAES()); // 税務データ
            kanyo.TabKaiLinkStatus = byte.Parse(this.TabKaiLinkStatus.DecryptStringAES()); // 税務リンクステータス
            kanyo.TabKaiLinkFirst = byte.Parse(this.TabKaiLinkFirst.DecryptStringAES()); // 税務リンク初回
            kanyo.TabKaiLastImportDate = int.Parse(this.TabKaiLastImportDate.DecryptStringAES()); // 税務最終取込年月日
            kanyo.TabKaiLastImportTime = int.Parse(this.TabKaiLastImportTime.DecryptStringAES()); // 税務最終取込時間
            kanyo.MrType = int.Parse(this.MrType.DecryptStringAES());

            // 登記簿データフラグが1のとき、他社ソフトチェイン情報を無効（空）にする。
            if (kanyo.RegistryData == 1)
            {
                // When the four fields are already empty, the method returns here, so the TabKai
                // link fields keep their decrypted values instead of being reset.
                if (string.IsNullOrEmpty(kanyo.KshCode)
                    && kanyo.HojinKojinKubun == HojinKojinKbn.None // 空
                    && string.IsNullOrEmpty(kanyo.SchemaVersion)
                    && kanyo.KimatsuDate == 0)
                {
                    // すでに空なのでそのまま返す。
                    return kanyo;
                }

                // Clears the same four fields tested above. KshName, KshCode1stHalf and
                // KshCode2ndHalf are not touched, so the halves still hold what was split from the
                // decrypted code.
                kanyo.KshCode = string.Empty;
                kanyo.HojinKojinKubun = HojinKojinKbn.None;
                kanyo.SchemaVersion = string.Empty;
                kanyo.KimatsuDate = 0;

                // 税務リンク情報も無効
                kanyo.TabKaiLinkData = 0;
                kanyo.TabKaiLinkStatus = 0;
                kanyo.TabKaiLinkFirst = 0;
                // Import date and time are reset to -1, while the other link fields are reset to
                // 0.
                kanyo.TabKaiLastImportDate = -1;
                kanyo.TabKaiLastImportTime = -1;
            }

            return kanyo;
        }

    }

    [DataContract]
    internal class EncryptedKanyoUser
    {
        [DataMember(Name = "UniRCd", IsRequired = true)]
        public string UniRCd { get; set; }
        [DataMember(Name = "RyshId")]
        public string RyshId { get; set; }
        [DataMember(Name = "RyshName")]
        public string RyshName { get; set; }

        /// <summary>
        /// Decrypts the three fields. Only UniRCd is converted to a number, so RyshId and RyshName
        /// stay as their decrypted text.
        /// </summary>
        public KanyoUser ToKanyoUser()
        {
            return new KanyoUser()
            {
                UniRCd = int.Parse(this.UniRCd.DecryptStringAES()),
                RyshId = this.RyshId.DecryptStringAES(),
                RyshName = this.RyshName.DecryptStringAES()
            };
        }
    }

    [DataContract()]
    internal class EncryptedTanto
    {
        [DataMember(Name = "UniUCd", IsRequired = true)]
        public string UniUCd { get; set; }
        [DataMember(Name = "UniKCd", IsRequired = true)]
        public string UniKCd { get; set; }

        /// <summary>
        /// Both keys are required members. UniKCd is read as long and UniUCd as int, as in the
        /// other records that carry these keys.
        /// </summary>
        public Tanto ToTanto()
        {
            return new Tanto()
            {
                UniUCd = int.Parse(this.UniUCd.DecryptStringAES()),
                UniKCd = long.Parse(this.UniKCd.DecryptStringAES())
            };
        }
    }

    [DataContract]
    internal class EncryptedUser
    {
        [DataMember(Name = "UniUCd", IsRequired = true)]
        public string UniUCd { get; set; }
        [DataMember(Name = "UserId")]
        public string UserId { get; set; }
        [DataMember(Name = "UserName")]
        public string UserName { get; set; }
        [DataMember(Name = "UniGrpCd")]
        public string UniGrpCd { get; set; }

        /// <summary>
        /// UniGrpCd is not a required member, yet it is always decrypted and parsed here, so a
        /// record without it throws ArgumentNullException.
        /// </summary>
        public User ToUser()
        {
            return new User()
            {
                UniUCd = int.Parse(this.UniUCd.DecryptStringAES()),
                UserId = this.UserId.DecryptStringAES(),
                UserName = this.UserName.DecryptStringAES(),
                UniGrpCd = int.Parse(this.UniGrpCd.DecryptStringAES())
            };
        }
    }

    /// <summary>
    /// Each Get*List result pairs one encrypted record list with the decrypted ErrCode and
    /// ErrMessage from ResultBase. The list stays null when the member is absent from the response,
    /// and ForEachIfSucceeded returns without iterating in that case.
    /// </summary>
    [DataContract]
    internal class GetExclusionListResult : ResultBase
    {
        [DataMember(Name = "ExclusionList")]
        public System.Collections.Generic.IEnumerable<EncryptedExclusion> ExclusionList { get; set; }
    }

    [DataContract]
    internal class GetGroupListResult : ResultBase
    {
        [DataMember(Name = "GroupList")]
        public System.Collections.Generic.IEnumerable<EncryptedGroup> GroupList { get; set; }
    }

    [DataContract]
    internal class GetKanyoListResult : ResultBase
    {
        [DataMember(Name = "KanyoList")]
        public System.Collections.Generic.IEnumerable<EncryptedKanyo> KanyoList { get; set; }
    }

    [DataContract]
    internal class GetKanyoUserListResult : ResultBase
    {
        [DataMember(Name = "KanyoUserList")]
        public System.Collections.Generic.IEnumerable<EncryptedKanyoUser> KanyoUserList { get; set; }
    }    

    [DataContract]
    internal class GetTantoListResult : ResultBase
    {
        [DataMember(Name = "TantoList")]
        public System.Collections.Generic.IEnumerable<EncryptedTanto> TantoList { get; set; }
    }

    [DataContract]
    internal class GetUserListResult : ResultBase
    {
        [DataMember(Name = "UserList")]
        public System.Collections.Generic.IEnumerable<EncryptedUser> UserList { get; set; }
    }
}
