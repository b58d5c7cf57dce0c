// The data the viewer and the host program (MA1) exchange by WM_COPYDATA: the message as queued
// (MSG), COPYDATASTRUCT, and the DT_* blocks read and written with Marshal.PtrToStructure /
// StructureToPtr (classes with sequential layout, Unicode text in fixed-size fields).
using System;
using System.Runtime.InteropServices;

namespace Evnevo.VM1EX
{
    /// <summary>受信メッセージ（データはアンマネージドメモリ）</summary>
    public class MSG
    {
        /// <summary>
        /// data points to unmanaged memory that the holder of the message must release with
        /// CCom.FreeMemory. FMsg releases it itself only when no task exists to queue the message
        /// to.
        /// </summary>
        public int id;
        public int size;
        public IntPtr data;
    }

    /// <summary>WM_COPYDATA のデータ</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct COPYDATASTRUCT
    {
        /// <summary>
        /// Field order and sizes follow the Win32 COPYDATASTRUCT. dwData is pointer-sized, so on
        /// 64-bit cbData is followed by 4 padding bytes before lpData, which points to cbData
        /// bytes.
        /// </summary>
        public IntPtr dwData;
        public uint cbData;
        public IntPtr lpData;
    }

    /// <summary>ビューワへの動作指示</summary>
    public class ACT_PARAM
    {
        public E_ACTION action;
        public object param;
    }

    /// <summary>紐付状態の更新</summary>
    public class PRM_LINK_UPDATE
    {
        /// <summary>
        /// denno is short here while the DT_ blocks and DaLink use int, so values move between them
        /// through a cast.
        /// </summary>
        public int swkSerNo;
        public short denno;
        public byte[] shohyoKey;
        public E_SYOHYO_STATUS status;
    }

    /// <summary>PDF結合グループ（先頭証憑番号と証憑区分で同じもの）</summary>
    public struct PDF_JOIN_GROUP
    {
        /// <summary>
        /// As a struct, its default Equals compares both fields, so two groups are equal when
        /// sentoEviNo and docKbn both match.
        /// </summary>
        public string sentoEviNo;
        public long docKbn;
    }

    /// <summary>ステータス通知</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_NOTICE_STATUS
    {
        /// <summary>
        /// With default packing, nVer is followed by 2 padding bytes. That puts hWnd at offset 4,
        /// nStatus (a short enum) at 8 and StatusComment at 10, for 140 bytes in all. hWnd is an
        /// int, so a handle travels as 32 bits.
        /// </summary>
        public short nVer;
        public int hWnd;
        public EV_STATUS nStatus;
        /// <summary>
        /// ByValTStr with Unicode and SizeConst 65 is 65 UTF-16 units (130 bytes) inline.
        /// Marshalling keeps at most 64 characters plus the terminating null and cuts longer text.
        /// Every 65-sized text field below follows the same rule, and the 129-sized ones keep 128.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string StatusComment;
    }

    /// <summary>終了判定通知</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_NOTICE_END_JUDGE
    {
        public int Result;
        public int RiyuCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string Riyu;
    }

    /// <summary>キー入力</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_SEND_KEYS
    {
        public int keys;
    }

    /// <summary>紐付情報通知（ヘッダ）、後ろに DT_NOTICE_LINK_INFO_ITEM が ShohyoKeyCount 件</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_NOTICE_LINK_INFO_HEAD
    {
        /// <summary>
        /// The 8-byte Uni_c_code makes the block 8-aligned: NendoGuid sits at 8, ShohyoKeyCount at
        /// 24, and padding brings the marshalled size to 32.
        /// </summary>
        public long Uni_c_code;
        /// <summary>
        /// StructureToPtr needs the embedded array to hold SizeConst elements, so a shorter
        /// replacement array makes the call throw. The initializer gives each new instance a
        /// 16-byte array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public byte[] NendoGuid = new byte[16];
        public int ShohyoKeyCount;
    }

    /// <summary>紐付情報通知（証憑キー）</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_NOTICE_LINK_INFO_ITEM
    {
        /// <summary>
        /// Each item is exactly 16 bytes, so ShohyoKeyCount keys take 16 × count bytes after the
        /// header; for example, 3 keys take 48.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public byte[] ShohyoKey = new byte[16];
    }

