/*
 * Supplies compile-time constants for the online backup service. They cover the dialog title and
 * the API base address, and the Japanese prompt, help, validation-error and confirmation texts
 * shown during registration, login, password recovery and upload. They also cover the result
 * codes, a service-type enumeration, and registry, file and web locations. Nothing here runs or
 * keeps state; callers read the values directly. Several texts are composite-format templates
 * whose {0}, {1} and {2} placeholders must be filled with string.Format before display. The result
 * codes pack a three-digit code and a description into one string, split by a vertical bar.
 */
namespace Evnevo.Nbk.Cloud
{
    /// <summary>
    /// Being internal and const, these values are visible only inside this assembly, and the
    /// compiler copies each value into every place that reads it, so an edited text appears only
    /// once that code is rebuilt. Some texts repeat under separate names, such as the serial help
    /// and the empty-serial errors for registration and for login, so each screen can be reworded
    /// alone. ServiceType numbers its members 1 to 4 explicitly, which keeps those integers fixed
    /// if members are reordered. The result strings split on the bar: NML_OK_RSLT yields 001 and
    /// its description, while the NG entries mark failures.
    /// </summary>
    internal class Def
    {
        #region 定数宣言

        /// <summary>
        /// ダイアログのダイトル
        /// </summary>
        public const string DLG_TITLE = "サンプル安心データバンク";

        /// <summary>
        /// sadbAPIのアドレス
        /// </summary>
        public const string API_URL = "https://sadb.api.example/anshindb/api/";

        /// <summary>
        /// 利用者登録依頼のメッセージ
        /// </summary>
        public const string ADDDLG_MSG = "サンプル安心データバンクをご利用いただくためにはサンプル安心データバンクへの利用者登録が必要です。\n" +
                                         "利用規約をお読みの上、必要事項を入力し、登録を行ってください。";

        /// <summary>
        /// 利用者登録依頼のメッセージ
        /// </summary>
        public const string ADDDLG_MSG2 = "サンプル安心データバンクをご利用いただくためにはサンプル安心データバンクへの利用者登録が必要です。\n" +
                                         "必要事項を入力し、登録を行ってください。";

        /// <summary>
        /// 利用者登録画面のヘルプ(シリアルナンバー)
        /// </summary>
        public const string ADDDLG_CHIPHELP_SERIAL = "本製品で登録されているシリアルナンバーを入力してください。";

        /// <summary>
        /// 利用者登録画面のヘルプ(パスワード)
        /// </summary>
        public const string ADDDLG_CHIPHELP_PASSWORD1 = "パスワードを６文字以上２０文字以内の半角英数字記号で入力してください。\n" +
                                                        "パスワードは忘れないようご注意ください。";

        /// <summary>
        /// 利用者登録画面のヘルプ(パスワードの確認)
        /// </summary>
        public const string ADDDLG_CHIPHELP_PASSWORD2 = "確認のため、パスワードに入力した内容を再度入力してください。\n" +
                                                        "パスワードは忘れないようご注意ください。";

        /// <summary>
        /// 利用者登録画面のヘルプ(会社名）
        /// </summary>
        public const string ADDDLG_CHIPHELP_COMPANY = "会社名を全角３０文字以内\n" +
                                                      "会社名フリガナを半角カナ５０文字以内\n" +
                                                      "で記入してください。\n" +
                                                      "※氏名が未入力場合、会社名必須";

        /// <summary>
        /// 利用者登録画面のヘルプ(氏名)
        /// </summary>
        public const string ADDDLG_CHIPHELP_NAME = "氏名\n" +
                                                   "・全角７文字以内\n" +
                                                   "・姓と名の間に全角スペース\n" +
                                                   "氏名フリガナ\n" +
                                                   "・半角カナ３０文字以内\n" +
                                                   "・姓と名の間に半角スペース\n" +
                                                   "で記入してください。\n" +
                                                   "(例)氏名「山田　太郎」　氏名ﾌﾘｶﾞﾅ「ﾔﾏﾀﾞ ﾀﾛｳ」\n" +
                                                   "※会社名が未入力の場合、氏名必須";

