/*
 * Request body for the DownloadList calls. Each public property is marked IgnoreDataMember and has
 * a private DataMember twin that sets the JSON name, so the wire format comes only from the twins.
 * Only Token goes through ToStringExt; NendoId and the lists pass through as they are, null
 * included. NendoUuid describes one entry of the NendoUuids list.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Evnevo.VCAM.Web.Param
{
    using VCAM.Extensions;

    [DataContract]
    class DownloadListParam
    {
        [DataMember(Name = "Token")]
        private string TokenDataMember
        {
            // Token is passed through ToStringExt in both directions, unlike NendoId below.
            get { return this.Token.ToStringExt(); }
            set { this.Token = value.ToStringExt(); }
        }

        [DataMember(Name = "UniKCd")]
        private long UniKCdDataMember
        {
            get { return this.UniKCd; }
            set { this.UniKCd = value; }
        }

        [DataMember(Name = "Pattern")]
        private int PatternDataMember
        {
            get { return this.Pattern; }
            set { this.Pattern = value; }
        }

        [DataMember(Name = "NendoId")]
        private string NendoIdDataMember
        {
            // No ToStringExt here, so a null NendoId is handed to the serializer as null.
            get { return this.NendoId; }
            set { this.NendoId = value; }
        }

        [DataMember(Name = "Uuids")]
        private List<string> UuidsDataMember
        {
            // The list is handed over by reference, so changes a caller makes to Uuids after
            // setting it show in the serialized request.
            get { return this.Uuids; }
            set { this.Uuids = value; }
        }

        [DataMember(Name = "NendoUuids")]
        private List<NendoUuid> NendoUuidsDataMember
        {
            get { return this.NendoUuids; }
            set { this.NendoUuids = value; }
        }

        [DataMember(Name = "KakunoFlag")]
        private int KakunoFlagDataMember
        {
            get { return this.KakunoFlag; }
            set { this.KakunoFlag = value; }
        }

        [DataMember(Name = "SecondCall")]
        private int SecondCallDataMember
        {
            get { return this.SecondCall; }
            set { this.SecondCall = value; }
        }

        [DataMember(Name = "MaxGetFileData")]
        private int MaxGetFileDataDataMember
        {
            get { return this.MaxGetFileData; }
            set { this.MaxGetFileData = value; }
        }


        [IgnoreDataMember]
        public string Token { get; set; }

        [IgnoreDataMember]
        public long UniKCd { get; set; }

        [IgnoreDataMember]
        public int Pattern { get; set; }

        [IgnoreDataMember]
        public string NendoId { get; set; }

        [IgnoreDataMember]
        public List<string> Uuids { get; set; }

        [IgnoreDataMember]
        public List<NendoUuid> NendoUuids { get; set; }

        [IgnoreDataMember]
        public int KakunoFlag { get; set; }

        [IgnoreDataMember]
        public int SecondCall { get; set; }

        [IgnoreDataMember]
        public int MaxGetFileData { get; set; }


        /// <summary>
        /// UniKCd starts at -1 and the lists start null; callers set the fields a given request
        /// needs before sending.
        /// </summary>
        public DownloadListParam()
        {
            this.Token = null;
            this.UniKCd = -1;
            this.Uuids = null;
            this.Pattern = 0;
            this.NendoId = null;
            this.NendoUuids = null;
            this.KakunoFlag = 0;
            this.SecondCall = 0;
            this.MaxGetFileData = 0;
        }
    }

    /// <summary>
    /// ‰’—v‚PFŠOŒˆ‘®«€–Ú‚ğ•t‰Á‚µ‚½‘‚´•\€ƒf[ƒ^ƒ_ƒEƒ“ƒ[ƒhPATTERN
    /// </summary>
    public class NendoUuid
    {
        public string NendoId { get; set; } //” “x

        public string Uuid { get; set; } //UUID

        /// <summary>
        /// Nullable, so a missing number can be told apart from zero.
        /// </summary>
        public int? SiwakeSerNo { get; set; } //Ú„ SerNo


        /// <summary>
        /// Strings start empty rather than null, and SiwakeSerNo starts null.
        /// </summary>
        public NendoUuid()
        {
            this.NendoId = string.Empty;
            this.Uuid = string.Empty;
            this.SiwakeSerNo = null;
        }
    }
}
