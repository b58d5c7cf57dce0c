/*
 * Defines the JSON data contracts for the file share service: FssDownloadParam is the request body
 * for a download, and FssGetFileListData is one entry of a returned file list. Each class pairs a
 * public property marked IgnoreDataMember with a private DataMember property that carries the wire
 * name and forwards to it, so only the private members are serialized. String members pass through
 * ConvertUtil.ToString in both directions, while int and long members are copied unchanged.
 */
using Evnevo.DSAM.Utilities;

namespace Evnevo.DSAM.Web.FileShareService {
    /// <summary>
    /// ファイルダウンロード 送信パラメータ
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    internal class FssDownloadParam {
        /// <summary>
        /// ログイン契約Ｃ 送信
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "KikCd")]
        private string KikCdDataMember {
            // The serializer reads this getter when the request is written, so the value sent is
            // KikCd after ConvertUtil.ToString.
            get {
                return ConvertUtil.ToString(this.KikCd);
            }
            // The serializer uses this setter when a payload is read into this type, and it writes
            // through to the public property.
            set {
                this.KikCd = ConvertUtil.ToString(value);
            }
        }
        /// <summary>
        /// ユーザーＩＤ 送信
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "UserId")]
        private string UserIdDataMember {
            get {
                return ConvertUtil.ToString(this.UserId);
            }
            set {
                this.UserId = ConvertUtil.ToString(value);
            }
        }
        /// <summary>
        /// パスワード 送信
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Password")]
        private string PasswordDataMember {
            get {
                return ConvertUtil.ToString(this.Password);
            }
            set {
                this.Password = ConvertUtil.ToString(value);
            }
        }
        /// <summary>
        /// ユーザー区分 送信
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "UserClassification")]
        private int UserClassificationDataMember {
            // Value types need no conversion, so the int is passed through as is.
            get {
                return this.UserClassification;
            }
            set {
                this.UserClassification = value;
            }
        }
        /// <summary>
        /// 所属契約Ｃ 送信
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "UniKCd")]
        private long UniKCdDataMember {
            // UniKCd is serialized as a long, so the constructor default of -1 is sent unless a
            // caller assigns another value.
            get {
                return this.UniKCd;
            }
            set {
                this.UniKCd = value;
            }
        }
        /// <summary>
        /// ファイルＩＤ 送信
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "ExpFileId")]
        private string ExpFileIdDataMember {
            // ExpFileId is sent under the wire name ExpFileId, using the same string conversion as
            // KikCd.
            get {
                return ConvertUtil.ToString(this.ExpFileId);
            }
            set {
                this.ExpFileId = ConvertUtil.ToString(value);
            }
        }
        /// <summary>
        /// ログイン契約Ｃ 送信
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public string KikCd { get; set; }
        /// <summary>
        /// ユーザーＩＤ 送信
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public string UserId { get; set; }
        /// <summary>
        /// パスワード 送信
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public string Password { get; set; }
        /// <summary>
        /// ユーザー区分 送信
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int UserClassification { get; set; }
        /// <summary>
        /// 所属契約Ｃ 送信
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public long UniKCd { get; set; }
        /// <summary>
        /// ファイルＩＤ 送信
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public string ExpFileId { get; set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FssDownloadParam() {
            // The constructor sets every member explicitly; the strings start as null and
            // UserClassification as 0, which match the language defaults.
            this.KikCd = null;
            this.UserId = null;
            this.Password = null;
            this.UserClassification = 0;
            // Only UniKCd starts at -1 instead of its default of 0, so a request built without
            // assigning it carries -1 on the wire.
            this.UniKCd = -1;
            this.ExpFileId = null;
        }
    }

    /// <summary>
    /// ファイル一覧 返却データ（1件）
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    internal class FssGetFileListData {
        /// <summary>
        /// ファイルＩＤ 受信
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Id")]
        private string IdDataMember {
            // Each returned entry fills its public properties through these setters as the
            // response is deserialized; the wire name Id maps to the public Id.
            get {
                return ConvertUtil.ToString(this.Id);
            }
            set {
                this.Id = ConvertUtil.ToString(value);
            }
        }
        /// <summary>
        /// ファイル名 受信
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Name")]
        private string NameDataMember {
            // Name is stored after ConvertUtil.ToString, like every string member of this class.
            get {
                return ConvertUtil.ToString(this.Name);
            }
            set {
                this.Name = ConvertUtil.ToString(value);
            }
        }
        /// <summary>
        /// メモ 受信
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Memo")]
        private string MemoDataMember {
            get {
                return ConvertUtil.ToString(this.Memo);
            }
            set {
                this.Memo = ConvertUtil.ToString(value);
            }
        }
        /// <summary>
        /// 更新日 受信
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "UpdateDate")]
        private int UpdateDateDataMember {
            // UpdateDate and UpdateTime arrive as plain integers and are stored without conversion
            // or range checks.
            get {
                return this.UpdateDate;
            }
            set {
                this.UpdateDate = value;
            }
        }
        /// <summary>
        /// 更新時刻 受信
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "UpdateTime")]
        private int UpdateTimeDataMember {
            // This class has no constructor, so any member absent from the response keeps its
            // default: null for strings and 0 for the integers.
            get {
                return this.UpdateTime;
            }
            set {
                this.UpdateTime = value;
            }
        }
        /// <summary>
        /// ファイルＩＤ 受信
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public string Id { get; set; }
        /// <summary>
        /// ファイル名 受信
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public string Name { get; set; }
        /// <summary>
        /// メモ 受信
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public string Memo { get; set; }
        /// <summary>
        /// 更新日 受信
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int UpdateDate { get; set; }
        /// <summary>
        /// 更新時刻 受信
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int UpdateTime { get; set; }
    }
}