        /// <summary>
        /// 利用者登録画面のヘルプ(電話番号)
        /// </summary>
        public const string ADDDLG_CHIPHELP_TEL = "電話番号を半角数字ハイフン区切りで入力してください。\n" +
                                                  "(例)03-1234-5678";

        /// <summary>
        /// 利用者登録画面のヘルプ(メールアドレス)
        /// </summary>
        public const string ADDDLG_CHIPHELP_MAIL = "E-Mailアドレスを半角英数字記号で入力してください。\n" +
                                                   "指定されたE-Mailアドレスに登録の通知メールが届きます。\n" +
                                                   "(例)taro@mail.example";

        /// <summary>
        /// ログイン画面のヘルプ(シリアルナンバー)
        /// </summary>
        public const string LOGINFORM_CHIPHELP_SERIAL = "本製品で登録されているシリアルナンバーを入力してください。";

        /// <summary>
        /// ログイン画面のヘルプ(パスワード)
        /// </summary>
        public const string LOGINFORM_CHIPHELP_PASSWORD = "サンプル安心データバンクに登録したパスワードを入力してください。";

        /// <summary>
        /// エラーメッセージ(シリアルナンバーを未入力)
        /// </summary>
        public const string ERR_ADDDLG_NOTSERIALKEY = "シリアルナンバーを入力してください。";

        /// <summary>
        /// エラーメッセージ(パスワードを未入力)
        /// </summary>
        public const string ERR_ADDDLG_NOTPASSWORD = "パスワードを入力してください。";

        /// <summary>
        /// エラーメッセージ(パスワードの確認が一致しない)
        /// </summary>
        public const string ERR_ADDDLG_NOTPASSWORD2 = "パスワードが一致していません。「パスワード」に入力したものを「パスワードの確認」に再度入力してください。";

        /// <summary>
        /// エラーメッセージ(パスワードが一致しない)
        /// </summary>
        public const string ERR_ADDDLG_WRONGPASSWORD = "パスワードが一致しません。「パスワード」と「パスワードの確認」には同じ内容を入力してください。";

        /// <summary>
        /// エラーメッセージ(パスワードに全角が含まれている)
        /// </summary>
        public const string ERR_ADDDLG_S002 = "全角文字が含まれています。パスワードは６文字以上の半角英数字記号で入力してください。";

        /// <summary>
        /// エラーメッセージ(パスワードの桁数不足)
        /// </summary>
        public const string ERR_ADDDLG_S003 = "パスワードの文字数が足りません。パスワードは６文字以上の半角英数字記号で入力してください。";

        /// <summary>
        /// エラーメッセージ(パスワードが単純すぎる)
        /// </summary>
        public const string ERR_ADDDLG_S004_S005_S006 = "安全性の低いパスワードが入力されました。パスワードには記号を１文字以上含む、６文字以上の半角英数字を入力してください。";

        /// <summary>
        /// エラーメッセージ(パスワードが違う利用者)
        /// </summary>
        public const string ERR_ADDDLG_S006SC = "入力したパスワードが既に登録されている利用者と異なります。\r\n既に登録されている利用者を使用する場合は、登録時に設定したパスワードを入力してください。";

        /// <summary>
        /// エラーメッセージ(登録済みのシリアル)
        /// </summary>
        public const string ERR_ADDDLG_S007 = "入力されたシリアルナンバーはすでに登録済みです。\r\nサンプル安心データバンクに登録されている利用者情報を入力しログインを行ってください。";

        /// <summary>
        /// Shown when the password-confirmation box is left empty. This and the next two constants
        /// form the S008 group of texts about the confirmation field, and they are separate from
        /// the ERR_ADDDLG_NOTPASSWORD2 and ERR_ADDDLG_WRONGPASSWORD texts, which report a mismatch
        /// between the two boxes.
        /// </summary>
        public const string ERR_ADDDLG_S008_1 = "「パスワードの確認」を入力してください。";

