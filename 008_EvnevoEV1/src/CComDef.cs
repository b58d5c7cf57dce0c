// Constants of the viewer: the WM_COPYDATA message ids shared with the host program (MA1), the
// mutex names of the start modes, sizes, colours, paths and message texts.
using System.Drawing;

namespace Evnevo.VM1EX
{
    public static class CComDef
    {
        #region メッセージ
        public const int WM_COPYDATA_ = 0x004A;

        public const int ID_SEND_KEYS = 101;             // キー入力
        public const int ID_REQ_STATUS = 102;            // ステータス要求
        public const int ID_NOTICE_STATUS = 103;         // ステータス通知
        public const int ID_REQ_LINK_INFO = 112;         // 紐付情報要求
        public const int ID_NOTICE_LINK_INFO = 113;      // 紐付情報通知
        public const int ID_REQ_END_JUDGE = 114;         // 終了判定要求
        public const int ID_NOTICE_END_JUDGE = 115;      // 終了判定通知
        public const int ID_SHUTDOWN = 116;              // アプリケーション終了
        public const int ID_REQ_END = 117;               // 終了指示
        public const int ID_NOTICE_VIEW_END = 118;       // 証憑ビューワー終了通知
        public const int ID_START = 119;                 // 起動通知
        public const int ID_NOTICE_LINK_TEMP = 122;      // 証憑連携準備
        public const int ID_NOTICE_LINK_CAN_TEMP = 123;  // 証憑連携取消
        public const int ID_REQ_PROXY_INFO = 124;        // プロキシ情報要求
        public const int ID_NOTICE_PROXY_INFO = 125;     // プロキシ情報通知
        public const int ID_REQ_KC_CERT = 126;           // 認証情報要求
        public const int ID_NOTICE_KC_CERT = 127;        // 認証情報通知
        public const int ID_NOTICE_SWK = 130;            // 仕訳移動通知
        public const int ID_REQ_SWK_NARROW = 136;        // 仕訳絞込要求
        public const int ID_NOTICE_SWK_NARROW = 137;     // 仕訳絞込通知
        public const int ID_REQ_SEND_AUTO_SWK = 143;     // 推測仕訳送信
        public const int ID_NOTICE_SEND_AUTO_SWK = 144;  // 推測仕訳取込結果
        public const int ID_NOTICE_FEEDBACK = 145;       // フィードバック仕訳通知
        public const int IDW_DELETE = 901;               // イメージ削除
        public const int IDW_STORE = 902;                // データ同期（格納）
        public const int IDW_GET = 903;                  // データ同期（取得）
        public const int IDW_DOWNLOAD_IMG = 904;         // 証憑イメージ取得タイマー
        #endregion

        #region ミューテックス
        public const string C_MUTEX_VIEWER = "Evnevo.EV1.Viewer";
        public const string C_MUTEX_DELETE = "Evnevo.EV1.Delete";
        public const string C_MUTEX_STORE = "Evnevo.EV1.Store";
        public const string C_MUTEX_GET = "Evnevo.EV1.Get";
        public const int C_MSG_PUMP_WAIT_MS = 100;
        #endregion

        #region サイズ
        public const int C_SIZE_MIN = 10;
        public const int C_SIZE_MAX = 400;
        public const int C_UP_RITU = 10;
        public const int C_THUMB_SIZE_MIN = 50;
        public const int C_THUMB_SIZE_MAX = 300;
        public const int C_UP_RITU_THUMB = 10;
        public static readonly Size C_THUMB_SIZE = new Size(120, 160);
        public static readonly Size C_THUMB_MAKE_SIZE = new Size(240, 320);
        public const long C_THUMB_QUALITY = 80;
        public const int C_THUMB_MAKE_LIMIT = 50;
        public const int C_GET_FILE_TIMER_WAIT_BUSY = 5000;
        #endregion

        #region 色
        public static readonly Color C_IMG_COLOR_NONE = Color.White;
        public static readonly Color C_IMG_COLOR_DECIDE = Color.LightGreen;
        public static readonly Color C_IMG_COLOR_KARI_DECIDE = Color.Yellow;
        public static readonly Color C_IMG_COLOR_KARI_CAN = Color.LightPink;
        public static readonly Color C_IMG_COLOR_SELECT_WAKU = Color.OrangeRed;
        #endregion

        #region パス
        // マイドキュメント配下の証憑フォルダ（{0}:MA1のAPバージョン）
        public const string C_DOWNLOAD_PATH = @"Evnevo\EV1\{0}";
        public const string C_DOWNLOAD_ATTACH_PATH = "Attach";
        public const string C_NOIMAGE_FILE = "noimage.jpg";
        public const string C_EXT_JPG_ = ".JPG_";
        #endregion

        #region ヒント
        public const string C_HINT_DENNO = "伝票番号";
        public const string C_HINT_TEMP = "添付資料を表示します";
        public const string C_HINT_HELP = "ヘルプを表示します";
        #endregion

        #region メッセージ
        public const string C_MSG_ERR = "{0}でエラーが発生しました。\n{1}:{2}";
        public const string C_MSG_ERR_SENDMSG = "メッセージを送信できません。\nhWnd={0} ID={1}({2})";
        public const string C_MSG_ERR_TIMEOUT_VIEWER = "他の処理が終了しないため、証憑ビューワーを起動できません。";
        public const string C_MSG_ERR_TIMEOUT_OTHERRUN = "他の処理が終了しないため、イメージ削除を開始できません。";
        public const string C_MSG_ERR_LINK_1 = "仕訳が見つかりません。";
        public const string C_MSG_ERR_LINK_2 = "仕訳が編集中のため連携できません。";
        public const string C_MSG_ERR_LINK_3 = "仕訳は既に連携されています。";
        public const string C_MSG_ERR_LINK_4 = "証憑は既に連携されています。";
        public const string C_MSG_ERR_LINK_5 = "確定済みの仕訳には連携できません。";
        public const string C_MSG_ERR_LINK_6 = "入力期間外の仕訳には連携できません。";
        public const string C_MSG_ERR_LINK_7 = "連携できる証憑の上限を超えています。";
        public const string C_MSG_ERR_LINK_8 = "他のユーザーが使用中のため連携できません。";
        public const string C_MSG_ERR_LINK_OTHER = "連携できませんでした。";
        #endregion
    }
}
