/*
 * Holds the fixed strings and numbers the component shares: dialog titles, tooltip help, and error
 * and confirmation texts for the registration and login forms, along with registry and INI names,
 * a serial prefix, sort and status codes, and a table of code ranges. Texts containing {0}, {1} or
 * {2} are composite format strings, so callers fill them with string.Format and must pass at least
 * as many arguments as there are placeholders. Everything here is static; the list and the
 * two-dimensional array are writable, so a change made by any caller affects the whole process.
 */
using System;
using System.Collections.Generic;

namespace Evnevo.CSAM.Common
{
    public class Def
    {
        public const int SADB_STARTED_VERSION = 14;
        //ログインフォームのメッセージ
        public const string DLG_TITLE = "ソリマチ安心データバンク";
        /// <summary>
        /// The two lead texts differ only in whether the user is first asked to read the terms of
        /// use. Both end with two line feeds so that any text appended after them starts after a
        /// blank line.
        /// </summary>
        public const string ADDDLG_MSG = "「ソリマチ安心データバンク」をご利用いただくためには、利用者の登録が必要です。\n利用規約をお読みの上、必要事項を入力の上、登録を行ってください。\n\n";
        public const string ADDDLG_MSG2 = "「ソリマチ安心データバンク」をご利用いただくためには、利用者の登録が必要です。\n必要事項を入力の上、登録を行ってください。\n\n";
        /// <summary>
        /// The text is identical to LOGINFORM_CHIPHELP_SERIAL, but the two are separate constants,
        /// so a wording change must be made in both.
        /// </summary>
        public const string ADDDLG_CHIPHELP_SERIAL = "本製品で登録されているシリアルナンバーを入力してください。";
        /// <summary>
        /// Describes the letter, digit and symbol requirement that CommonProc.CheckPass checks with
        /// its regular expressions.
        /// </summary>
        public const string ADDDLG_CHIPHELP_PASSWORD1 = "パスワードは英字、数字、記号を全て含めた文字列を入力してください。" +
            "\n最低６文字が必要です。（例：P@ssw0rd など）" +
            "\nパスワードに使う記号は ! \" % ( @ がおすすめです。" +
            "\n" + 
            "\nなお、大文字と小文字は区別されます。";
        public const string ADDDLG_CHIPHELP_PASSWORD2 = "確認のため、パスワードに入力した内容を再度入力してください。" +
            "\nパスワードは忘れないようご注意ください。";
        public const string ADDDLG_CHIPHELP_COMPANY = "会社名を全角３０文字以内" +
            "\n会社名フリガナを半角カナ５０文字以内" +
            "\nで記入してください。" +
            "\n※氏名が未入力場合、会社名必須";
        public const string ADDDLG_CHIPHELP_NAME = "氏名" +
            "\n・全角７文字以内" +
            "\n・姓と名の間に全角スペース" +
            "\n氏名フリガナ" +
            "\n・半角カナ３０文字以内" +
            "\n・姓と名の間に半角スペース" +
            "\nで記入してください。" +
            "\n(例)氏名「山田　太郎」　氏名ﾌﾘｶﾞﾅ「ﾔﾏﾀﾞ ﾀﾛｳ」" +
            "\n※会社名が未入力の場合、氏名必須";
        public const string ADDDLG_CHIPHELP_TEL = "電話番号を半角数字ハイフン区切りで入力してください。" +
            "\n(例)03-1234-5678";
        public const string ADDDLG_CHIPHELP_MAIL = "メールアドレスを半角英数字記号で入力してください。" + 
            "\n(例)taro@mail.example";
        /// <summary>
        /// Has one placeholder, {0}, in the second line. LIMITDLG_NOTICE and VERUP_NOTICE share
        /// their first two lines and differ only in how continued use is offered.
        /// </summary>
        public const string LIMITDLG_NOTICE = "「ソリマチ安心データバンク」のご利用ありがとうございます。\n" +
            "お客様がご利用のサービスは、{0}のご利用期限を既に経過しております。\n" +
            "継続して「ソリマチ安心データバンク」をご利用になるには、有償サービスへの\n" +
            "お申込みが必要となります。";
        public const string VERUP_NOTICE = "「ソリマチ安心データバンク」のご利用ありがとうございます。\n" +
            "お客様がご利用のサービスは、{0}のご利用期限を既に経過しております。\n" +
            "お持ちの新製品にて「ソリマチ安心データバンク」をご利用していただくことで\n" +
            "引き続き「ソリマチ安心データバンク」を継続してご利用いただけます。";
        /// <summary>
        /// LIMIT_NOTE1 and LIMIT_NOTE2 are one sentence split across two lines, as are VERUP_NOTE1
        /// and VERUP_NOTE2, so each pair must be shown together and in order.
        /// </summary>
        public const string LIMIT_NOTE1 = "※有償サービスを申し込まない場合は、上記の手順を行わずに「閉じる」ボタンを";
        public const string LIMIT_NOTE2 = "クリックします。この場合「ソリマチ安心データバンク」は継続利用できなくなります。";
        public const string VERUP_NOTE1 = "※本製品からは契約期限がすでに経過しているため、ご利用いただけません。";
        public const string VERUP_NOTE2 = "新製品へのバージョンアップをお願いいたします。";
        public const string LOGINFORM_CHIPHELP_SERIAL = "本製品で登録されているシリアルナンバーを入力してください。";
        public const string LOGINFORM_CHIPHELP_PASSWORD = "ソリマチ安心データバンクに登録したパスワードを入力してください。";
        //プログレス文言
        public const string PROGRESS_SADB_GET = "ソリマチ安心データバンクから情報を取得しています。しばらくお待ちください...";
        public const string PROGRESS_SADB_GETFile = "ソリマチ安心データバンクのファイルを取得しています...";
        //エラーメッセージ
        public const string ERR_ADDDLG_NOTSERIALKEY = "シリアルナンバーを入力してください。";
        public const string ERR_ADDDLG_NOTPASSWORD = "パスワードを入力してください。";
        public const string ERR_ADDDLG_NOTPASSWORD2 = "パスワードが一致していません。パスワードに入力したものをパスワードの確認に再度入力してください。";
        public const string ERR_ADDDLG_WRONGPASSWORD = "パスワードが一致しません。パスワードとパスワードの確認には同じ内容を入力してください。";
        /// <summary>
        /// S004, S005 and S006 share one constant, so all three of those cases show the same
        /// message.
        /// </summary>
        public const string ERR_ADDDLG_S002 = "全角文字が含まれています。パスワードは６文字以上の半角英数字記号で入力してください。";
        public const string ERR_ADDDLG_S003 = "パスワードの文字数が足りません。パスワードは６文字以上の半角英数字記号で入力してください。";
        public const string ERR_ADDDLG_S004_S005_S006 = "安全性の低いパスワードが入力されました。パスワードには記号を１文字以上含む、６文字以上の半角英数字を入力してください。\r\nパスワードに使う記号は ! \" % ( @ がおすすめです。";
        public const string ERR_ADDDLG_S006SC = "入力したパスワードが既に登録されている利用者と異なります。\r\n既に登録されている利用者を使用する場合は、登録時に設定したパスワードを入力してください。";
        public const string ERR_ADDDLG_S007 = "入力されたシリアルナンバーはすでに登録済みです。\r\nソリマチ安心データバンクに登録されている利用者情報を入力しログインを行ってください。";
        /// <summary>
        /// {0} is appended directly after the fixed sentence with no separator, so any detail
        /// passed in must bring its own line break if one is wanted; ERR_LOGINFORM_UNEXPECTED has
        /// the same text and the same rule.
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
        public const string ERR_ADDDLG_PASS_UNAVAILSYMBOL = "入力したパスワードに使用できない記号が含まれています。\r\nパスワードに「/、\\、#、?、&」の記号は使用できません。";
        public const string ERR_ADDDLG_WRONGCMPNY_F = "会社名ﾌﾘｶﾞﾅが正しくありません。\r\n半角カタカナで入力してください。";
        /// <summary>
        /// Takes the field label as {0} and the rejected character as {1}, in that order.
        /// </summary>
        public const string ERR_ADDDLG_DISABLED_WORD = "{0}に使用できない文字「{1}」が含まれています。";
        public const string ERR_ADDDLG_OTHER_SVC = "他のサービスをご利用のお客様は他のサービスを登録する際に設定したパスワードを入力してください。";
        public const string ERR_LIMITDLG_TIMEOVER = "お客様がご利用のサービスは、{0}のご利用期限を既に経過しております。\r\n継続して「ソリマチ安心データバンク」をご利用になるには、有償サービスへのお申込みが必要となります。";
        public const string ERR_LIMITDLD_NOTEXIST = "本サービスの有償契約を行うためには、ユーザー登録が必要となります。\n" +
            "ユーザー登録の詳細については、ソリマチホームページをご確認ください。";
        public const string ERR_AUTH_UNEXPECTED = "アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。";
        public const string ERR_AUTH_UNUSABLE = "ログイン認証に失敗しました。\r\n恐れ入りますが、弊社お問合せ窓口までご連絡ください。";
        public const string ERR_LOGINFORM_NOTSERIALKEY = "シリアルナンバーを入力してください。";
        public const string ERR_LOGINFORM_NOTPASSWORD = "パスワードを入力してください。";
        /// <summary>
        /// Asks the user to type the serial without hyphens, while UnmanagedMethods.MessageBox
        /// inserts hyphens into a 16-character serial when it displays one.
        /// </summary>
        public const string ERR_LOGINFORM_NEEDLESSHYPHENATION = "シリアルナンバーはハイフンを含めず、半角英数字で入力してください。";
        public const string ERR_LOGINFORM_AUTH = "認証に失敗しました。\nシリアルナンバーまたはパスワードが間違っています。";
        public const string ERR_LOGINFORM_UNEXPECTED = "アプリケーションエラーが発生しました。{0}";
        public const string ERR_ACCESS_S010 = "安心データバンクの容量が不足しています。\r\n容量不足を解決するには、「解決方法はこちらをクリック」を参考にしてください。";
        public const string ERR_SEND_TRACK_OVER = "ファイルの更新に失敗しました。\r\nファイルのアップロード等は正常に行われていません。\r\n現在、ソリマチ安心データバンクのサーバーが混み合っている可能性がありますので、しばらく経ってから再度実行してください。";
        //ファイル取得・送信の正常メッセージ
        public const string NML_ADDDLG_UPDATEUSER = "同じ会社名・氏名・電話番号の利用者が登録されています。\r\n既に登録されている利用者を使用しますか？\r\n\r\n" +
            "「はい」を選択することで複数の製品で同じ「ソリマチ安心データバンク」を共有できるようになり、便利にお使いになれます。【推奨】\r\n\r\n" +
            "新たに別の利用者として登録する場合は「いいえ」を、登録を中断する場合は「キャンセル」を選択してください。";