        /// <summary>
        /// Explains that a password was already set through two other services and that the backup
        /// service shares that same password, so the confirmation field must repeat the existing
        /// one rather than a new one. The last sentence points the user to the forgotten-password
        /// link. The lone \r\n between the sentences leaves a blank line in the shown message, and
        /// every line ends in \r\n, unlike some login texts that break with \n alone.
        /// </summary>
        public const string ERR_ADDDLG_S008_2 = "過去に「フェースファーム生産履歴」または「オンライン経営分析」でパスワードが設定されています。\r\n" +
                                                "安心データバンクも同一のパスワードとなる為、これらのサービスで使用されているパスワードと同一のパスワードをパスワードの確認欄にご入力ください。\r\n" +
                                                "\r\n" +
                                                "パスワードを忘れた方は【パスワードを忘れた方はこちら】をクリックしてください。";

        /// <summary>
        /// Lists the symbols refused in the confirmation field. In this ordinary string literal \\
        /// is a single backslash, so the user sees / \ # ? &amp; in the list. These are the same
        /// five symbols that ERR_ADDDLG_PASS_UNAVAILSYMBOL names for the password field, so an edit
        /// to one list belongs in the other as well.
        /// </summary>
        public const string ERR_ADDDLG_S008_3 = "入力した「パスワードの確認」に使用できない記号が含まれています。\r\n" +
                                                "「パスワードの確認」に「/、\\、#、?、&」の記号は使用できません。";

        /// <summary>
        /// エラーメッセージ(アプリケーションエラー)
        /// </summary>
        public const string ERR_ADDDLG_UNEXPECTED = "アプリケーションエラーが発生しました。{0}";

        /// <summary>
        /// エラーメッセージ(送信できない)
        /// </summary>
        public const string ERR_ADDDLG_UNEXPECTED2 = "「サンプル安心データバンク」への接続中にエラーが発生しました。\r\n" +
                                                    "インターネットに接続できるかどうかご確認ください。";

        /// <summary>
        /// エラーメッセージ(パスワードがおかしい)
        /// </summary>
        public const string ERR_ADDDLG_UNABLEDPASS = "パスワードが無効です。\r\n正しいパスワードを入力してください。";

        /// <summary>
        /// エラーメッセージ(氏名が未入力)
        /// </summary>
        public const string ERR_ADDDLG_NOTNAME = "会社名または氏名のいずれかを入力してください。";

        /// <summary>
        /// エラーメッセージ(氏名フリガナが未入力)
        /// </summary>
        public const string ERR_ADDDLG_NOTNAME_F = "氏名ﾌﾘｶﾞﾅを入力してください。";

        /// <summary>
        /// エラーメッセージ(會社名フリガナが未入力)
        /// </summary>
        public const string ERR_ADDDLG_NOTCMPNY_F = "会社名ﾌﾘｶﾞﾅを入力してください。";

        /// <summary>
        /// エラーメッセージ(電話番号が未入力)
        /// </summary>
        public const string ERR_ADDDLG_NOTTEL = "電話番号を入力してください。";

        /// <summary>
        /// エラーメッセージ(電話番号が正しくない)
        /// </summary>
        public const string ERR_ADDDLG_WRONGTEL = "電話番号が正しくありません。\r\n電話番号はハイフン区切りの半角数字で入力してください。";

        /// <summary>
        /// エラーメッセージ(メールアドレスが未入力)
        /// </summary>
        public const string ERR_ADDDLG_NOTMAIL = "E-Mailアドレスを入力してください。";

        /// <summary>
        /// エラーメッセージ(メールアドレスが違う)
        /// </summary>
        public const string ERR_ADDDLG_WRONGMAIL = "E-Mailアドレスが正しくありません。\r\nE-Mailアドレスの入力内容を確認してください。";

