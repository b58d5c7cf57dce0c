/*
 * Holds the fixed texts and values shared by the user registration, login, term-expiry and upload
 * dialogs and by batch runs. These include the Japanese message strings, pipe-delimited batch
 * result codes, local file comparison values, registry and file names, and the service-type and
 * term-status enums. Every member is a const or a nested enum, so the class holds no state and its
 * values are compiled into each calling assembly; after changing one, rebuild the callers. Some
 * messages are composite format strings whose numbered placeholders the caller must fill, for
 * example with String.Format.
 */
namespace Evnevo.CSAM
{
    public class Def
    {
        #region 定数
        #region ログインダイアログ関連
        public const string DLG_TITLE = "ソリマチ安心データバンク";
        /// <summary>
        /// The two registration prompts differ only in that this one asks the user to read the
        /// terms of use first; MSG2 drops that sentence.
        /// </summary>
        public const string ADDDLG_MSG = "ソリマチ安心データバンクをご利用いただくためにはソリマチ安心データバンクへの利用者登録が必要です。\n利用規約をお読みの上、必要事項を入力し、登録を行ってください。";
        public const string ADDDLG_MSG2 = "ソリマチ安心データバンクをご利用いただくためにはソリマチ安心データバンクへの利用者登録が必要です。\n必要事項を入力し、登録を行ってください。";
        public const string ADDDLG_CHIPHELP_SERIAL = "本製品で登録されているシリアルナンバーを入力してください。";
        /// <summary>
        /// This tooltip states a length of 6 to 20 half-width characters, while ERR_ADDDLG_S002 and
        /// S003 state only the 6-character minimum; if the rule changes, all three texts need
        /// editing.
        /// </summary>
        public const string ADDDLG_CHIPHELP_PASSWORD1 = "パスワードを６文字以上２０文字以内の半角英数字記号で入力してください。\nパスワードは忘れないようご注意ください。";
        public const string ADDDLG_CHIPHELP_PASSWORD2 = "確認のため、パスワードに入力した内容を再度入力してください。\nパスワードは忘れないようご注意ください。";
        /// <summary>
        /// This tooltip and the name tooltip each say the other field becomes required when one is
        /// empty, which matches the either-or rule in ERR_ADDDLG_NOTNAME.
        /// </summary>
        public const string ADDDLG_CHIPHELP_COMPANY = "会社名を全角３０文字以内\n会社名フリガナを半角カナ５０文字以内\nで記入してください。\n※氏名が未入力場合、会社名必須";
        public const string ADDDLG_CHIPHELP_NAME = "氏名\n・全角７文字以内\n・姓と名の間に全角スペース\n氏名フリガナ\n・半角カナ３０文字以内\n・姓と名の間に半角スペース\nで記入してください。\n(例)氏名「山田　太郎」　氏名ﾌﾘｶﾞﾅ「ﾔﾏﾀﾞ ﾀﾛｳ」\n※会社名が未入力の場合、氏名必須";
        public const string ADDDLG_CHIPHELP_TEL = "電話番号を半角数字ハイフン区切りで入力してください。\n(例)03-0000-0000";
        public const string ADDDLG_CHIPHELP_MAIL = "E-Mailアドレスを半角英数字記号で入力してください。\n指定されたE-Mailアドレスに登録の通知メールが届きます。\n(例)taro@mail.example";
        /// <summary>
        /// Takes one placeholder, {0}, and breaks lines with \n only; ERR_LIMITDLG_TIMEOVER carries
        /// the same notice without the greeting line and breaks lines with \r\n.
        /// </summary>
        public const string LIMITDLG_NOTICE = "「ソリマチ安心データバンク」のご利用ありがとうございます。\nお客様がご利用のサービスは、{0}のご利用期限を既に経過しております。\n継続して「ソリマチ安心データバンク」をご利用になるには、有償サービスへの\nお申込みが必要となります。";
        #endregion
        #region ログインフォーム関連
        public const string LOGINFORM_CHIPHELP_SERIAL = "本製品で登録されているシリアルナンバーを入力してください。";
        public const string LOGINFORM_CHIPHELP_PASSWORD = "ソリマチ安心データバンクに登録したパスワードを入力してください。";
        #endregion
        #region エラーメッセージ (ユーザー登録画面関連)
        public const string ERR_ADDDLG_NOTSERIALKEY = "シリアルナンバーを入力してください。";
        public const string ERR_ADDDLG_NOTPASSWORD = "パスワードを入力してください。";
        /// <summary>
        /// Two mismatch texts exist: this one asks the user to retype the confirmation field, and
        /// WRONGPASSWORD only says the two fields must match.
        /// </summary>
        public const string ERR_ADDDLG_NOTPASSWORD2 = "パスワードが一致していません。「パスワード」に入力したものを「パスワードの確認」に再度入力してください。";
        public const string ERR_ADDDLG_WRONGPASSWORD = "パスワードが一致しません。「パスワード」と「パスワードの確認」には同じ内容を入力してください。";
        public const string ERR_ADDDLG_S002 = "全角文字が含まれています。パスワードは６文字以上の半角英数字記号で入力してください。";
        public const string ERR_ADDDLG_S003 = "パスワードの文字数が足りません。パスワードは６文字以上の半角英数字記号で入力してください。";
        public const string ERR_ADDDLG_S004_S005_S006 = "安全性の低いパスワードが入力されました。パスワードには記号を１文字以上含む、６文字以上の半角英数字を入力してください。";
        public const string ERR_ADDDLG_S006SC = "入力したパスワードが既に登録されている利用者と異なります。\r\n既に登録されている利用者を使用する場合は、登録時に設定したパスワードを入力してください。";
        public const string ERR_ADDDLG_S007 = "入力されたシリアルナンバーはすでに登録済みです。\r\nソリマチ安心データバンクに登録されている利用者情報を入力しログインを行ってください。";
        public const string ERR_ADDDLG_S008_1 = "「パスワードの確認」を入力してください。";
        public const string ERR_ADDDLG_S008_2 = "他のサービスで登録したパスワードと一致しません。\r\nパスワードを再度入力してください。";
        /// <summary>
        /// In C# source the "\\" becomes a single backslash, so the dialog lists the five symbols
        /// /, \, #, ? and &amp;, the same set as in PASS_UNAVAILSYMBOL.
        /// </summary>
        public const string ERR_ADDDLG_S008_3 = "入力した「パスワードの確認」に使用できない記号が含まれています。\r\n「パスワードの確認」に「/、\\、#、?、&」の記号は使用できません。";
        /// <summary>
        /// The argument is appended right after the closing 。 with no separator, so the caller must
        /// supply any line break or space.
        /// </summary>
        public const string ERR_ADDDLG_UNEXPECTED = "アプリケーションエラーが発生しました。{0}";
        public const string ERR_ADDDLG_UNEXPECTED2 = "「ソリマチ安心データバンク」への接続中にエラーが発生しました。\r\nインターネットに接続できるかどうかご確認ください。";
        public const string ERR_ADDDLG_UNABLEDPASS = "パスワードが無効です。\r\n正しいパスワードを入力してください。";
        public const string ERR_ADDDLG_NOTNAME = "会社名または氏名のいずれかを入力してください。";
        public const string ERR_ADDDLG_NOTNAME_F = "氏名ﾌﾘｶﾞﾅを入力してください。";
        public const string ERR_ADDDLG_NOTCMPNY_F = "会社名ﾌﾘｶﾞﾅを入力してください。";
        public const string ERR_ADDDLG_NOTTEL = "電話番号を入力してください。";
        public const string ERR_ADDDLG_WRONGTEL = "電話番号が正しくありません。\r\n電話番号はハイフン区切りの半角数字で入力してください。";
        public const string ERR_ADDDLG_NOTMAIL = "E-Mailアドレスを入力してください。";
        public const string ERR_ADDDLG_WRONGMAIL = "E-Mailアドレスが正しくありません。\r\nE-Mailアドレスの入力内容を確認してください。";
        public const string ERR_ADDDLG_WRONGSERIAL = "入力したシリアルナンバーは安心データバンクへ利用者登録できません。";
        public const string ERR_ADDDLG_WRONGNAME = "氏名が正しくありません。\r\n姓と名の間に全角スペースを入力してください。";
        public const string ERR_ADDDLG_WRONGNAMEF = "氏名ﾌﾘｶﾞﾅが正しくありません。\r\n姓と名の間に半角スペースを入れ、半角カタカナで入力してください。";
        public const string ERR_ADDDLG_PASS_UNAVAILSYMBOL = "入力したパスワードに使用できない記号が含まれています。\r\nパスワードに「/、\\、#、?、&」の記号は使用できません。";
        public const string ERR_ADDDLG_WRONGCMPNY_F = "会社名ﾌﾘｶﾞﾅが正しくありません。\r\n半角カタカナで入力してください。";
        #endregion
        #region エラーメッセージ（期限ダイアログ関連）
        /// <summary>
        /// The single {0} placeholder must be filled before display; an unfilled string shows the
        /// literal braces.
        /// </summary>
        public const string ERR_LIMITDLG_TIMEOVER = "お客様がご利用のサービスは、{0}のご利用期限を既に経過しております。\r\n継続して「ソリマチ安心データバンク」をご利用になるには、有償サービスへのお申込みが必要となります。";
        #endregion
        #region エラーメッセージ（通信関連）
        public const string ERR_AUTH_UNEXPECTED = "アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。";
        public const string ERR_AUTH_UNUSABLE = "ログイン認証に失敗しました。\r\n恐れ入りますが、弊社お問合せ窓口までご連絡ください。";

