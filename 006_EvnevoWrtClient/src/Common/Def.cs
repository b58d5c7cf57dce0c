/*
 * Holds the client's shared constants: the dialog title, product and service codes, and Japanese
 * help, error and confirmation texts. It also has the serial prefixes accepted at user
 * registration, a two-column table of Shift-JIS start and end code values, file and URL settings,
 * and enums for registration lookup, product display kind and expiry state. There is no logic
 * here; other code reads these values. Texts with {0} or {1} are format templates. ListSerial and
 * JISCodeBoundary are static fields that every caller shares, and their contents can be changed at
 * run time.
 */
using System.Collections.Generic;

namespace Evnevo.Wrt.Client.Common
{
    /// <summary>
    /// Every member is const, static or a nested enum, so all of them are reached through the type
    /// name, as in Def.DLG_TITLE.
    /// </summary>
    public class Def
    {
        // みんなの確定申告クラウド最初のバージョン
        public const int Minkaku_STARTED_VERSION = 24;

        // みんなの確定申告クラウドダイアログタイトル
        public const string DLG_TITLE = "みんなの確定申告クラウド";

        // みんなの確定申告クラウドの品番
        public const string MinKaku_SHIN_CD = "SNE0100";

        // サービスタイプ（みんなの確定申告クラウドではメルクラと同一）
        public const int ServiceType_SMB_Mnkaku = 14;

        // ヘルプ文言類
        public const string ADDDLG_CHIPHELP_PASSWORD1 = "パスワードは英字、数字、記号を全て含めた文字列を入力してください。\n最低６文字が必要です。（例：P@ssw0rd など）\nパスワードに使う記号は ! \" % ( @ がおすすめです。\n\nなお、大文字と小文字は区別されます。";
        /// <summary>
        /// Help for the password-confirmation entry. Each \n starts a new line when the text is
        /// displayed.
        /// </summary>
        public const string ADDDLG_CHIPHELP_PASSWORD2 = "確認のため、パスワードに入力した内容を再度入力してください。\nパスワードは忘れないようご注意ください。";
        public const string ADDDLG_CHIPHELP_MAIL = "メールアドレスを半角英数字記号で入力してください。\n(例)taro@mail.example";

        // 期限切れダイアログの文言
        public const string LIMITDLG_NOTICE = "「みんなの確定申告」のご利用ありがとうございます。\nお客様がご利用のサービスは、ご利用期限を既に経過しております。\n継続して「みんなの確定申告」をご利用になるには、\n有償サービスへのお申込みが必要となります。";

        // バージョンアップ促進ダイアログの文言
        public const string VERUP_NOTICE = "「みんなの確定申告クラウド」のご利用ありがとうございます。\nお客様がご利用のサービスは、ご利用期限を既に経過しております。\nお持ちの新製品にて「みんなの確定申告クラウド」をご利用していただくことで\n引き続き「みんなの確定申告クラウド」を継続してご利用いただけます。";

        // 期限切れダイアログの注釈文言
        public const string LIMIT_NOTE1 = "※有償サービスを申し込まない場合、「みんなの確定申告クラウド」を";
        /// <summary>
        /// Ends the sentence begun in LIMIT_NOTE1: without a paid plan, the service can't be used.
        /// </summary>
        public const string LIMIT_NOTE2 = "ご利用いただけません。";

        // バージョンアップ促進ダイアログの注釈文言
        public const string VERUP_NOTE1 = "※本製品からは契約期限がすでに経過しているため、ご利用いただけません。";
        /// <summary>
        /// Follows VERUP_NOTE1, which says the contract period for this product has passed; this
        /// line asks for an upgrade to the new product.
        /// </summary>
        public const string VERUP_NOTE2 = "新製品へのバージョンアップをお願いいたします。";