        /// <summary>
        /// エラーメッセージ(利用できないシリアルナンバー)
        /// </summary>
        public const string ERR_ADDDLG_WRONGSERIAL = "入力したシリアルナンバーは安心データバンクへ利用者登録できません。";

        /// <summary>
        /// エラーメッセージ(氏名が正しくない)
        /// </summary>
        public const string ERR_ADDDLG_WRONGNAME = "氏名が正しくありません。\r\n姓と名の間に全角スペースを入力してください。";

        /// <summary>
        /// エラーメッセージ(氏名フリガナが正しくない)
        /// </summary>
        public const string ERR_ADDDLG_WRONGNAMEF = "氏名ﾌﾘｶﾞﾅが正しくありません。\r\n姓と名の間に半角スペースを入れ、半角カタカナで入力してください。";

        /// <summary>
        /// エラーメッセージ(パスワードに使用できない半角記号が含まれている)
        /// </summary>
        public const string ERR_ADDDLG_PASS_UNAVAILSYMBOL = "入力したパスワードに使用できない記号が含まれています。\r\n" +
                                                            "パスワードに「/、\\、#、?、&」の記号は使用できません。";

        /// <summary>
        /// エラーメッセージ(會社名フリガナが正しくない)
        /// </summary>
        public const string ERR_ADDDLG_WRONGCMPNY_F = "会社名ﾌﾘｶﾞﾅが正しくありません。\r\n半角カタカナで入力してください。";

        /// <summary>
        /// エラーメッセージ(アプリケーションエラー)
        /// </summary>
        public const string ERR_AUTH_UNEXPECTED = "アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。";

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public const string ERR_AUTH_UNUSABLE = "ログイン認証に失敗しました。\r\n" +
                                                "恐れ入りますが、弊社お問合せ窓口までご連絡ください。";

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public const string ERR_NOT_SORICLUB = "サンプルクラブへ加入されていないか、サンプルクラブの契約期間が終了しています。\r\n\r\n" +
                                               "安心データバンクのご利用にはサンプルクラブへの加入が必要です。\r\n\r\n" +
                                               "※農業簿記をご購入の方はユーザー登録をもってサンプルクラブへの加入手続きとさせていただいています。\r\n" +
                                               "ユーザー登録はサポートメニューの「ユーザー登録」でも行えます。";

        /// <summary>
        /// エラーメッセージ(シリアルナンバーを未入力)
        /// </summary>
        public const string ERR_LOGINFORM_NOTSERIALKEY = "シリアルナンバーを入力してください。";

        /// <summary>
        /// エラーメッセージ(パスワードを未入力)
        /// </summary>
        public const string ERR_LOGINFORM_NOTPASSWORD = "パスワードを入力してください。";

        /// <summary>
        /// Tells the user to enter the serial number without hyphens, in half-width letters and
        /// digits only. It sits among the login errors next to the empty-serial and empty-password
        /// texts. A serial whose prefix differs from S_PREFIX_AGRISERIAL has its own wording in
        /// ERR_PREFIX_OTHERSERIAL.
        /// </summary>
        public const string ERR_LOGINFORM_NEEDLESSHYPHENATION = "シリアルナンバーはハイフンを含めず、半角英数字で入力してください。";

        /// <summary>
        /// エラーメッセージ(ログインに失敗した)
        /// </summary>
        public const string ERR_LOGINFORM_AUTH = "ログインに失敗しました。\n" +
                                                 "シリアルナンバーまたはパスワードが間違っています。";

        /// <summary>
        /// エラーメッセージ(アプリケーションエラー)
        /// </summary>
        public const string ERR_LOGINFORM_UNEXPECTED = "アプリケーションエラーが発生しました。{0}";

        /// <summary>
        /// 連携完了メッセージ
        /// </summary>
        public const string LOGINFORM_LOGIN_SUCCESS = "ログインに成功しました。";

