// The viewer's enumerations: message ids (the same numbers as CComDef.ID_*), statuses sent to the
// host, start modes, run states, viewer actions, evidence states and download patterns.
namespace Evnevo.VM1EX
{
    /// <summary>メッセージID</summary>
    public enum EV_ID
    {
        /// <summary>
        /// Every member takes its number from a CComDef constant, so a received MSG.id can be cast
        /// to EV_ID directly. Some names differ from their constant: NOTICE_END is
        /// ID_NOTICE_END_JUDGE and END is ID_NOTICE_VIEW_END.
        /// </summary>
        START = CComDef.ID_START,
        SEND_KEYS = CComDef.ID_SEND_KEYS,
        NOTICE_LINK_INFO = CComDef.ID_NOTICE_LINK_INFO,
        NOTICE_END = CComDef.ID_NOTICE_END_JUDGE,
        SHUTDOWN = CComDef.ID_SHUTDOWN,
        REQ_END = CComDef.ID_REQ_END,
        END = CComDef.ID_NOTICE_VIEW_END,
        NOTICE_LINK_TEMP = CComDef.ID_NOTICE_LINK_TEMP,
        NOTICE_LINK_TEMP_CAN = CComDef.ID_NOTICE_LINK_CAN_TEMP,
        NOTICE_PROXY_INFO = CComDef.ID_NOTICE_PROXY_INFO,
        NOTICE_KC_CERT = CComDef.ID_NOTICE_KC_CERT,
        NOTICE_SWK_MOVE = CComDef.ID_NOTICE_SWK,
        NOTICE_SWK_NARROW = CComDef.ID_NOTICE_SWK_NARROW,
        REQ_SEND_AUTO_SWK = CComDef.ID_REQ_SEND_AUTO_SWK,
        NOTICE_SEND_AUTO_SWK = CComDef.ID_NOTICE_SEND_AUTO_SWK,
        NOTICE_FEEDBACK = CComDef.ID_NOTICE_FEEDBACK,
        /// <summary>
        /// The last four members come from the IDW_ constants rather than the ID_ ones.
        /// </summary>
        DELETE = CComDef.IDW_DELETE,
        STORE = CComDef.IDW_STORE,
        GET = CComDef.IDW_GET,
        TIMER_DOWNLOAD = CComDef.IDW_DOWNLOAD_IMG,
    }

    /// <summary>MA1へ通知するステータス</summary>
    public enum EV_STATUS : short
    {
        /// <summary>
        /// The short base type gives the 2-byte size of DT_NOTICE_STATUS.nStatus. Codes are grouped
        /// by tens, with 1 for success and 2 for error in each group (11/12, 21/22, 31/32); the
        /// start group adds 3 and 9.
        /// </summary>
        StartOk = 1,
        StartErr = 2,
        ErrVersion = 3,
        ErrOther = 9,
        CleanUpEndOk = 11,
        CleanUpEndErr = 12,
        SyncEndOk = 21,
        SyncEndErr = 22,
        FeedbackEndOk = 31,
        FeedbackEndErr = 32,
    }

    /// <summary>起動モード</summary>
    public enum E_START_MODE
    {
        /// <summary>
        /// Numbered implicitly from 0 (VIEWER 0 to GET 4). E_RUN_STATUS starts with NONE, so only
        /// DELETE, STORE and GET share numbers (2, 3, 4) with RUN_DELETE, RUN_STORE and RUN_GET;
        /// VIEWER and REFER do not line up.
        /// </summary>
        VIEWER,     // 常時起動（ビューワ）
        REFER,      // 参照
        DELETE,     // イメージ削除 /DFILE
        STORE,      // データ同期（格納） /SSTORE
        GET,        // データ同期（取得） /SGET
    }

    /// <summary>実行状態</summary>
    public enum E_RUN_STATUS
    {
        NONE,
        RUN_VIEW,
        RUN_DELETE,
        RUN_STORE,
        RUN_GET,
    }

    /// <summary>ビューワの動作</summary>
    public enum E_ACTION
    {
        INIT_SHOW,
        DATA_READ,
        MOVE_FIRST,
        MOVE_BACK,
        MOVE_NEXT,
        MOVE_LAST,
        MOVE_SELECT,
        PAGE_PREV,
        PAGE_NEXT,
        IMAGE_SIZE_UP,
        IMAGE_SIZE_DOWN,
        IMAGE_SIZE_FIT,
        IMAGE_ROLL_LEFT,
        IMAGE_ROLL_RIGHT,
        IMAGE_POTITION,
        TUM_IMAGE_SIZE_UP,
        TUM_IMAGE_SIZE_DOWN,
        THUMB_EXPAND,
        THUMB_COLLAPSE,
        SLINE_DISP,
        SLINE_UP,
        SLINE_DOWN,
        SYOHYO_CLEAR,
        SYOHYO_DOWNLOAD_IMGFILE,
        DECIDE_LINK_TEMP,
        DECIDE_LINK_TEMP_CAN,
        NOTICE_SWK_NARROW,
        ATTACH_SHOW,
        HELP,
    }

    /// <summary>証憑の状態</summary>
    public enum E_SYOHYO_STATUS : short
    {
        /// <summary>
        /// The short base type matches the short status columns of DaImage and DaLink, whose
        /// default 0 reads as NONE. The values are not contiguous: -1, then 0 to 6, then 9.
        /// </summary>
        NOCAP = -1,         // 未取込
        NONE = 0,
        EV_LINKNO = 1,      // 未連携
        IN_SYSTEM = 2,      // システム取込済
        EV_LINKTEMP = 3,    // 連携済（編集済）
        KARI_DECIDE = 4,    // 仮確定
        KARI_CAN = 5,       // 仮確定取消
        DECIDE = 6,         // 確定
        DELETE = 9,         // 削除
    }

    /// <summary>ダウンロードパターン</summary>
    public enum E_DOWN_PATTERN
    {
        /// <summary>
        /// Only 1 and 7 are named; an int cast to this type can still hold any other number.
        /// </summary>
        PTN1 = 1,   // 未取得の証憑（直近）
        PTN7 = 7,   // 指定した証憑
    }
}

namespace Evnevo.VM1EX.UControl
{
    /// <summary>ボタンのアイコン</summary>
    public enum E_ICON
    {
        NONE,
        CLOSE,
        DENPYO_FILE,
        ATTACH_FILE,
        HELP,
        SIZE_UP,
        SIZE_DOWN,
        SIZE_UP_THUMB,
        SIZE_DOWN_THUMB,
        ROLL_RIGHT,
        PIN_UP,
        LINK,
        LINK_NONE,
        COMMENT,
        PAGE_LEFT,
        PAGE_RIGHT,
        SLINE,
    }
}