        // 入力チェックエラー文言
        public const string ERR_ADDDLG_NOTSERIALKEY = "シリアルナンバーを入力してください。";
        public const string ERR_ADDDLG_NOTPASSWORD = "パスワードを入力してください。";
        /// <summary>
        /// ERR_ADDDLG_WRONGPASSWORD below says nearly the same thing in other words.
        /// </summary>
        public const string ERR_ADDDLG_NOTPASSWORD2 = "パスワードが一致していません。パスワードに入力したものをパスワードの確認に再度入力してください。";
        public const string ERR_ADDDLG_NOTPASSWORD3 = "「パスワードの確認」を入力してください。";
        public const string ERR_ADDDLG_WRONGPASSWORD = "パスワードが一致しません。パスワードとパスワードの確認には同じ内容を入力してください。";
        /// <summary>
        /// Text for the S002 case, where the password has full-width characters. The rule of at
        /// least six half-width characters is repeated in S003 and S008.
        /// </summary>
        public const string ERR_ADDDLG_S002 = "全角文字が含まれています。パスワードは６文字以上の半角英数字記号で入力してください。";
        public const string ERR_ADDDLG_S003 = "パスワードの文字数が足りません。パスワードは６文字以上の半角英数字記号で入力してください。";
        /// <summary>
        /// One text covers the S004, S005 and S006 cases, all about a weak password. The \r\n puts
        /// the recommended symbols, the same set as in ADDDLG_CHIPHELP_PASSWORD1, on their own
        /// line.
        /// </summary>
        public const string ERR_ADDDLG_S004_S005_S006 = "安全性の低いパスワードが入力されました。パスワードには記号を１文字以上含む、６文字以上の半角英数字を入力してください。\r\nパスワードに使う記号は ! \" % ( @ がおすすめです。";
        /// <summary>
        /// Unlike the S006 weak-password case, S006SC reports a password that differs from the one
        /// of an already registered user, and asks for the password set at that registration.
        /// </summary>
        public const string ERR_ADDDLG_S006SC = "入力したパスワードが既に登録されている利用者と異なります。\r\n既に登録されている利用者を使用する場合は、登録時に設定したパスワードを入力してください。";
        public const string ERR_ADDDLG_S007 = "入力されたシリアルナンバーはすでに登録済みです。\r\n登録されている利用者情報を入力しログインを行ってください。";
        public const string ERR_ADDDLG_S008 = "パスワードは６文字以上の半角英数字記号で入力してください。";
        /// <summary>
        /// {0} is a slot for detail added after the fixed text; ERR_LOGINFORM_UNEXPECTED uses the
        /// same template.
        /// </summary>
        public const string ERR_ADDDLG_UNEXPECTED = "アプリケーションエラーが発生しました。{0}";
        public const string ERR_ADDDLG_UNABLEDPASS = "パスワードが無効です。\r\n正しいパスワードを入力してください。";
        public const string ERR_ADDDLG_NOTMAIL = "メールアドレスを入力してください。";
        public const string ERR_ADDDLG_WRONGMAIL = "メールアドレスが正しくありません。\r\nメールアドレスの入力内容を確認してください。";
        public const string ERR_ADDDLG_WRONGSERIAL = "入力したシリアルナンバーは利用者登録できません。";
        /// <summary>
        /// Lists / \ # ? &amp; as symbols not allowed in a password. The escaped backslash in the
        /// literal prints as a single backslash.
        /// </summary>
        public const string ERR_ADDDLG_PASS_UNAVAILSYMBOL = "入力したパスワードに使用できない記号が含まれています。\r\nパスワードに「/、\\、#、?、&」の記号は使用できません。";
        /// <summary>
        /// Template with two slots: {0} takes the field name and {1} the character that isn't
        /// allowed. With パスワード and #, one sentence names both.
        /// </summary>
        public const string ERR_ADDDLG_DISABLED_WORD = "{0}に使用できない文字「{1}」が含まれています。";