        /// <summary>
        /// エラー
        /// </summary>
        public const string ERR_ACCESS_S010 = "安心データバンクの容量が不足しているため、安心データバンクへ保存できません。\r\n" +
                                              "データ復元(リストア)の「安心データバンク復元」機能を使って不要なバックアップデータを削除してください。";

        /// <summary>
        /// 確認
        /// </summary>
        public const string NML_ADDDLG_CONFIRM =
            "画面に入力した内容で新規に利用者を登録します。\r\nよろしいですか？\r\n" +
                                                 "\r\n登録する場合は「はい」を、新規利用者登録画面に戻る場合は「いいえ」を選択してください。";

        /// <summary>
        /// Completion text after registration. {0} is its only placeholder and stands alone on the
        /// last line, so string.Format(NML_ADDDLG_COMPLETE, address) puts the address on its own
        /// line under the request to check the mail address. Calling string.Format with no argument
        /// throws a FormatException, and any literal brace added to the text would have to be
        /// written doubled. NML_ACCESS_CHKLOGINUSER works the same way with {0} company, {1} name
        /// and {2} serial, each on its own indented line.
        /// </summary>
        public const string NML_ADDDLG_COMPLETE = "サンプル安心データバンクにご登録頂きありがとうございました。\r\n" +
                                                  "ご登録完了のメールを送信いたしましたのでご確認ください。\r\n" +
                                                  "尚、メールが届かない場合は、下記URLにてメールアドレスの確認を行ってください。\r\n{0}";

        /// <summary>
        /// 確認
        /// </summary>
        public const string NML_ACCESS_CHKLOGINUSER = "　　会社名　　　　　：{0}\r\n" +
                                                    "　　氏名　　　　　　：{1}\r\n" +
                                                    "　　シリアルナンバー：{2}\r\n\r\n" +
                                                    "上記利用者で「サンプル安心データバンク」を利用する場合は「はい」を、別の利用者で利用する場合は「いいえ」を選択してください。\r\n" +
                                                    "利用しない場合は「キャンセル」を選択してください。";

        /// <summary>
        /// エラー
        /// </summary>
        public const string ERR_SEND_TRACK_OVER = "ファイルの更新に失敗しました。\r\n" +
                                                  "ファイルのアップロード等は正常に行われていません。\r\n" +
                                                  "現在、サンプル安心データバンクのサーバーが混み合っている可能性がありますので、しばらく経ってから再度実行してください。";

        /// <summary>
        /// エラー(電話番号未入力)
        /// </summary>
        public const string ERR_GETUSERPASS_NOTTEL = "電話番号を入力してください。";

        /// <summary>
        /// エラー(電話番号に数字以外)
        /// </summary>
        public const string ERR_GETUSERPASS_NOTNUM = "電話番号に数字以外が入力されています。\r\n電話番号は数字を入力してください。";

        /// <summary>
        /// エラー(本人確認失敗)
        /// </summary>
        public const string ERR_GETUSERPASS_NOTUSER = "本人確認ができませんでした。\r\n\r\n" +
                                                      "電話番号の入力に誤りがないか確認してください。\r\n" +
                                                      "もし電話番号の入力に誤りがない場合には、サンプルに\r\n" +
                                                      "お問い合わせください。";

        /// <summary>
        /// 通常(本人確認成功)
        /// </summary>
        public const string NML_GETUSERPASS_OK = "本人確認できました。\r\n\r\n" +
                                                 "安心データバンク画面のパスワード欄に取得したパスワードを\r\n" +
                                                 "セットしましたので、再度ログインしてください。";

        /// <summary>
        /// 新規登録時のシリアルナンバー
        /// </summary>
        public const string MSTR_SERIAL = "s000";

        /// <summary>
        /// ログイン画面のヘッダー文字列
        /// </summary>
        public const string LOGIN_MSG = "サンプル安心データバンクをご利用いただくためにはログインが必要です。\n" +
                                        "シリアルナンバーとパスワードを入力し、ログインを行ってください。";

