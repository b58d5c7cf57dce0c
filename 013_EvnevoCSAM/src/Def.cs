/*
 * Holds shared constants and has no executable code. These include the Japanese texts shown by the
 * registration, login, term-limit and access screens, error, confirmation and completion messages,
 * and pipe-separated result codes. It also holds registry, file and license names, a query-string
 * template, size values and a term-status enum. Several messages are composite format strings with
 * {0}–{2} placeholders that must be filled before they are shown.
 */
using System;
using Evnevo.CSAM;

namespace Evnevo.CSAM
{
    public class Def
    {
        //***************Messege***************
        //Title
        public const string DLG_TITLE       = "ソリマチ安心データバンク";

        //AddDlg

        public const string ADDDLG_MSG      = "ソリマチ安心データバンクをご利用いただくためにはソリマチ安心データバンクへの利用者登録が必要です。" + "\n" +
                                        "利用規約をお読みの上、必要事項を入力し、登録を行ってください。";

        /// <summary>
        /// This uses the same first sentence as ADDDLG_MSG but drops the request to read the terms
        /// of use. The "\n" puts the second sentence on its own line.
        /// </summary>
        public const string ADDDLG_MSG2      = "ソリマチ安心データバンクをご利用いただくためにはソリマチ安心データバンクへの利用者登録が必要です。" + "\n" +
                                        "必要事項を入力し、登録を行ってください。";

        public const string ADDDLG_CHIPHELP_SERIAL = "本製品で登録されているシリアルナンバーを入力してください。";

        /// <summary>
        /// The 6–20 character rule appears only in message text, together with ERR_ADDDLG_S002,
        /// S003, S004_S005_S006 and PASS_UNAVAILSYMBOL. Nothing in this class checks it.
        /// </summary>
        public const string ADDDLG_CHIPHELP_PASSWORD1 = "パスワードを６文字以上２０文字以内の半角英数字記号で入力してください。" + "\n" +
                                        "パスワードは忘れないようご注意ください。";

        public const string ADDDLG_CHIPHELP_PASSWORD2 = "確認のため、パスワードに入力した内容を再度入力してください。" + "\n" +
                                        "パスワードは忘れないようご注意ください。";

        /// <summary>
        /// The last line tells the user that the company name is required when no personal name is
        /// entered. ADDDLG_CHIPHELP_NAME states the reverse rule.
        /// </summary>
        public const string ADDDLG_CHIPHELP_COMPANY = "会社名を全角３０文字以内" + "\n" +
                                        "会社名フリガナを半角カナ５０文字以内" + "\n" +
                                        "で記入してください。" + "\n" +
                                        "※氏名が未入力場合、会社名必須";

        /// <summary>
        /// The example shows the required separators: a full-width space in the name and a
        /// half-width space in the half-width kana reading.
        /// </summary>
        public const string ADDDLG_CHIPHELP_NAME = "氏名" + "\n" +
                                        "・全角７文字以内" + "\n" +
                                        "・姓と名の間に全角スペース" + "\n" +
                                        "氏名フリガナ" + "\n" +
                                        "・半角カナ３０文字以内" + "\n" +
                                        "・姓と名の間に半角スペース" + "\n" +
                                        "で記入してください。" + "\n" +
                                        "(例)氏名「山田　太郎」　氏名ﾌﾘｶﾞﾅ「ﾔﾏﾀﾞ ﾀﾛｳ」" + "\n" +
                                        "※会社名が未入力の場合、氏名必須";

        /// <summary>
        /// The example shows the expected hyphen-separated, half-width digit format.
        /// </summary>
        public const string ADDDLG_CHIPHELP_TEL = "電話番号を半角数字ハイフン区切りで入力してください。" + "\n" +
                                        "(例)03-0000-0000";

        public const string ADDDLG_CHIPHELP_MAIL = "メールアドレスを半角英数字記号で入力してください。" + "\n" +
                                        "(例)taro@mail.example";

        //LimitDlg
        public const string LIMITDLG_NOTICE = "「ソリマチ安心データバンク」のご利用ありがとうございます。" + "\n" +
                                       "お客様がご利用のサービスは、{0}のご利用期限を既に経過しております。" + "\n" +
                                       "継続して「ソリマチ安心データバンク」をご利用になるには、有償サービスへの" + "\n" +
                                       "お申込みが必要となります。";

