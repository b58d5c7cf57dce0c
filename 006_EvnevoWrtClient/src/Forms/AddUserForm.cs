/*
 * Collects a licence serial and a password, checks the typed password and e-mail, authenticates
 * the serial and encrypted password through SRoleMgr, and then adds, updates, re-registers or
 * links the user. Load fills the read-only fields from GetUserInfo and copies the properties into
 * the boxes with ViewData(true). OnOKBtn copies the boxes back with ViewData(false) and runs
 * CheckError_IsNecessary. It then calls GetMinKakuUserStruct, maps the "status|field|code" reply
 * to an ADDTYPE in CheckError_Authentication, looks up existing users for new adds, and calls
 * AddUser followed by CheckError_AddUser. l_sCloudID is shared along this path, and every failure
 * shows a message box and leaves the dialog open.
 */
using System;
using Evnevo.Wrt.Client.SCloudS;
using Evnevo.Wrt.Client.DCloudS;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Text;
using System.Net.Mail;
using Evnevo.Wrt.Client.Mgr;
using Evnevo.Wrt.Client.Common;
using Evnevo.Wrt.Client.Properties;
using CommonProc = Evnevo.CSAM.Common.CommonProc;
using ClsCryption;
using System.Drawing;

namespace Evnevo.Wrt.Client.Forms
{
    public partial class AddUserForm : Form
    {
        #region メンバフィールド

        /// <summary>
        /// Backing field of SCloudID. The authentication reply overwrites it first, and
        /// CheckSCloudUser, AddUser and AddOtherSvcUser then write into it through out or ref, so
        /// its last value is the one left after OK.
        /// </summary>
        string l_sCloudID;
        /// <summary>
        /// Set to true only in OnOKBtn, when the record returned by authentication carries a
        /// non-empty serial different from SerialKey. It never goes back to false within one
        /// dialog.
        /// </summary>
        bool _isNeedVerup = false;

        #endregion

        #region ビュープロパティ

        /// <summary>
        /// プロパティ SerialKey
        /// </summary>
        public string SerialKey
        { get; set; }

        /// <summary>
        /// プロパティ Password1
        /// </summary>
        public string Password1
        { get; set; }

        /// <summary>
        /// プロパティ Password2
        /// </summary>
        public string Password2
        { get; set; }

        /// <summary>
        /// プロパティ EncryptedPass
        /// </summary>
        public string EncryptedPass
        {
            get
            {
                // Encrypted again on every read from the current Password1, so the authentication
                // call and the registration record both use the trimmed text last copied in by
                // ViewData(false).
                return Evnevo.CSAM.AESEncrypt.EncryptString(this.Password1, "<ENCRYPTION_PASSPHRASE>");
            }
        }

        /// <summary>
        /// プロパティ MainSymbol
        /// </summary>
        public string MainSymbol
        { get; set; }

        /// <summary>
        /// プロパティ プログラムバージョン
        /// </summary>
        public string Version
        { get; set; }

        /// <summary>
        /// プロパティ SCloudID
        /// </summary>
        public string SCloudID
        {
            get
            {
                return l_sCloudID;
            }
            set
            {
                l_sCloudID = value;
            }
        }

        /// <summary>
        /// プロパティ TimeLimitFlg
        /// </summary>
        public Common.Def.TERMSTATUS TimeLimitFlg
        { get; set; }

        /// <summary>
        /// Read-only view of _isNeedVerup for the code that shows this dialog, so it can be checked
        /// after the dialog closes.
        /// </summary>
        public bool IsNeedVerUP
        {
            get { return _isNeedVerup; }
        }

        #endregion

        #region 利用者登録用定数

        /// <summary>
        /// 利用者登録種別
        /// </summary>
        enum ADDTYPE
        {
            /// <summary>
            /// OnOKBtn skips the add call entirely for NONE and goes straight to the success
            /// message.
            /// </summary>
            NONE = 0,   // なし / 見つからなかった
            /// <summary>
            /// Chosen for the NG code S001SC; only this type triggers the CheckSCloudUser lookup
            /// before adding.
            /// </summary>
            ADDNEW,     // 新規利用者追加
            /// <summary>
            /// Chosen for S008SC, or when the lookup finds S003SC; an update is never preceded by
            /// the Yes/No confirmation.
            /// </summary>
            UPDATE,     // 更新
            /// <summary>
            /// Chosen for the NG code S001 and sent to SRoleMgr.AddUser with its own type label.
            /// </summary>
            REREG,   // 再登録
            /// <summary>
            /// Chosen for S016SC; AddUser sends this type to AddOtherSvcUser instead of
            /// SRoleMgr.AddUser.
            /// </summary>
            OTHERSVC    //他サービス情報登録
        }

        #endregion

        #region Constractor/Destractor