        /// <summary>
        /// 農業簿記のシリアルナンバー接頭辞
        /// </summary>
        public const string S_PREFIX_AGRISERIAL = "101";

        /// <summary>
        /// エラーメッセージ(利用できないシリアルナンバー)
        /// </summary>
        public const string ERR_PREFIX_OTHERSERIAL = "入力されたシリアルナンバーはこのサービスでは利用できません。\n" +
                                                     "シリアルを見直してください。";

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public const string NML_SEND_CANCEL = "「サンプル安心データバンク」へのファイルの保存をキャンセルしました。";

        /// <summary>
        /// 処理結果(OK)
        /// </summary>
        public const string NML_OK_RSLT = "001|正常終了";

        /// <summary>
        /// 処理結果(Cancel)
        /// </summary>
        public const string NML_CANCEL_RSLT = "002|処理中断";

        /// <summary>
        /// 処理結果(変更あり)
        /// </summary>
        public const string NML_CHGUSR_RSLT = "003|利用者情報変更";

        /// <summary>
        /// 処理結果(利用者不在)
        /// </summary>
        public const string NML_NO_USER_RSLT = "004|利用者不在";

        /// <summary>
        /// 処理結果(ファイル無し)
        /// </summary>
        public const string NG_NOFILE_RSLT = "100|取得対象ファイルが存在しない";

        /// <summary>
        /// 処理結果(例外終了)
        /// </summary>
        public const string NG_EXCP_RSLT = "999|異常終了";


        /// <summary>
        /// サービス種別
        /// </summary>
        public enum ServiceType
        {
            /// <summary>
            /// 安心データバンク
            /// </summary>
            Sadb = 1,

            /// <summary>
            /// フェースファーム生産履歴
            /// </summary>
            FFPr = 2,

            /// <summary>
            /// オンライン経営分析
            /// </summary>
            FFKb = 3,

            /// <summary>
            /// 農簿安心ﾃﾞｰﾀﾊﾞﾝｸ
            /// </summary>
            AgriSadb = 4,
        }

        /// <summary>
        /// Registry subkey path written as a verbatim @ string, so the single backslash between the
        /// two names stays as typed; an ordinary literal would need \\. It names no hive, so it is
        /// meant to be opened under a root key chosen where it is read.
        /// </summary>
        public const string KEY_EVNEVO = @"SOFTWARE\Evnevo";

        /// <summary>
        /// Kept exactly as spelled; every place that reads or writes this name must use the
        /// identical string.
        /// </summary>
        public const string KEY_CSAM = "CSAMLisence";

        /// <summary>
        /// Bare file name with no folder, so its location depends entirely on the directory it is
        /// combined with.
        /// </summary>
        public const string INI_FILE = "SADB.ini";

        /// <summary>
        /// File name only, like INI_FILE; the .html extension matches the HTML license strings that
        /// the resource class exposes.
        /// </summary>
        public const string TXT_LICENSE = "SadbLicense.html";

        public const string SADBPASSWORD = "SADB_P@ssword";

        /// <summary>
        /// Fixed https addresses for the account page and a help article; unlike the message
        /// templates they contain no placeholders, so they need no formatting before use.
        /// </summary>
        public const string PATH_MYPAGE = "https://mypage.vendor.example/";

        public const string PATH_FAQ = "https://qa.vendor.example/hc/ja/articles/360055449451";

        // パス
        public const string SG_PRIVACY_URL = "https://www.vendor.example/about/privacy.php";

        /// <summary>
        /// Link-style help text padded with a half-width space in front and a full-width space at
        /// the end; string.Trim would remove both, since the full-width space also counts as white
        /// space.
        /// </summary>
        public const string CHIPHELP_CLICK_HERE = " ここをクリックしてください。　";
        #endregion
    }
}