        /// <summary>
        /// Worded for a Yes/No box: Yes registers the user, No returns to the registration form.
        /// </summary>
        public const string NML_ADDDLG_CONFIRM = "画面に入力した内容で新規に利用者を登録します。\r\nよろしいですか？\r\n\r\n登録する場合は「はい」を、新規利用者登録画面に戻る場合は「いいえ」を選択してください。";

        /// <summary>
        /// {0} sits alone on the last line and receives the address the user is told to visit.
        /// </summary>
        public const string NML_ADDDLG_COMPLETE = "ソリマチ安心データバンクにご登録頂きありがとうございました。\r\n" +
            "ご登録完了のメールを送信いたしましたのでご確認ください。\r\n" +
            "尚、メールが届かない場合は、下記URLにてメールアドレスの確認を行ってください。\r\n" +
            "{0}";

        /// <summary>
        /// Takes the company name as {0}, the person's name as {1} and the serial number as {2}. It
        /// is worded for a Yes/No/Cancel box: Yes keeps this user, No chooses another and Cancel
        /// stops.
        /// </summary>
        public const string NML_ACCESS_CHKLOGINUSER = "　　会社名　　　　　：{0}\r\n　　氏名　　　　　　：{1}\r\n　　シリアルナンバー：{2}" +
                                     "\r\n\r\n上記利用者で「ソリマチ安心データバンク」を利用する場合は「はい」を、別の利用者で利用する場合は「いいえ」を選択してください。" +
                                     "\r\n利用しない場合は「キャンセル」を選択してください。";
        //ファイル取得・送信のエラーメッセージ
        public const string ERR_AUTH_VERSIONUP = "すでに安心データバンクのバージョンアップが完了しています。\r\n最新バージョンの製品から安心データバンクをご利用ください。\r\n古いバージョンの製品から安心データバンクをご利用になりたい場合は、最新バージョンの製品のシリアルナンバーを使って、古いバージョンの製品の安心データバンクへログインしてください。";