        #endregion

        #region エラーメッセージ (ソリマチクラブ関連)
        public const string ERR_NOT_SORICLUB = "ソリマチクラブへ加入されていないか、ソリマチクラブの契約期間が終了しています。\r\n\r\n安心データバンクのご利用にはソリマチクラブへの加入が必要です。\r\n\r\n※農業簿記をご購入の方はユーザー登録をもってソリマチクラブへの加入手続きとさせていただいています。\r\nユーザー登録はヘルプメニューの「オンラインユーザー登録」でも行えます。";
        #endregion

        #region エラーメッセージ (ログインフォーム関連)
        public const string ERR_LOGINFORM_NOTSERIALKEY = "シリアルナンバーを入力してください。";
        public const string ERR_LOGINFORM_NOTPASSWORD = "パスワードを入力してください。";
        public const string ERR_LOGINFORM_NEEDLESSHYPHENATION = "シリアルナンバーはハイフンを含めず、半角英数字で入力してください。";
        /// <summary>
        /// Unlike most messages in this class, which use \r\n, this one breaks lines with a bare
        /// \n.
        /// </summary>
        public const string ERR_LOGINFORM_AUTH = "ログインに失敗しました。\nシリアルナンバーまたはパスワードが間違っています。";
        public const string ERR_LOGINFORM_UNEXPECTED = "アプリケーションエラーが発生しました。{0}";
        public const string LOGINFORM_LOGIN_SUCCESS = "ログインに成功しました。";
        #endregion