    /// <summary>証憑連携準備・取消の結果</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_NOTICE_LINK_TEMP
    {
        /// <summary>
        /// Offsets under default packing are Result 0, SwkSerNo 4, denno 8, ShohyoKey 12 to 27,
        /// RiyuCode 28 and Riyu 32, for 164 bytes in all.
        /// </summary>
        public int Result;
        public int SwkSerNo;
        public int denno;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public byte[] ShohyoKey = new byte[16];
        public int RiyuCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string Riyu;
    }

    /// <summary>プロキシ情報通知</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_NOTICE_PROXY_INFO
    {
        /// <summary>
        /// Use and IEProxy are 2-byte shorts, so Address starts at offset 4; Port is carried as
        /// text, not as a number.
        /// </summary>
        public short Use;
        public short IEProxy;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string Address;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string Port;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string UserId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string Password;
    }

    /// <summary>認証情報通知</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_NOTICE_KC_CERT
    {
        /// <summary>
        /// UserId follows Result at offset 4 and Password at 134. RiyuCode falls at 264, already
        /// 4-aligned, and the block is 400 bytes.
        /// </summary>
        public int Result;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string UserId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string Password;
        public int RiyuCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string Riyu;
    }

    /// <summary>仕訳移動通知（ヘッダ）、後ろに DT_NOTICE_SWK_ITEM が ShohyoKeyCount 件</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_NOTICE_SWK_HEAD
    {
        /// <summary>
        /// The two shorts between the ints keep every field 4-aligned with no padding. The head is
        /// therefore 16 bytes, and a head with 2 keys spans 16 + 2 × 16 = 48 bytes.
        /// </summary>
        public int SwkSerNo;
        public short Result;
        public short isEdit;
        public int denno;
        public int ShohyoKeyCount;
    }