        public const string LOGIN_MSG = "ソリマチ安心データバンクをご利用いただくためにはログインが必要です。\nシリアルナンバーとパスワードを入力し、ログインを行ってください。";
        //開発用コード
        public const string MSTR_SERIAL = "s000";

        //旧OSファイルの情報
        public const int OSFILE_OLD = 0;
        //新OSファイルの情報
        public const int OSFILE_NEW = 1;
        //解凍時読込サイズバイト数
        public const Int64 FILE_READBYTESIZE = 1000000;

        /// <summary>
        /// The list is static and mutable, so an Add or Remove anywhere changes it for every caller
        /// in the process. Every entry is a three-character digit string.
        /// </summary>
        public static List<String> ListSerial = new List<string>() { "201", "229", "204", "236", "227", "202", "231", "241", "203", "232", "213", "230", "228", "242", "222", "233", "208", "237", "243" };

        /// <summary> CHGDEF 利用条件情報取得にレジストリを使用する為、下記定義
        /// </summary>
        public const string KEY_EVNEVO = @"SOFTWARE\Evnevo";

        /// <summary>
        /// This is the value name CommonProc.CheckSADBAgreeInfo reads under KEY_EVNEVO in
        /// HKEY_LOCAL_MACHINE. The spelling must match the registry exactly, or the check returns
        /// false.
        /// </summary>
        public const string KEY_CSAM = "CSAMLisence";
        /// <summary>
        /// CommonProc.GetProfileString joins this name to the running assembly's folder, so the INI
        /// file must sit beside the DLL.
        /// </summary>
        public const string INI_FILE = "SADB.ini";
        public const int POLICY_SIZE = 300;
        public const string LICENSE = "SADBLicense.txt";
        public const string SADBPASSWORD = "YOUR_SADB_PASSWORD";

