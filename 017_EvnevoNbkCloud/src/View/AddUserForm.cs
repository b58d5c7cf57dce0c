/*
 * Registers the user tied to a serial key with the data bank service, as a modal dialog. The
 * caller sets SerialKey (and optionally the passwords) before showing it. On Load, GetUserInfo
 * fetches the record through AnshinDbApi, fills the read-only company, name and mail boxes, and
 * asks whether an account already exists; that sets l_bExistSCloud, SCloudID and l_sSCMailAddress.
 * ViewData(true) then lays out either a new-password form or an existing-account form, where only
 * the confirmation box is used. OK (button or F8) copies the fields back, validates them, encrypts
 * the password, calls the add API with a new or update marker, and parses the pipe-delimited
 * reply.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Net.Mail;
using System.Windows.Forms;


using Evnevo.Nbk.Cloud.View;
using Evnevo.Nbk.Cloud.Model;
using Evnevo.Nbk.Cloud.Views;
using Evnevo.Nbk.Cloud.Properties;

namespace Evnevo.Nbk.Cloud.View
{
    internal partial class AddUserForm : Form
    {

        /// <summary>
        /// Becomes true only in GetUserInfo, when the existence check returns a non-empty app code.
        /// It then selects the layout in ViewData, the validation path, which box supplies
        /// Password1, the add type sent to the API and the S006SC message.
        /// </summary>
        private bool l_bExistSCloud = false;
        /// <summary>
        /// Mail address returned by the existence check; ViewData uses it only to fill the mail box
        /// when that box is still empty in existing-account mode.
        /// </summary>
        private string l_sSCMailAddress = string.Empty;

        // プロパティ

        public string SerialKey { get; set; }
        /// <summary>
        /// Before showing, seeds txtPass through ViewData(true). After OK it holds the trimmed
        /// password that is encrypted and sent; in existing-account mode it is taken from the
        /// confirmation box instead.
        /// </summary>
        public string Password1 { get; set; }
        /// <summary>
        /// Seeds txtPass2 on load, and also receives the password returned by the lookup dialog in
        /// CallPassInfoPage.
        /// </summary>
        public string Password2 { get; set; }
        /// <summary>
        /// Assigned only when GetUserInfo gets an OK reply; OnOKBtn reads the kana names and phone
        /// number from it when building the record to send.
        /// </summary>
        public SadbSCloudUserStruct UserInfo { get; set; }
        /// <summary>
        /// App code from the existence check, passed to the add API as its third argument; stays
        /// empty when no existing account was found.
        /// </summary>
        public string SCloudID { get; set; }

        private enum ADDTYPE : int
        {
            NONE = 0,
            ADDNEW = 1,
            UPDATE = 2,
            REREG = 3,
        }


        /// <summary>
        /// ソリマチ安心データバンク　新規登録画面
        /// </summary>
        public AddUserForm()
        {
            InitializeComponent();

            // Properties start empty rather than null, because ViewData calls Length and Substring
            // on SerialKey; Load reads SerialKey, so it must be assigned between construction and
            // showing the form.
            this.SerialKey = string.Empty;
            this.Password1 = string.Empty;
            this.Password2 = string.Empty;
            this.SCloudID = string.Empty;
            this.l_bExistSCloud = false;
        }


        /// <summary>
        /// フォームロード処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClSadbAddUserForm_Load(object sender, EventArgs e)
        {
            // フォームタイトル
            this.Text = "ソリマチ安心データバンク - 新規利用者登録";

            this.toolTip1.ToolTipTitle = string.Empty;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.SetToolTip(this.pctMail, "E-Mailアドレスを半角英数字記号で入力してください。\n指定されたE-Mailアドレスに登録の通知メールが届きます。\n(例)taro@mail.example");
            this.toolTip1.SetToolTip(this.pctPassword1, "パスワードを６文字以上２０文字以内の半角英数字記号で入力してください。\nパスワードは忘れないようご注意ください。");
            this.toolTip1.SetToolTip(this.pctPassword2, "確認のため、パスワードに入力した内容を再度入力してください。\nパスワードは忘れないようご注意ください。");
            this.toolTip1.SetToolTip(this.btnPass, " ここをクリックしてください。　");
            // 30000 ms keeps the multi-line balloon tips up for 30 seconds.
            this.toolTip1.AutoPopDelay = 30000;

            // ユーザー情報の取得
            if (!GetUserInfo())
            {
                // A failed lookup skips ViewData, so the form keeps its designer layout with empty
                // read-only fields; a message appears only when an exception was caught, not for a
                // non-OK reply.
                return;
            }

            // Must come after GetUserInfo, because the layout depends on l_bExistSCloud and on the
            // mail text that GetUserInfo fills.
            ViewData(true);

        }

        /// <summary>
        /// ＯＫボタン押下イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOKBtn(object sender, EventArgs e)
        {
            bool bRet = false;
            string szErrMsg = string.Empty;
            MessageBoxIcon iconMessageBox = MessageBoxIcon.Information;
            
            // 画面の入力内容を変数に退避
            ViewData(false);

            // 最低限必要な項目がれているか検証
            bRet = this.CheckError_IsNecessary(out szErrMsg, out iconMessageBox);
            // On a validation failure the dialog stays open; CheckError_IsNecessary has already
            // moved focus to the offending box.
            if (bRet != true)
            {
                MessageBox.Show(szErrMsg, this.Text, MessageBoxButtons.OK, iconMessageBox);
                return;
            }

            string pass = ClAESEncrypt.EncryptString(this.Password1, "SADB_P@ssword");


            // _SCloud.SCLOUDUSER テーブルにデータを登録する。
            SCloudUserStruct sCloudInfo_iu = new SCloudUserStruct()
            {
                SerialKey = this.SerialKey,             // シリアルキー
                Password = ClAESEncrypt.EncryptString(this.Password1, "SADB_P@ssword"),    // パスワード
                Company =  this.txtCmpny.Text.Trim(),   // 会社名
                CompanyKana = UserInfo.CompanyKana,     // 会社名(ｶﾅ)
                Name = this.txtName.Text.Trim(),        // 氏名
                NameKana = UserInfo.NameKana,           // 氏名(ｶﾅ)
                Tel = UserInfo.Tel,                     // 電話番号
                Mail = this.txtMail.Text.Trim()         // Mail
            };

            // 登録の確認メッセージ
            DialogResult result = MessageBox.Show("画面に入力した内容で新規に利用者を登録します。" + "\r\n" +
                                    "よろしいですか？" + "\r\n" +
                                    "\r\n" +
                                    "登録する場合は「はい」を、新規利用者登録画面に戻る場合は「いいえ」を選択してください。" +
                                    "", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Answering No returns to the form before any API call, so nothing has been sent.
            if (result == DialogResult.No)
            {
                return;
            }

            // ソリマチ安心データバンク_登録済み利用者情報_他テーブル　登録
            string returnStr = string.Empty;
            // AddUser returns false only when the API call throws; otherwise returnStr holds the
            // raw reply, which may still report an error.
            bRet = AddUser(sCloudInfo_iu, out returnStr, out iconMessageBox);
            if (bRet == false)
            {
                MessageBox.Show(returnStr, this.Text, MessageBoxButtons.OK, iconMessageBox);
                return;
            }

            // The raw reply becomes the input that CheckError_AddUser splits and checks.
            szErrMsg = returnStr;

            // 登録APIの結果の判定処理
            bRet = CheckError_AddUser(szErrMsg, out returnStr, out iconMessageBox);
            if (bRet == false)
            {
                MessageBox.Show(returnStr, this.Text, MessageBoxButtons.OK, iconMessageBox);
                return;
            }

            // 確認メッセージ表示
            string url = ClCommonAPI.GetProfileString("MYPAGE");
            // Uses the MYPAGE profile string when it is non-empty, and otherwise falls back to a
            // fixed default address.
            string szMsg = string.Format("ソリマチ安心データバンクにご登録頂きありがとうございました。\r\n" +
                                         "ご登録完了のメールを送信いたしましたのでご確認ください。\r\n" +
                                         "尚、メールが届かない場合は、下記URLにてメールアドレスの確認を行ってください。\r\n" +
                                         "{0}", string.IsNullOrEmpty(url) ? "https://mypage.example/" : url);
            // Only an OK button is offered, so the result does not change the flow.
            result = System.Windows.Forms.MessageBox.Show(szMsg, "ソリマチ安心データバンク", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

            // Setting DialogResult closes the modal dialog and returns OK, after which the caller
            // can read SerialKey and the password properties; the F8 key reaches this point
            // through the same handler.
            this.DialogResult = DialogResult.OK;

        }

        /// <summary>
        /// ユーザを追加する
        /// </summary>
        /// <param name="userinfo">追加するユーザの情報</param>
        /// <param name="strRet">エラー時に使用するメッセージ</param>
        /// <param name="iconMessageBox"></param>
        /// <returns></returns>
        private bool AddUser(SCloudUserStruct userinfo, out string strRet, out MessageBoxIcon iconMessageBox)
        {
            strRet = string.Empty;
            iconMessageBox = MessageBoxIcon.Information;

            // A new API client is created on every call.
            AnshinDbApi anshinDbApi = new AnshinDbApi();

            try
            {
                // An existing account is sent with the update marker and the stored SCloudID, and
                // a new account with the new marker.
                string addType = this.l_bExistSCloud ? "更新": "新規";
                string ret = anshinDbApi.AddUser(userinfo, addType, this.SCloudID);
                strRet = ret;
            }
            catch (Exception ex)
            {
                // The exception text is appended to a generic message, and the icon becomes Error
                // so the caller shows it as a failure.
                strRet = string.Format("アプリケーションエラーが発生しました。{0}", ex.Message);
                iconMessageBox = MessageBoxIcon.Error;
                return false;
            }

            // True means only that the call completed; success is decided later from the reply
            // text.
            return true;
        }

        /// <summary>
        /// 入力項目の必須チェックとフォーマットチェックを行い、エラーメッセージを作成する
        /// </summary>
        /// <param name="szErrMsg">エラーメッセージ</param>
        /// <param name="iconMessageBox">エラー内容により分類されたエラーメッセージボックスのアイコン</param>
        /// <returns></returns>
        private bool CheckError_IsNecessary(out string szErrMsg, out MessageBoxIcon iconMessageBox)
        {
            szErrMsg = string.Empty;
            // The outputs are preset so that every return path leaves them assigned; only failures
            // change the icon.
            iconMessageBox = MessageBoxIcon.Information;

            // フェースファーム生産履歴認証後の場合
            if (this.l_bExistSCloud)
            {
                // 確認パスワード
                if (this.txtPass2.Text.Trim().Length == 0)
                {
                    // In existing-account mode only the confirmation box is checked, for being
                    // non-empty and free of forbidden symbols; the length, half-width, strength,
                    // match and mail checks below are all skipped.
                    szErrMsg = "「パスワードの確認」を入力してください。";
                    iconMessageBox = MessageBoxIcon.Warning;
                    this.txtPass2.Focus();
                    return false;
                }
                else if (!ClCommonAPI.IsNotUse(this.txtPass2.Text))
                {
                    // A false result from IsNotUse is reported as a forbidden symbol.
                    szErrMsg = "入力した「パスワードの確認」に使用できない記号が含まれています。\r\n" +
                               "「パスワードの確認」に「/、\\、#、?、&」の記号は使用できません。";
                    iconMessageBox = MessageBoxIcon.Warning;
                    this.txtPass2.Focus();
                    return false;
                }

                // Returning here skips the mail check; in this mode the mail box is read-only and
                // filled from the lookup.
                return true;
            }

            // パスワード
            if (this.txtPass.Text.Trim().Length == 0)
            {
                // New-user checks run in a fixed order and stop at the first failure: empty
                // password, empty confirmation, length, half-width, forbidden symbols, strength,
                // then match. The 20-character upper limit comes only from the text boxes'
                // MaxLength.
                szErrMsg = "パスワードを入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;
                this.txtPass.Focus();
                return false;
            }
            else if (this.txtPass2.Text.Trim().Length == 0)
            {
                // An empty confirmation box is reported as a mismatch, not as a missing field.
                szErrMsg = "パスワードが一致していません。「パスワード」に入力したものを「パスワードの確認」に再度入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;
                this.txtPass2.Focus();
                return false;
            }
            else if (this.txtPass.Text.Trim().Length < 6)
            {
                // The length is counted after trimming, so "abc@1" (5) fails here and "abc@12" (6)
                // passes this step.
                szErrMsg = "パスワードの文字数が足りません。パスワードは６文字以上の半角英数字記号で入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;
                this.txtPass.Focus();
                return false;
            }
            else if (!ClCommonAPI.IsHankaku(this.txtPass.Text.Trim()))
            {
                szErrMsg = "全角文字が含まれています。パスワードは６文字以上の半角英数字記号で入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;
                this.txtPass.Focus();
                return false;
            }
            else if (!ClCommonAPI.IsNotUse(this.txtPass.Text))
            {
                szErrMsg = "入力したパスワードに使用できない記号が含まれています。\r\n" +
                           "パスワードに「/、\\、#、?、&」の記号は使用できません。";
                iconMessageBox = MessageBoxIcon.Warning;
                this.txtPass.Focus();
                return false;
            }
            else if (!ClCommonAPI.CheckPass(this.txtPass.Text.Trim()))
            {
                // Reached only when the text has passed the length, half-width and symbol checks.
                szErrMsg = "安全性の低いパスワードが入力されました。パスワードには記号を１文字以上含む、６文字以上の半角英数字を入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;
                this.txtPass.Focus();
                return false;
            }

            // Both sides are trimmed, so "abc@12 " matches "abc@12", consistent with the trimming
            // in ViewData(false).
            if (this.txtPass.Text.Trim() != this.txtPass2.Text.Trim())
            {
                
                szErrMsg = "パスワードが一致しません。「パスワード」と「パスワードの確認」には同じ内容を入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;
                this.txtPass.Focus();
                return false;
            }

            // Email
            if (string.IsNullOrEmpty(this.txtMail.Text.Trim()))
            {
                // A mail address that is empty after trimming is rejected first.
                szErrMsg = "E-Mailアドレスを入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;
                this.txtMail.Focus();
                return false;
            }
            else if (ClCommonAPI.IsHankaku(this.txtMail.Text.Trim()))
            {
                //　メールアドレス形式の検証
                try
                {
                    // MailAddress throws FormatException for text it cannot parse; the object is
                    // discarded and only the parse matters.
                    MailAddress addr = new MailAddress(this.txtMail.Text.Trim());
                }
                catch (FormatException)
                {
                    szErrMsg = "E-Mailアドレスが正しくありません。\r\n" +
                               "E-Mailアドレスの入力内容を確認してください。";
                    iconMessageBox = MessageBoxIcon.Warning;
                    this.txtMail.Focus();
                    return false;
                }
            }
            else if (!ClCommonAPI.IsHankaku(this.txtMail.Text.Trim()))
            {
                // Mail text that fails IsHankaku gets the same message without any parse attempt.
                szErrMsg = "E-Mailアドレスが正しくありません。\r\n" +
                           "E-Mailアドレスの入力内容を確認してください。";
                iconMessageBox = MessageBoxIcon.Warning;
                this.txtMail.Focus();
                return false;
            }

            // Every check passed; OnOKBtn continues to the confirmation prompt.
            return true;
        }

        /// <summary>
        /// 登録エラー時の分岐処理を記述
        /// </summary>
        /// <param name="szErrMsg">エラーメッセージ</param>
        /// <param name="strRet"></param>
        /// <param name="iconMessageBox">エラー内容により分類されたエラーメッセージボックスのアイコン</param>
        /// <returns></returns>
        private bool CheckError_AddUser(string szErrMsg, out string strRet, out MessageBoxIcon iconMessageBox)
        {
            strRet = string.Empty;
            iconMessageBox = MessageBoxIcon.Information;

            // The reply is split on '|'. If the first field is "OK" the call succeeded; otherwise
            // the third field holds a status code. For example, a reply with fields A|B|S003 leads
            // to the short-password message.
            string[] splText = szErrMsg.Split('|');

            if (splText.Length > 0)
            {
                // OKの場合
                if (splText[0] == "OK")
                {
                    // Success leaves strRet empty and the icon Information.
                    return true;
                }

                // シリアル入力不正
                else if (splText[2] == "S001")
                {
                    // S001: the serial cannot be registered; focus is not moved.
                    strRet = "入力したシリアルナンバーは安心データバンクへ利用者登録できません。";
                    iconMessageBox = MessageBoxIcon.Warning;

                    return false;
                }
                // パスワード（全角チェック）のみエラーの場合
                else if (splText[2] == "S002")
                {
                    strRet = "全角文字が含まれています。パスワードは６文字以上の半角英数字記号で入力してください。";
                    iconMessageBox = MessageBoxIcon.Warning;
                    // S002 moves focus to the confirmation box, while S003 and S004–S006 move it
                    // to the password box.
                    this.txtPass2.Focus();

                    return false;
                }
                // パスワード（文字数）のみエラーの場合
                else if (splText[2] == "S003")
                {
                    strRet = "パスワードの文字数が足りません。パスワードは６文字以上の半角英数字記号で入力してください。";
                    iconMessageBox = MessageBoxIcon.Warning;
                    this.txtPass.Focus();
                    return false;
                }
                // パスワード（安全性が低い）のみエラーの場合
                else if (splText[2] == "S004" || splText[2] == "S005" || splText[2] == "S006")
                {
                    // Three codes share the weak-password message.
                    strRet = "安全性の低いパスワードが入力されました。パスワードには記号を１文字以上含む、６文字以上の半角英数字を入力してください。";
                    iconMessageBox = MessageBoxIcon.Warning;
                    this.txtPass.Focus();

                    return false;
                }
                // シリアルが登録済みの場合
                else if (splText[2] == "S007")
                {
                    // S007: the serial is already registered, so the user is told to log in with
                    // the existing details.
                    strRet = "入力されたシリアルナンバーはすでに登録済みです。\r\nソリマチ安心データバンクに登録されている利用者情報を入力しログインを行ってください。";
                    iconMessageBox = MessageBoxIcon.Warning;

                    return false;
                }
                // システムエラー
                else if (splText[2] == "S901")
                {
                    // S901 maps to a plain application error with the Error icon.
                    strRet = "アプリケーションエラーが発生しました。";
                    iconMessageBox = MessageBoxIcon.Error;

                    return false;
                }
                // パスワード認証エラーの場合
                else if (splText[2] == "S006SC")
                {
                    // S006SC: the password does not match the existing user; in existing-account
                    // mode a longer message points to the forgotten-password button, which is
                    // visible only in that mode.
                    strRet = "入力したパスワードが既に登録されている利用者と異なります。\r\n" +
                             "既に登録されている利用者を使用する場合は、登録時に設定したパスワードを入力してください。";
                    if (this.l_bExistSCloud)
                    {
                        strRet = "過去に「フェースファーム生産履歴」または「オンライン経営分析」でパスワードが設定されています。\r\n" +
                            "安心データバンクも同一のパスワードとなる為、これらのサービスで使用されているパスワードと同一のパスワードをパスワードの確認欄にご入力ください。\r\n" +
                            "\r\n" +
                            "パスワードを忘れた方は【パスワードを忘れた方はこちら】をクリックしてください。";
                    }
                    iconMessageBox = MessageBoxIcon.Warning;
                    this.txtPass2.Focus();

                    return false;
                }
                // その他エラー
                else
                {
                    // Any other code maps to a generic retry-later error and focuses the
                    // confirmation box.
                    strRet = "アプリケーションエラーが発生しました。\r\n" +
                             "しばらく経ってから再度実行してください。";
                    iconMessageBox = MessageBoxIcon.Error;
                    this.txtPass2.Focus();

                    return false;
                }

            }

            return false;
        }

        /// <summary>
        /// キャンセルボタン押下のイベント処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelBtn(object sender, EventArgs e)
        {
            // Closes the dialog with Cancel; the Escape key also ends up here through the KeyDown
            // handler.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// TextBox　Enter　イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSerial_Enter(object sender, EventArgs e)
        {
            // The serial box is read-only, so entering it forwards focus to the first editable
            // field: the mail box if it is editable, otherwise the confirmation box in
            // existing-account mode, otherwise the password box.
            if (this.txtMail.ReadOnly == true)
            {
                if (this.l_bExistSCloud == true)
                {
                    this.txtPass2.Focus();
                }
                else
                {
                    this.txtPass.Focus();
                }
                
            }
            else
            {
                this.txtMail.Focus();
            }
        }
        // パスワード欄にフォーカスがあたったら入力値を全選択する 
        private void txtPass_Enter(object sender, EventArgs e)
        {
            // Selecting everything lets new typing replace the old value.
            this.txtPass.SelectAll();
        }
        
        //　パスワード確認欄にフォーカスがあたったら入力値を全選択する
        private void txtPass2_Enter(object sender, EventArgs e)
        {
            this.txtPass2.SelectAll();
        }
        

        /// <summary>
        /// ファンクションキー無効対策　フォームキーダウンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClSadbAddUserForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on and the buttons hook the same handler. Enter, Up, Down and Tab move
            // focus like Tab; Shift with any of them, or a bare Up, moves backward, so Down goes
            // forward and Shift+Enter goes back.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Tab)
            {
                bool f;
                if (e.Modifiers == Keys.Shift || (e.Modifiers == Keys.None && e.KeyCode == Keys.Up))
                {
                    f = false;
                }
                else
                {
                    f = true;
                }
                // Enter on a button is left to the button itself rather than moving focus.
                if (ActiveControl is Button && e.KeyCode == Keys.Return)
                {
                    return;
                    
                }
                else
                {
                    // Moves only between tab stops, into nested controls, and wraps around at the
                    // ends.
                    SelectNextControl(ActiveControl, f, true, true, true);
                    e.Handled = true;
                }
            }

            // F8 runs the same path as clicking the register button.
            if (e.KeyCode == Keys.F8)
            {
                // OKボタン押下でイベント
                OnOKBtn(sender, new EventArgs());
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // キャンセルボタン押下でイベント
                OnCancelBtn(sender, new EventArgs());
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.F9)
            {
                // パスワードを忘れた方はここをクリック
                CallPassInfoPage();
                // F9 opens the password lookup in either mode, even when btnPass is hidden.
                e.Handled = true;
            }
        }


        /// <summary>
        /// 表示項目部分にデータを表示する処理
        /// </summary>
        /// <param name="bDirect">true:プロパティ格納部⇒画面、false:画面⇒プロパティ格納部</param>
        private void ViewData(bool bDirect)
        {
            // true copies the properties to the screen and sets the layout; false copies the
            // screen back to the properties.
            if (bDirect)
            {
                // シリアル番号に旧シリアル「S0～」が入っていたら未入力
                if (this.SerialKey.Length > 3)
                {
                    // A serial that starts with "s000" in any letter case is cleared; the Length >
                    // 3 guard keeps Substring(0, 4) in range.
                    if (this.SerialKey.Substring(0, 4).ToLower() == "s000")
                    {
                        this.SerialKey = string.Empty;
                    }
                }

                // 登録時のシリアルフォーマットに整形
                string serial_view = this.SerialKey;
                // An unhyphenated serial of 16 or more characters is shown as 4-4-5-3, so
                // "ABCD1234EFGH5678" becomes "ABCD-1234-EFGH5-678" (19 characters, the box's
                // MaxLength); characters after the 16th are not shown.
                if (this.SerialKey.IndexOf("-") == -1 && this.SerialKey.Length >= 16)
                {
                    serial_view = this.SerialKey.Substring(0, 4);                           // 一桁目以降(4)
                    serial_view += "-" + this.SerialKey.Substring(4, 4);                    // 五桁目以降(4)
                    serial_view += "-" + this.SerialKey.Substring(8, 5);                    // 九桁目以降(5)
                    serial_view += "-" + this.SerialKey.Substring(13, 3);                   // 十四桁目以降(3)
                }

                this.txtSerial.Text = serial_view;                             // シリアル番号
                this.txtPass.Text = this.Password1;                            // パスワード
                this.txtPass2.Text = this.Password2;                           // パスワード（確認）

                // フェースファーム生産履歴認証後
                if (this.l_bExistSCloud)
                {
                    // メールアドレスは入力欄にフェースファームで登録したメールアドレスを入力する
                    if (string.IsNullOrEmpty(this.txtMail.Text))
                    {
                        // The mail box is filled from the existence check only when the user
                        // lookup left it empty.
                        this.txtMail.Text = this.l_sSCMailAddress;
                    }
                    // メールアドレス編集不可
                    this.txtMail.ReadOnly = true;
                    this.txtMail.BackColor = System.Drawing.SystemColors.Control;
                    this.txtMail.TabStop = false;

                    // The password box is locked and hidden below, so the confirmation box becomes
                    // the single entry for the existing password.
                    this.txtPass.ReadOnly = true;
                    this.txtPass.BackColor = System.Drawing.SystemColors.Control;
                    this.txtPass.TabStop = false;

                    this.txtPass2.Focus();

                    this.lblComment3.Text = "※「パスワードの確認」欄に、「フェースファーム生産履歴」で";
                    this.lblComment4.Text = "登録したパスワードを入力してください。";

                    // The four note labels are blanked because the rules they state apply to new
                    // passwords only.
                    this.lblComment5.Text = "";
                    this.lblComment6.Text = "";
                    this.lblComment7.Text = "";
                    this.lblComment8.Text = "";

                    this.btnPass.Visible = true;

                    this.lblFogetFaq.Visible = false;

                    this.checkBox1.Text = "パスワードを表示する(&V)";

                    this.lblPass.Visible = false;
                    this.txtPass.Visible = false;
                    this.pctPassword1.Visible = false;

                    // 25 px is the row spacing between the password and confirmation boxes (167 vs
                    // 192), so the remaining rows move up into the hidden row and the form shrinks
                    // by 60. ViewData(true) is called only from Load, so the shift is applied
                    // once.
                    this.lblPass2.Top -= 25;
                    this.txtPass2.Top -= 25;
                    this.pctPassword2.Top -= 25;

                    this.lblComment3.Top -= 25;
                    this.lblComment3.Left += 111;

                    this.lblComment4.Top -= 25;
                    this.lblComment4.Left += 98;

                    this.btnPass.Top -= 25;

                    this.Height -= 60;
                }
                else
                {
                    // メールアドレスを入力していたら編集不可にする
                    if (!string.IsNullOrEmpty(this.txtMail.Text))
                    {
                        // メールアドレス編集不可
                        this.txtMail.ReadOnly = true;
                        // A mail address from the user lookup is locked, and focus goes to the
                        // password box.
                        this.txtMail.BackColor = System.Drawing.SystemColors.Control;
                        this.txtMail.TabStop = false;

                        this.txtPass.Focus();
                    }

                    // In new-user mode the forgotten-password button is hidden and disabled, and
                    // the FAQ link is shown instead.
                    this.btnPass.Enabled = false;
                    this.btnPass.Visible = false;
                    this.btnPass.TabStop = false;

                    this.lblFogetFaq.Visible = true;

                    this.checkBox1.Text = "パスワードを見ながら入力する(&V)";

                }
            }
            else
            {
                // 戻り値用の配列に格納
                this.SerialKey = this.txtSerial.Text.Replace("-", "");          // シリアルナンバー
                // Values are trimmed here, after the serial's display hyphens have been stripped.
                this.Password1 = this.txtPass.Text.Trim();                      // パスワード
                this.Password2 = this.txtPass2.Text.Trim();                     // パスワード（確認用）

                // フェースファーム生産履歴認証後
                if (this.l_bExistSCloud)
                {
                    // In existing-account mode txtPass is hidden, so the confirmation box supplies
                    // the password that OnOKBtn encrypts and sends.
                    this.Password1 = this.txtPass2.Text.Trim();
                }
            }
        }


        /// <summary>
        /// ユーザー情報取得
        /// </summary>
        /// <returns></returns>
        private bool GetUserInfo()
        {
            // Out variables for the existence check; only szAppCode and strMail are used
            // afterward.
            string szErrMsg = string.Empty;
            string strClCode = string.Empty;
            string strMail = string.Empty;
            string szAppCode = string.Empty;
                        
            try
            {
                SCloudUserStruct userInfo;

                // API使用
                AnshinDbApi adb_api = new AnshinDbApi();

                // SCloudユーザー情報取得
                string sRet = adb_api.GetUserInfo(this.SerialKey, out userInfo);
                // Any reply that does not contain "OK" somewhere counts as a failure and returns
                // without a message.
                if (sRet.IndexOf("OK") == -1)
                {
                    return false;
                }
                // Fills the read-only display boxes; Mail then decides in ViewData whether the
                // mail box is locked.
                this.txtCmpny.Text = userInfo.Company;
                this.txtName.Text = userInfo.Name;
                this.txtMail.Text = userInfo.Mail;

                // Keeps the fetched record with its password still in encrypted form; OnOKBtn
                // later takes the kana names and phone number from it.
                this.UserInfo = new SadbSCloudUserStruct()
                {
                    SerialKey = userInfo.SerialKey,         // シリアルキー
                    Password = userInfo.Password,           // パスワード   暗号化したまま受け渡し
                    Company = userInfo.Company,             // 会社名
                    CompanyKana = userInfo.CompanyKana,     // 会社名(ｶﾅ)
                    Name = userInfo.Name,                   // 氏名
                    NameKana = userInfo.NameKana,           // 氏名(ｶﾅ)
                    Tel = userInfo.Tel,                     // 電話番号
                    Mail = userInfo.Mail,                   // Email
                };

                // The return value is not read; the mode is decided by whether szAppCode comes
                // back non-empty.
                adb_api.IsExistSCloudUser3(this.SerialKey,
                                           out szAppCode,
                                           out strMail,
                                           out strClCode,
                                           out szErrMsg);

            }
            catch (Exception ex)
            {
                string str = string.Format("999|異常終了|{0}", ex.Message);
                // Exceptions from either API call are shown here, and false keeps Load from
                // running ViewData.
                MessageBox.Show(string.Format("アプリケーションエラーが発生しました。{0}", ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // ソリマチ安心データバンク_登録済み利用者情報　登録有無
            if (!string.IsNullOrEmpty(szAppCode))
            {
                // A non-empty app code switches the form to existing-account mode and stores the
                // code and mail for later use.
                l_bExistSCloud = true;
                this.l_sSCMailAddress = strMail;
                this.SCloudID = szAppCode;
            }

            return true;
        }

        /// <summary>
        /// パスワードを忘れた方はここをクリック（リンク）押下イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblFogetPass_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The designer creates this link hidden and disabled.
            CallPassInfoPage();
        }

        /// <summary>
        /// パスワードを調べる画面を開く
        /// </summary>
        private void CallPassInfoPage()
        {
            // Shows the lookup dialog modally for the current serial. On OK, the returned password
            // goes into Password2 and the confirmation box, which is the box read as the password
            // in existing-account mode.
            DialogResult result = DialogResult.None;

            GetUserPassForm getPassForm = new GetUserPassForm();
            getPassForm.SerialKey = this.SerialKey;

            result = getPassForm.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                this.Password2 = getPassForm.Password;
                this.txtPass2.Text = this.Password2;
            }

            // ShowDialog does not dispose the form, so it is disposed here after its Password has
            // been read.
            getPassForm.Dispose();

        }

        /// <summary>
        /// 「パスワードを表示する」チェックボックスのイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBox1.Checked == true)
            {
                // A PasswordChar of '\0' makes the text boxes show plain text; '*' masks it again.
                this.txtPass.PasswordChar = Convert.ToChar(0);
                this.txtPass2.PasswordChar = Convert.ToChar(0);
            }
            else
            {
                this.txtPass.PasswordChar = '*';
                this.txtPass2.PasswordChar = '*';
            }
        }

        /// <summary>
        /// パスワード入力について詳しくはこちら ←　Faqリンク
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblFogetFaq_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // 参照済みステートに変更
            this.lblFogetFaq.LinkVisited = true;
            // 既定のブラウザで指定されたパスを開きます。
            System.Diagnostics.Process.Start("https://qa.example/hc/ja/articles/360055449451");
        }

        /// <summary>
        /// パスワードを忘れた方はこちら　ボタンのイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPass_Click(object sender, EventArgs e)
        {
            // パスワードを忘れた方はここをクリック
            CallPassInfoPage();
        }
        
    }
}