        //LoginForm
        public const string LOGINFORM_CHIPHELP_SERIAL = "本製品で登録されているシリアルナンバーを入力してください。";

        public const string LOGINFORM_CHIPHELP_PASSWORD = "ソリマチ安心データバンクに登録したパスワードを入力してください。";

        //*************Error Messege*************
        //AddDlg
        public const string ERR_ADDDLG_NOTSERIALKEY = "シリアルナンバーを入力してください。";

        public const string ERR_ADDDLG_NOTPASSWORD = "パスワードを入力してください。";

        /// <summary>
        /// Both this and ERR_ADDDLG_WRONGPASSWORD report a mismatch between the password and its
        /// confirmation, with different wording.
        /// </summary>
        public const string ERR_ADDDLG_NOTPASSWORD2 = "パスワードが一致していません。パスワードに入力したものをパスワードの確認に再度入力してください。";

        public const string ERR_ADDDLG_WRONGPASSWORD = "パスワードが一致しません。パスワードとパスワードの確認には同じ内容を入力してください。";

        /// <summary>
        /// S002, S003 and S004_S005_S006 cover full-width characters, too few characters, and a
        /// password that lacks at least one symbol, in that order.
        /// </summary>
        public const string ERR_ADDDLG_S002 = "全角文字が含まれています。パスワードは６文字以上の半角英数字記号で入力してください。";

        public const string ERR_ADDDLG_S003 = "パスワードの文字数が足りません。パスワードは６文字以上の半角英数字記号で入力してください。";

        public const string ERR_ADDDLG_S004_S005_S006 = "安全性の低いパスワードが入力されました。パスワードには記号を１文字以上含む、６文字以上の半角英数字を入力してください。";

        /// <summary>
        /// From here on, most messages break lines with "\r\n", while the earlier texts use "\n".
        /// </summary>
        public const string ERR_ADDDLG_S006SC = "入力したパスワードが既に登録されている利用者と異なります。\r\n既に登録されている利用者を使用する場合は、登録時に設定したパスワードを入力してください。";
        
        public const string ERR_ADDDLG_S007 = "入力されたシリアルナンバーはすでに登録済みです。\r\nソリマチ安心データバンクに登録されている利用者情報を入力しログインを行ってください。";

        /// <summary>
        /// The {0} placeholder follows the sentence directly with no separator, so any detail text
        /// filled in runs on after it.
        /// </summary>
        public const string ERR_ADDDLG_UNEXPECTED = "アプリケーションエラーが発生しました。{0}";

        public const string ERR_ADDDLG_UNABLEDPASS = "パスワードが無効です。\r\n正しいパスワードを入力してください。";

        public const string ERR_ADDDLG_NOTNAME = "会社名または氏名のいずれかを入力してください。";

        public const string ERR_ADDDLG_NOTNAME_F = "氏名ﾌﾘｶﾞﾅを入力してください。";

        public const string ERR_ADDDLG_NOTCMPNY_F = "会社名ﾌﾘｶﾞﾅを入力してください。";

        public const string ERR_ADDDLG_NOTTEL = "電話番号を入力してください。";

        public const string ERR_ADDDLG_WRONGTEL = "電話番号が正しくありません。\r\n電話番号はハイフン区切りの半角数字で入力してください。";

        public const string ERR_ADDDLG_NOTMAIL = "メールアドレスを入力してください。";

        public const string ERR_ADDDLG_WRONGMAIL = "メールアドレスが正しくありません。\r\nメールアドレスの入力内容を確認してください。";

        public const string ERR_ADDDLG_WRONGSERIAL = "入力したシリアルナンバーは安心データバンクへ利用者登録できません。";

        public const string ERR_ADDDLG_WRONGNAME = "氏名が正しくありません。\r\n姓と名の間に全角スペースを入力してください。";

        public const string ERR_ADDDLG_WRONGNAMEF = "氏名ﾌﾘｶﾞﾅが正しくありません。\r\n姓と名の間に半角スペースを入れ、半角カタカナで入力してください。";

        /// <summary>
        /// In a regular C# string "\\" is a single backslash, so the message lists the five symbols
        /// / \ # ? &amp;.
        /// </summary>
        public const string ERR_ADDDLG_PASS_UNAVAILSYMBOL = "入力したパスワードに使用できない記号が含まれています。\r\nパスワードに「/、\\、#、?、&」の記号は使用できません。";

