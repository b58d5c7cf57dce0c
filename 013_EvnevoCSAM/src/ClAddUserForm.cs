/*
 * Collects a serial number, password and contact details, checks them locally, then authenticates
 * against the CSAMS web service. Depending on the returned status code, it registers a new user,
 * re-registers one, updates an existing record or links a user from another service. OnOKBtn
 * drives the sequence: ViewData copies the boxes into the properties, CheckError_IsNecessary
 * validates, Authenticate returns a pipe-separated status that CheckError_Authentication maps to
 * an ADDTYPE, and AddUser writes the record while CheckError_AddUser reads its reply. The field
 * l_sCloudID is shared by every service call and is replaced from their out and ref parameters.
 * The dialog ends with OK only when every step succeeds.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Evnevo.CSAM.WebReference;

namespace Evnevo.CSAM
{
    public partial class ClAddUserForm : Form
    {
        /// <summary>
        /// 登録処理種別
        /// </summary>
        private enum ADDTYPE
        {
            /// <summary>
            /// OnOKBtn makes no registration call for NONE and closes with OK, so NONE also stands
            /// for an authentication that needs no write.
            /// </summary>
            NONE = 0,               // 初期値：なし
            ADDNEW,                 // 新規登録
            /// <summary>
            /// UPDATE is the only type for which OnOKBtn shows no "register new user?"
            /// confirmation; AddUser sends it to the service with the label 更新.
            /// </summary>
            UPDATE,                 // 他FAV4登録情報更新
            REREG,                  // 再登録
            /// <summary>
            /// OTHERSVC is the only type that AddUser routes to AddOtherSvcUser instead of AddUser.
            /// </summary>
            OTHERSVC                // 他サービス登録者に新規登録
        }

        /// <summary>
        /// シリアルナンバー
        /// </summary>
        private string l_szSerialKey;


        /// <summary>
        /// パスワード
        /// </summary>
        private string l_szPassword1;


        /// <summary>
        /// 確認用パスワード
        /// </summary>
        private string l_szPassword2;


        /// <summary>
        /// メイン製品記号
        /// </summary>
        private string l_szMainSymbol;

        /// <summary>
        /// セキュリティコード
        /// </summary>
        private string l_sCloudID;

        /// <summary>
        /// 期限状態
        /// </summary>
        private Def.TERMSTATUS l_TimeLimitFlg;


        /// <summary>
        /// シリアルナンバー
        /// </summary>
        public string SerialKey
        {
            set
            {
                // ViewData(false) stores the box text here with hyphens removed but not trimmed,
                // and that is the value sent to Authenticate and put into the user record.
                l_szSerialKey = value;
            }
            get
            {
                return l_szSerialKey;
            }
        }


        /// <summary>
        /// パスワード
        /// </summary>
        public string Password1
        {
            set
            {
                l_szPassword1 = value;
            }
            get
            {
                return l_szPassword1;
            }
        }


        /// <summary>
        /// 確認用パスワード
        /// </summary>
        public string Password2
        {
            set
            {
                l_szPassword2 = value;
            }
            get
            {
                return l_szPassword2;
            }
        }


        /// <summary>
        /// メイン製品記号
        /// </summary>
        public string MainSymbol
        {
            set
            {
                l_szMainSymbol = value;
            }
            get
            {
                return l_szMainSymbol;
            }
        }

        /// <summary>
        /// セキュリティコード
        /// </summary>
        public string SCloudID
        {
            get
            {
                // Holds the id passed to Authenticate; Authenticate, CheckSCloudUser, AddUser and
                // AddOtherSvcUser may each overwrite it through their out or ref parameters, so a
                // caller reading it after the dialog closes gets the last value the service
                // returned.
                return l_sCloudID;
            }
            set
            {
                l_sCloudID = value;
            }
        }

        /// <summary>
        /// 期限状態
        /// </summary>
        public Def.TERMSTATUS TimeLimitFlg
        {
            get
            {
                // Stays AVAILABLE unless CheckError_Authentication sees S005SC or S006SC, which
                // set FREELIMIT or PAYLIMIT while still letting the dialog close with OK.
                return l_TimeLimitFlg;
            }
            set
            {
                l_TimeLimitFlg = value;
            }
        }

        /// <summary>
        /// サーバーの利用者のシリアルが入力したシリアルと違う (バージョンアップが必要)
        /// </summary>
        public bool IsNeedVerUP { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ClAddUserForm()
        {
            InitializeComponent();

            // Load reads these properties when the dialog is shown, so a caller must set them
            // between construction and ShowDialog; starting them empty lets ViewData call Length
            // on SerialKey without a null check.
            SerialKey = string.Empty;
            Password1 = string.Empty;
            Password2 = string.Empty;
            SCloudID = string.Empty;
            TimeLimitFlg = Def.TERMSTATUS.AVAILABLE;
        }

        /// <summary>
        /// Loadイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClAddUserForm_Load(object sender, EventArgs e)
        {
            // The designer title is replaced at load time, so the text set in InitializeComponent
            // is never what the user sees.
            this.Text = "サクラ安心データバンク - 新規利用者登録";
            lblAddExpln.Text = "サクラ安心データバンクをご利用いただくためにはサクラ安心データバンクへの利用者登録が必要です。\n利用規約をお読みの上、必要事項を入力し、登録を行ってください。";

            toolTip1.ToolTipTitle = "";
            toolTip1.IsBalloon = true;
            toolTip1.SetToolTip(pctSerial, "本製品で登録されているシリアルナンバーを入力してください。");
            toolTip1.SetToolTip(pctPassword1, "パスワードを６文字以上２０文字以内の半角英数字記号で入力してください。\nパスワードは忘れないようご注意ください。");
            toolTip1.SetToolTip(pctPassword2, "確認のため、パスワードに入力した内容を再度入力してください。\nパスワードは忘れないようご注意ください。");

            // 利用規約を表示
            string sPath = Application.StartupPath;
            // Appends a separator only when one is missing, e.g. a startup folder C:\App yields
            // C:\App\SADBLicense.txt while C:\ yields C:\SADBLicense.txt.
            if (sPath[sPath.Length - 1] != '\\')
            {
                sPath += "\\";
            }
            sPath += "SADBLicense.txt";
            try
            {
                // The terms file is decoded as Shift_JIS; any exception, such as a missing file,
                // is swallowed so the dialog still opens with an empty terms box.
                System.IO.StreamReader sr = new System.IO.StreamReader(sPath, Encoding.GetEncoding("Shift_JIS"));
                rtbLicense.Text = sr.ReadToEnd();
                sr.Close();
            }
            catch (Exception)
            {
            }

            toolTip1.SetToolTip(pctCmpny, "会社名を全角３０文字以内\n会社名フリガナを半角カナ５０文字以内\nで記入してください。\n※氏名が未入力場合、会社名必須");
            toolTip1.SetToolTip(pctName, "氏名\n・全角７文字以内\n・姓と名の間に全角スペース\n氏名フリガナ\n・半角カナ３０文字以内\n・姓と名の間に半角スペース\nで記入してください。\n(例)氏名「山田　太郎」　氏名ﾌﾘｶﾞﾅ「ﾔﾏﾀﾞ ﾀﾛｳ」\n※会社名が未入力の場合、氏名必須");
            toolTip1.SetToolTip(pctTel, "電話番号を半角数字ハイフン区切りで入力してください。\n(例)03-0000-0000");
            toolTip1.SetToolTip(pctMail, "メールアドレスを半角英数字記号で入力してください。\n(例)taro@mail.sakura.example");

            // 案内情報を表示
            string szMsg = Common.CommonProc.GetProfileString("ADDINFO");
            szMsg = szMsg.Replace("%MAINSYMBOL%", MainSymbol);
            szMsg = szMsg.Replace("%USER_SERIAL_KEY%", SerialKey);
            // A value that is not an absolute URI makes the Uri constructor throw; the catch keeps
            // the page the designer assigned to brsInfo.
            try
            {
                brsInfo.Url = new Uri(szMsg, UriKind.Absolute);
            }
            catch (Exception)
            {
            }
            
            // 利用規約に同意するチェックありの場合
            if (Common.CommonProc.CheckSADBAgreeInfo())
            {
                // 表示状態変更
                ChangeDlgState();
            }

            // Web サービスからユーザ情報を引き出す
            GetUserInfo();

            // Also runs Mask, so the OK button's enabled state matches chkOK even when
            // ChangeDlgState was not called.
            ViewData(true);
        }

        /// <summary>
        /// OKボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOKBtn(object sender, EventArgs e)
        {
            // bDirect stays false, so the ViewData call below copies the boxes into the properties
            // rather than the reverse.
            bool      bDirect = false, bRet;
            ADDTYPE   AddType;
            string    sErrMsg = string.Empty;
            string    szErrMsg = string.Empty, szResult = string.Empty, szMsg = string.Empty;
            string    szPassWord;
            MessageBoxIcon iconMessageBox = MessageBoxIcon.Information;

            // F12 reaches this method directly through ClAddUserForm_KeyDown, bypassing the
            // button, so this check enforces the terms checkbox for the keyboard path too.
            if (!btnOK.Enabled)
            {
                return;
            }

            // 入力内容を得る
            ViewData(bDirect);

            // 必須項目チェック
            bRet = CheckError_IsNecessary(out sErrMsg, out iconMessageBox);
            if (!bRet)
            {
                MessageBox.Show(sErrMsg, this.Text, MessageBoxButtons.OK, iconMessageBox);
                return;
            }

            // パスワードチェック
            szPassWord = AESEncrypt.EncryptString(Password1, "<AES_KEY_PLACEHOLDER>");
            CSAMS ws = new CSAMS();
            try
            {
                // ログイン認証
                szResult = ws.Authenticate(SerialKey, szPassWord, l_sCloudID, out SCloudUserStruct authUser, out string csAuthenticateMsg);
                // The second out value carries the cloud id the service holds for this serial, and
                // it replaces the local one so later calls send the service's value.
                if (l_sCloudID != csAuthenticateMsg)
                {
                    l_sCloudID = csAuthenticateMsg;
                }
                IsNeedVerUP = authUser != null && !string.IsNullOrEmpty(authUser.SerialKey) && authUser.SerialKey != SerialKey;
            }
            catch (Exception err)
            {
                sErrMsg = string.Format("アプリケーションエラーが発生しました。{0}", err.Message);
                MessageBox.Show(sErrMsg, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Authenticateに成功した場合
            sErrMsg = szResult;

            // エラーチェック
            bRet = this.CheckError_Authentication(sErrMsg, out szMsg, out AddType, out iconMessageBox);

            if (bRet == false)
            {
                MessageBox.Show(szMsg,
                                this.Text,
                                MessageBoxButtons.OK,
                                iconMessageBox);
                return;
            }
            else
            {
                bool bFinished = false;

                // 利用者情報作成
                SCloudUserStruct scloudUser = new SCloudUserStruct()
                {
                    SerialKey = this.SerialKey,
                    Password = AESEncrypt.EncryptString(this.Password1, "<AES_KEY_PLACEHOLDER>"),
                    Company = this.txtCmpny.Text.Trim(),
                    CompanyKana = this.txtCmpnyKana.Text.Trim(),
                    Name = this.txtName.Text.Trim(),
                    NameKana = this.txtNameKana.Text.Trim(),
                    Tel = this.txtTel.Text.Trim(),
                    Mail = this.txtMail.Text.Trim()
                };

                // 認証で新規登録の場合、入力した情報で利用者情報をチェックする
                if (AddType == ADDTYPE.ADDNEW)
                {
                    // 入力した情報で安心データバンク利用者情報をチェックする
                    szResult = string.Empty;
                    // Only a new registration is checked for an existing user with the same
                    // details; an empty reply skips the whole block and continues as ADDNEW.
                    sErrMsg = ws.CheckSCloudUser(scloudUser, out szResult, out l_sCloudID);
                    string[] studentArray = sErrMsg.Split('|');
                    if (!string.IsNullOrEmpty(sErrMsg))
                    {
                        // An NG reply whose third field is not S003SC aborts; e.g.
                        // NG|1|E100:timeout splits on ':' into two parts and "timeout" is appended
                        // to the error text, while any other shape gets the generic retry message.
                        if (studentArray[0] == "NG" &&
                            (studentArray.Length < 3 || studentArray[2] != "S003SC"))
                        {
                            string[] csCheckMsg = sErrMsg.Split(':');
                            sErrMsg = csCheckMsg.Length == 2
                                    ? string.Format("アプリケーションエラーが発生しました。{0}", csCheckMsg[1])
                                    : "アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。";
                            MessageBox.Show(sErrMsg, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        //正しくチェックした場合
                        if (studentArray.Length > 2 && studentArray[2] == "S003SC" && AddType != ADDTYPE.UPDATE)
                        {
                            DialogResult result;
                            result = MessageBox.Show("同じ会社名・氏名・電話番号の利用者が登録されています。\r\n既に登録されている利用者を使用しますか？\r\n\r\n「はい」を選択することで複数の製品で同じ「サクラ安心データバンク」を共有できるようになり、便利にお使いになれます。【推奨】\r\n\r\n新たに別の利用者として登録する場合は「いいえ」を、登録を中断する場合は「キャンセル」を選択してください。", this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                            if (result == DialogResult.Cancel)
                            {
                                return;
                            }
                            AddType = result == DialogResult.No ? ADDTYPE.ADDNEW : ADDTYPE.UPDATE;
                            bFinished = true;
                        }
                    }
                }

                // Every new-user path asks for one confirmation before writing; answering No
                // returns to the form with the input kept.
                if (!bFinished)
                {
                    // メッセージ用の判定処理
                    switch (AddType)
                    {
                        case ADDTYPE.ADDNEW:
                        case ADDTYPE.REREG:
                        case ADDTYPE.OTHERSVC:
                            DialogResult dlgResult = MessageBox.Show("画面に入力した内容で新規に利用者を登録します。\r\nよろしいですか？\r\n\r\n登録する場合は「はい」を、新規利用者登録画面に戻る場合は「いいえ」を選択してください。", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (dlgResult == DialogResult.No)
                            {
                                return;
                            }
                            break;
                        default:
                            break;
                    }
                }

                // Web サービスにユーザ情報を追加する
                if (AddType != ADDTYPE.NONE)
                {
                    // AddUser returns false only when the call threw; otherwise sErrMsg holds the
                    // raw service reply, which CheckError_AddUser parses next.
                    bRet = this.AddUser(scloudUser, AddType, out sErrMsg, out iconMessageBox);
                    if (bRet == false)
                    {
                        MessageBox.Show(sErrMsg,
                                        this.Text,
                                        MessageBoxButtons.OK,
                                        iconMessageBox);
                        return;
                    }

                    //エラーチェック
                    szErrMsg = sErrMsg;
                    bRet = this.CheckError_AddUser(szErrMsg, AddType, out sErrMsg, out iconMessageBox);
                    if (bRet == false)
                    {
                        MessageBox.Show(sErrMsg,
                                        this.Text,
                                        MessageBoxButtons.OK,
                                        iconMessageBox);
                        return;
                    }
                }

                // メッセージを判定してメッセージ出力
                if (bFinished || AddType == ADDTYPE.ADDNEW || AddType == ADDTYPE.REREG || AddType == ADDTYPE.OTHERSVC)
                {
                    string szURL = Common.CommonProc.GetProfileString("MYPAGE");
                    string szMessa = string.Format("サクラ安心データバンクにご登録頂きありがとうございました。\r\nご登録完了のメールを送信いたしましたのでご確認ください。\r\n尚、メールが届かない場合は、下記URLにてメールアドレスの確認を行ってください。\r\n{0}",
                                                                string.IsNullOrEmpty(szURL) ? "https://mypage.sakura.example/" : szURL);
                    MessageBox.Show(szMessa, "サクラ安心データバンク", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // 終了メッセージセット
                DialogResult = DialogResult.OK;
                return;
            }
        }

        /// <summary>
        /// ログイン認証に関するエラーのチェック
        /// </summary>
        /// <param name="szErrMsg"></param>
        /// <param name="strRet"></param>
        /// <param name="iconMessageBox"></param>
        /// <returns></returns>
        private bool CheckError_Authentication(string szErrMsg, out string strRet, out ADDTYPE AddType, out MessageBoxIcon iconMessageBox)
        {
            // Replies have the form status|x|code, and the code field may carry ":detail", which
            // arrErrMsg2 splits out, e.g. NG|1|S999:busy gives arrErrMsg2[1] = "busy".
            string[] arrErrMsg;
            string[] arrErrMsg2 = null;

            // OnOKBtn shows strRet only when this method returns false.
            strRet = "001|正常終了";
            AddType = ADDTYPE.NONE;
            iconMessageBox = MessageBoxIcon.Information;

            arrErrMsg = szErrMsg.Split(new char[] { '|' });
            if (arrErrMsg.Length > 2)
            {
                arrErrMsg2 = arrErrMsg[2].Split(new char[] { ':' });
            }

            // Any field count other than three, e.g. "OK|x" or "NG|a|b|c", is treated as a generic
            // error and stops the flow.
            if (arrErrMsg.Length != 3)
            {
                strRet = "アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。";
                iconMessageBox = MessageBoxIcon.Error;

                AddType = ADDTYPE.NONE;
                return (false);
            }

            // S000 means the serial and password matched an active user, so no registration call
            // follows.
            if (arrErrMsg[0] == "OK")
            {
                // 正常終了
                if (arrErrMsg[2] == "S000")
                {
                    AddType = ADDTYPE.NONE;
                    return (true);
                }
                strRet = string.Format("アプリケーションエラーが発生しました。{0}", arrErrMsg2.Length > 1 ? arrErrMsg2[1] : "");
                iconMessageBox = MessageBoxIcon.Error;

                AddType = ADDTYPE.NONE;
                return (false);
            }
            else if (arrErrMsg[0] == "NG")
            {
                // Each NG code either picks a registration type and returns true, or sets a
                // warning and returns false; the order of the tests does not matter because the
                // codes are compared for equality.
                if (arrErrMsg[2] == "S001")  // 登録あるが出来取消データ
                {
                    AddType = ADDTYPE.REREG;
                    return (true);
                }
                else if (arrErrMsg[2] == "S001SC") // 安心できとり利用者情報に存在しないシリアルナンバーの時
                {
                    AddType = ADDTYPE.ADDNEW;
                    return (true);
                }
                else if (arrErrMsg[2] == "S002")  // パスワード不一致
                {
                    strRet = "パスワードが無効です。\r\n正しいパスワードを入力してください。";
                    iconMessageBox = MessageBoxIcon.Warning;

                    // Focus goes to the serial box, not the password box, after a password
                    // mismatch.
                    this.txtSerial.Focus();
                    AddType = ADDTYPE.NONE;
                    return (false);
                }
                else if (arrErrMsg[2] == "S005SC")
                {
                    // S005SC and S006SC only record the term state; AddType stays NONE, so OnOKBtn
                    // closes the dialog without a write.
                    TimeLimitFlg = Def.TERMSTATUS.FREELIMIT;

                    return (true);
                }
                else if (arrErrMsg[2] == "S006SC")
                {
                    TimeLimitFlg = Def.TERMSTATUS.PAYLIMIT;     //処理継続可能だが課金が必要な状態

                    return (true);
                }
                else if (arrErrMsg[2] == "S008SC")  //登録ありのときは、更新
                {
                    // S008SC does not return here, so it reaches the final return true with
                    // AddType UPDATE.
                    AddType = ADDTYPE.UPDATE;
                }
                else if (arrErrMsg[2] == "S009SC")  //チップを抜かれた、アクセスしていない
                {
                    strRet = "ログイン認証に失敗しました。\r\n恐れ入りますが、弊社お問合せ窓口までご連絡ください。";
                    iconMessageBox = MessageBoxIcon.Warning;

                    AddType = ADDTYPE.NONE;
                    return (false);
                }
                else if (arrErrMsg[2] == "S016SC")  // 別のサービスを使っている
                {
                    AddType = ADDTYPE.OTHERSVC;
                    return (true);
                }
                else if (arrErrMsg[2] == "S017SC")  // バージョンアップ完了済
                {
                    strRet = "すでに安心データバンクのバージョンアップが完了しています。\r\n最新バージョンの製品から安心データバンクをご利用ください。\r\n古いバージョンの製品から安心データバンクをご利用になりたい場合は、最新バージョンの製品のシリアルナンバーを使って、古いバージョンの製品の安心データバンクへログインしてください。";
                    iconMessageBox = MessageBoxIcon.Warning;

                    AddType = ADDTYPE.NONE;
                    return (false);
                }
                else
                {
                    strRet = string.Format("アプリケーションエラーが発生しました。{0}", arrErrMsg2.Length > 1 ? arrErrMsg2[1] : "");
                    iconMessageBox = MessageBoxIcon.Error;

                    AddType = ADDTYPE.NONE;
                    return (false);
                }
            }

            // Also reached when the first field is neither OK nor NG; AddType is then NONE.
            return (true);
        }

        /// <summary>
        /// ユーザ情報変更
        /// WebサービスのAddUser呼出し
        /// </summary>
        /// <param name="userinfo"></param>
        /// <param name="AddTyp"></param>
        /// <param name="strRet"></param>
        /// <param name="iconMessageBox"></param>
        /// <returns></returns>
        private bool AddUser(SCloudUserStruct userinfo, ADDTYPE AddTyp, out string strRet, out MessageBoxIcon iconMessageBox)
        {
            string szSerial = this.txtSerial.Text;
            strRet = string.Empty;
            iconMessageBox = MessageBoxIcon.Information;

            CSAMS ws = new CSAMS();

            try
            {
                //半角のみに変換
                szSerial = szSerial.Replace("-", "").ToLower();

                string szAdd = string.Empty;
                // The label tells the service which kind of write to perform; OTHERSVC and NONE
                // leave it empty, and OTHERSVC uses its own call below.
                switch (AddTyp)
                {
                    case ADDTYPE.ADDNEW:
                        szAdd = "新規";
                        break;

                    case ADDTYPE.UPDATE:
                        szAdd = "更新";
                        break;

                    case ADDTYPE.REREG:
                        szAdd = "再登録";
                        break;
                }

                if (AddTyp == ADDTYPE.OTHERSVC)
                {
                    string szErrMsg = string.Empty;
                    // l_sCloudID is passed by ref, so the service can replace the shared id that
                    // later callers read through SCloudID.
                    strRet = ws.AddOtherSvcUser(userinfo, ref l_sCloudID, out szErrMsg);
                }
                else
                {
                    strRet = ws.AddUser(userinfo, szAdd, ref l_sCloudID);
                }
            }
            catch (Exception err)
            {
                // Only exceptions produce false here; a rejection from the service still returns
                // true and is interpreted by CheckError_AddUser.
                strRet = string.Format("アプリケーションエラーが発生しました。{0}", err.Message);
                iconMessageBox = MessageBoxIcon.Error;
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// 利用者情報入力チェック
        /// 必須チェック
        /// </summary>
        /// <param name="szErrMsg"></param>
        /// <param name="iconMessageBox"></param>
        /// <returns></returns>
        private bool CheckError_IsNecessary(out string szErrMsg, out MessageBoxIcon iconMessageBox)
        {
            // Checks run in a fixed order and stop at the first failure: serial, password,
            // confirmation, company or name, kana, phone, then mail, with focus moved to the
            // failing box in most cases.
            szErrMsg = string.Empty;
            iconMessageBox = MessageBoxIcon.Information;

            // Hyphens are removed before the emptiness test, so an input of only hyphens such as
            // "---" counts as empty.
            if (txtSerial.Text.Replace("-", "").Trim().Length == 0)
            {
                szErrMsg = "シリアルナンバーを入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;

                txtSerial.Focus();
                return (false);
            }

            // Length > 3 guards Substring(0, 4); serials starting with s000 in any letter case are
            // rejected, matching ViewData(true), which clears them at load.
            if (txtSerial.Text.Trim().Length > 3 &&
                txtSerial.Text.Trim().Substring(0, 4).ToLower() == "s000")
            {
                szErrMsg = "入力したシリアルナンバーは安心データバンクへ利用者登録できません。";
                iconMessageBox = MessageBoxIcon.Warning;
                return (false);
            }

            if (txtPass.Text.Trim().Length == 0)
            {
                szErrMsg = "パスワードを入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;

                txtPass.Focus();
                return (false);
            }

            // Shift_JIS stores half-width characters in one byte and full-width ones in two, so
            // char count equals byte count only for all half-width text; e.g. "pass１23" has 7
            // chars and 8 bytes and fails.
            Encoding enc = Encoding.GetEncoding("Shift_JiS");
            if (txtPass.Text.Trim().Length != enc.GetByteCount(txtPass.Text.Trim()))
            {
                szErrMsg = "全角文字が含まれています。パスワードは６文字以上の半角英数字記号で入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;

                txtPass.Focus();
                return (false);
            }

            // The 20-character upper limit comes from the box's MaxLength, so only the minimum is
            // checked here.
            if (txtPass.Text.Trim().Length < 6)
            {
                szErrMsg = "パスワードの文字数が足りません。パスワードは６文字以上の半角英数字記号で入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;

                txtPass.Focus();
                return (false);
            }

            // The untrimmed text is tested, so a forbidden character anywhere in the box fails
            // even though the other checks use trimmed values.
            if (txtPass.Text.Contains("/") || txtPass.Text.Contains("\\") || 
                txtPass.Text.Contains("#") || txtPass.Text.Contains("?") || 
                txtPass.Text.Contains("&"))
            {
                szErrMsg = "入力したパスワードに使用できない記号が含まれています。\r\nパスワードに「/、\\、#、?、&」の記号は使用できません。";
                iconMessageBox = MessageBoxIcon.Warning;

                txtPass.Focus();
                return (false);
            }

            // Strength is decided entirely by Common.CommonProc.CheckPass; this method only reports its
            // result.
            if (!Common.CommonProc.CheckPass(txtPass.Text.Trim()))
            {
                szErrMsg = "安全性の低いパスワードが入力されました。パスワードには記号を１文字以上含む、６文字以上の半角英数字を入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;

                txtPass2.Focus();
                return (false);
            }

            // An empty confirmation is reported as a mismatch rather than as a missing field.
            if (txtPass2.Text.Trim().Length == 0)
            {
                szErrMsg = "パスワードが一致していません。パスワードに入力したものをパスワードの確認に再度入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;

                txtPass2.Focus();
                return (false);
            }

            if (this.txtPass.Text.Trim() != this.txtPass2.Text.Trim())
            {
                szErrMsg = "パスワードが一致しません。パスワードとパスワードの確認には同じ内容を入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;
                txtPass2.Focus();
                return (false);
            }

            // Either company or name is enough, but each one that is given must come with its
            // kana, as the next two checks enforce.
            if (string.IsNullOrEmpty(txtCmpny.Text.Trim()) && string.IsNullOrEmpty(txtName.Text.Trim()))
            {
                szErrMsg = "会社名または氏名のいずれかを入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;

                txtCmpny.Focus();
                return (false);
            }

            if (!string.IsNullOrEmpty(txtCmpny.Text.Trim()) && string.IsNullOrEmpty(txtCmpnyKana.Text.Trim()))
            {
                szErrMsg = "会社名ﾌﾘｶﾞﾅを入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;

                txtCmpnyKana.Focus();
                return (false);
            }

            if (!string.IsNullOrEmpty(txtName.Text.Trim()) && string.IsNullOrEmpty(txtNameKana.Text.Trim()))
            {
                szErrMsg = "氏名ﾌﾘｶﾞﾅを入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;

                txtNameKana.Focus();
                return (false);
            }

            // An empty kana passes this test because 0 chars equal 0 bytes; presence was already
            // enforced above when a company is given.
            if (txtCmpnyKana.Text.Trim().Length != enc.GetByteCount(txtCmpnyKana.Text.Trim()))
            {
                szErrMsg = "会社名ﾌﾘｶﾞﾅが正しくありません。\r\n半角カタカナで入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;

                txtCmpnyKana.Focus();
                return (false);
            }

            string szBuf = string.Empty;

            // 氏名は姓と名の間に全角をセット
            if (!string.IsNullOrEmpty(txtName.Text.Trim()))
            {
                szBuf = txtName.Text.Trim();
                szBuf = szBuf.Replace(' ', '　');
                txtName.Text = szBuf;

                string[] names = szBuf.Split(new char[] { '　' });
                if (names.Length < 2)
                {
                    szErrMsg = "氏名が正しくありません。\r\n姓と名の間に全角スペースを入力してください。";
                    iconMessageBox = MessageBoxIcon.Warning;

                    txtName.Focus();
                    return (false);
                }
            }

            // 氏名ﾌﾘｶﾞﾅは姓と名の間に半角をセット
            if (!string.IsNullOrEmpty(txtNameKana.Text.Trim()))
            {
                // The reverse normalization for the reading: full-width spaces become half-width,
                // are written back, and at least one space must separate family and given name.
                szBuf = txtNameKana.Text.Trim();
                szBuf = szBuf.Replace('　', ' ');
                txtNameKana.Text = szBuf;

                string[] names = szBuf.Split(new char[] { ' ' });
                if (names.Length < 2)
                {
                    szErrMsg = "氏名ﾌﾘｶﾞﾅが正しくありません。\r\n姓と名の間に半角スペースを入れ、半角カタカナで入力してください。";
                    iconMessageBox = MessageBoxIcon.Warning;

                    txtNameKana.Focus();
                    return (false);
                }
            }

            // Runs after the space normalization, so only the remaining characters decide whether
            // the reading is all half-width.
            if (txtNameKana.Text.Trim().Length != enc.GetByteCount(txtNameKana.Text.Trim()))
            {
                szErrMsg = "氏名ﾌﾘｶﾞﾅが正しくありません。\r\n姓と名の間に半角スペースを入れ、半角カタカナで入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;

                txtNameKana.Focus();
                return (false);
            }

            if (this.txtTel.Text.Trim().Length == 0)
            {
                szErrMsg = "電話番号を入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;

                txtTel.Focus();
                return (false);
            }

            // Accepts a leading 0 and three hyphen-separated groups of 1 to 4 digits, e.g.
            // "03-0000-0000" passes but "0300000000" and "3-0000-0000" fail.
            if (!System.Text.RegularExpressions.Regex.IsMatch(this.txtTel.Text.Trim(), @"^0\d{1,4}-\d{1,4}-\d{1,4}$"))
            {
                szErrMsg = "電話番号が正しくありません。\r\n電話番号はハイフン区切りの半角数字で入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;

                txtTel.Focus();
                return (false);
            }

            if (this.txtMail.Text.Trim().Length == 0)
            {
                szErrMsg = "メールアドレスを入力してください。";
                iconMessageBox = MessageBoxIcon.Warning;

                txtMail.Focus();
                return (false);
            }

            // Case-insensitive pattern whose last label must be 2 to 4 letters, so an address
            // ending in ".info" passes while a 5-letter ending fails.
            if (!System.Text.RegularExpressions.Regex.IsMatch(this.txtMail.Text.Trim(), @"^[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,4}$", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                szErrMsg = "メールアドレスが正しくありません。\r\nメールアドレスの入力内容を確認してください。";
                iconMessageBox = MessageBoxIcon.Warning;

                txtMail.Focus();
                return (false);
            }
            return true;
        }


        /// <summary>
        /// 利用者更新エラーチェック
        /// </summary>
        /// <param name="szErrMsg"></param>
        /// <param name="strRet"></param>
        /// <param name="iconMessageBox"></param>
        /// <returns></returns>
        private bool CheckError_AddUser(string szErrMsg, ADDTYPE typ, out string strRet, out MessageBoxIcon iconMessageBox)
        {
            string[] arrRet;

            strRet = string.Empty;
            iconMessageBox = MessageBoxIcon.Information;

            arrRet = szErrMsg.Split(new char[] { '|' });
            if (arrRet.Length == 0)
            {
                return (false);
            }

            // Only a first field of exactly "OK" counts as success; every other reply returns
            // false, so OnOKBtn keeps the dialog open and the user can correct the input.
            if (arrRet[0] == "OK")
            {
                return (true);
            }
            else
            {
                if (arrRet.Length < 3)
                {
                    strRet = "アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。";
                    iconMessageBox = MessageBoxIcon.Error;
                    return (false);
                }
                else if (arrRet[2] == "S001")
                {
                    strRet = "入力したシリアルナンバーは安心データバンクへ利用者登録できません。";
                    iconMessageBox = MessageBoxIcon.Warning;
                    this.txtSerial.Focus();
                    return (false);
                }
                else if (arrRet[2] == "S002")
                {
                    // For OTHERSVC, S002 means the password does not match the one set for the
                    // other service, so the message differs from the ordinary new-user case.
                    strRet = typ == ADDTYPE.OTHERSVC ? "他のサービスをご利用のお客様は他のサービスを登録する際に設定したパスワードを入力してください。" :
                                                        "全角文字が含まれています。パスワードは６文字以上の半角英数字記号で入力してください。";
                    iconMessageBox = MessageBoxIcon.Warning;
                    this.txtPass2.Focus();
                    return (false);
                }
                else if (arrRet[2] == "S003")
                {
                    strRet = "パスワードの文字数が足りません。パスワードは６文字以上の半角英数字記号で入力してください。";
                    iconMessageBox = MessageBoxIcon.Warning;
                    this.txtPass.Focus();
                    return (false);
                }
                else if (arrRet[2] == "S004" || arrRet[2] == "S005" || arrRet[2] == "S006")
                {
                    strRet = "安全性の低いパスワードが入力されました。パスワードには記号を１文字以上含む、６文字以上の半角英数字を入力してください。";
                    iconMessageBox = MessageBoxIcon.Warning;
                    this.txtPass.Focus();
                    return (false);
                }
                else if (arrRet[2] == "S007")
                {
                    strRet = "入力されたシリアルナンバーはすでに登録済みです。\r\nサクラ安心データバンクに登録されている利用者情報を入力しログインを行ってください。";
                    iconMessageBox = MessageBoxIcon.Warning;
                    this.txtSerial.Focus();
                    return (false);
                }
                else if (arrRet[2] == "S901")    //致命的なエラー
                {
                    strRet = "アプリケーションエラーが発生しました。";
                    iconMessageBox = MessageBoxIcon.Error;
                    return (false);
                }
                else if (arrRet[2] == "S006SC")
                {
                    strRet = "入力したパスワードが既に登録されている利用者と異なります。\r\n既に登録されている利用者を使用する場合は、登録時に設定したパスワードを入力してください。";
                    iconMessageBox = MessageBoxIcon.Warning;
                    this.txtSerial.Focus();
                    return (false);
                }
                else
                {    //スルーされた場合
                    // Any unrecognised code ends here with the generic retry message.
                    strRet = "アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。";
                    iconMessageBox = MessageBoxIcon.Error;
                    this.txtSerial.Focus();
                    return (false);
                }
            }
        }

        /// <summary>
        /// Cancelボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelBtn(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog; btnCancel is also the form's
            // CancelButton, and Escape reaches here through ClAddUserForm_KeyDown as well.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Helpボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHelpBtn(object sender, EventArgs e)
        {
            // The ADDHELP profile value goes to Process.Start, which opens it with the shell's
            // associated program; an empty value does nothing.
            string szMsg = Common.CommonProc.GetProfileString("ADDHELP");
            if (!string.IsNullOrEmpty(szMsg))
            {
                System.Diagnostics.Process.Start(szMsg);
            }
            return;
        }

        /// <summary>
        /// GotFocusイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSerial_Enter(object sender, System.EventArgs e)
        {
            // Selecting all on entry lets typing replace the whole value instead of appending to
            // it.
            this.txtSerial.SelectAll();
        }
        private void txtPass_Enter(object sender, System.EventArgs e)
        {
            this.txtPass.SelectAll();
        }
        private void txtPass2_Enter(object sender, System.EventArgs e)
        {
            this.txtPass2.SelectAll();
        }

        /// <summary>
        /// KeyDownイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClAddUserForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter,Up,Down,Tabは次へ
            if (e.KeyCode == Keys.Return ||
                e.KeyCode == Keys.Up ||
                e.KeyCode == Keys.Down ||
                e.KeyCode == Keys.Tab)
            {
                // KeyPreview is on, so the form sees these keys before the focused control; Shift
                // with any of these keys, or Up alone, moves focus backwards.
                bool bReverse = false;
                if (e.Modifiers == Keys.Shift ||
                    (e.Modifiers == Keys.None && e.KeyCode == Keys.Up))
                    bReverse = true;
                // Enter on a button is left alone so the button can act on it, and focus does not
                // move.
                if (this.ActiveControl is Button &&
                    e.KeyCode == Keys.Return)
                    return;
                // Moves to the next tab stop, descending into nested containers and wrapping from
                // the last control to the first.
                SelectNextControl(this.ActiveControl, !bReverse, true, true, true);

                e.Handled = true;
            }

            // ファンクションキー
            if (e.KeyCode == Keys.F12)
            {
                // OnOKBtn checks btnOK.Enabled itself, so F12 does nothing until the terms box is
                // ticked.
                this.OnOKBtn(sender, new System.EventArgs());
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.F1)
            {
                this.OnHelpBtn(sender, new System.EventArgs());
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                this.OnCancelBtn(sender, new System.EventArgs());
                e.Handled = true;
            }

            return;
        }

        /// <summary>
        /// チェックボックスCheckedChangedイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkOK_CheckedChanged(object sender, EventArgs e)
        {
            this.Mask();
        }

        /// <summary>
        /// マスク処理
        /// </summary>
        private void Mask()
        {
            // This ties the OK button to the terms checkbox; it is called from CheckedChanged and
            // after each ViewData.
            this.btnOK.Enabled = chkOK.Checked;
            return;
        }

        /// <summary>
        /// データ保持局面と描画局面
        /// </summary>
        /// <param name="bDirect">データから描画=true,描画からデータ=false</param>
        private void ViewData(bool bDirect)
        {
            // With true, the properties fill the serial and password boxes after any s000 serial
            // is cleared; with false, the boxes fill the properties, with hyphens removed from the
            // serial and the passwords trimmed.
            if (bDirect)
            {
                if (SerialKey.Length > 3 &&
                    SerialKey.Substring(0, 4).ToLower() == "s000")
                {
                    SerialKey = string.Empty;
                }
                txtSerial.Text = SerialKey;
                txtPass.Text = Password1;
                txtPass2.Text = Password2;
            }
            else
            {
                SerialKey = this.txtSerial.Text.Replace("-", "");
                Password1 = txtPass.Text.Trim();
                Password2 = txtPass2.Text.Trim();
            }

            // マスク処理
            Mask();
        }

        /// <summary>
        /// 表示状態変更
        /// </summary>
        private void ChangeDlgState()
        {
            // Used when agreement is already recorded: the terms box and checkbox are hidden,
            // chkOK is ticked so OK becomes enabled, and the form height shrinks by the same 340
            // pixels that GetCtrlLocation lifts each control.
            lblAddExpln.Text = "サクラ安心データバンクをご利用いただくためにはサクラ安心データバンクへの利用者登録が必要です。\n必要事項を入力し、登録を行ってください。";

            rtbLicense.Visible = false;
            chkOK.Checked = true;
            chkOK.Visible = false;
            this.Height -= 340;

            // Every control below the terms area must be lifted here; lblAddExpln at the top keeps
            // its place, and a control added later without a line here would be left 340 pixels
            // too low.
            lblSerial.Location = GetCtrlLocation(lblSerial.Location);
            txtSerial.Location = GetCtrlLocation(txtSerial.Location);
            pctSerial.Location = GetCtrlLocation(pctSerial.Location);

            lblCmpny.Location = GetCtrlLocation(lblCmpny.Location);
            txtCmpny.Location = GetCtrlLocation(txtCmpny.Location);
            lblCmpny_F.Location = GetCtrlLocation(lblCmpny_F.Location);
            txtCmpnyKana.Location = GetCtrlLocation(txtCmpnyKana.Location);
            pctCmpny.Location = GetCtrlLocation(pctCmpny.Location);

            lblName.Location = GetCtrlLocation(lblName.Location);
            txtName.Location = GetCtrlLocation(txtName.Location);
            lblName_F.Location = GetCtrlLocation(lblName_F.Location);
            txtNameKana.Location = GetCtrlLocation(txtNameKana.Location);
            pctName.Location = GetCtrlLocation(pctName.Location);

            lblTel.Location = GetCtrlLocation(lblTel.Location);
            txtTel.Location = GetCtrlLocation(txtTel.Location);
            pctTel.Location = GetCtrlLocation(pctTel.Location);

            lblMail.Location = GetCtrlLocation(lblMail.Location);
            txtMail.Location = GetCtrlLocation(txtMail.Location);
            pctMail.Location = GetCtrlLocation(pctMail.Location);

            lblPass.Location = GetCtrlLocation(lblPass.Location);
            lblPass2.Location = GetCtrlLocation(lblPass2.Location);

            pctPassword1.Location = GetCtrlLocation(pctPassword1.Location);
            txtPass.Location = GetCtrlLocation(txtPass.Location);
            txtPass2.Location = GetCtrlLocation(txtPass2.Location);
            pctPassword2.Location = GetCtrlLocation(pctPassword2.Location);

            brsInfo.Location = GetCtrlLocation(brsInfo.Location);

            btnOK.Location = GetCtrlLocation(btnOK.Location);
            btnCancel.Location = GetCtrlLocation(btnCancel.Location);
            btnHelp.Location = GetCtrlLocation(btnHelp.Location);

            return;
        }

        /// <summary>
        /// Moves a point up by the 340 pixels the terms area occupies, e.g. txtSerial at (130, 400)
        /// goes to (130, 60) and btnOK at (492, 536) to (492, 196).
        /// </summary>
        private Point GetCtrlLocation(Point location)
        {
            Point NewLocation = new Point(0, 0);

            NewLocation.X = location.X;
            NewLocation.Y = location.Y - 340;
            return NewLocation;
           
        }

        /// <summary>
        /// 利用者情報取得処理
        /// </summary>
        /// <returns></returns>
        private void GetUserInfo()
        {
            CSAMS ws = new CSAMS();
            SCloudUserStruct scUserInfo;

            // Any reply not containing "OK" as a substring leaves the contact boxes blank; the
            // serial and password boxes are never touched here.
            string szMsg = ws.GetUserInfo(SerialKey, out scUserInfo);
            if (szMsg.IndexOf("OK") == -1)
            {
                return;
            }

            txtCmpny.Text = scUserInfo.Company;
            txtCmpnyKana.Text = scUserInfo.CompanyKana;
            txtName.Text = scUserInfo.Name;
            txtNameKana.Text = scUserInfo.NameKana;
            txtTel.Text = scUserInfo.Tel;
            txtMail.Text = scUserInfo.Mail;
        }
    }
}