        /// <summary>
        /// Constructor（デフォルトコンストラクター）
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Unrestricted = true)]
        public AddUserForm()
        {
            InitializeComponent();

            // ビュープロパティの初期化
            SerialKey = string.Empty;
            // Starting from empty strings keeps ViewData(true) and EncryptedPass working on
            // strings even when the caller sets nothing but SerialKey.
            Password1 = string.Empty;
            Password2 = string.Empty;
            SCloudID = string.Empty;
            // CheckError_Authentication changes this to FREELIMIT or PAYLIMIT for the term codes;
            // otherwise it stays AVAILABLE.
            TimeLimitFlg = Common.Def.TERMSTATUS.AVAILABLE;
        }

        #endregion

        #region クラウド新規利用者登録フォーム イベント処理

        /// <summary>
        /// クラウド新規利用者登録フォーム(Form) Load イベント処理
        /// </summary>
        private void ClAddUserForm_Load(object sender, EventArgs e)
        {
            // Replaces the blank designer title; the same text is the caption of every message box
            // and the prefix of both log entries.
            this.Text = "みんなの確定申告クラウド - 新規利用者登録";

            // One transparent copy of the hint icon is shared by all three hint picture boxes,
            // which anchor the balloon tooltips set below.
            Bitmap bmpResource = Resources.HintIconWhite;
            Bitmap bmpOpenClose = new Bitmap(bmpResource);
            bmpResource.Dispose();
            bmpOpenClose.MakeTransparent();
            this.Disposed += (s, ev) => bmpOpenClose.Dispose();

            pctPassword1.Image = bmpOpenClose;
            pctMail.Image = bmpOpenClose;
            pctPassword2.Image = bmpOpenClose;

            toolTip1.ToolTipTitle = "";
            toolTip1.IsBalloon = true;

            toolTip1.SetToolTip(pctPassword1, "パスワードは英字、数字、記号を全て含めた文字列を入力してください。\n" +
                "最低６文字が必要です。（例：P@ssw0rd など）\n" +
                "パスワードに使う記号は ! \" % ( @ がおすすめです。\n\n" +
                "なお、大文字と小文字は区別されます。"
                );
            toolTip1.SetToolTip(pctPassword2, "確認のため、パスワードに入力した内容を再度入力してください。\n" +
                "パスワードは忘れないようご注意ください。"
                );

            toolTip1.SetToolTip(pctMail, "メールアドレスを半角英数字記号で入力してください。\n" +
                "(例)taro@mail.example"
                );

            // SerialKey must already be set by the caller at this point. When GetUserInfo returns
            // false, name, phone and mail keep their empty designer values.
            RegisterStruct uRegStruct = new RegisterStruct();
            SRoleMgr roleMgr = new SRoleMgr();
            string strRet;
            if (roleMgr.GetUserInfo(SerialKey, out uRegStruct, out strRet))
            {
                // The company is the fallback when the name is null or empty. For example,
                // UserName "" with UserCompany "X" shows "X", and both null shows "".
                this.txtName.Text = uRegStruct.UserName?.Length > 0 ? uRegStruct.UserName : (uRegStruct.UserCompany ?? "");
                this.txtTel.Text = uRegStruct.Tel;
                this.txtMail.Text = uRegStruct.EMail;
            }

            // Copies the properties into the serial and password boxes; a serial starting with
            // "s000" in any letter case is blanked first.
            ViewData(true);
        }
 
        /// <summary>
        /// クラウド新規利用者登録フォーム OKボタンイベント
        /// </summary>
        public void OnOKBtn(object sender, System.EventArgs e)
        {
            // 2重起動防止処理
            if (!this.btnOK.Enabled)
            {
                return;
            }

            // 利用者情報を取得する
            ViewData(false);

            // 必須項目の未入力チェック
            string szErrMsg = string.Empty;
            MessageBoxIcon iconMessageBox;
            // Validation reads the text boxes directly, not the properties just filled, and stops
            // at the first failed rule.
            if (!CheckError_IsNecessary(out szErrMsg, out iconMessageBox))
            {
                MessageBox.Show(szErrMsg, this.Text, MessageBoxButtons.OK, iconMessageBox);
                return;
            }

            // This instance serves authentication and the new-user lookup; AddUser creates its
            // own.
            SRoleMgr cSrm = new SRoleMgr();
            string strRet = string.Empty;
            try
            {
                bool isEmbed;
                string fileName;
                string cloudID;
                bool isKanakoExists;
                int kanakoCount;
                int jimushoKojinCount;
                RegisterStruct registerStruct;
                // 認証処理
                if (cSrm.GetMinKakuUserStruct(SerialKey, "", EncryptedPass,
                    out isEmbed, out fileName, out cloudID, out isKanakoExists, out kanakoCount, out jimushoKojinCount, out strRet, out registerStruct) < 0 && strRet.Length == 0)
                {
                    // A negative result with no message becomes "999|…". It has only two '|'
                    // fields, so CheckError_Authentication rejects it with the generic
                    // application-error message.
                    strRet = "999|異常終了";
                }
                // Adopts whatever cloud ID authentication returned, even an empty one, before any
                // add call can overwrite it.
                if (this.l_sCloudID != cloudID)
                {
                    this.l_sCloudID = cloudID;
                }
                // The server record's serial is compared with the dash-stripped SerialKey; a
                // differing non-empty serial marks a version upgrade as needed.
                if (!string.IsNullOrEmpty(registerStruct.SerialKey) && SerialKey != registerStruct.SerialKey)
                {
                    this._isNeedVerup = true;
                }
            }
            catch (Exception ex1)
            {
                // Any exception from authentication is shown with its message and leaves the
                // dialog open for another try.
                strRet = string.Format("アプリケーションエラーが発生しました。{0}", ex1.Message);
                MessageBox.Show(strRet, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // 認証エラーチェック
            ADDTYPE AddType;

            // The raw reply moves to szErrMsg because strRet is reused as the out message of the
            // check.
            szErrMsg = strRet;
            if (!CheckError_Authentication(szErrMsg, out strRet, out AddType, out iconMessageBox))
            {
                MessageBox.Show(strRet, this.Text, MessageBoxButtons.OK, iconMessageBox);
                return;
            }

            // SCloudSに当リクエストのユーザー情報を登録
            RegisterStruct userinfo = new RegisterStruct();
            // The record combines the dash-stripped serial, the encrypted password and the trimmed
            // name, phone and mail. Name and phone come from the read-only boxes filled at load.
            userinfo.SerialKey = SerialKey;
            userinfo.Password = EncryptedPass;
            userinfo.UserName = txtName.Text.Trim();
            userinfo.Tel = txtTel.Text.Trim();
            userinfo.EMail = txtMail.Text.Trim();

            bool bCheckError = false;
            if (AddType == ADDTYPE.ADDNEW)
            {
                // SCloudSの利用者情報検索
                string szPassword;
                // Runs only for ADDNEW, to learn whether the serial already has a user; the
                // returned password is not used further here.
                strRet = cSrm.CheckSCloudUser(userinfo, out szPassword, out l_sCloudID);

                // The reply is split on '|'. The first field is the status and the third is the
                // code, as in the authentication reply.
                var apiResult = strRet.Split('|');

                // An empty reply means nothing was found, and AddType stays ADDNEW.
                if (!string.IsNullOrEmpty(strRet))
                {
                    if (apiResult[0] == "NG")
                    {
                        // An NG reply aborts unless it has a third field equal to S003SC.
                        if (apiResult.Length < 3 ||apiResult[2] != "S003SC")
                        {
                            var arrmsg = strRet.Split(':');
                            // Detail is shown only when the reply holds exactly one ':'. For
                            // example, "NG|x|E1:timeout" splits into two parts and shows
                            // "timeout"; with no colon the retry-later text is shown.
                            strRet = (arrmsg.Length == 2) ? $"アプリケーションエラーが発生しました。{arrmsg[1]}" : "アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。";
                            MessageBox.Show(strRet, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                    }

                    //同じ会社のサービスを利用中
                    if (apiResult.Length > 2 && apiResult[2] == "S003SC" && AddType != ADDTYPE.UPDATE)
                    {
                        // S003SC turns the add into an update, and bCheckError suppresses the
                        // confirmation prompt below.
                        AddType = ADDTYPE.UPDATE;
                        bCheckError = true;
                    }
                }
            }

            // New, re-registration and other-service adds ask Yes/No first; answering No returns
            // to the form with nothing registered.
            if (((!bCheckError)&&(AddType == ADDTYPE.ADDNEW || AddType == ADDTYPE.REREG || AddType == ADDTYPE.OTHERSVC)) &&
                    MessageBox.Show("画面に入力した内容で新規に利用者を登録します。\r\n" +
                        "よろしいですか？\r\n\r\n" +
                        "登録する場合は「はい」を、" +
                        "新規利用者登録画面に戻る場合は「いいえ」を選択してください。",
                        this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            // NONE, as set for S000 or the term-limit codes, skips the add and goes straight to
            // the success message.
            if (AddType != ADDTYPE.NONE)
            {
                // AddUser returns false only when the call throws; a server-side refusal comes
                // back as true with the reply in strRet.
                if (!AddUser(userinfo, AddType, out strRet, out iconMessageBox))
                {
                    MessageBox.Show(strRet, this.Text, MessageBoxButtons.OK, iconMessageBox);
                    return;
                }

                // 利用者追加処理のエラーチェック
                szErrMsg = strRet;
                // The add reply is read here, and each refusal keeps the dialog open with focus on
                // the related box.
                if (!CheckError_AddUser(szErrMsg, AddType, out strRet, out iconMessageBox))
                {
                    MessageBox.Show(strRet, this.Text, MessageBoxButtons.OK, iconMessageBox);
                    return;
                }
            }

            // Shown before logging and setting DialogResult.OK, which closes the modal dialog.
            MessageBox.Show("みんなの確定申告クラウドにご登録頂きありがとうございました。\r\n引き続き、みんなの確定申告クラウドを起動します。",
                "みんなの確定申告クラウド", MessageBoxButtons.OK, MessageBoxIcon.Information);

            //利用者登録完了ログ
            CloudLog.Add(SerialKey, MainSymbol, this.Text + " : " + "利用者を登録しました。");

            //OKボタン処理
            DialogResult = DialogResult.OK;
            return;
        }

        /// <summary>
        /// クラウド新規利用者登録フォーム OKボタンイベント時処理
        /// </summary>
        /// <param name="szErrMsg">入力値チェック処理の結果</param>
        /// <param name="strRet">メッセージ内容</param>
        /// <param name="AddType">新規利用者追加種別</param>
        /// <param name="iconMessageBox">MessageBoxに表示するマーク</param>
        /// <returns>true:正常 / false:異常</returns>
        private bool CheckError_Authentication( string szErrMsg, out string strRet, out ADDTYPE AddType, out MessageBoxIcon iconMessageBox )
        {
            // Defaults for the accepted cases. The caller shows strRet only when this returns
            // false.
            strRet = "001|正常終了";
            AddType = ADDTYPE.NONE;
            iconMessageBox = MessageBoxIcon.Information;

            // A well-formed reply has exactly three '|' fields; the code field may carry
            // ":detail", which is split into szSplitMsg.
            string[] szSplitCode = szErrMsg.Split('|');

            //KanaCode"999"はメッセージのメンテが出来ないので、MsgCodeの部分を分離して対応する
            string[] szSplitMsg = (szSplitCode.Length > 2) ? szSplitCode[2].Split(':') : null;
            // Any other field count is refused. For example, "999|異常終了" has two fields and ends
            // here.
            if (szSplitCode.Length != 3)
            {
                strRet = "アプリケーションエラーが発生しました。\r\n" + "しばらく経ってから再度実行してください。";
                iconMessageBox = MessageBoxIcon.Hand;
                AddType = ADDTYPE.NONE;

                //認証エラー
                return false;
            }
            if (szSplitCode[0] == "OK")
            {
                // S000 means the user is already registered and usable, so no add is needed.
                if (szSplitCode[2] == "S000")
                {
                    //認証成功(正常:新規利用者登録完了)
                    AddType = ADDTYPE.NONE;

                    //新規利用者登録へ
                    return true;
                }
                else //失敗
                {
                    strRet = string.Format("アプリケーションエラーが発生しました。{0}", szSplitMsg.Length > 1 ? szSplitMsg[1] : "");
                    iconMessageBox = MessageBoxIcon.Hand;
                    AddType = ADDTYPE.NONE;

                    //利用者情報が取得できない
                    return false;
                }
            }
            else if (szSplitCode[0] == "NG")
            {
                // S001 leads to re-registration.
                if (szSplitCode[2] == "S001")//利用者無し
                {
                    //再登録
                    AddType = ADDTYPE.REREG;                    
                    return true;
                }
                else if (szSplitCode[2] == "S001SC")
                {
                    //新規
                    AddType = ADDTYPE.ADDNEW;                    
                    return true;
                }
                else if (szSplitCode[2] == "S002")//認証失敗
                {
                    // A wrong password is refused here; focus goes to the serial box.
                    strRet = "パスワードが無効です。\r\n" +
                             "正しいパスワードを入力してください。";
                    iconMessageBox = MessageBoxIcon.Warning;
                    txtSerial.Focus();
                    AddType = ADDTYPE.NONE;

                    //認証エラー
                    return false;
                }
                else if (szSplitCode[2] == "S005SC")//無料試用期間終了
                {
                    // The free-trial term has ended. AddType stays NONE, so OnOKBtn shows success
                    // without an add call, and the caller can read TimeLimitFlg.
                    TimeLimitFlg = Common.Def.TERMSTATUS.FREELIMIT;

                    //新規利用者登録へ
                    return true;
                }
                else if (szSplitCode[2] == "S006SC" || szSplitCode[2] == "S011SC")//ライセンス期間終了
                {
                    // S006SC and S011SC both mark the paid term as ended, again with AddType NONE.
                    TimeLimitFlg = Common.Def.TERMSTATUS.PAYLIMIT;

                    //新規利用者登録へ
                    return true;
                }
                else if (szSplitCode[2] == "S008SC")//利用者情報は存在するが、Clの利用情報がない。更新に。
                {
                    // The user exists but lacks this service's record, so it is handled as an
                    // update.
                    AddType = ADDTYPE.UPDATE;                    
                    return true;
                }
                else if (szSplitCode[2] == "S009SC")
                {
                    // This sets a warning text and returns false with AddType NONE, so the caller
                    // shows strRet and the dialog stays open.
                    strRet = "ログイン認証に失敗しました。\r\n" +
                             "恐れ入りますが、弊社お問合せ窓口までご連絡ください。";
                    iconMessageBox = MessageBoxIcon.Warning;
                    return false;
                }
                else if (szSplitCode[2] == "S016SC")
                {
                    // S016SC routes to the other-service linking call.
                    AddType = ADDTYPE.OTHERSVC;
                    return true;
                }
                else if (szSplitCode[2] == "S017SC")
                {
                    // S017SC refuses the login and asks for the newest product's serial; focus
                    // goes to the serial box.
                    strRet = "最新バージョンの製品からみんなの確定申告クラウドをご利用ください。\r\n" +
                             "古いバージョンの製品からみんなの確定申告クラウドをご利用になりたい場合は、" +
                             "最新バージョンの製品のシリアルナンバーを使って、" +
                             "古いバージョンの製品のみんなの確定申告クラウドへログインしてください。";
                    iconMessageBox = MessageBoxIcon.Warning;
                    txtSerial.Focus();
                    AddType = ADDTYPE.NONE;

                    return false;
                }
                else//認証エラー
                {
                    strRet = string.Format("アプリケーションエラーが発生しました。{0}", szSplitMsg.Length > 1 ? szSplitMsg[1] : "");
                    iconMessageBox = MessageBoxIcon.Hand;
                    AddType = ADDTYPE.NONE;

                    //認証エラー
                    return false;
                }
            }
            //新規利用者登録へ
            return true;
        }

        /// <summary>
        /// クラウド利用者追加インターフェース AddUser
        /// クラウド利用者を追加する。
        /// </summary>
        /// <param name="userinfo">ユーザー構造体</param>
        /// <param name="AddType">新規追加か更新用</param>
        /// <param name="strRet">メッセージ内容</param>
        /// <param name="iconMessageBox">MessageBoxに表示するマーク</param>
        /// <returns>戻り値：true=正常 / false=異常</returns>
        private bool AddUser(RegisterStruct userinfo, ADDTYPE AddType, out string strRet, out MessageBoxIcon iconMessageBox)
        {
            strRet = string.Empty;
            string chkS = txtSerial.Text;
            iconMessageBox = MessageBoxIcon.Information;

            SRoleMgr cSrm = new SRoleMgr();
            try
            {
                //認証文字列経由でシリアル番号とパスワードを取得し、戻す。
                chkS = chkS.Replace("-", "");
                chkS = chkS.ToLower();

                // Label sent to SRoleMgr.AddUser. It stays empty for OTHERSVC, which takes the
                // other call, and for NONE, which OnOKBtn never passes in.
                string type = string.Empty;
                switch (AddType)
                {
                    case ADDTYPE.ADDNEW:
                        type = "新規";
                        break;
                    case ADDTYPE.UPDATE:
                        type = "更新";
                        break;
                    case ADDTYPE.REREG:
                        type = "再登録";
                        break;
                    default:
                        break;
                }

                if(AddType == ADDTYPE.OTHERSVC)
                {
                    string LocalUsrFolderPath;
                    // Links the user under a fixed service code; the returned local folder path is
                    // dropped.
                    strRet = cSrm.AddOtherSvcUser("SNE0100", userinfo, out l_sCloudID, out LocalUsrFolderPath);
                }
                else
                {
                    // l_sCloudID goes in by ref, so an ID from authentication or the lookup
                    // reaches the call and may be replaced by it.
                    strRet = cSrm.AddUser(14, userinfo, type, ref l_sCloudID);
                }
            }
            catch (Exception ex1)
            {
                // Only exceptions are treated as failure here; the caller then shows this text
                // without running CheckError_AddUser.
                strRet = string.Format("アプリケーションエラーが発生しました。{0}", ex1.Message);
                iconMessageBox = MessageBoxIcon.Hand;

                //エラー
                return false;
            }

            //正常
            return true;
        }

        /// <summary>
        /// クラウド新規利用者登録フォーム OKボタンイベント時処理
        /// 必須項目の未入力チェック
        /// </summary>
        /// <param name="szErrMsg">入力値チェック処理の結果</param>
        /// <param name="iconMessageBox">MessageBoxに表示するマーク</param>
        /// <returns>true:正常 / false:異常</returns>
        private bool CheckError_IsNecessary(out string szErrMsg, out MessageBoxIcon iconMessageBox)
        {
            // Checks run in a fixed order, and the first failure sets the message and icon, moves
            // focus to the box to fix and returns.
            szErrMsg = string.Empty;
            iconMessageBox = MessageBoxIcon.Information;

            //シリアルナンバー
            if (txtSerial.Text.Replace("-", "").Trim().Length == 0)
            {
                szErrMsg = "シリアルナンバーを入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;
                txtSerial.Focus();
                return false;
            }

            //全体共通部分のS000は入力不可能
            if (txtSerial.Text.Trim().Length > 3 && txtSerial.Text.Trim().Substring(0, 4).ToLower() == "s000")
            {
                // The check uses the raw text, dashes kept. For example, "S000-…" lowercases its
                // first four characters to "s000" and is refused.
                szErrMsg = "入力したシリアルナンバーは利用者登録できません。";
                iconMessageBox = MessageBoxIcon.Warning;
                return false;
            }

            // The first three characters, lowercased, must appear in Def.ListSerial; text of three
            // characters or fewer skips the first check, and text of two or fewer skips this one
            // too.
            if (txtSerial.Text.Trim().Length > 2 && Def.ListSerial.Exists(element => element == txtSerial.Text.Trim().Substring(0, 3).ToLower()) == false)
            {
                szErrMsg = "入力したシリアルナンバーは利用者登録できません。";
                iconMessageBox = MessageBoxIcon.Warning;
                txtSerial.Focus();
                return false;
            }

            //パスワード
            if (txtPass.Text.Trim().Length == 0)
            {
                szErrMsg = "パスワードを入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;
                txtPass.Focus();
                return false;
            }

            //全角文字チェック
            System.Text.Encoding enc = System.Text.Encoding.GetEncoding("Shift_JiS");
            // In Shift_JIS a single-byte character counts one byte, so equal counts mean no
            // double-byte characters. For example, "abc@12" gives 6 and 6, while a full-width
            // letter adds an extra byte and fails.
            if (txtPass.Text.Trim().Length != enc.GetByteCount(txtPass.Text.Trim()))
            {
                szErrMsg = "全角文字が含まれています。パスワードは６文字以上の半角英数字記号で入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;
                txtPass.Focus();
                return false;
            }

            //パスワードの文字数チェック
            if (txtPass.Text.Trim().Length < 6)
            {
                // Length is taken after trimming; for example, " ab1@ " trims to four characters
                // and is refused.
                szErrMsg = "パスワードの文字数が足りません。パスワードは６文字以上の半角英数字記号で入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;
                txtPass.Focus();
                return false;
            }

            //パスワードに使用できない文字が含まれていないかチェック
            if (txtPass.Text.Contains(" ") || txtPass.Text.Contains("\t"))
            {
                // A space or tab anywhere, even at the ends, is refused here; the icon stays at
                // its Information default.
                szErrMsg = "パスワードは６文字以上の半角英数字記号で入力してください。";
                txtPass.Focus();
                return false;
            }

            // These five symbols are refused outright, matching the note shown on the form.
            if (txtPass.Text.Contains("/")
                || txtPass.Text.Contains("\\")
                || txtPass.Text.Contains("#")
                || txtPass.Text.Contains("?")
                || txtPass.Text.Contains("&"))
            {
                szErrMsg = "入力したパスワードに使用できない記号が含まれています。\r\n" +
                    "パスワードに「/、\\、#、?、&」の記号は使用できません。";
                iconMessageBox = MessageBoxIcon.Warning;
                txtPass.Focus();
                return false;
            }

            //単純なパスワードではないかをチェック
            if (!CommonProc.CheckPass(txtPass.Text.Trim()))
            {
                // Strength is judged by CommonProc.CheckPass on the trimmed text; focus moves to
                // the confirmation box.
                szErrMsg = "安全性の低いパスワードが入力されました。パスワードには記号を１文字以上含む、６文字以上の半角英数字を入力してください。\r\n" +
                            "パスワードに使う記号は ! \" % ( @ がおすすめです。";
                iconMessageBox = MessageBoxIcon.Warning;
                txtPass2.Focus();
                return false;
            }

            //パスワードの確認
            if (txtPass2.Text.Trim().Length == 0)
            {
                // An empty confirmation gets the mismatch wording rather than a required-field
                // message.
                szErrMsg = "パスワードが一致していません。パスワードに入力したものをパスワードの確認に再度入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;
                txtPass2.Focus();
                return false;
            }

            //パスワードとパスワードの確認が一致しているかをチェック
            if (txtPass.Text.Trim() != txtPass2.Text.Trim())
            {
                // Both boxes are compared after trimming, so differences only in end spaces would
                // pass here; the earlier space check already refuses those.
                szErrMsg = "パスワードが一致しません。パスワードとパスワードの確認には同じ内容を入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;
                txtPass2.Focus();
                return false;
            }

            //メールアドレスの存在チェック
            if (string.IsNullOrEmpty(txtMail.Text.Trim()))
            {
                // Mail is required even though name and phone are not checked.
                szErrMsg = "メールアドレスを入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;
                txtMail.Focus();
                return false;
            }

            // Half-width katakana in the address is refused before the general half-width test.
            if (CommonProc.IsHankakuKana(txtMail.Text.Trim()))
            {
                szErrMsg = "メールアドレスが正しくありません。\r\n" +
                            "メールアドレスの入力内容を確認してください。";
                iconMessageBox = MessageBoxIcon.Warning;
                txtMail.Focus();
                return false;
            }

            // Only a half-width address goes on to the format check; anything else is refused in
            // the else branch.
            if (CommonProc.isHankaku(txtMail.Text.Trim()))
            {
                try
                {
                    // The parsed object is discarded. Only whether MailAddress throws
                    // FormatException matters, and empty text has already been refused above.
                    MailAddress ma = new MailAddress(txtMail.Text.Trim());
                }
                catch (System.FormatException)
                {
                    szErrMsg = "メールアドレスが正しくありません。\r\n" +
                           "メールアドレスの入力内容を確認してください。";
                    iconMessageBox = MessageBoxIcon.Warning;
                    txtMail.Focus();
                    return false;
                }
            }
            else
            {
                szErrMsg = "メールアドレスが正しくありません。\r\n" +
                           "メールアドレスの入力内容を確認してください。";
                iconMessageBox = MessageBoxIcon.Warning;
                txtMail.Focus();
                return false;
            }

            //正常
            return true;
        }

        /// <summary>
        /// クラウド利用者追加インターフェース AddUser　エラーチェック処理
        /// </summary>
        /// <param name="szErrMsg">メッセージ内容</param>
        /// <param name="iconMessageBox">MessageBoxに表示するマーク</param>
        /// <returns>true:正常 / false:異常</returns>
        private bool CheckError_AddUser(string szErrMsg, ADDTYPE typ, out string strRet, out MessageBoxIcon iconMessageBox)
        {
            // Defaults for the accepted cases; strRet is shown by the caller only on false.
            strRet = string.Empty;
            iconMessageBox = MessageBoxIcon.Information;

            string[] szSplit = szErrMsg.Split('|');

            // An empty reply counts as success.
            if (szErrMsg.Length == 0)
            {
                //正常
                return true;
            }
            // String.Split always returns at least one element, so this block always runs for a
            // non-empty reply.
            if (szSplit.Length != 0)
            {
                // An OK status is success whatever the other fields hold.
                if (szSplit[0] == "OK")
                {
                    //正常終了
                    return true;
                }
                // The third field picks the message. For example, "NG|x|S007" reports that the
                // serial is already registered.
                switch (szSplit.Length > 2 ? szSplit[2] : string.Empty)
                {
                    case "S001":
                        strRet = "入力したシリアルナンバーは利用者登録できません。";
                        iconMessageBox = MessageBoxIcon.Warning;
                        txtSerial.Focus();
                        return false;
                    case "S002":
                        // The same code means the other service's existing password was expected
                        // when linking, and means full-width characters otherwise.
                        strRet = typ == ADDTYPE.OTHERSVC ? "他のサービスをご利用のお客様は他のサービスを登録する際に設定したパスワードを入力してください。" : "全角文字が含まれています。パスワードは６文字以上の半角英数字記号で入力してください。";
                        iconMessageBox = MessageBoxIcon.Warning;
                        txtPass2.Focus();
                        return false;
                    case "S003":
                        strRet = "パスワードの文字数が足りません。パスワードは６文字以上の半角英数字記号で入力してください。";
                        iconMessageBox = MessageBoxIcon.Warning;
                        txtPass.Focus();
                        return false;
                    case "S004":
                    case "S005":
                    case "S006":
                        strRet = "安全性の低いパスワードが入力されました。パスワードには記号を１文字以上含む、６文字以上の半角英数字を入力してください。\r\n" +
                                 "パスワードに使う記号は ! \" % ( @ がおすすめです。";
                        iconMessageBox = MessageBoxIcon.Warning;
                        txtPass.Focus();
                        return false;
                    case "S007":
                        strRet = "入力されたシリアルナンバーはすでに登録済みです。\r\n" +
                                 "登録されている利用者情報を入力しログインを行ってください。";
                        iconMessageBox = MessageBoxIcon.Warning;
                        txtSerial.Focus();
                        return false;
                    case "S901":
                        strRet = "アプリケーションエラーが発生しました。";
                        iconMessageBox = MessageBoxIcon.Hand;
                        return false;
                    case "S006SC":
                        strRet = "入力したパスワードが既に登録されている利用者と異なります。" + Environment.NewLine + "既に登録されている利用者を使用する場合は、登録時に設定したパスワードを入力してください。";
                        iconMessageBox = MessageBoxIcon.Warning;
                        txtSerial.Focus();
                        return false;
                    default:
                        // Any unlisted code gets the generic retry-later message.
                        strRet = "アプリケーションエラーが発生しました。\r\n" +
                                 "しばらく経ってから再度実行してください。";
                        iconMessageBox = MessageBoxIcon.Hand;
                        txtSerial.Focus();
                        return false;

                }
            }

            return false;
        }

        /// <summary>
        /// クラウド新規利用者登録フォーム Cancelボタンイベント
        /// </summary>
        private void OnCancelBtn(object sender, System.EventArgs e)
        {
            //Cancelボタン処理
            DialogResult = DialogResult.Cancel;
        }

        private void txtSerial_Enter(object sender, EventArgs e)
        {
            // Selecting all on entry lets typing replace the whole value.
            txtSerial.SelectAll();
        }

        private void txtPass_Enter(object sender, EventArgs e)
        {
            txtPass.SelectAll();
        }

        private void txtPass2_Enter(object sender, EventArgs e)
        {
            txtPass2.SelectAll();
        }

        /// <summary>
        /// クラウド新規利用者登録フォーム(Form) KeyDown イベント処理
        /// </summary>
        private void ClAddUserForm_KeyDown(object sender, KeyEventArgs e)
        {
            // イベント定義（各キー、ボタンのタップ時の処理）
            switch (e.KeyCode)
            {
                // With KeyPreview on, these keys move focus between controls like Tab instead of
                // their usual action.
                case Keys.Tab:
                case Keys.Return:
                case Keys.Up:
                case Keys.Down:
                    bool bForward = false;
                    // Shift with any of these keys, or a plain Up, moves backward. For example,
                    // Shift+Return goes back, while Ctrl+Up has modifiers other than Shift or none
                    // and goes forward.
                    if (e.Modifiers == Keys.Shift || (e.Modifiers == 0 && e.KeyCode == Keys.Up))
                    {
                        // Shift
                        bForward = false;
                    }
                    else
                    {
                        bForward = true;
                    }
                    //ボタンからリターンは除外
                    if (this.ActiveControl is Button && e.KeyCode == Keys.Return)
                    {
                        // Return on a focused button is left unhandled, so the button's own
                        // handling stays in effect.
                        return;
                    }
                    // Focus wraps around, takes tab stops only, and includes nested controls;
                    // Handled stops the key from reaching the control.
                    this.SelectNextControl(this.ActiveControl, bForward, true, true, true);
                    e.Handled = true;
                    break;
                case Keys.F8:
                    // F8 runs the full OK path, including every check and prompt.
                    OnOKBtn(sender, e);
                    e.Handled = true;
                    break;
                case Keys.Escape:
                    // Escape sets DialogResult to Cancel, which FormClosing then logs.
                    OnCancelBtn(sender, e);
                    e.Handled = true;
                    break;
            }
        }

        private void chkViewPass_CheckedChanged(object sender, EventArgs e)
        {
            if (chkViewPass.Checked == true)
            {
                // A PasswordChar of '\0' shows the text in plain form; unchecking restores '*'
                // masking.
                txtPass.PasswordChar = '\0';
                txtPass2.PasswordChar = '\0';
            }
            else
            {
                txtPass.PasswordChar = '*';
                txtPass2.PasswordChar = '*';
            }
        }
        #endregion

        #region サブ＆ファンクション

        /// <summary>
        /// 帳票情報をビューに表示する
        /// </summary>
        /// <param name="bDirect">true:プロパティ ⇒ ビュー / false:ビュー ⇒ プロパティ</param>
        private void ViewData(bool bDirect)
        {
            if (bDirect)
            {
                // A serial starting with "s000" is never shown. For example, "S000ABCD" gives an
                // empty serial box, and the OK check would refuse it anyway.
                if (SerialKey.Length > 3 && SerialKey.Substring(0, 4).ToLower() == "s000")
                {
                    SerialKey = string.Empty;
                }
                txtSerial.Text = SerialKey;
                txtPass.Text = Password1;
                txtPass2.Text = Password2;
            }
            else
            {
                // Dashes are removed from the serial but it is not trimmed; the passwords are
                // trimmed. For example, "ABCD-1234" gives "ABCD1234".
                SerialKey = txtSerial.Text.Replace("-", "");
                Password1 = txtPass.Text.Trim();
                Password2 = txtPass2.Text.Trim();
            }
        }

        /// <summary>
        /// パスワードに半角文字のみ存在するかチェック(NGの場合は、NGの文章を返す)
        /// </summary>
        /// <param name="strTarget">対象の文字</param>
        /// <param name="strNG">オウトプットNG文字</param>
        /// <returns>true:存在しない</returns>
        private bool IsAvailableString(string strTarget, out string strNG)
        {
            strNG = string.Empty;
            bool retVal = false;

            // 対象文字列をShift_JISコードにして比較する
            Encoding enc = Encoding.GetEncoding("Shift_JIS");
            byte[] fileByte = enc.GetBytes(strTarget);
            string hex;
            string hex2 = string.Empty;
            int hexChange = 0;
            int iRows = Def.JISCodeBoundary.Length / Def.JISCodeBoundary.Rank;
            for (int i = 0; i < fileByte.Length / 2; i++)
            {
                hex = Convert.ToString(fileByte[i * 2], 16);      //10進数→16進数
                hex2 = Convert.ToString(fileByte[i * 2 + 1], 16);      //10進数→16進数
                hexChange = Convert.ToInt32(hex + hex2, 16); //10進数→16進数
                for (int j = 0; j < iRows; j++)
                {
                    if (hexChange < Def.JISCodeBoundary[j, 0] || hexChange > Def.JISCodeBoundary[iRows - 1, 1])
                    {
                        retVal = false;
                        strNG = strTarget.Substring(i, 1);
                        break;
                    }
                    else if (hexChange >= Def.JISCodeBoundary[j, 0] && hexChange <= Def.JISCodeBoundary[j, 1])
                    {
                        retVal = true;
                        break;
                    }
                }
                if (retVal == false)
                {
                    break;
                }
            }
            return retVal;
        }

        private void AddUserForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close with UserClosing or None as the reason and a Cancel result writes the
            // cancel log, so a successful OK never logs a cancel.
            if (e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.None)
            {
                if (this.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    //利用者登録キャンセルログ
                    CloudLog.Add(SerialKey, MainSymbol, this.Text + " : " + "キャンセルしました。");
                }
            }
        }
        #endregion
    }
}