        #region エラーメッセージ (通信関連)
        public const string ERR_ACCESS_S010 = "安心データバンクの容量が不足しているため、安心データバンクへ保存できません。\r\nデータ復元(リストア)の「安心データバンク復元」機能を使って不要なバックアップデータを削除してください。";
        #endregion
        #region 一般メッセージ (ユーザー登録画面関連)
        /// <summary>
        /// The text names Yes, No and Cancel as three distinct choices (use the existing user,
        /// register a new one, abort), so it must be shown in a dialog with all three buttons.
        /// </summary>
        public const string NML_ADDDLG_UPDATEUSER = "同じ会社名・氏名・電話番号の利用者が登録されています。\r\n既に登録されている利用者を使用しますか？\r\n\r\n「はい」を選択することで複数の製品で同じ「ソリマチ安心データバンク」を共有できるようになり、便利にお使いになれます。【推奨】\r\n\r\n新たに別の利用者として登録する場合は「いいえ」を、登録を中断する場合は「キャンセル」を選択してください。";
        public const string NML_ADDDLG_CONFIRM = "画面に入力した内容で新規に利用者を登録します。\r\nよろしいですか？\r\n\r\n登録する場合は「はい」を、新規利用者登録画面に戻る場合は「いいえ」を選択してください。";
        /// <summary>
        /// {0} receives the address where the user can check the mail address if the completion
        /// mail does not arrive.
        /// </summary>
        public const string NML_ADDDLG_COMPLETE = "ソリマチ安心データバンクにご登録頂きありがとうございました。\r\nご登録完了のメールを送信いたしましたのでご確認ください。\r\n尚、メールが届かない場合は、下記URLにてメールアドレスの確認を行ってください。\r\n{0}";
        #endregion
        #region 一般メッセージ（通信関連）
        /// <summary>
        /// Placeholders in order: {0} company name, {1} person name, {2} serial number; the
        /// full-width spaces pad the labels so the colons line up.
        /// </summary>
        public const string NML_ACCESS_CHKLOGINUSER = "　　会社名　　　　　　：{0}\r\n　　氏名　　　　　　　：{1}\r\n　　シリアルナンバー：{2}\r\n\r\n上記利用者で「ソリマチ安心データバンク」を利用する場合は「はい」を、別の利用者で利用する場合は「いいえ」を選択してください。\r\n利用しない場合は「キャンセル」を選択してください。";