        public const string ERR_ADDDLG_WRONGCMPNY_F = "会社名ﾌﾘｶﾞﾅが正しくありません。\r\n半角カタカナで入力してください。";

        public const string ERR_ADDDLG_OTHER_SVC = "他のサービスをご利用のお客様は他のサービスを登録する際に設定したパスワードを入力してください。";

        //LimitDlg
        public const string ERR_LIMITDLG_TIMEOVER = "お客様がご利用のサービスは、{0}のご利用期限を既に経過しております。\r\n継続して「ソリマチ安心データバンク」をご利用になるには、有償サービスへのお申込みが必要となります。";

        //Auth
        public const string ERR_AUTH_UNEXPECTED = "アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。";

        /// <summary>
        /// Unlike ERR_AUTH_UNEXPECTED, this asks the user to contact support rather than retry
        /// later.
        /// </summary>
        public const string ERR_AUTH_UNUSABLE = "ログイン認証に失敗しました。\r\n恐れ入りますが、弊社お問合せ窓口までご連絡ください。";

        //LoginForm
        public const string ERR_LOGINFORM_NOTSERIALKEY = "シリアルナンバーを入力してください。";

        public const string ERR_LOGINFORM_NOTPASSWORD = "パスワードを入力してください。";

        /// <summary>
        /// This tells the user to enter the serial number without hyphens, in half-width
        /// alphanumerics.
        /// </summary>
        public const string ERR_LOGINFORM_NEEDLESSHYPHENATION = "シリアルナンバーはハイフンを含めず、半角英数字で入力してください。";
        
        public const string ERR_LOGINFORM_AUTH = "認証に失敗しました。" + "\n" +
                                        "シリアルナンバーまたはパスワードが間違っています。";
        /// <summary>
        /// The text matches ERR_ADDDLG_UNEXPECTED, including the trailing {0}.
        /// </summary>
        public const string ERR_LOGINFORM_UNEXPECTED = "アプリケーションエラーが発生しました。{0}";

        //Access
        public const string ERR_ACCESS_S010 = "安心データバンクの容量が不足しているため、安心データバンクへ保存できません。\r\n不要なファイルを詳細管理ページより削除してください。\r\n詳細管理ページについては「便利な使い方」を参照してください。";
        
        //***************Normal Messege***************

        public const string NML_ADDDLG_UPDATEUSER = "同じ会社名・氏名・電話番号の利用者が登録されています。\r\n" +
                                                    "既に登録されている利用者を使用しますか？\r\n" +
                                                    "\r\n" +
                                                    "「はい」を選択することで複数の製品で同じ「ソリマチ安心データバンク」を共有できるようになり、便利にお使いになれます。【推奨】\r\n" +
                                                    "\r\n" +
                                                    "新たに別の利用者として登録する場合は「いいえ」を、登録を中断する場合は「キャンセル」を選択してください。";

        /// <summary>
        /// The dialog shown with this text offers yes to register and no to go back to the
        /// registration screen.
        /// </summary>
        public const string NML_ADDDLG_CONFIRM = "画面に入力した内容で新規に利用者を登録します。\r\n" +
                                                    "よろしいですか？\r\n" +
                                                    "\r\n" +
                                                    "登録する場合は「はい」を、新規利用者登録画面に戻る場合は「いいえ」を選択してください。";

        /// <summary>
        /// {0} sits on its own final line, where the URL mentioned in the preceding sentence goes.
        /// </summary>
        public const string NML_ADDDLG_COMPLETE = "ソリマチ安心データバンクにご登録頂きありがとうございました。\r\n" +
                                                    "ご登録完了のメールを送信いたしましたのでご確認ください。\r\n" +
                                                    "尚、メールが届かない場合は、下記URLにてメールアドレスの確認を行ってください。\r\n" +
                                                    "{0}";

        /// <summary>
        /// The placeholders are {0} company name, {1} personal name and {2} serial number.
        /// Full-width spaces align the three labels.
        /// </summary>
        public const string NML_ACCESS_CHKLOGINUSER = "　　会社名　　　　　：{0}\r\n" +
                                                        "　　氏名　　　　　　：{1}\r\n" +
                                                        "　　シリアルナンバー：{2}\r\n" +
                                                        "\r\n" +
                                                        "上記利用者で「ソリマチ安心データバンク」を利用する場合は「はい」を、別の利用者で利用する場合は「いいえ」を選択してください。\r\n" +
                                                        "利用しない場合は「キャンセル」を選択してください。";