        // 認証エラー文言
        public const string ERR_ADDDLG_OTHER_SVC = "他のサービスをご利用のお客様は他のサービスを登録する際に設定したパスワードを入力してください。";
        /// <summary>
        /// The same expiry message as LIMITDLG_NOTICE in shorter form, with \r\n rather than \n as
        /// the line break.
        /// </summary>
        public const string ERR_LIMITDLG_TIMEOVER = "お客様がご利用のサービスは、ご利用期限を既に経過しております。\r\n継続して「みんなの確定申告クラウド」をご利用になるには、有償サービスへのお申込みが必要となります。";
        /// <summary>
        /// Says user registration is needed before a paid contract, and points to the vendor's
        /// homepage for details.
        /// </summary>
        public const string ERR_LIMITDLD_NOTEXIST = "本サービスの有償契約を行うためには、ユーザー登録が必要となります。\nユーザー登録の詳細については、ソリマチホームページをご確認ください。";
        public const string ERR_AUTH_UNEXPECTED = "アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。";
        /// <summary>
        /// ERR_AUTH_UNEXPECTED above asks the user to retry later, while this text asks them to
        /// contact support, so the two mark different kinds of sign-in failure.
        /// </summary>
        public const string ERR_AUTH_UNUSABLE = "ログイン認証に失敗しました。\r\n恐れ入りますが、弊社お問合せ窓口までご連絡ください。";
        public const string ERR_LOGINFORM_NOTSERIALKEY = "シリアルナンバーを入力してください。";
        public const string ERR_LOGINFORM_NOTPASSWORD = "パスワードを入力してください。";
        /// <summary>
        /// The login form takes the serial without hyphens, while IWrtCSAccess.SerialKey is
        /// described as holding the hyphenated form.
        /// </summary>
        public const string ERR_LOGINFORM_NEEDLESSHYPHENATION = "シリアルナンバーはハイフンを含めず、半角英数字で入力してください。";
        public const string ERR_LOGINFORM_AUTH = "認証に失敗しました。\nシリアルナンバーまたはパスワードが間違っています。";
        public const string ERR_LOGINFORM_UNEXPECTED = "アプリケーションエラーが発生しました。{0}";
        public const string LOGINFORM_LOGIN_SUCCESS = "ログインに成功しました。";

        // 利用者登録完了メッセージ
        public const string NML_ADDDLG_CONFIRM = "画面に入力した内容で新規に利用者を登録します。\r\nよろしいですか？\r\n\r\n登録する場合は「はい」を、新規利用者登録画面に戻る場合は「いいえ」を選択してください。";
        public const string NML_ADDDLG_COMPLETE = "みんなの確定申告クラウドにご登録頂きありがとうございました。\r\n引き続き、みんなの確定申告クラウドを起動します。";
        /// <summary>
        /// {0} receives the user's name and {1} the serial number. Full-width spaces line up the
        /// two labels, and the text offers three answers: Yes, No and Cancel.
        /// </summary>
        public const string NML_ACCESS_CHKLOGINUSER = "　　氏名　　　　　　　　　：{0}\r\n　　シリアルナンバー：{1}\r\n\r\n上記利用者で「みんなの確定申告クラウド」を利用する場合は「はい」を、別の利用者で利用する場合は「いいえ」を選択してください。\r\n利用しない場合は「キャンセル」を選択してください。";

        // 最新バージョンの製品からみんなの確定申告クラウドをご利用ください
        public const string ERR_AUTH_VERSIONUP = "最新バージョンの製品からみんなの確定申告クラウドをご利用ください。\r\n古いバージョンの製品からみんなの確定申告クラウドをご利用になりたい場合は、最新バージョンの製品のシリアルナンバーを使って、古いバージョンの製品のみんなの確定申告クラウドへログインしてください。";
        // ユーザー登録が必要です。
        public const string ERR_AUTH_ADDUSER = "所得税確定申告をご利用いただくためには、ユーザー登録が必要です。";

        // Webサービス戻り値用
        public const string MSTR_SERIAL = "s000";

        // 入力が認められている利用者登録について選別したシリアル情報（マスタ上は入力不可扱いだが、会計から連携してベーシックから入力した場合にシリアルが登録される可能性があるため）
        public static List<string> ListSerial = new List<string>()
        {
			// 出力された表はExcelにて確認可
			"201",  // はじめての青色申告シリーズ
            "229",  // 奉行シリーズ
            "204",  // 商魂シリーズ
            "236",  // 消費税速報サービス
            "227",  // 電子帳簿保存法対応ソフト
            "202",  // PCA
            "231",  // ２０・２０Pro
            "241",  // 4はじめてPASEORI
            "203",  // 楽商
            "232",  // 発行当番
            "213",  // サラクラ
            "230",  // 受領当番
            "228",  // 丸秘商売Ⅱ
            "242",  // 商売繁盛ネット青色申告
            "222",  // 経営最前線
            "233",  // ANDO
            "208",  // マジカ
            "237",  // 証憑保存サービス
            "243",  // 楽商@PASORI
            "101",  // ヘルプオンライン
		};

