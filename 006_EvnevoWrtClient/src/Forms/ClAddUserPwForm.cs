/*
 * Runs the registration dialog: the serial number arrives through SerialKey and is shown
 * read-only, the user types a password, and OnOKBtn drives the whole flow. OnOKBtn copies the
 * fields back into properties, checks that a password was entered, authenticates through SRoleMgr,
 * and lets CheckError_Authentication turn the pipe-separated server reply into an ADDTYPE. A new
 * user is also checked with CheckSCloudUser, which can turn the case into an update. AddUser then
 * calls the matching registration method, and CheckError_AddUser maps its reply to a message. The
 * cloud ID, time-limit flag and version-up flag are shared state, updated along the way and left
 * in public properties once the dialog closes.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Security.Permissions;
using Evnevo.Wrt.Client.Mgr;
using Evnevo.Wrt.Client.SCloudS;
using Evnevo.Wrt.Client.Common;

using Evnevo.Wrt.Client.Properties;

using static Evnevo.CSAM.Common.CommonProc;
using AESEncrypt = Evnevo.CSAM.AESEncrypt;
using ClsCryption;

namespace Evnevo.Wrt.Client.Forms
{
    /// <summary>
    /// 新規利用者登録画面
    /// </summary>
    public partial class ClAddUserPwForm : Form
    {
        /// <summary>
        /// Cloudログイン・新規登録画面　コンストラクタ
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        public ClAddUserPwForm()
        {

            InitializeComponent();

            this.SerialKey = string.Empty;
            this.Password1 = string.Empty;
            this.Password2 = string.Empty;
            this.l_sCloudID = string.Empty;
            // Starts as AVAILABLE; CheckError_Authentication lowers it to FREELIMIT or PAYLIMIT
            // when the server reports an expired period.
            this.TimeLimitFlg = Def.TERMSTATUS.AVAILABLE;
        }

        /// <summary>シリアルナンバー</summary>
        public string SerialKey { get; set; } = string.Empty;

        /// <summary>入力パスワード</summary>
        public string Password1 { get; set; } = string.Empty;


        /// <summary>確認用パスワード</summary>
        public string Password2 { get; set; } = string.Empty;

        /// <summary>暗号化されたパスワード</summary>
        public string EncryptedPass
        {
            get
            {
                // Computed again on every read from the current Password1, so it only reflects the
                // typed password after ViewData(false) has copied the text box into Password1.
                return AESEncrypt.EncryptString(this.Password1, "PLACEHOLDER_ENCRYPTION_KEY");
            }
        }

        /// <summary>アプリケーションの起動トリガー</summary>
        public string MainSymbol { get; set; }


        /// <summary>アプリケーションのバージョン</summary>
        public string Version { get; set; }

        /// <summary>
        /// Backing field for SCloudID; the server calls in OnOKBtn and AddUser overwrite it through
        /// out and ref parameters, so after a successful OK it holds the ID the server returned.
        /// </summary>
        private string l_sCloudID = string.Empty;

        /// <summary>みんなの確定申告クラウドのクラウドID</summary>
        public string SCloudID
        {
            get { return this.l_sCloudID; }
            set { this.l_sCloudID = value; }
        }
        /// <summary>無料お試し期間フラグ・有料期間切れ注意フラグ</summary>
        public Def.TERMSTATUS TimeLimitFlg { get; set; }

        /// <summary>
        /// Becomes true only in OnOKBtn, when the server's user record carries a serial number that
        /// differs from the one entered; it is never reset.
        /// </summary>
        private bool _isNeedVerup = false;

        /// <summary>バージョンアップの要・不要</summary>
        public bool IsNeedVerUP => this._isNeedVerup;

        /// <summary>
        /// Registration kind: NONE (implicitly 0) means no registration call is made. ADDNEW,
        /// UPDATE and REREG are sent to SRoleMgr.AddUser as mode strings, while OTHERSVC goes to
        /// AddOtherSvcUser instead.
        /// </summary>
        private enum ADDTYPE
        {
            NONE,
            ADDNEW = 1,
            UPDATE,
            REREG,
            OTHERSVC,
        }
        /// <summary>
        /// ロード・処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClAddUserPwForm_Load(object sender, EventArgs e)
        {
            this.Text = "みんなの確定申告クラウド - 新規利用者登録";

            Bitmap bmp = new Bitmap(Resources.HintIconWhite);
            bmp.MakeTransparent();
            bmp.Dispose();
            toolTip1.ToolTipTitle = "";
            toolTip1.IsBalloon = true;

            // Pushes the caller-supplied SerialKey and Password1 into the text boxes; the serial
            // box is read-only, so the serial shown here is the one that gets registered.
            this.ViewData(true);
        }

        /// <summary>
        /// 「OK」ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnOKBtn(object sender, EventArgs e)
        {
            // Needed because F8 in the KeyDown handler calls this method directly and would
            // otherwise bypass a disabled button.
            if (!btnOK.Enabled)
            {
                return;
            }

            // Must run before validation and before EncryptedPass is read, because both work from
            // the properties rather than the text boxes.
            this.ViewData(false);

            //必須入力チェック
            string szErrMsg;
            MessageBoxIcon iconMessageBox;
            if (!this.CheckError_IsNecessary(out szErrMsg, out iconMessageBox))
            {
                MessageBox.Show(szErrMsg, this.Text, MessageBoxButtons.OK, iconMessageBox);
                return;
            }


            //認証実施
            SRoleMgr mgr = new SRoleMgr();
            string returnResult = string.Empty;
            ADDTYPE AddType;
            RegisterStruct user;
            // Set when CheckSCloudUser reports S003SC; it turns the case into an update and
            // suppresses the confirmation prompt.
            bool Is003 = false;

            try
            {
                string szToken;
                // A negative return means failure; the discarded outs and roleCheck, roleCode and
                // remainingdays are not used further. The reply text in returnResult is parsed
                // later.
                if (mgr.GetMinKakuUserStruct(this.SerialKey
                                          , ""
                                          , this.EncryptedPass
                                          , out _ 
                                          , out _ 
                                          , out szToken ,out bool roleCheck, out int roleCode, out int remainingdays,out returnResult, out RegisterStruct ruser) < 0)
                {
                    // A failure with no reply text gets a two-part reply, so
                    // CheckError_Authentication rejects it at its three-part check with the
                    // generic error message.
                    if (returnResult.Length == 0)
                    {
                        returnResult = "999|異常終了";
                    }
                }
                // The token replaces the stored cloud ID even when authentication failed, because
                // this runs regardless of the return value.
                if (this.l_sCloudID != szToken)
                {
                    this.l_sCloudID = szToken;
                }
                // An empty SerialKey in the returned record leaves the flag untouched.
                if (!string.IsNullOrEmpty(ruser.SerialKey) && this.SerialKey != ruser.SerialKey)
                {
                    this._isNeedVerup = true;
                }
            }
            catch (Exception exc)
            {
                returnResult = string.Format("アプリケーションエラーが発生しました。{0}", exc.Message);
                MessageBox.Show(returnResult, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //認証エラーチェック
            szErrMsg = returnResult;
            // A true result does not mean success. It means the flow continues, with AddType
            // deciding whether anything is registered; only a false result shows strRet and stops.
            if (!this.CheckError_Authentication(szErrMsg, out returnResult, out AddType, out iconMessageBox))
            {
                MessageBox.Show(returnResult, this.Text, MessageBoxButtons.OK, iconMessageBox);
                return;
            }
            ///サイバークラウドへ登録していないかチェックを行う
            ///ADDTYPE　ADDNEWの場合は実行する
            user = new RegisterStruct()
            {
                SerialKey = this.SerialKey,
                Password = this.EncryptedPass,
            };
            if (AddType == ADDTYPE.ADDNEW)
            {
                string szLinkSerialKey;
                // Also overwrites l_sCloudID through its out parameter, replacing the token stored
                // above.
                returnResult = mgr.CheckSCloudUser(user, out szLinkSerialKey, out l_sCloudID);
                string[] checkResult = returnResult.Split('|');
                if (!string.IsNullOrEmpty(returnResult))
                {
                    if (checkResult[0] == "NG")
                    {
                        // Any NG reply other than code S003SC aborts. For example,
                        // "NG|x|E:timeout" splits on ':' into two parts, so the message ends with
                        // "timeout"; otherwise the generic retry message is shown.
                        if (checkResult.Length < 3 || checkResult[2] != "S003SC")
                        {
                            var resultarray = returnResult.Split(':');
                            returnResult = (resultarray.Length == 2) ? string.Format("アプリケーションエラーが発生しました。{0}", resultarray[1]) : "アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。";
                            MessageBox.Show(returnResult, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    // S003SC converts the new registration into an update of the existing user,
                    // without asking the user to confirm.
                    if (checkResult.Length > 2 && checkResult[2] == "S003SC" && AddType != ADDTYPE.UPDATE) //②みんな独自の場合
                    {
                        AddType = ADDTYPE.UPDATE;
                        Is003 = true;
                    }
                }

            }
            // Only genuinely new, re-registered or cross-service users are asked to confirm;
            // UPDATE cases, including the S003SC promotion, go straight to registration.
            if (!Is003 && (AddType == ADDTYPE.ADDNEW || AddType == ADDTYPE.REREG || AddType == ADDTYPE.OTHERSVC))
            {
                if (MessageBox.Show("画面に入力した内容で新規に利用者を登録します。\r\nよろしいですか？\r\n\r\n登録する場合は「はい」を、新規利用者登録画面に戻る場合は「いいえ」を選択してください。"
                               , this.Text
                               , MessageBoxButtons.YesNo
                               , MessageBoxIcon.Question)
                               == DialogResult.No)
                {
                    return;
                }
            }


            // With NONE (for example after S000 or an expiry code) no registration call is made
            // and the flow goes directly to the completion message and log.
            if (AddType != ADDTYPE.NONE)
            {
                //登録実施（サイバーに登録不要の場合は更新を行う）
                if (!this.AddUser(user, AddType, out returnResult, out iconMessageBox))
                {
                    MessageBox.Show(returnResult, this.Text, MessageBoxButtons.OK, iconMessageBox);
                    return;
                }

                //登録エラーチェック
                if (!this.CheckError_AddUser(returnResult, AddType, out returnResult, out iconMessageBox))
                {
                    MessageBox.Show(returnResult, this.Text, MessageBoxButtons.OK, iconMessageBox);
                    return;
                }

            }//IF END AddType

            //登録実施完了
            MessageBox.Show("みんなの確定申告クラウドにご登録頂きありがとうございました。\r\n引き続き、みんなの確定申告クラウドを起動します。"
                             , "みんなの確定申告クラウド"
                             , MessageBoxButtons.OK
                             , MessageBoxIcon.Information);
            //ログ出力(みんなの確定申告クラウド - シリアル登録 : シリアルナンバーを登録しました。)
            CloudLog.Add(this.SerialKey, this.MainSymbol, "みんなの確定申告クラウド - シリアル登録 : シリアルナンバーを登録しました。");

            // For a form shown with ShowDialog, setting DialogResult closes it; the caller can
            // then read SCloudID, TimeLimitFlg and IsNeedVerUP.
            this.DialogResult = DialogResult.OK;

            return;
        }

        /// <summary>
        /// 認証エラーチェック
        /// </summary>
        /// <param name="szErrMsg">戻り値</param>
        /// <param name="strRet">メッセージ</param>
        /// <param name="iconMessageBox">アイコン</param>
        private bool CheckError_Authentication(string szErrMsg, out string strRet, out ADDTYPE AddType, out MessageBoxIcon iconMessageBox)
        {
            // Default reply for the success paths; the caller only displays strRet when false is
            // returned.
            strRet = "001|正常終了";

            AddType = ADDTYPE.NONE;

            iconMessageBox = MessageBoxIcon.Information;

            // Expects "STATUS|text|CODE", where CODE may carry a detail after ':', as in
            // "NG|msg|X:detail", which gives arrResultDetail ["X", "detail"].
            string[] arrResult = szErrMsg.Split('|');
            string[] arrResultDetail = arrResult.Length > 2 ? arrResult[2].Split(':') : null;

            // Any reply without exactly three parts, including the two-part reply made in OnOKBtn,
            // ends with the generic error and false.
            if (arrResult.Length != 3)
            {
                strRet = "アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。";
                iconMessageBox = MessageBoxIcon.Error;
                AddType = ADDTYPE.NONE;
                return false;
            }

            //正常終了
            if (arrResult[0] == "OK")
            {

                //正常終了
                if (arrResult[2] == "S000")
                {
                    AddType = ADDTYPE.NONE;
                    return true;
                }

                // An OK status with a code other than S000 builds an error message from the detail
                // part and returns false, so OnOKBtn shows it and stops.
                strRet = string.Format("アプリケーションエラーが発生しました。{0}", arrResultDetail.Length > 1 ? arrResultDetail[1] : string.Empty);
                iconMessageBox = MessageBoxIcon.Error;

                AddType = ADDTYPE.NONE;
                return false;
            }
            //異常終了
            else if (arrResult[0] == "NG")
            {
                //無効なシリアルナンバー
                if (arrResult[2] == "S001")//S001
                {
                    // These NG codes are not failures here; each selects the registration kind
                    // that OnOKBtn then carries out.
                    AddType = ADDTYPE.REREG;
                    return true;
                }
                //サイバークラウド側に利用者が登録されていない場合
                else if (arrResult[2] == "S001SC")
                {
                    AddType = ADDTYPE.ADDNEW;
                    return true;
                }

                //ログイン認証に失敗
                else if (arrResult[2] == "S002")
                {
                    strRet = "パスワードが無効です。\r\n正しいパスワードを入力してください。";
                    iconMessageBox = MessageBoxIcon.Warning;
                    this.txtSerial.Focus();

                    AddType = ADDTYPE.NONE;
                    return false;
                }

                //期限切れ検出（無料期間切れ）
                else if (arrResult[2] == "S005SC")
                {
                    // The expiry codes keep AddType at NONE (set at the top), so only TimeLimitFlg
                    // changes and registration is skipped.
                    this.TimeLimitFlg = Def.TERMSTATUS.FREELIMIT;
                    return true;
                }

                //期限切れ検出（年間利用料切れ）
                else if (arrResult[2] == "S006SC"
                      || arrResult[2] == "S011SC")
                {
                    this.TimeLimitFlg = Def.TERMSTATUS.PAYLIMIT;
                    return true;
                }
                //統計用シリアルナンバー
                else if (arrResult[2] == "S008SC")
                {
                    AddType = ADDTYPE.UPDATE;
                    return true;
                }
                //無効なみんな独自の旧製品シリアルナンバーが入力された場合
                else if (arrResult[2] == "S009SC")
                {
                    strRet = "ログイン認証に失敗しました。\r\n恐れ入りますが、弊社お問合せ窓口までご連絡ください。";
                    iconMessageBox = MessageBoxIcon.Warning;
                    // Sets a warning message and returns false, so OnOKBtn shows it and stops.
                    return false;
                }
                //他のサービスに登録のあるシリアルナンバーが入力された場合
                else if (arrResult[2] == "S016SC")
                {
                    AddType = ADDTYPE.OTHERSVC;
                    return true;
                }
                //公開期間外バージョンのシリアルナンバーが入力された場合(S017SC)
                else if (arrResult[2] == "S017SC")
                {
                    strRet = "最新バージョンの製品からみんなの確定申告クラウドをご利用ください。\r\n" +
                             "古いバージョンの製品からみんなの確定申告クラウドをご利用になりたい場合は、最新バージョンの製品のシリアルナンバーを使って、古いバージョンの製品のみんなの確定申告クラウドへログインしてください。";
                    iconMessageBox = MessageBoxIcon.Warning;
                    txtSerial.Focus();

                    AddType = ADDTYPE.NONE;
                    return false;
                }
                //他のエラー
                strRet = string.Format("アプリケーションエラーが発生しました。{0}", arrResultDetail.Length > 1 ? arrResultDetail[1] : string.Empty);
                iconMessageBox = MessageBoxIcon.Error;

                AddType = ADDTYPE.NONE;
                return false;
            }

            // A status that is neither OK nor NG is passed through as success with AddType NONE.
            return true;
        }

        /// <summary>
        /// 確定申告利用者の登録実施
        /// </summary>
        /// <param name="userinfo">利用者構造体</param>
        /// <param name="AddType"></param>
        /// <param name="strRet">メッセージ</param>
        /// <param name="iconMessageBox">アイコン</param>
        private bool AddUser(RegisterStruct userinfo, ADDTYPE AddType, out string strRet, out MessageBoxIcon iconMessageBox)
        {
            //返却値
            strRet = string.Empty;
            // シリアルナンバーの取得
            string l_sSerialNumber = this.txtSerial.Text;

            //返却値
            iconMessageBox = MessageBoxIcon.Information;
            // A fresh manager instance is used for the registration call, separate from the one
            // OnOKBtn used for authentication.
            SRoleMgr mgr = new SRoleMgr();

            try
            {
                // Inside the try so that any exception here also ends up as an error message and a
                // false result.
                l_sSerialNumber = l_sSerialNumber.Replace("-", "").ToLower();

                //引数生成
                string newmode = string.Empty;
                //利用者の新規登録or更新
                switch (AddType)
                {
                    // OTHERSVC has no mode string because it takes the separate AddOtherSvcUser
                    // path below.
                    case ADDTYPE.ADDNEW:

                        newmode = "新規";
                        break;

                    case ADDTYPE.UPDATE:

                        newmode = "更新";
                        break;

                    case ADDTYPE.REREG:

                        newmode = "再登録";
                        break;
                }

                //申告新規登録・再登録
                if (AddType == ADDTYPE.OTHERSVC)
                {
                    string szToken;
                    // The cloud ID is replaced through the out parameter; the returned token is
                    // not kept.
                    strRet = mgr.AddOtherSvcUser("SNE0100",
                                                 userinfo,
                                                 out l_sCloudID,
                                                 out szToken);
                }
                else
                {
                    // l_sCloudID goes by ref, so the current ID is sent and any value the server
                    // returns replaces it.
                    strRet = mgr.AddUser(14,
                                         userinfo,
                                         newmode,
                                         ref l_sCloudID);
                }
            }
            catch (Exception exc)
            {
                strRet = string.Format("アプリケーションエラーが発生しました。{0}", exc.Message);
                iconMessageBox = MessageBoxIcon.Error;
                return false;
            }
            // True only means no exception occurred; the server's reply in strRet is judged
            // afterwards by CheckError_AddUser.
            return true;
        }

        /// <summary>
        /// 必須入力チェック
        /// </summary>
        /// <param name="szErrMsg">エラーメッセージ</param>
        /// <param name="iconMessageBox">アイコン</param>
        private bool CheckError_IsNecessary(out string szErrMsg, out MessageBoxIcon iconMessageBox)
        {
            //返却値
            szErrMsg = string.Empty;
            // Only the password is required here; the serial number comes from the caller and is
            // not checked.
            iconMessageBox = MessageBoxIcon.Information;

            //パスワード必須チェック
            if (this.txtPass.Text.Trim().Length == 0)
            {
                // A password of only spaces counts as empty because the text is trimmed before its
                // length is checked.
                szErrMsg = "パスワードを入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;

                this.txtPass.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// 確定申告利用者の登録のエラーチェック
        /// </summary>
        /// <param name="szErrMsg">戻り値</param>
        /// <param name="typ">登録種別</param>
        /// <param name="strRet">メッセージ</param>
        /// <param name="iconMessageBox">アイコン</param>
        private bool CheckError_AddUser(string szErrMsg, ADDTYPE typ, out string strRet, out MessageBoxIcon iconMessageBox)
        {
            // An empty strRet with true lets OnOKBtn go on to the completion message.
            strRet = string.Empty;
            iconMessageBox = MessageBoxIcon.Information;

            //メッセージ合体
            string[] arrResult = szErrMsg.Split('|');

            //エラーない場合はスルー
            if (szErrMsg.Length == 0 || arrResult.Length == 0)
            {
                // An empty reply is treated as success.
                return true;
            }

            //正常終了
            if (arrResult[0] == "OK")
            {
                // Any OK status is accepted without looking at the code part.
                return true;
            }
            else if (arrResult.Length < 3)
            {
                strRet = "アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。";
                iconMessageBox = MessageBoxIcon.Error;
                return false;
            }
            //ロック解除キー無効（入力したロック解除キーが無効です。入力したロック解除キーを確認し、再度入力を行ってください。）
            else if (arrResult[2] == "S001")
            {
                strRet = "入力したシリアルナンバーは利用者登録できません。";
                iconMessageBox = MessageBoxIcon.Warning;
                this.txtSerial.Focus();

                return false;
            }
            //パスワード文字不正（全角文字が含まれています。パスワードは６文字以上の半角英数字記号で入力してください。）
            else if (arrResult[2] == "S002")
            {
                // For cross-service registration, S002 means the password did not match the one
                // set for the other service, so the message differs from the character-type one.
                strRet = typ == ADDTYPE.OTHERSVC
                       ? "他のサービスをご利用のお客様は他のサービスを登録する際に設定したパスワードを入力してください。"
                       : "全角文字が含まれています。パスワードは６文字以上の半角英数字記号で入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;
                this.txtPass.Focus();

                return false;
            }
            //パスワード文字数不正（パスワードの文字数が足りません。パスワードは６文字以上の半角英数字記号で入力してください。）
            else if (arrResult[2] == "S003")
            {
                strRet = "パスワードの文字数が足りません。パスワードは６文字以上の半角英数字記号で入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;
                this.txtPass.Focus();
                return false;
            }
            //パスワード不正（安全性の低いパスワードが入力されています。パスワードには記号を一文字以上含む、６文字以上の半角英数字を入力してください。
            //一緒にパスワードに使う記号は "!" "\" "%" "(" "@" がおすすめです。）
            else if (arrResult[2] == "S004" || arrResult[2] == "S005" || arrResult[2] == "S006")
            {
                strRet = "安全性の低いパスワードが入力されました。パスワードには記号を１文字以上含む、６文字以上の半角英数字を入力してください。" +
                        "\r\nパスワードに使う記号は ! \" % ( @ がおすすめです。";
                iconMessageBox = MessageBoxIcon.Warning;
                this.txtPass.Focus();
                return false;
            }
            //同一ロック解除キーに利用者重複（入力されたシリアルナンバーはすでに登録済みです。登録されている利用者情報を入力しログインを行ってください。）
            else if (arrResult[2] == "S007")
            {
                strRet = "入力されたシリアルナンバーはすでに登録済みです。\r\n登録されている利用者情報を入力しログインを行ってください。";
                iconMessageBox = MessageBoxIcon.Warning;
                this.txtSerial.Focus();

                return false;
            }
            // アプリケーションエラー発生時
            else if (arrResult[2] == "S901")
            {
                strRet = "アプリケーションエラーが発生しました。";
                iconMessageBox = MessageBoxIcon.Error;
                return false;
            }
            // みんなの確定申告クラウドをお使い頂いている他の方がシリアルを登録している（他のサービスへ登録している方の場合）
            else if (arrResult[2] == "S006SC")
            {
                strRet = "入力したパスワードが既に登録されている利用者と異なります。\r\n" +
                         "既に登録されている利用者を使用する場合は、登録時に設定したパスワードを入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;

                this.txtSerial.Focus();
                return false;
            }
            else
            {
                // Every unlisted code, including unknown ones, fails with the generic retry
                // message.
                strRet = "アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。";
                iconMessageBox = MessageBoxIcon.Error;
                this.txtSerial.Focus();

                return false;
            }

        }


        /// <summary>
        /// 「キャンセル」ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelBtn(object sender, EventArgs e)
        {
            // Closes the dialog; ClAddUserPwForm_FormClosing then logs the cancellation.
            this.DialogResult = DialogResult.Cancel;
        }

        private void txtSerial_Enter(object sender, EventArgs e)
        {
            this.txtSerial.SelectAll();
        }

        private void txtPass_Enter(object sender, EventArgs e)
        {
            this.txtPass.SelectAll();
        }

        /// <summary>
        /// 入力フォーム　キーダウン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClAddUserPwForm_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Tab, arrows and Return all move focus; Shift with any of them, or a plain Up,
                // moves backwards through the tab order.
                case Keys.Tab:
                case Keys.Down:
                case Keys.Up:
                case Keys.Return:
                    bool bBack = false;

                    if (e.Modifiers == Keys.Shift)
                    {
                        bBack = true;
                    }
                    else if (e.Modifiers == Keys.None && e.KeyCode == Keys.Up)
                    {
                        bBack = true;
                    }


                    // Return on a button is left unhandled so that the button itself processes it.
                    if (this.ActiveControl is Button && e.KeyCode == Keys.Return)
                    {
                        return;
                    }
                    this.SelectNextControl(this.ActiveControl, !bBack, true, true, true);
                    e.Handled = true;
                    break;

                case Keys.F8:
                    this.OnOKBtn(sender, new EventArgs());
                    e.Handled = true;
                    break;

                case Keys.Escape:
                    this.OnCancelBtn(sender, new EventArgs());
                    e.Handled = true;
                    break;
            }

        }

        private void chkViewPass_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkViewPass.Checked)
            {
                // '\0' turns masking off, so the password is shown as typed; unchecking restores
                // '*'.
                this.txtPass.PasswordChar = '\0';
            }
            else
            {
                this.txtPass.PasswordChar = '*';
            }
        }

        /// <summary>
        /// 画面表示データのセットアップ
        /// </summary>
        /// <param name="bDirect">データ保持オブジェクトから画面表示する場合、画面表示データを
        /// 操作し、オブジェクトに格納する場合はfalse</param> 
        private void ViewData(bool bDirect)
        {

            if (bDirect)
            {

                // The length guard keeps Substring(0, 4) in range; a serial such as "S000ABCD"
                // matches case-insensitively and is cleared before display.
                if (this.SerialKey.Length > 3)
                {
                    if (this.SerialKey.Substring(0, 4).ToLower() == "s000")
                    {
                        this.SerialKey = string.Empty;
                    }
                }

                this.txtSerial.Text = this.SerialKey;
                this.txtPass.Text = this.Password1;
            }
            else
            {
                //シリアルナンバーはハイフン除外
                this.SerialKey = this.txtSerial.Text.Replace("-", "");

                this.Password1 = this.txtPass.Text;

            }
        }

        /// <summary>
        /// フォームに設定したキーイベントのトラップ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {

            // Marking Tab and the arrows as input keys on the buttons routes them to the KeyDown
            // handler instead of the default dialog navigation, so all focus moves follow one set
            // of rules.
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up || e.KeyCode == Keys.Tab)
            {
                e.IsInputKey = true;
            }
            else
            {
                e.IsInputKey = false;
            }
        }

        private void lblFogetPass_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CallPassInfoPage();
        }

        /// <summary>
        /// みんなの確定申告のパスワードよくある質問ページを開く
        /// </summary>
        private void CallPassInfoPage()
        {
            // GetProfileString comes from the statically imported CommonProc; when it yields an
            // empty value nothing is opened, but the click is still logged.
            string surl = GetProfileString("FORGETPASS");

            if (!string.IsNullOrEmpty(surl))
            {
                // Opens the address with the system's default handler.
                Process.Start(surl);
            }

            //ログ出力(みんなの確定申告クラウド - シリアル登録 : パスワード忘れをクリックしました。)
            CloudLog.Add(this.SerialKey, this.MainSymbol, "みんなの確定申告クラウド - シリアル登録 : パスワード忘れをクリックしました。");
        }

        /// <summary>
        /// クラウド新規利用者登録フォーム　閉じる時のイベント処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClAddUserPwForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //メインから起動
            if (e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.None)
            {
                // Only a Cancel result is logged here; the OK path has already logged the
                // registration in OnOKBtn.
                if (this.DialogResult == DialogResult.Cancel)
                {
                    //ログ出力(みんなの確定申告クラウド - シリアル登録 : キャンセルしました。)
                    CloudLog.Add(this.SerialKey, this.MainSymbol, "みんなの確定申告クラウド - シリアル登録 : キャンセルしました。");
                }
            }

        }
    }
}