        /// <summary>
        /// This is built from three string parts, each ending in "\r\n" except the last.
        /// </summary>
        public const string ERR_SEND_TRACK_OVER = "ファイルの更新に失敗しました。\r\n"
                                                + "ファイルのアップロード等は正常に行われていません。\r\n"
                                                + "現在、ソリマチ安心データバンクのサーバーが混み合っている可能性がありますので、しばらく経ってから再度実行してください。";

        public const string ERR_LIMITDLD_NOTEXIST = "本サービスの有償契約を行うためには、ユーザー登録が必要となります。\nユーザー登録の詳細については、ソリマチホームページをご確認ください。";

        public const string ERR_AUTH_VERSIONUP = "すでに安心データバンクのバージョンアップが完了しています。\r\n"
                    + "最新バージョンの製品から安心データバンクをご利用ください。\r\n"
                    + "古いバージョンの製品から安心データバンクをご利用になりたい場合は、最新バージョンの製品のシリアルナンバーを使って、古いバージョンの製品の安心データバンクへログインしてください。";

        //***************Constant Value***************
        //Serial　テスト時に使用
        public const string MSTR_SERIAL = "s000";

        //LoginMsg Loginされていない場合にこの画面を表示
        public const string LOGIN_MSG = "ソリマチ安心データバンクをご利用いただくためにはログインが必要です。" + "\n" +
                                        "シリアルナンバーとパスワードを入力し、ログインを行ってください。";

        //Result
        public const String NML_OK_RSLT = "001|正常終了";

        /// <summary>
        /// Each result is a three-digit code and a label joined by '|'. For example, "002|処理中断"
        /// splits on '|' into "002" and the label. The codes are 001–003, 100 and 999.
        /// </summary>
        public const String NML_CANCEL_RSLT = "002|処理中断";

        public const String NML_CHGUSR_RSLT = "003|利用者情報変更";

        public const String NG_NOFILE_RSLT = "100|取得対象ファイルが存在しない";

        public const String NG_EXCP_RSLT = "999|異常終了";

        public const Int32 OSFILE_OLD = 0;

        public const Int32 OSFILE_NEW = 1;

        /// <summary>
        /// The template takes {0} for id, {1} for sec and {2} for serial_key. For example,
        /// String.Format(SERVICE_QUERY, "a", "b", "c") gives
        /// "?id=a&amp;sec=b&amp;serial_key=c&amp;service=010100&amp;backurl=1&amp;backurl_ends=".
        /// backurl_ends is left empty at the end, so any text appended to the result becomes its
        /// value.
        /// </summary>
        public const string SERVICE_QUERY = "?id={0}&sec={1}&serial_key={2}&service=010100&backurl=1&backurl_ends=";

        /// <summary>
        /// The value is decimal 100000, not 102400 (100 KiB). It is Int64 so it can be compared
        /// with long lengths without a cast.
        /// </summary>
        public const Int64 FILE_READBYTESIZE = 100000;

        /// <summary>
        /// The values are set explicitly to 0, 1 and 2, so they keep their numbers when stored or
        /// compared as integers.
        /// </summary>
        public enum TERMSTATUS
        {
            AVAILABLE = 0,//利用期間無効
            FREELIMIT = 1,//フリー版
            PAYLIMIT = 2//有償版
        };

        /// <summary>
        /// The @ prefix keeps the backslash literal, giving the path SOFTWARE\Evnevo.
        /// </summary>
        public const String KEY_EVNEVO = @"SOFTWARE\Evnevo";

        public const String KEY_CSAM = @"CSAMLisence";

        /// <summary>
        /// This is a bare file name with no directory part.
        /// </summary>
        public const string INI_FILE = "SADB.ini";

        public const int POLICY_SIZE = 340;

        // ライセンスファイル名
        public const string LICENSE = "SADBLicense.txt";

        // ライセンス暗号化パスワード
        public const string SADBPASSWORD = "<SADB_PASSWORD>";
        public const string PATH_MYPAGE = "https://mypage.example/";
    }

}
