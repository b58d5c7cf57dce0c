/*
 * Defines the data contracts for the file-share list call. FssRestReturn holds the reply: an error
 * code, an error message and result text. It also has two local properties, StatusCode and
 * ErrorCodeUpdateManualy, which are never serialized. FssGetFileListParam is the request body.
 * Unlike the TabletKaikei models, some of its twin properties keep their native types: errCode is
 * an int, UserClassification an int and UniKCd a long, so these travel as numbers, while KikCd,
 * UserId and Password travel as text. FssGetFileListResult is a plain List of FssGetFileListData
 * with pass-through constructors and no data-contract attribute.
 */
using Evnevo.DSAM.Utilities;
using System.Collections.Generic;
using System.IO.Compression;

namespace Evnevo.DSAM.Web.FileShareService {
    /// <summary>
    /// FSSグループオーナー一覧を取得・返却パラメータ用クラス
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    internal class FssRestReturn {
        /// <summary>
        /// REST受信エラーコード 受信 ※REST受信処理では使用しません
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "errCode")]
        private int ErrCodeDataMember {
            get {
                // errCode is copied through as an int with no string conversion, unlike every
                // other member of these contracts.
                return this.ErrCode;
            }
            set {
                this.ErrCode = value;
            }
        }
        /// <summary>
        /// REST受信エラーメッセージ 受信 ※REST受信処理では使用しません
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "errMessage")]
        private string ErrMessageDataMember {
            get {
                return ConvertUtil.ToString(this.ErrMessage);
            }
            set {
                // The message passes through ConvertUtil.ToString on the way in, the same as
                // Result.
                this.ErrMessage = ConvertUtil.ToString(value);
            }
        }
        /// <summary>
        /// 結果データ 受信
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "result")]
        private string ResultDataMember {
            get {
                return ConvertUtil.ToString(this.Result);
            }
            set {
                // Result is kept as raw text; this class does not parse any structure inside it.
                this.Result = ConvertUtil.ToString(value);
            }
        }
        /// <summary>
        /// REST受信エラーコード 受信 ※REST受信処理では使用しません
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int ErrCode { get; set; }
        /// <summary>
        /// REST受信エラーメッセージ 受信 ※REST受信処理では使用しません
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public string ErrMessage { get; set; }
        /// <summary>
        /// 結果データ 受信
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public string Result { get; set; }
        /// <summary>
        /// ステータスコード n/a
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int StatusCode { get; set; }
        /// <summary>
        /// エラーコード手動更新フラグ n/a
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public bool ErrorCodeUpdateManualy { get; set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FssRestReturn() {
            // Data contract deserialization creates objects without running constructors, so the
            // -1 and null defaults apply only to instances built with new.
            this.ErrCode = -1;
            this.ErrMessage = null;
            this.Result = null;

            // StatusCode is IgnoreDataMember, so it keeps -1 until code outside this class sets
            // it.
            this.StatusCode = -1;
            // ErrorCodeUpdateManualy is also excluded from the wire and starts out false.
            this.ErrorCodeUpdateManualy = false;
        }
    }

    /// <summary>
    /// ファイル一覧 送信パラメータ
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    internal class FssGetFileListParam {
        /// <summary>
        /// ログイン契約Ｃ 送信
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "KikCd")]
        private string KikCdDataMember {
            get {
                return ConvertUtil.ToString(this.KikCd);
            }
            set {
                // KikCd is a string property here, not an int as in the TabletKaikei requests, so
                // its value is sent exactly as set.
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
            get {
                // No conversion happens here, so UserClassification is written as a number rather
                // than as quoted text.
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
            get {
                // UniKCd is a long on the wire, and an unset value goes out as -1.
                return this.UniKCd;
            }
            set {
                this.UniKCd = value;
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
        /// コンストラクタ
        /// </summary>
        public FssGetFileListParam() {
            // The text fields start as null, so an unset field is serialized from whatever
            // ConvertUtil.ToString returns for null.
            this.KikCd = null;
            this.UserId = null;
            this.Password = null;
            // UserClassification starts at 0, while UniKCd below starts at -1, so the two unset
            // defaults differ.
            this.UserClassification = 0;
            this.UniKCd = -1;
        }
    }

    /// <summary>
    /// ファイル一覧 返却パラメータ
    /// </summary>
    internal class FssGetFileListResult : List<FssGetFileListData> {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FssGetFileListResult() : base() { }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FssGetFileListResult(IEnumerable<FssGetFileListData> collection) : base(collection) { }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FssGetFileListResult(int capacity) : base(capacity) { }
    }
}