        // Shift-JIS 文字コードの範囲（開始, 終了）
        public static int[,] JISCodeBoundary = new int[,]
        {
            { 33088, 33150 }, { 33152, 33196 }, { 33208, 33215 }, { 33224, 33230 },
            { 33242, 33256 }, { 33264, 33271 }, { 33276, 33276 }, { 33359, 33368 },
            { 33376, 33401 }, { 33409, 33434 }, { 33439, 33521 }, { 33600, 33662 },
            { 33664, 33686 }, { 33695, 33718 }, { 33727, 33750 }, { 33856, 33888 },
            { 33904, 33918 }, { 33920, 33937 }, { 34975, 35068 }, { 35136, 35198 },
            { 35200, 35324 }, { 35392, 35454 }, { 35456, 35580 }, { 35648, 35710 },
            { 35712, 35836 }, { 35904, 35966 }, { 35968, 36092 }, { 36160, 36222 },
            { 36224, 36348 }, { 36416, 36478 }, { 36480, 36604 }, { 36672, 36734 },
            { 36736, 36860 }, { 36928, 36990 }, { 36992, 37116 }, { 37184, 37246 },
            { 37248, 37372 }, { 37440, 37502 }, { 37504, 37628 }, { 37696, 37758 },
            { 37760, 37884 }, { 37952, 38014 }, { 38016, 38140 }, { 38208, 38270 },
            { 38272, 38396 }, { 38464, 38526 }, { 38528, 38652 }, { 38720, 38782 },
            { 38784, 38908 }, { 38976, 39026 }, { 39071, 39164 }, { 39232, 39294 },
            { 39296, 39420 }, { 39488, 39550 }, { 39552, 39676 }, { 39744, 39806 },
            { 39808, 39932 }, { 40000, 40062 }, { 40064, 40188 }, { 40256, 40318 },
            { 40320, 40444 }, { 40512, 40574 }, { 40576, 40700 }, { 40768, 40830 },
            { 40832, 40956 }, { 57408, 57470 }, { 57472, 57596 }, { 57664, 57726 },
            { 57728, 57852 }, { 57920, 57982 }, { 57984, 58108 }, { 58176, 58238 },
            { 58240, 58364 }, { 58432, 58494 }, { 58496, 58620 }, { 58688, 58750 },
            { 58752, 58876 }, { 58944, 59006 }, { 59008, 59132 }, { 59200, 59262 },
            { 59264, 59388 }, { 59456, 59518 }, { 59520, 59644 }, { 59712, 59774 },
            { 59776, 59900 }, { 59968, 60030 }, { 60032, 60068 }, { 64092, 64126 },
            { 64128, 64252 }, { 64320, 64382 }, { 64384, 64508 }, { 64576, 64587 },
        };

        // SADBファイルパス用
        public const string INI_FILE = "SADB.ini";
        public const string SADBPASSWORD = "<SADB_PASSWORD>";

        // みんマイオンライン用URL（通常マイページ）
        public const string PATH_MYPAGE = "https://mypage.example/";

        // みんマイオンライン用URL認証文字列
        public const string SERVICE_QUERY = "?id={0}&sec={1}&serial_key={2}&service=010100&backurl=1&backurl_ends=";

        /// <summary>
        /// UPNO取得区分
        /// </summary>
        public enum RegStatus
        {
            /// <summary>
            /// Default is -1, so the members after it count up from zero: None=0, NgPass=1,
            /// Update=2, NoneMinkaku=3.
            /// </summary>
            Default = -1,       // 初期値
            None,               // データなし
            NgPass,             // シリアルパスNG
            Update,             // データあり
            NoneMinkaku,        // データなし（みんなの表記）
        };

        /// <summary>
        /// 製品の表示区分
        /// </summary>
        public enum SYU_KB : int
        {
            /// <summary>
            /// Values 3 to 5 match no member. Casting such an int to SYU_KB still succeeds but
            /// gives an unnamed value.
            /// </summary>
            SYU_KB_HOSYU = 1,       // 減イチ
            SYU_KB_SRCLUB = 2,      // わくわくCLUB
            SYU_KB_SAAG = 6,        // 帳票 給与
            SYU_KB_SOSP = 7,        // 帳票 賞与
            SYU_KB_SOUP = 8,        // 帳票 源泉
            SYU_KB_GROP = 9,        // 帳票 受給者
        }

        /// <summary>
        /// 期限まわり案内表示状態
        /// </summary>
        public enum TERMSTATUS
        {
            /// <summary>
            /// Numbered explicitly, so an int maps directly: 0 is usable, 1 means the free period
            /// has ended, 2 means the paid period has ended.
            /// </summary>
            AVAILABLE = 0,      // 問題なく利用可
            FREELIMIT = 1,      // 無料分期限切れ
            PAYLIMIT = 2        // 購入分期限切れ
        }
    }
}
