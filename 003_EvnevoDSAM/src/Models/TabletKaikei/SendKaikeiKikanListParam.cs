/*
 * Carries the parameters for sending period-total data: a period code, user credentials and
 * classification, a UniKCd value and a list of AccKaikeiKikan items. The scalar values travel as
 * strings through private DataMember wrappers that convert with ConvertUtil. The list is
 * serialized directly under KaiList with no wrapper, so it stays null when that element is absent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evnevo.DSAM.Utilities;

namespace Evnevo.DSAM.Models.TabletKaikei
{
    /// <summary>
    /// タブレット会計戻しデータ連携用期間計データ送信汎用パラメータ
    /// </summary>
    [DataContractAttribute]
    public class SendKaikeiKikanListParam
    {
        /// <summary>
        /// 会計期間コード（D/S:0 非D/S:事務所選択初期値対応）
        /// </summary>
        [DataMember(Name="KikCd")]
        private string KikCdDataMember
        {
            get => ConvertUtil.ToString(KikCd);
            // These setters use a block body rather than an expression body, but they convert
            // exactly as the other models do.
            set { KikCd = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int KikCd { get; set; }

        /// <summary>
        /// ユーザーID（暗号化解除不要） 
        /// </summary>
        [DataMember(Name = "UserId")]
        private string UserIdDataMember
        {
            get => ConvertUtil.ToString(UserId);
            // UserId and Password only pass through ConvertUtil.ToString; this class applies no
            // other transformation to them, whereas TabKaiApiAccessResult encrypts its Result
            // text.
            set { UserId = ConvertUtil.ToString(value); }
        }
        [IgnoreDataMember]
        public string UserId { get; set; }

        /// <summary>
        /// パスワード（暗号化解除不要） 
        /// </summary>
        [DataMember(Name = "Password")]
        private string PasswordDataMember
        {
            get => ConvertUtil.ToString(Password);
            set { Password = ConvertUtil.ToString(value); }
        }
        [IgnoreDataMember]
        public string Password { get; set; }

        /// <summary>
        /// ユーザー区分（0：業務ユーザー、9：管理ユーザー 6：カードユーザー） 
        /// </summary>
        [DataMember(Name = "UserClassification")]
        private string UserClassificationDataMember
        {
            get => ConvertUtil.ToString(UserClassification);
            // The comment above lists 0, 9 and 6, but nothing here rejects other integers, so any
            // parsed value is kept as is.
            set { UserClassification = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int UserClassification { get; set; }

        /// <summary>
        /// 名寄コード（D/S:0 非D/S:契約コード設定値）
        /// </summary>
        [DataMember(Name = "UniKCd")]
        private string UniKCdDataMember
        {
            get => ConvertUtil.ToString(UniKCd);
            set { UniKCd = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int UniKCd { get; set; }


        /// <summary>
        /// 会計期間リスト
        /// </summary>
        [DataMember(Name = "KaiList")]
        public List<AccKaikeiKikan> KaikeiKikanList { get; set; }
    }
}