        //JIS区点文字コード範囲
        public static int[,] JISCodeBoundary = new int[,] 
            {
                { 0x8140, 0x817E },
                { 0x8180, 0x81AC },
                { 0x81B8, 0x81BF },
                { 0x81C8, 0x81CE },
                { 0x81DA, 0x81E8 },
                { 0x81F0, 0x81F7 },
                { 0x81FC, 0x81FC },
                { 0x824F, 0x8258 },
                { 0x8260, 0x8279 },
                { 0x8281, 0x829A },
                { 0x829F, 0x82F1 },
                { 0x8340, 0x837E },
                { 0x8380, 0x8396 },
                { 0x839F, 0x83B6 },
                { 0x83BF, 0x83D6 },
                { 0x8440, 0x8460 },
                { 0x8470, 0x847E },
                { 0x8480, 0x8491 },
                { 0x889F, 0x88FC },
                { 0x8940, 0x897E },
                { 0x8980, 0x89FC },
                { 0x8A40, 0x8A7E },
                { 0x8A80, 0x8AFC },
                { 0x8B40, 0x8B7E },
                { 0x8B80, 0x8BFC },
                { 0x8C40, 0x8C7E },
                { 0x8C80, 0x8CFC },
                { 0x8D40, 0x8D7E },
                { 0x8D80, 0x8DFC },
                { 0x8E40, 0x8E7E },
                { 0x8E80, 0x8EFC },
                { 0x8F40, 0x8F7E },
                { 0x8F80, 0x8FFC },
                { 0x9040, 0x907E },
                { 0x9080, 0x90FC },
                { 0x9140, 0x917E },
                { 0x9180, 0x91FC },
                { 0x9240, 0x927E },
                { 0x9280, 0x92FC },
                { 0x9340, 0x937E },
                { 0x9380, 0x93FC },
                { 0x9440, 0x947E },
                { 0x9480, 0x94FC },
                { 0x9540, 0x957E },
                { 0x9580, 0x95FC },
                { 0x9640, 0x967E },
                { 0x9680, 0x96FC },
                { 0x9740, 0x977E },
                { 0x9780, 0x97FC },
                { 0x9840, 0x9872 },
                { 0x989F, 0x98FC },
                { 0x9940, 0x997E },
                { 0x9980, 0x99FC },
                { 0x9A40, 0x9A7E },
                { 0x9A80, 0x9AFC },
                { 0x9B40, 0x9B7E },
                { 0x9B80, 0x9BFC },
                { 0x9C40, 0x9C7E },
                { 0x9C80, 0x9CFC },
                { 0x9D40, 0x9D7E },
                { 0x9D80, 0x9DFC },
                { 0x9E40, 0x9E7E },
                { 0x9E80, 0x9EFC },
                { 0x9F40, 0x9F7E },
                { 0x9F80, 0x9FFC },
                { 0xE040, 0xE07E },
                { 0xE080, 0xE0FC },
                { 0xE140, 0xE17E },
                { 0xE180, 0xE1FC },
                { 0xE240, 0xE27E },
                { 0xE280, 0xE2FC },
                { 0xE340, 0xE37E },
                { 0xE380, 0xE3FC },
                { 0xE440, 0xE47E },
                { 0xE480, 0xE4FC },
                { 0xE540, 0xE57E },
                { 0xE580, 0xE5FC },
                { 0xE640, 0xE67E },
                { 0xE680, 0xE6FC },
                { 0xE740, 0xE77E },
                { 0xE780, 0xE7FC },
                { 0xE840, 0xE87E },
                { 0xE880, 0xE8FC },
                { 0xE940, 0xE97E },
                { 0xE980, 0xE9FC },
                { 0xEA40, 0xEA7E },
                { 0xEA80, 0xEAA4 },
                { 0xFA5C, 0xFA7E },
                { 0xFA80, 0xFAFC },
                { 0xFB40, 0xFB7E },
                { 0xFB80, 0xFBFC },
                { 0xFC40, 0xFC4B }
            };

