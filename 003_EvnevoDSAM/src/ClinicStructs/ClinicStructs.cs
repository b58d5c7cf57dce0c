/*
 * Declares plain value structs that are exposed to COM and have no logic of their own. Sequential
 * layout makes the native side read fields in declaration order, with normal alignment padding.
 * Field order, field types and MarshalAs settings are therefore the contract: inserting, removing
 * or reordering a field shifts every later offset. Amounts marshal as 8-byte Currency and texts as
 * BSTR pointers. Each TorikomiDenSerNo array is embedded inline at a fixed length, 10 ints in the
 * base structs and 20 in the Mr2 structs, so the two families are not layout-compatible.
 */
using System.Runtime.InteropServices;

namespace Evnevo.DSAM.ClinicStructs
{
    // Delphiプロジェクトにコンパイルした際に利用するためにstruct化した

    /// <summary>月計情報</summary>
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential)]
    public struct MRInfo
    {
        public int Nengappi;  // 年月
        /// <summary>
        /// Kept as a 4-byte int rather than bool, so the native side reads a plain integer flag.
        /// </summary>
        public int BatchFlg;  // 未払一括登録済み

        /// <summary>
        /// The MeisaiLock, TorikomiIAccDataNo and TorikomiDenSerNo trio recurs near the top of most
        /// structs here. In MRInfo it is repeated under a Batch prefix for the second group.
        /// </summary>
        public int MeisaiLock;    // 明細ライン
        public int TorikomiIAccDataNo;    // 取込部署
        /// <summary>
        /// ByValArray embeds 10 ints (40 bytes) directly in the struct, and reading from native
        /// yields a 10-element array. A struct made with new MRInfo() leaves this array null, so
        /// indexing it before assignment throws NullReferenceException.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)] public int[]  TorikomiDenSerNo;    // 取込伝票

        /// <summary>
        /// With default packing, 4+4+4+4+40 = 56 bytes come before this field, and 56 is already
        /// 8-byte aligned, so no padding is inserted. Currency is a scaled 64-bit integer (value ×
        /// 10000): it keeps four fractional digits and holds roughly ±922 trillion.
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)] public decimal  HokenKingaku;   // 保険金額        Item10
        [MarshalAs(UnmanagedType.Currency)] public decimal  JihiKingaku;    // 自費金額        Item15
        [MarshalAs(UnmanagedType.Currency)] public decimal  HokenMishuKingaku;  // 保険未収金額    Item11
        [MarshalAs(UnmanagedType.Currency)] public decimal  JihiMishuKingaku;   // 自費未収金額    Item16
        [MarshalAs(UnmanagedType.Currency)] public decimal  GenkinKabusoku; // 現金不足額      Item17

        /// <summary>
        /// This group mirrors the first one field for field (lock, department, 10 slip numbers,
        /// five amounts), so both occupy 88 bytes. This group starts at offset 96, its amounts
        /// start at 144, and the whole struct is 184 bytes.
        /// </summary>
        public int BatchMeisaiLock;   // 明細ライン
        public int BatchTorikomiIAccDataNo;   // 取込部署
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)] public int[]  BatchTorikomiDenSerNo;  // 取込伝票

        [MarshalAs(UnmanagedType.Currency)] public decimal  BatchHokenKingaku;  // 保険金額
        [MarshalAs(UnmanagedType.Currency)] public decimal  BatchJihiKingaku;   // 自費金額
        [MarshalAs(UnmanagedType.Currency)] public decimal  BatchHokenMishuKingaku; // 保険未収金額
        [MarshalAs(UnmanagedType.Currency)] public decimal  BatchJihiMishuKingaku;  // 自費未収金額
        [MarshalAs(UnmanagedType.Currency)] public decimal  BatchGenkinKabusoku;    // 現金不足額
    }

    /// <summary>月計情報Mr2用</summary>
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential)]
    public struct MRInfoMr2
    {
        public int Nengappi;  // 年月
        public int BatchFlg;  // 未払一括登録済み

        public int MeisaiLock;    // 明細ライン
        public int TorikomiIAccDataNo;    // 取込部署
        /// <summary>
        /// Twenty ints take 80 bytes, so the fixed header here is 96 bytes against 56 in MRInfo.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)] public int[] TorikomiDenSerNo;    // 取込伝票

        // 内訳項目
        [MarshalAs(UnmanagedType.BStr)]   public string Memo;   // メモ
        /// <summary>
        /// Explicit I4 matches int's default marshalling. These counts sit right after the Memo
        /// pointer, whose size depends on process bitness.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]   public int NinShosin;   // 新患人数
        [MarshalAs(UnmanagedType.I4)]   public int NinSaisin;   // 再診人数
        [MarshalAs(UnmanagedType.I4)]   public int NinItem1;    // 診療推移（検査その他）人数
        /// <summary>
        /// Memo starts at 96. On 32-bit the three counts end at 112 and GenShaho lands at 112. On
        /// 64-bit they end at 116, which is padded to 120. Every offset below therefore differs by
        /// bitness.
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)] public decimal  GenShaho;   // 現金社保
        [MarshalAs(UnmanagedType.Currency)] public decimal  GenKokuho;  // 現金国保
        [MarshalAs(UnmanagedType.Currency)] public decimal  GenKouki;   // 現金後期高齢
        [MarshalAs(UnmanagedType.Currency)] public decimal  GenZihi;    // 現金自費
        [MarshalAs(UnmanagedType.Currency)] public decimal  GenZatu;    // 現金雑収／保険全般
        [MarshalAs(UnmanagedType.Currency)] public decimal  GenFusoku;  // 現金不足
        [MarshalAs(UnmanagedType.Currency)] public decimal  GenItem1;   // 現金（一部負担金払戻金）
        [MarshalAs(UnmanagedType.Currency)] public decimal  GenItem2;   // 現金（交通事故）
        [MarshalAs(UnmanagedType.Currency)] public decimal  GenItem3;   // 現金（患者からの預り）
        [MarshalAs(UnmanagedType.Currency)] public decimal  GenItem4;   // 現金（訴訟）
        [MarshalAs(UnmanagedType.Currency)] public decimal  GenItem5;   // 現金（未収入）
        [MarshalAs(UnmanagedType.Currency)] public decimal  GenItem6;   // 現金（回収済）
        [MarshalAs(UnmanagedType.Currency)] public decimal  GenItem7;   // 現金（返納金）
        [MarshalAs(UnmanagedType.Currency)] public decimal  GenItem8;   // 現金（立替済整理）
        [MarshalAs(UnmanagedType.Currency)] public decimal  GenItem9;   // 現金（返金済整理）
        [MarshalAs(UnmanagedType.Currency)] public decimal  CardHoken;  // カード保険
        [MarshalAs(UnmanagedType.Currency)] public decimal  CardZihi;   // カード自費
        [MarshalAs(UnmanagedType.Currency)] public decimal  CardZatu;   // カード雑収／保険全般
        [MarshalAs(UnmanagedType.Currency)] public decimal  CardItem1;  // カード項目
        [MarshalAs(UnmanagedType.Currency)] public decimal  CardItem2;  // カード項目
    }

    /// <summary>伝票情報</summary>
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential)]
    public struct DDInfo
    {
        public int Nengetsu;  // 診療年月

        public int MeisaiLock;    // 明細ライン
        public int TorikomiIAccDataNo;    // 取込部署
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]   public int[]   TorikomiDenSerNo;    // 取込伝票

        /// <summary>
        /// Sits at offset 52 and brings the header to 56, so the amounts that follow need no
        /// padding.
        /// </summary>
        public int ShahoFurikomibi;   // 社保振込日

        [MarshalAs(UnmanagedType.Currency)] public decimal ShinryoHoshuKakuteigaku;  // 診療報酬確定額
        [MarshalAs(UnmanagedType.Currency)] public decimal GensenChoshuZeigaku; // 源泉徴収税額
        [MarshalAs(UnmanagedType.Currency)] public decimal TokuteiKenshinKakuteigaku;   // 特定健診確定額
        [MarshalAs(UnmanagedType.Currency)] public decimal ShussanIchijikinKakuteigaku; // 出産育児一時金確定額（電子請求先でも使用）

        /// <summary>
        /// This is the fifth consecutive Currency field, ending at offset 96.
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)] public decimal DenshiShomeishoHakkoKoshinryo;    // 電子署名書発行・更新料

        /// <summary>
        /// Ends at 100, so 4 padding bytes come before KokuhoShiharaigaku at 104. The struct totals
        /// 136 bytes.
        /// </summary>
        public int KokuhoFurikomibi;    // 国保振込日

        [MarshalAs(UnmanagedType.Currency)] public decimal KokuhoShiharaigaku;  // 国保支払額
        [MarshalAs(UnmanagedType.Currency)] public decimal KokuhoJimushorihiKasankin;   // 国保事務処理費加算金
        [MarshalAs(UnmanagedType.Currency)] public decimal KokiKoreishaShiharaigaku;    // 後期高齢者支払額
        [MarshalAs(UnmanagedType.Currency)] public decimal KokiKoreishaJimushorihiKasankin; // 後期高齢者事務処理費加算金
    }

    /// <summary>伝票情報Mr2用</summary>
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential)]
    public struct DDInfoMr2
    {
        public int Nengetsu;    // 診療年月

        public int MeisaiLock;  // 明細ライン
        public int TorikomiIAccDataNo;  // 取込部署
        /// <summary>
        /// Ends at offset 92, so SocialDate fills 92–96 and the first amount is already 8-byte
        /// aligned.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]   public int[]   TorikomiDenSerNo;    // 取込伝票

        public int SocialDate;    // 社保振込日

        [MarshalAs(UnmanagedType.Currency)] public decimal MedicService;            // 医療費（診療報酬）
        [MarshalAs(UnmanagedType.Currency)] public decimal MedicSource;             // 医療費（源泉税額）
        [MarshalAs(UnmanagedType.Currency)] public decimal MedicSpecific;           // 医療費（特定健診）
        [MarshalAs(UnmanagedType.Currency)] public decimal MedicChildbirth;         // 医療費（出産育児一時金）
        [MarshalAs(UnmanagedType.Currency)] public decimal MedicEtax;               // 医療費（電子請求e-Tax）
        /// <summary>
        /// Occupies 136–140, so 4 padding bytes follow before NationalPay1 at 144.
        /// </summary>
        public int    NationalDate1;  // 国保事務処理１振込日
        [MarshalAs(UnmanagedType.Currency)] public decimal NationalPay1;            // 国保事務処理１（支払）
        [MarshalAs(UnmanagedType.Currency)] public decimal NationalBusiness1;       // 国保事務処理１（事務）
        [MarshalAs(UnmanagedType.Currency)] public decimal SeniorPay1;              // 後高事務処理１（支払）
        [MarshalAs(UnmanagedType.Currency)] public decimal SeniorBusiness1;         // 後高事務処理１（事務）
        [MarshalAs(UnmanagedType.Currency)] public decimal NationalFixed1;          // 定額１
        /// <summary>
        /// Same pattern as the first group: it ends at 188 and is padded so NationalPay2 starts at
        /// 192.
        /// </summary>
        public int    NationalDate2;  // 国保事務処理２振込日
        [MarshalAs(UnmanagedType.Currency)] public decimal NationalPay2;            // 国保事務処理２（支払）
        [MarshalAs(UnmanagedType.Currency)] public decimal NationalBusiness2;       // 国保事務処理２（事務）
        [MarshalAs(UnmanagedType.Currency)] public decimal SeniorPay2;              // 後高事務処理２（支払）
        [MarshalAs(UnmanagedType.Currency)] public decimal SeniorBusiness2;         // 後高事務処理２（事務）
        [MarshalAs(UnmanagedType.Currency)] public decimal NationalFixed2;          // 定額２
        /// <summary>
        /// Lies outside the numbered groups and is the last field, ending the struct at 240 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)] public decimal NationalTotal;           // 国保合算請求分
    }

    /// <summary>残高情報Mr2用</summary>
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential)]
    public struct BHDInfoMr2
    {
        public int Nengetsu;    // 診療年月

        public int MeisaiLock;  // 明細ライン
        public int TorikomiIAccDataNo;  // 取込部署
        /// <summary>
        /// The array ends at 92, so 4 padding bytes come before MadoShunyu at 96.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]   public int[] TorikomiDenSerNo;    // 取込伝票

        [MarshalAs(UnmanagedType.Currency)] public decimal MadoShunyu;  // 窓口収入
        [MarshalAs(UnmanagedType.I4)]   public int    SinryoDayKei; // 診療実日数合計
        /// <summary>
        /// The numbered fields are separate members, not an array, so the native side sees ten
        /// consecutive ints. ShaJitusu1 is at offset 108 and ShaJitusu10 at 144. Adding an eleventh
        /// field would shift everything after it.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]   public int    ShaJitusu1;   // 社保／老徴ほか_実日数
        [MarshalAs(UnmanagedType.I4)]   public int    ShaJitusu2;
        [MarshalAs(UnmanagedType.I4)]   public int    ShaJitusu3;
        [MarshalAs(UnmanagedType.I4)]   public int    ShaJitusu4;
        [MarshalAs(UnmanagedType.I4)]   public int    ShaJitusu5;
        [MarshalAs(UnmanagedType.I4)]   public int    ShaJitusu6;
        [MarshalAs(UnmanagedType.I4)]   public int    ShaJitusu7;
        [MarshalAs(UnmanagedType.I4)]   public int    ShaJitusu8;
        [MarshalAs(UnmanagedType.I4)]   public int    ShaJitusu9;
        [MarshalAs(UnmanagedType.I4)]   public int    ShaJitusu10;
        [MarshalAs(UnmanagedType.I4)]   public int    ShaNobesu1;   // 社保／老徴ほか_延べ数
        [MarshalAs(UnmanagedType.I4)]   public int    ShaNobesu2;
        [MarshalAs(UnmanagedType.I4)]   public int    ShaNobesu3;
        [MarshalAs(UnmanagedType.I4)]   public int    ShaNobesu4;
        [MarshalAs(UnmanagedType.I4)]   public int    ShaNobesu5;
        [MarshalAs(UnmanagedType.I4)]   public int    ShaNobesu6;
        [MarshalAs(UnmanagedType.I4)]   public int    ShaNobesu7;
        [MarshalAs(UnmanagedType.I4)]   public int    ShaNobesu8;
        [MarshalAs(UnmanagedType.I4)]   public int    ShaNobesu9;
        [MarshalAs(UnmanagedType.I4)]   public int    ShaNobesu10;
        /// <summary>
        /// ShaNobesu10 ends at 188, so 4 padding bytes place ShaShunyu1 at 192. The ten amounts run
        /// to 272.
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)] public decimal ShaShunyu1; // 社保／老徴ほか_収入
        [MarshalAs(UnmanagedType.Currency)] public decimal ShaShunyu2;
        [MarshalAs(UnmanagedType.Currency)] public decimal ShaShunyu3;
        [MarshalAs(UnmanagedType.Currency)] public decimal ShaShunyu4;
        [MarshalAs(UnmanagedType.Currency)] public decimal ShaShunyu5;
        [MarshalAs(UnmanagedType.Currency)] public decimal ShaShunyu6;
        [MarshalAs(UnmanagedType.Currency)] public decimal ShaShunyu7;
        [MarshalAs(UnmanagedType.Currency)] public decimal ShaShunyu8;
        [MarshalAs(UnmanagedType.Currency)] public decimal ShaShunyu9;
        [MarshalAs(UnmanagedType.Currency)] public decimal ShaShunyu10;
        /// <summary>
        /// The later-elderly series has five slots per group against ten for the 社保 series. It runs
        /// from 272 to 352 with no padding, since 20-byte int blocks are followed by 8-aligned
        /// amounts.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]   public int    KokJitusu1;   // 後期高齢者_実日数
        [MarshalAs(UnmanagedType.I4)]   public int    KokJitusu2;
        [MarshalAs(UnmanagedType.I4)]   public int    KokJitusu3;
        [MarshalAs(UnmanagedType.I4)]   public int    KokJitusu4;
        [MarshalAs(UnmanagedType.I4)]   public int    KokJitusu5;
        [MarshalAs(UnmanagedType.I4)]   public int    KokNobesu1;   // 後期高齢者_延べ数
        [MarshalAs(UnmanagedType.I4)]   public int    KokNobesu2;
        [MarshalAs(UnmanagedType.I4)]   public int    KokNobesu3;
        [MarshalAs(UnmanagedType.I4)]   public int    KokNobesu4;
        [MarshalAs(UnmanagedType.I4)]   public int    KokNobesu5;
        [MarshalAs(UnmanagedType.Currency)]  public decimal KokShunyu1;  // 後期高齢者_収入
        [MarshalAs(UnmanagedType.Currency)]  public decimal KokShunyu2;
        [MarshalAs(UnmanagedType.Currency)]  public decimal KokShunyu3;
        [MarshalAs(UnmanagedType.Currency)]  public decimal KokShunyu4;
        [MarshalAs(UnmanagedType.Currency)]  public decimal KokShunyu5;
        [MarshalAs(UnmanagedType.I4)]   public int    EtcJitusu1;   // その他_実日数
        [MarshalAs(UnmanagedType.I4)]   public int    EtcJitusu2;
        [MarshalAs(UnmanagedType.I4)]   public int    EtcNobesu1;   // その他_延べ数
        [MarshalAs(UnmanagedType.I4)]   public int    EtcNobesu2;
        [MarshalAs(UnmanagedType.I4)]   public int    EtcShunyu1;   // その他_収入
        [MarshalAs(UnmanagedType.I4)]   public int    EtcShunyu2;
        /// <summary>
        /// From EtcJitusu1 on, all fields are 4-byte ints with no gaps: 20 ints from 352. The
        /// struct ends at 432 bytes, a multiple of 8, so it needs no tail padding.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]   public int    Komasu;       // コマ数
        [MarshalAs(UnmanagedType.I4)]   public int    JunShosin;    // 純新患
        [MarshalAs(UnmanagedType.I4)]   public int    SaiShosin;    // 再初診
        [MarshalAs(UnmanagedType.I4)]   public int    Kanjasu;      // 患者数
        [MarshalAs(UnmanagedType.I4)]   public int    Yoyakusu;     // 予約数
        [MarshalAs(UnmanagedType.I4)]   public int    CancelMudan;  // キャンセル数_無断
        [MarshalAs(UnmanagedType.I4)]   public int    CancelRenraku;// キャンセル数_連絡
        [MarshalAs(UnmanagedType.I4)]   public int    Kyukan;       // 休館数
        [MarshalAs(UnmanagedType.I4)]   public int    ShuryoKansu;  // 終了
        [MarshalAs(UnmanagedType.I4)]   public int    ShokaiKansu;  // 照会
        [MarshalAs(UnmanagedType.I4)]   public int    TeikiKensinsu;// 定期健診数
        [MarshalAs(UnmanagedType.I4)]   public int    Shasu;        // 社数
        [MarshalAs(UnmanagedType.I4)]   public int    Koksu;        // 国数
        [MarshalAs(UnmanagedType.I4)]   public int    Koukisu;      // 後期数
    }

    /// <summary>BNF情報</summary>
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential)]
    public struct BNFInfo
    {
        public int Nengetsu;    // 年月
        public int Kubun;       // 区分
        /// <summary>
        /// 4+4 bytes precede this field, so it starts at offset 8 with no padding, and the struct
        /// is 16 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)] public decimal Kingaku;   // 金額
    }

    /// <summary>MRMst用 Mr2</summary>
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential)]
    public struct MRMstMr2
    {
        /// <summary>
        /// Three ints take 12 bytes. Name then falls at 12 on 32-bit (struct 20 bytes) or is padded
        /// to 16 on 64-bit (struct 32 bytes).
        /// </summary>
        public int    Kubun;  // 区分
        public int    JunNo;  // 順No.
        public int    Yukou;  // 最終有効月
        /// <summary>
        /// The struct holds only a pointer to a separately allocated BSTR, so text length never
        /// changes the struct size.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]   public string Name;   // 表示名称
        /// <summary>
        /// Carried as text, not a date type; no format is enforced here.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]   public string UpdateTime; // 更新日時
    }

    /// <summary>SMst用 Mr2</summary>
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential)]
    public struct SMstMr2
    {
        public int    Kubun;  // 区分
        public int    Item;   // 項目
        public int    JunNo;  // 順No.
        public int    Yukou;  // 最終有効月
        /// <summary>
        /// A plain int; the struct itself places no limit on its values.
        /// </summary>
        public int    Sign;   // 加算/減算
        [MarshalAs(UnmanagedType.BStr)]   public string Name;   // 表示名称
        /// <summary>
        /// Lies between two BSTR pointers. On 64-bit, Name ends at 32, this field fills 32–36, and
        /// 4 padding bytes put UpdateTime at 40. On 32-bit the offsets are 24–28 and UpdateTime
        /// falls at 28.
        /// </summary>
        public int    ShikyuTuki;
        [MarshalAs(UnmanagedType.BStr)]   public string UpdateTime; // 更新日時
    }

    /// <summary>SKInfo用 Mr2</summary>
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential)]
    public struct SKInfoMr2
    {
        public int    Nengetsu;   // 年月

        public int    MeisaiLock;    // 明細ライン
        public int    TorikomiIAccDataNo; // 取込部署
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)] public int[] TorikomiDenSerNo;    // 取込伝票
        /// <summary>
        /// U2 makes this a 2-byte field at offset 92–94, so 2 padding bytes follow before Memo at
        /// 96 on both 32-bit and 64-bit.
        /// </summary>
        [MarshalAs(UnmanagedType.U2)] public short  Zinin;  // 人員数
        [MarshalAs(UnmanagedType.BStr)] public string   Memo;   // メモ
        /// <summary>
        /// On 32-bit, Memo ends at 100 and is padded to 104. On 64-bit it ends at 104. This first
        /// amount therefore starts at 104 on both.
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)] public decimal  SikyuItem1;
        [MarshalAs(UnmanagedType.Currency)] public decimal  KoujoItem1;
        [MarshalAs(UnmanagedType.Currency)] public decimal  KoujoItem2;
        [MarshalAs(UnmanagedType.Currency)] public decimal  KoujoItem3;
        [MarshalAs(UnmanagedType.Currency)] public decimal  KoujoItem4;
        [MarshalAs(UnmanagedType.Currency)] public decimal  KoujoItem5;
        [MarshalAs(UnmanagedType.Currency)] public decimal  ChoseiItem1;
        [MarshalAs(UnmanagedType.Currency)] public decimal  ChoseiItem2;
        [MarshalAs(UnmanagedType.Currency)] public decimal  ChoseiItem3;
        [MarshalAs(UnmanagedType.Currency)] public decimal  ChoseiItem4;
        [MarshalAs(UnmanagedType.Currency)] public decimal  ChoseiItem5;
        [MarshalAs(UnmanagedType.Currency)] public decimal  ChoseiItem6;
        [MarshalAs(UnmanagedType.Currency)] public decimal  ChoseiItem7;
        [MarshalAs(UnmanagedType.Currency)] public decimal  EtcItem1;
        [MarshalAs(UnmanagedType.Currency)] public decimal  EtcItem2;
    }

    /// <summary>SSInfo用 Mr2</summary>
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential)]
    public struct SSInfoMr2
    {
        /// <summary>
        /// SSInfoMr2 repeats SKInfoMr2 member for member, with the same types and MarshalAs
        /// settings, so both have identical native layouts.
        /// </summary>
        public int    Nengetsu;   // 診療年月

        public int    MeisaiLock;    // 明細ライン
        public int    TorikomiIAccDataNo; // 取込部署
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)] public int[] TorikomiDenSerNo;    // 取込伝票
        [MarshalAs(UnmanagedType.U2)] public short  Zinin;  // 人員数
        [MarshalAs(UnmanagedType.BStr)] public string   Memo;   // メモ
        [MarshalAs(UnmanagedType.Currency)] public decimal  SikyuItem1; // 支給（給与総額）
        [MarshalAs(UnmanagedType.Currency)] public decimal  KoujoItem1; // 控除（社会保険料）
        [MarshalAs(UnmanagedType.Currency)] public decimal  KoujoItem2; // 控除（厚生年金料）
        [MarshalAs(UnmanagedType.Currency)] public decimal  KoujoItem3; // 控除（所得税）
        [MarshalAs(UnmanagedType.Currency)] public decimal  KoujoItem4; // 控除（雇用保険料）
        [MarshalAs(UnmanagedType.Currency)] public decimal  KoujoItem5; // 控除（源泉残業調整額）
        [MarshalAs(UnmanagedType.Currency)] public decimal  ChoseiItem1;    // 調整（基本給）
        [MarshalAs(UnmanagedType.Currency)] public decimal  ChoseiItem2;    // 調整（賞与）
        [MarshalAs(UnmanagedType.Currency)] public decimal  ChoseiItem3;    // 調整（残業）
        [MarshalAs(UnmanagedType.Currency)] public decimal  ChoseiItem4;    // 調整（職能給）
        [MarshalAs(UnmanagedType.Currency)] public decimal  ChoseiItem5;    // 調整（資格手当）
        [MarshalAs(UnmanagedType.Currency)] public decimal  ChoseiItem6;    // 調整（賞与人員）
        [MarshalAs(UnmanagedType.Currency)] public decimal  ChoseiItem7;    // 調整（通勤交通費）
        [MarshalAs(UnmanagedType.Currency)] public decimal  EtcItem1;    // その他項目（前給与分）前月給与
        [MarshalAs(UnmanagedType.Currency)] public decimal  EtcItem2;    // その他項目（次給与分）翌月給与
    }

    /// <summary>
    /// クリニックのロック情報を保持する構造体
    /// </summary>
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential)]
    public struct ClinicLockInfo
    {
        /// <summary>
        /// The int takes 4 bytes. TblKB's pointer follows at offset 4 on 32-bit or at 8 after
        /// padding on 64-bit.
        /// </summary>
        public int UniKCd;
        [MarshalAs(UnmanagedType.BStr)] public string TblKB;
        /// <summary>
        /// Both values are plain ints placed after the TblKB pointer, so their offsets also shift
        /// with bitness.
        /// </summary>
        public int NewLckDate;
        public int OldLckDate;
    }
}
