/*
 * Holds one client record's codes, names, fiscal settings and tablet-link flags. Its only logic is
 * TabKaiRenkeiStatus, a read-only status derived from three byte flags.
 */
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Constants.TabletKaikei;

namespace Evnevo.DSAM.Entities
{
    internal class Kanyo
    {
        public long UniKCd { get; set; }
        public string KnyCd { get; set; }
        public string KnyName { get; set; }
        public string KshCode { get; set; }

        /// <summary>
        /// 税場ｺｰﾄﾞの上位3桁
        /// </summary>
        public short KshCode1stHalf { get; set; }

        /// <summary>
        /// 税場ｺｰﾄﾞの下位2桁
        /// </summary>
        public short KshCode2ndHalf { get; set; }

        public string KshName { get; set; }
        public HojinKojinKbn HojinKojinKubun { get; set; }
        public int KimatsuDate { get; set; }
        public string SchemaVersion { get; set; }
        public string Bikou { get;
            set; }
        public byte RegistryData { get; set; }
        public byte TabKaiLinkData { get; set; }
        public byte TabKaiLinkStatus { get; set; }
        public byte TabKaiLinkFirst { get; set; }
        public int TabKaiLastImportDate { get; set; }
        public int TabKaiLastImportTime { get; set; }
        /// <summary>
        /// Computed on every read from the three flags, which are tested in a fixed order; the
        /// first flag found at zero decides the result, and any nonzero byte counts as set. For
        /// example, with TabKaiLinkData 1, TabKaiLinkStatus 0 and TabKaiLinkFirst 0 the result is
        /// Preparation1, because TabKaiLinkStatus is tested before TabKaiLinkFirst. FirstLinkDone
        /// is returned only when all three flags are nonzero.
        /// </summary>
        public TabKaiRenkeiStatus TabKaiRenkeiStatus
        {
            get
            {
                if (this.TabKaiLinkData == 0) return TabKaiRenkeiStatus.None;
                if (this.TabKaiLinkStatus == 0) return TabKaiRenkeiStatus.Preparation1;
                if (this.TabKaiLinkFirst == 0) return TabKaiRenkeiStatus.Preparation2;
                return TabKaiRenkeiStatus.FirstLinkDone;
            }
        }
        public int MrType { get; set; }
        public int SbrCd { get; set; }
        public int MlType { get;set; }
    }
}