    /// <summary>仕訳移動通知（証憑キー）</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_NOTICE_SWK_ITEM
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public byte[] ShohyoKey = new byte[16];
    }

    /// <summary>仕訳絞込要求</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_REQ_SWK_NARROW
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public byte[] ShohyoKey = new byte[16];
    }

    /// <summary>仕訳絞込結果（-1:エラー 0:仕訳なし 1:成功）</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_NOTICE_SWK_NARROW
    {
        public int Result;
        public int RiyuCode;
    }

    /// <summary>推測仕訳送信（ヘッダ）、仕訳ごとに KEY_COUNT, KEY×n, NO_COUNT, NO×n, ITEM が続く</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_REQ_SEND_AUTO_SWK_HEAD
    {
        /// <summary>
        /// Each count block in this sequence is a lone short (2 bytes), while a key is 16 bytes and
        /// a number 130 bytes, so a reader moves through the data by each block's own size. A short
        /// count caps each list at 32767.
        /// </summary>
        public short SwkCount;
    }

    /// <summary>推測仕訳の証憑キー件数</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_REQ_SEND_AUTO_SWK_KEY_COUNT
    {
        public short ShohyoKeyCount;
    }

    /// <summary>推測仕訳の証憑キー</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_REQ_SEND_AUTO_SWK_KEY
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public byte[] ShohyoKey = new byte[16];
    }

    /// <summary>推測仕訳の証憑番号件数</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_REQ_SEND_AUTO_SWK_NO_COUNT
    {
        public short ShohyoNoCount;
    }

    /// <summary>推測仕訳の証憑番号</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_REQ_SEND_AUTO_SWK_NO
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string ShohyoNo;
    }

    /// <summary>推測仕訳</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_REQ_SEND_AUTO_SWK_ITEM
    {
        /// <summary>
        /// Through transaction_no, this layout has the same fields in the same order and types as
        /// DT_NOTICE_FEEDBACK_ITEM. The dr_ and cr_ groups repeat one field list, and the text
        /// fields keep their lengths (65 or 129).
        /// </summary>
        public int dent_no;
        public int gyo_no;
        public int dent_date;
        public int dr_kmk_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string dr_kmk_name;
        public int dr_hoj_kmk_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string dr_hoj_kmk_name;
        public int dr_bmn_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string dr_bmn_name;
        public int dr_kazei_kubun_code;
        public int dr_jigyo_bunrui_code;
        public int dr_zei_shori_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string dr_keikasochi_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string dr_zeiritsu;
        /// <summary>
        /// Each long is aligned to 8 under default packing, so padding may come before it; take
        /// offsets from Marshal.OffsetOf rather than by adding field sizes.
        /// </summary>
        public long dr_kingaku;
        public long dr_shohizei;
        public int cr_kmk_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string cr_kmk_name;
        public int cr_hoj_kmk_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string cr_hoj_kmk_name;
        public int cr_bmn_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string cr_bmn_name;
        public int cr_kazei_kubun_code;
        public int cr_jigyo_bunrui_code;
        public int cr_zei_shori_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string cr_keikasochi_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string cr_zeiritsu;
        public long cr_kingaku;
        public long cr_shohizei;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)] public string tekiyo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)] public string hojo_tekiyo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)] public string memo;
        public short fusen1;
        public short fusen2;
        /// <summary>
        /// The single byte dent_shubetsu is followed by a padding byte, since the next text field
        /// is 2-aligned.
        /// </summary>
        public byte dent_shubetsu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string predict_id;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string transaction_no;
    }

    /// <summary>推測仕訳取込結果（ヘッダ）、仕訳ごとに KEY_COUNT, KEY×n, NO_COUNT, NO×n, ITEM が続く</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_NOTICE_SEND_AUTO_SWK_HEAD
    {
        public short SwkCount;
    }

    /// <summary>推測仕訳の取込結果（LinkStatus 1:正常取込）</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_NOTICE_SEND_AUTO_SWK_ITEM
    {
        /// <summary>
        /// The three ints make a 12-byte item with no padding.
        /// </summary>
        public int LinkStatus;
        public int SwkSerNo;
        public int denno;
    }

    /// <summary>フィードバック仕訳通知（ヘッダ）、後ろに DT_NOTICE_FEEDBACK_ITEM が FbSwkCount 件</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_NOTICE_FEEDBACK_HEAD
    {
        public int FuncCall;
        public int FbSwkCount;
    }

    /// <summary>フィードバック仕訳（仕訳と会計データ）</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class DT_NOTICE_FEEDBACK_ITEM
    {
        public int dent_no;
        public int gyo_no;
        public int dent_date;
        public int dr_kmk_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string dr_kmk_name;
        public int dr_hoj_kmk_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string dr_hoj_kmk_name;
        public int dr_bmn_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string dr_bmn_name;
        public int dr_kazei_kubun_code;
        public int dr_jigyo_bunrui_code;
        public int dr_zei_shori_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string dr_keikasochi_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string dr_zeiritsu;
        public long dr_kingaku;
        public long dr_shohizei;
        public int cr_kmk_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string cr_kmk_name;
        public int cr_hoj_kmk_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string cr_hoj_kmk_name;
        public int cr_bmn_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string cr_bmn_name;
        public int cr_kazei_kubun_code;
        public int cr_jigyo_bunrui_code;
        public int cr_zei_shori_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string cr_keikasochi_code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string cr_zeiritsu;
        public long cr_kingaku;
        public long cr_shohizei;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)] public string tekiyo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)] public string hojo_tekiyo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)] public string memo;
        public short fusen1;
        public short fusen2;
        public byte dent_shubetsu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string predict_id;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string transaction_no;
        /// <summary>
        /// The fields from KishuDate on come after the entry fields. The four bytes Gyoshu to
        /// KojinSinkokuType fill one 4-byte slot, so NpoDataType follows them with no padding,
        /// while CarDataType is followed by a padding byte before SaishinPostcode.
        /// </summary>
        public int KishuDate;
        public int KimatsuDate;
        public short Kessanki;
        public int CostKomokuYN;
        public int ChukanKessan;
        public byte Gyoshu;
        public byte HojinKojinKubun;
        public byte KaishahouTaiou;
        public byte KojinSinkokuType;
        public int NpoDataType;
        public byte CarDataType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)] public string SaishinPostcode;
        public int KaishaSetsuritsuDate;
        public byte ShinkokuKubun;
        public byte JigyoBunrui;
        public byte Zeishori;
        public byte HasuShori;
        public byte KazeiShiireKojo;
        public byte KeiriHoshiki;
    }
}