        public const string ERR_SEND_TRACK_OVER = "ファイルの更新に失敗しました。\r\nファイルのアップロード等は正常に行われていません。\r\n現在、ソリマチ安心データバンクのサーバーが混み合っている可能性がありますので、しばらく経ってから再度実行してください。";

        #endregion

        public const string MSTR_SERIAL = "s000";

        public const string LOGIN_MSG = "ソリマチ安心データバンクをご利用いただくためにはログインが必要です。\nシリアルナンバーとパスワードを入力し、ログインを行ってください。";

        /// <summary>
        /// 農地ナビのシリアルNOの頭3桁
        /// </summary>
        public const string S_PREFIX_AGRISERIAL = "101";
        /// <summary>
        /// 指定したシリアル以外の場合のメッセージ
        /// </summary>
        public const string ERR_PREFIX_OTHERSERIAL = "入力されたシリアルナンバーはこのサービスでは利用できません。\nシリアルを見直してください。";

        /// <summary>
        /// Shown when the user cancels saving files to the cloud store.
        /// </summary>
        public const string NML_SEND_CANCEL = "「ソリマチ安心データバンク」へのファイルの保存をキャンセルしました。";

        #region For バッチ処理
        #region 処理区分結果定数
        /// <summary>
        /// Each result packs a three-digit code and a label separated by '|'; splitting
        /// NG_NOFILE_RSLT on '|' yields "100" and the no-target-file label. Codes 001 to 003 end
        /// without error (normal end, interrupted, user info changed), and 100 and 999 report
        /// failure.
        /// </summary>
        public const string NML_OK_RSLT = "001|正常終了";
        public const string NML_CANCEL_RSLT = "002|処理中断";
        public const string NML_CHGUSR_RSLT = "003|利用者情報変更";
        public const string NG_NOFILE_RSLT = "100|取得対象ファイルが存在しない";
        public const string NG_EXCP_RSLT = "999|異常終了";
        #endregion


        #region ローカルフォルダ内ファイル比較用
        /* 古いファイル */
        public const int OSFILE_OLD = 0;
        /*　新しいファイル　*/
        public const int OSFILE_NEW = 1;
        /* ファイルリードのバイト数 */
        public const long FILE_READBYTESIZE = 100000;
        #endregion

        #region レジストリ検索用
        /// <summary>
        /// The doubled backslash yields a single separator. The path names no hive, so the caller
        /// chooses the root key to open it under.
        /// </summary>
        public const string KEY_EVNEVO = "SOFTWARE\\Evnevo";
        public const string KEY_CSAM = "CSAMLisence";
        /// <summary>
        /// These file names carry no directory, so they resolve against whatever folder the caller
        /// combines them with.
        /// </summary>
        public const string INI_FILE = "SADB.ini";
        public const int POLICY_SIZE = 340;
        public const string LICENSE = "SAdbCheckLicense.txt";
        public const string SADBPASSWORD = "YOUR_SADB_PASSWORD";
        #endregion

        public const string PATH_MYPAGE = "https://mypage.evnevo.co.jp/";
        #endregion
        #endregion

        #region 列挙体

        /// <summary>
        /// サービスタイプ
        /// </summary>
        public enum ServiceType : int
        {
            /// <summary>
            /// 安心データバンク
            /// </summary>
            Sadb = 1,
            /// <summary>
            /// フリーフリー機能付証憑リーダー
            /// </summary>
            FFPr = 2,
            /// <summary>
            /// フリーフリー機能付お金のしくみ
            /// </summary>
            FFKb = 3,
            /// <summary>
            /// 安心データバンク（農業簿記）
            /// </summary>
            AgriSadb = 4
        };

        /// <summary>
        /// 利用状況
        /// </summary>
        public enum TERMSTATUS : int
        {
            /// <summary>
            /// 期間内
            /// </summary>
            AVAILABLE = 0,
            /// <summary>
            /// 無料期限切れ
            /// </summary>
            FREELIMIT = 1,
            /// <summary>
            /// 有料期間切れ
            /// </summary>
            PAYLIMIT = 2
        }
        #endregion
    }
}