        //マイナンバーファイルタイプコード
        public enum MynumberFileType
        {
            /// <summary>
            /// This value is the same number as mynumber_start.
            /// </summary>
            FILETYP_MYNUMBER = 500,
        };

        //ソートの場合の指定コード
        public enum SortType
        {
            /// <summary>
            /// Both sort enums start at 1, so 0 matches no member. Company is 1 in each, but from 2
            /// on the meanings differ, so a number must be read against the enum it came from.
            /// </summary>
            Company = 1,
            DateTime = 2,
            FileName = 3,
        };

        //給与額ファイル用ソートの場合の指定コード
        public enum PaynumberSortType
        {
            Company = 1,
            NowYM = 2,
            DateTime = 3,
        };

        //登録状態を識別するコード(login.exeからの戻り値に対して)
        public enum RegStatus
        {
            /// <summary>
            /// The numbers are the literal values returned by login.exe, so renumbering breaks that
            /// mapping; Default sits at -1 so it cannot be confused with None at 0.
            /// </summary>
            Default = -1,   //登録情報が変更されていない
            None = 0,       //未登録
            NgPass = 1,     //バスワード間違い
            Update = 2,     //登録情報が変更された場合
        };

        //利用規約状態
        public enum TERMSTATUS
        {
            /// <summary>
            /// AVAILABLE is 0, the default value of the enum type, so an unset TERMSTATUS field
            /// reads as available.
            /// </summary>
            AVAILABLE = 0, //利用可能
            NORMAL = AVAILABLE, //正常 (利用可能)
            FREELIMIT = 1, //無料版利用期限超過
            PAYLIMIT = 2,  //有料版利用期限超過
        
        };

        public const string PATH_MYPAGE = @"https://mypage.example/";
        /// <summary>
        /// A composite format with three placeholders, in order id, sec and serial_key, followed by
        /// fixed service and backurl parameters. string.Format does no URL escaping, so the values
        /// appear in the query verbatim.
        /// </summary>
        public const string SERVICE_QUERY = @"?id={0}&sec={1}&serial_key={2}&service=010100&backurl=1&backurl_ends=";

        /// <summary>
        /// mynumber_start and mynumber_end bound a span of file type codes, and FILETYP_MYNUMBER
        /// sits at its low end.
        /// </summary>
        public const int mynumber_start = 500;
        public const int mynumber_end = 599;

    }

}
