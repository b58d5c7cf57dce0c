/*
 * Declares value structs that carry accounting entry, monthly output, ordering, printer and
 * findings data, most of them COM-visible. AutoSwkInfoList and BPS_FindingsBody fix each field's
 * unmanaged form with MarshalAs, while the BPR_ structs use default marshaling. BPR_Order and
 * BPR_PrintRecord share order fields plus thirty per-report counters, each tied by its comment to
 * one bit of a report selection. BPR_PrinterGroup nests BPR_GrpPrinter, which nests
 * BPR_GrpPrinterTray, through List<T> fields; only those two list-holding structs are marked not
 * COM-visible. Assigning a struct copies it, but the copies still share any array or list inside.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Evnevo.DSAM
{
    /// <summary>
    /// 票取得検索情報構造体
    /// (ZP20010C用)
    /// </summary>
    [ComVisible(true)]
    public struct AutoSwkInfoList
    {
        /// <summary>
        /// Each I4 field is marshaled as a 4-byte signed integer, the same size as the C# int, so
        /// values pass unchanged in both directions.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int DataKbn;

        [MarshalAs(UnmanagedType.I4)]
        public int UniCd;

        [MarshalAs(UnmanagedType.I4)]
        public int IAccDataNo;

        [MarshalAs(UnmanagedType.I4)]
        public int DenSerNo;

        [MarshalAs(UnmanagedType.I4)]
        public int Status;

        [MarshalAs(UnmanagedType.I4)]
        public int swkKbn;

        /// <summary>
        /// ByValArray with SizeConst 16 places the array inline in the struct as 16 bytes instead
        /// of a pointer. Assign a 16-element array, because default(AutoSwkInfoList) leaves every
        /// such array null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] DATT_Id;
        
        [MarshalAs(UnmanagedType.I4)]
        public int DENT_SerNo;

        [MarshalAs(UnmanagedType.I4)]
        public int GyoNo;

        /// <summary>
        /// I1 marshals this bool as one byte instead of the 4-byte BOOL that structs use by
        /// default. On the way in, any non-zero byte reads as true.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool SakujoFlag;

        [MarshalAs(UnmanagedType.I4)]
        public int DENT_No;

        /// <summary>
        /// For a byte field, I1 keeps the one-byte size and the same 8 bits travel unchanged.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public byte DENT_MK;

        [MarshalAs(UnmanagedType.I4)]
        public int DENT_TorihikiDate;

        [MarshalAs(UnmanagedType.I4)]
        public int DENT_TorokuDate;

        [MarshalAs(UnmanagedType.I4)]
        public int DENT_TorokuTime;

        /// <summary>
        /// BStr passes the string as a COM BSTR, a length-prefixed UTF-16 buffer, so length and
        /// characters are kept.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string DENT_TorokuUserId;

        /// <summary>
        /// I2 fields are 2-byte signed integers and hold values from -32,768 to 32,767.
        /// </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short DENT_DoitsuTorihikibinaiJun;

        [MarshalAs(UnmanagedType.I4)]
        public int ShiwakeSerNo;

        [MarshalAs(UnmanagedType.I4)]
        public int KoshinDate;

        [MarshalAs(UnmanagedType.I4)]
        public int KoshinTime;

        [MarshalAs(UnmanagedType.BStr)]
        public string SaishuKoshinUserId;

        [MarshalAs(UnmanagedType.I1)]
        public byte DenpyoForm;

        [MarshalAs(UnmanagedType.I1)]
        public byte FukusuShiwakeFlag;

        [MarshalAs(UnmanagedType.I1)]
        public byte ShiwakeForm;

        [MarshalAs(UnmanagedType.I1)]
        public byte FukugoShiwakeFlag;

        [MarshalAs(UnmanagedType.I1)]
        public byte FurikaeDenpyoKmkFlag;

        /// <summary>
        /// The DR- and CR-prefixed fields form two parallel groups with identical types and order:
        /// three 16-byte ids, two Currency amounts, two one-byte codes, an int rate and a one-byte
        /// code. Further DR/CR pairs follow later as ids, Keigen flags, _Nm strings and KeikaCode
        /// ints.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] DRKnj_KMKT_Id;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] DRHoj_KMKT_Id;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] DR_BMNT_Id;

        /// <summary>
        /// Currency marshals the decimal as an OLE CY, a 64-bit integer scaled by 10,000, so only
        /// four decimal places survive. For example, 1234.5 travels as 12,345,000, and values
        /// beyond about ±922 trillion cannot be converted.
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public decimal DRKin;

        [MarshalAs(UnmanagedType.Currency)]
        public decimal DRShohizeiKin;

        [MarshalAs(UnmanagedType.I1)]
        public byte DRKazeiKubun;

        [MarshalAs(UnmanagedType.I1)]
        public byte DRZeiShori;

        [MarshalAs(UnmanagedType.I4)]
        public int DRShohizeiRate;

        [MarshalAs(UnmanagedType.I1)]
        public byte DRJigyoBunrui;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] CRKnj_KMKT_Id;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] CRHoj_KMKT_Id;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] CR_BMNT_Id;

        [MarshalAs(UnmanagedType.Currency)]
        public decimal CRKin;

        [MarshalAs(UnmanagedType.Currency)]
        public decimal CRShohizeiKin;

        [MarshalAs(UnmanagedType.I1)]
        public byte CRKazeiKubun;

        [MarshalAs(UnmanagedType.I1)]
        public byte CRZeiShori;

        [MarshalAs(UnmanagedType.I4)]
        public int CRShohizeiRate;

        [MarshalAs(UnmanagedType.I1)]
        public byte CRJigyoBunrui;

        [MarshalAs(UnmanagedType.BStr)]
        public string Tekiyo;

        [MarshalAs(UnmanagedType.I2)]
        public short Fusen1;

        [MarshalAs(UnmanagedType.I2)]
        public short Fusen2;

        [MarshalAs(UnmanagedType.I1)]
        public byte ShiwakeSakuseiMoto;

        [MarshalAs(UnmanagedType.I1)]
        public byte Shonin;

        /// <summary>
        /// Lock, SakujoFlag and the OutputFlg and Keigen flags are one-byte bools. Byte-typed flags
        /// such as FukusuShiwakeFlag can hold any value from 0 to 255 and are not limited to 0 and
        /// 1.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool Lock;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] DR_SKMT_Id;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] CR_SKMT_Id;

        [MarshalAs(UnmanagedType.I4)]
        public int OutputLogNo;

        /// <summary>
        /// The Hi and Low fields come as pairs of separate members, and each half is marshaled on
        /// its own. These structs do nothing to combine a pair.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int InputLogNoHi;

        [MarshalAs(UnmanagedType.I4)]
        public int InputLogNoLow;

        [MarshalAs(UnmanagedType.I4)]
        public int OutputSwkNo;

        [MarshalAs(UnmanagedType.I4)]
        public int InputFromNoHi;

        [MarshalAs(UnmanagedType.I4)]
        public int InputFromNoLow;

        [MarshalAs(UnmanagedType.I4)]
        public int OutputToNoHi;

        [MarshalAs(UnmanagedType.I4)]
        public int OutputToNoLow;

        [MarshalAs(UnmanagedType.I1)]
        public bool OutputFlgHi;

        [MarshalAs(UnmanagedType.I1)]
        public bool OutputFlgLow;

        [MarshalAs(UnmanagedType.I1)]
        public byte TorihikiKubun;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] TKYT_Id;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] HJTT_Id;

        /// <summary>
        /// Suryo is also a Currency value, so a quantity keeps at most four decimal places.
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public decimal Suryo;

        [MarshalAs(UnmanagedType.BStr)]
        public string Memo;

        [MarshalAs(UnmanagedType.I1)]
        public bool DRKeigenFlg;

        [MarshalAs(UnmanagedType.I1)]
        public bool CRKeigenFlg;

        [MarshalAs(UnmanagedType.BStr)]
        public string DRKnj_KMKT_Nm;

        [MarshalAs(UnmanagedType.BStr)]
        public string DRHoj_KMKT_Nm;

        [MarshalAs(UnmanagedType.BStr)]
        public string CRKnj_KMKT_Nm;

        [MarshalAs(UnmanagedType.BStr)]
        public string CRHoj_KMKT_Nm;

        [MarshalAs(UnmanagedType.BStr)]
        public string HJTT_Nm;

        [MarshalAs(UnmanagedType.I4)]
        public int DRKeikaCode;

        [MarshalAs(UnmanagedType.I4)]
        public int CRKeikaCode;

        [MarshalAs(UnmanagedType.BStr)]
        public string EulerTekiyou;

        [MarshalAs(UnmanagedType.BStr)]
        public string EulerKamokuDetail;
    }

    /// <summary>
    /// 月次成果物作成 取得情報構造体
    /// </summary>
    [ComVisible(true)]
    public struct BPR_FindInfo
    {
        /// <summary>
        /// BPR_FindInfo has no MarshalAs attributes, so its fields use the default interop
        /// conversions. SCodeFrom/SCodeTo, OrderdayFrom/To and PrintdayFrom/To each form a from-to
        /// pair; the code bounds are Int32 while the day bounds are strings.
        /// </summary>
        public Int32 SCodeFrom; 
        public Int32 SCodeTo;
        public String SName; 
        public Int32 Order; 
        public String OrderdayFrom; 
        public String OrderdayTo; 
        public String PrintdayFrom; 
        public String PrintdayTo;
        public String ShidoKbn;
        public Int32 OrderNo;
        public Int32 OrderSubNo;
    }

    /// <summary>
    /// 月次成果物作成 一般設定用構造体
    /// </summary>
    [ComVisible(true)]
    public struct BPR_GeneralSettings
    {
        /// <summary>
        /// Six independent Output booleans sit next to an Int32 retention day count, a flag for
        /// member batch printing and a banner string. Nothing in this struct limits RetentionDays
        /// to a range.
        /// </summary>
        public Boolean OutputMotocho;
        public Boolean OutputGetKes;
        public Boolean OutputAoiro;
        public Boolean OutputKakutei;
        public Boolean OutputShohizei;
        public Boolean OutputBunseki;
        public Int32 RetentionDays;
        public Boolean AllowMemberBatchPrint;
        public String BannerText;
    }

    /// <summary>
    /// Unlike its tray type, this struct is not COM-visible. Trays is a List and TrayCount is a
    /// separate Int32 that is not derived from it, so code that fills Trays must set TrayCount as
    /// well.
    /// </summary>
    [ComVisible(false)]
    public struct BPR_GrpPrinter
    {
        public Int32 SeqNo;                      /* グループ内出力プリンタのシーケンスNo. */
        public String PrinterName;               /* プリンター名 */
        public List<BPR_GrpPrinterTray> Trays;   /* グループ内出力プリンタ用紙トレイリスト */
        public Int32 TrayCount;                  /* プリンタ用紙トレイのリスト件数 */
        public Int32 State;                      /* 作成状態 :-1.初期値 0.作成していない 1.作成済 2.作成予定 -9.作成不可 */
    }

    /// <summary>
    /// A tray entry inside a group printer, holding SeqNo, ReportKind and PageID with the tray
    /// names. BPR_PrinterTray has PageID, tray names and a printer name instead, with no sequence
    /// or report kind.
    /// </summary>
    [ComVisible(true)]
    public struct BPR_GrpPrinterTray
    {
        public Int32 SeqNo;                      /* グループ内シーケンス */
        public Int32 ReportKind;                 /* 帳票種別 */
        public Int32 PageID;                     /* ページ番号 */
        public String TrayName;                  /* 用紙トレイ名称 */
        public String SourceBin;                 /* PrintSetting設定値「Prop.X.SourceBin」(トレイ名称取得時は値がnullの場合がある為、String型とし取得値反映前に必ずnullかどうかチェックする仕様とする） */
    }

    /// <summary>
    /// 月次成果物作成 事業所別管理画面(印刷対象年月取得処理用)情報構造体
    /// </summary>
    [ComVisible(true)]
    public struct BPR_JMonthPrintInfo
    {
        /// <summary>
        /// uni_k_cd is Int64 here, while BPR_Order and BPR_PrintRecord hold it as Int32 and
        /// BPS_FindingsBody.UniKCd is int. A code moved into those structs must therefore fit in 32
        /// bits.
        /// </summary>
        public Int64 uni_k_cd;                          /* 診療機関管理コード */
        /// <summary>
        /// default(BPR_JMonthPrintInfo) leaves this array null, so readers must handle a null array
        /// as well as an empty one.
        /// </summary>
        public BPR_MonthPrintInfo[] MonthPrintInfoList; /* 印刷結果リスト */
    }

    /// <summary>
    /// 月次成果物作成 事業所別管理画面(月次完成状況一覧情報取得処理用)情報構造体
    /// </summary>
    [ComVisible(true)]
    public struct BPR_MonthAchieveInfo
    {
        /// <summary>
        /// The date and YearMonth fields are Int64 here but strings in BPR_MonthPrintInfo, so
        /// moving values between the two structs needs an explicit conversion each way.
        /// </summary>
        public Int32 RCode;             /* 月次ログインの利用者が属する地方コード */
        public String RName;            /* 月次ログインの利用者が属する地方名 */
        public Int32 SCode;             /* 出力指示の支部コード */
        public String SName;            /* 出力指示の支部名 */
        public String JCode;            /* 出力指示の事業所コード */
        public String JName;            /* 出力指示の事業所名 */
        public String Tel;              /* 出力指示の事業所の電話番号 */
        public Int64 KessanStartDate;   /* 決算期の開始年月日 */
        public Int64 KessanEndDate;     /* 決算期の終了年月日 */
        public Int32 JKubun;            /* 事業所区分 */
        public Int64 YearMonth;         /* 年月 */
        public Int32 KessanFlag;        /* 決算フラグ */
        public Int64 FirstSwkDate;      /* 最初に仕訳入力したシステム日付 */
        public Int64 LastPrintDate;     /* 最後に印刷指示した日付 */
        public Int64 StoreDateTime;     /* 保存期限 */
    }

    /// <summary>
    /// 月次成果物作成 事業所別管理画面(月次完成状況一覧情報取得処理用)印刷結果リスト
    /// </summary>
    [ComVisible(true)]
    public struct BPR_MonthPrintInfo
    {
        public String YearMonth;        /* 年月 */
        public Int32 KessanFlag;        /* 決算フラグ */
        public String LastPrintDate;    /* 最後に印刷指示した日付 */
    }

    /// <summary>
    /// 月次成果物作成 注文個数取得リストデータ構造体
    /// </summary>
    [ComVisible(true)]
    public struct BPR_Order
    {
        /// <summary>
        /// BPR_Order mixes numeric and text codes. SCode and JCode are strings while uni_k_cd is
        /// Int32, and StDate/EdDate are Int32 while OrderDateTime and PrintDateTime are strings.
        /// </summary>
        public Int32 OrderNo;                     /* 注文番号 */
        public Int32 SeqNo;                       /* シーケンスNo */
        public Int32 DeleteMark;                  /* 削除(0:無、1:有) */
        public String SCode;                      /* 支部番号 */
        public String SName;                      /* 支部名 */  
        public String JCode;                      /* 事業所コード */ 
        public String JName;                      /* 事業所名 */     
        public Int32 uni_k_cd;                    /* 診療機関管理コード */
        public Int32 complete_flg;                /* 完了フラグ */
        public Int32 StDate;                      /* 開始期間 */
        public Int32 EdDate;                      /* 終了期間 */
        public String TargetYear;                 /* 対象年 */
        public Int32 NumOfClients;                /* 員数 */
        public Int32 NumOfMonths;                 /* 件数 */
        public Int32 StartOfMonths;               /* 月初 */
        public Int32 EndOfMonths;                 /* 月末 */
        public String OrderDateTime;              /* 注文日時 */
        public String PrintDateTime;              /* 印刷指示日時 */
        public Int32 OrderKind;                   /* 注文種別 */
        public String OrderDetail;                /* 注文対象帳票(XMLデータ) */
        public Int32 State;                       /* 注文状態 */
        public Int32 State2;                      /* 同時実行状態 */
        public Int32 PrintTimes;                  /* 印刷実行回数 */
        public Int32 OutputCount;                 /* 出力件数 */
        public Int32 OrderCount;                  /* 注文数 */
        /// <summary>
        /// ReportMap is a binary string that selects reports, and the bit numbers in the PrintNum
        /// comments give each report its power of two. For example, GL (2 to the 2nd, 4) plus MR (2
        /// to the 8th, 256) gives 260, which is 100000100 in binary.
        /// </summary>
        public String ReportMap;                  /* 帳票を指定する為の二進数の文字列 */
        public Int32 TotalOfClients;              /* 合計(員数) */

        public Int32 TotalOfMonths;               /* 合計(件数) */
        public Int32 TotalOfOutputReports;        /* 合計枚数(印刷対象帳票数) */
        public Int32 TotalOfOrderReports;         /* 合計(注文帳票数) */
        /// <summary>
        /// PrintNum_reserve0 sits before the bit-mapped counters and has no bit of its own.
        /// </summary>
        public Int32 PrintNum_reserve0;           /* 予備 */

        // 出力指示ビット番号(2の0乗～2の29乗が１個単位に対応)
        public Int32 PrintNum_GL_cover_shokokai;  /* (2の0乗)印刷対象(GL cover_shokokai 連続表表紙 商工会用) */
        public Int32 PrintNum_GL_cover_jigyosho;  /* (2の1乗)印刷対象(GL cover_jigyosho 連続表表紙 事業所用) */
        public Int32 PrintNum_GL;                 /* (2の2乗)印刷対象(GL) */
        public Int32 PrintNum_SL;                 /* (2の3乗)印刷対象(SL) */
        public Int32 PrintNum_BSPL_A4Y;           /* (2の4乗)印刷対象(BSPL A4横) */
        public Int32 PrintNum_BT_A4Y;             /* (2の5乗)印刷対象(BT A4横) */
        public Int32 PrintNum_BRFS;               /* (2の6乗)印刷対象(BRFS) */
        public Int32 PrintNum_IEB;                /* (2の7乗)印刷対象(IEB) */
        public Int32 PrintNum_MR;                 /* (2の8乗)印刷対象(MR 日計表) */
        public Int32 PrintNum_TaxList;            /* (2の9乗)印刷対象(TaxList) */
        public Int32 PrintNum_FS;                 /* (2の10乗)印刷対象(FS) */
        public Int32 PrintNum_CF;                 /* (2の11乗)印刷対象(CF) */
        public Int32 PrintNum_BRFS_OCR;           /* (2の12乗)印刷対象(BRFS_OCR) */
        public Int32 PrintNum_IEB_OCR;            /* (2の13乗)印刷対象(IEB_OCR) */
        public Int32 PrintNum_BSPL_A3Y;           /* (2の14乗)印刷対象(BSPL A3横) */
        public Int32 PrintNum_BT_A3Y;             /* (2の15乗)印刷対象(BT A3横) */
        /// <summary>
        /// From here the numbered counters are one higher than their bit: PrintNum_17 is bit 16,
        /// and PrintNum_30 is bit 29.
        /// </summary>
        public Int32 PrintNum_17;                 /* (2の16乗)印刷対象(17) */
        public Int32 PrintNum_18;                 /* (2の17乗)印刷対象(18) */
        public Int32 PrintNum_19;                 /* (2の18乗)印刷対象(19) */
        public Int32 PrintNum_20;                 /* (2の19乗)印刷対象(20) */
        public Int32 PrintNum_21;                 /* (2の20乗)印刷対象(21) */
        public Int32 PrintNum_22;                 /* (2の21乗)印刷対象(22) */
        public Int32 PrintNum_23;                 /* (2の22乗)印刷対象(23) */
        public Int32 PrintNum_24;                 /* (2の23乗)印刷対象(24) */
        public Int32 PrintNum_25;                 /* (2の24乗)印刷対象(25) */
        public Int32 PrintNum_26;                 /* (2の25乗)印刷対象(26) */
        public Int32 PrintNum_27;                 /* (2の26乗)印刷対象(27) */
        public Int32 PrintNum_28;                 /* (2の27乗)印刷対象(28) */
        public Int32 PrintNum_29;                 /* (2の28乗)印刷対象(29) */
        /// <summary>
        /// Bit 29 is 536,870,912. All thirty bits together make 1,073,741,823, which is below the
        /// Int32 limit of 2,147,483,647, so the full selection still fits a signed 32-bit value.
        /// </summary>
        public Int32 PrintNum_30;                 /* (2の29乗)印刷対象(30) */
    }

    /// <summary>
    /// Ties one PDF, given by its URI and page count, to an order number and order sub number.
    /// </summary>
    [ComVisible(true)]
    public struct BPR_PDFList
    {
        public Int32 order_no;      /* 注文番号 */
        public Int32 order_sub_no;  /* 注文サブ番号 */
        public String fileuri;      /* PDFファイルURI */
        public Int32 page_count;    /* ページ数 */
    }

    /// <summary>
    /// 注文印刷結果テーブル項目
    /// </summary>
    [ComVisible(true)]
    public struct BPR_PrintRecord
    {
        /// <summary>
        /// BPR_PrintRecord repeats BPR_Order's fields with PrtNo added, PrintTimes left out and
        /// JCode placed after uni_k_cd. Copy between the two structs field by field by name, not by
        /// position.
        /// </summary>
        public Int32 OrderNo;                     /* 注文番号 */
        public Int32 SeqNo;                       /* シーケンスNo */
        public Int32 PrtNo;                       /* 印刷回数 */
        public Int32 DeleteMark;                  /* 削除(0:無、1:有) */
        public String SCode;                      /* 支部番号 */
        public String SName;                      /* 支部名 */
        public Int32 uni_k_cd;                    /* 診療機関管理コード */
        public String JCode;                      /* 事業所コード */
        public String JName;                      /* 事業所名 */     
        public Int32 StDate;                      /* 開始期間 */
        public Int32 EdDate;                      /* 終了期間 */
        public String TargetYear;                 /* 対象年 */
        public Int32 NumOfClients;                /* 員数 */
        public Int32 NumOfMonths;                 /* 件数 */
        public Int32 StartOfMonths;               /* 月初 */
        public Int32 EndOfMonths;                 /* 月末 */
        public String OrderDateTime;              /* 注文日時 */
        public String PrintDateTime;              /* 印刷指示日時 */
        public Int32 OrderKind;                   /* 注文種別 */
        public String OrderDetail;                /* 注文対象帳票(XMLデータ) */
        public Int32 State;                       /* 注文状態 */
        public Int32 State2;                      /* 同時実行状態 */
        public Int32 OutputCount;                 /* 出力件数 */
        public Int32 OrderCount;                  /* 注文数 */
        public String ReportMap;                  /* 帳票を指定する為の二進数の文字列 */
        public Int32 TotalOfClients;              /* 合計(員数) */
        public Int32 TotalOfMonths;               /* 合計(件数) */
        public Int32 TotalOfOutputReports;        /* 合計枚数(印刷対象帳票数) */
        public Int32 TotalOfOrderReports;         /* 合計(注文帳票数) */
        public Int32 PrintNum_reserve0;           /* 予備 */

        // 出力指示ビット番号(2の0乗～2の29乗が１個単位に対応)
        public Int32 PrintNum_GL_cover_shokokai;  /* (2の0乗)印刷対象(GL cover_shokokai 連続表表紙 商工会用) */
        public Int32 PrintNum_GL_cover_jigyosho;  /* (2の1乗)印刷対象(GL cover_jigyosho 連続表表紙 事業所用) */
        public Int32 PrintNum_GL;                 /* (2の2乗)印刷対象(GL) */
        public Int32 PrintNum_SL;                 /* (2の3乗)印刷対象(SL) */
        public Int32 PrintNum_BSPL_A4Y;           /* (2の4乗)印刷対象(BSPL A4横) */
        public Int32 PrintNum_BT_A4Y;             /* (2の5乗)印刷対象(BT A4横) */
        public Int32 PrintNum_BRFS;               /* (2の6乗)印刷対象(BRFS) */
        public Int32 PrintNum_IEB;                /* (2の7乗)印刷対象(IEB) */
        public Int32 PrintNum_MR;                 /* (2の8乗)印刷対象(MR 日計表) */
        public Int32 PrintNum_TaxList;            /* (2の9乗)印刷対象(TaxList) */
        public Int32 PrintNum_FS;                 /* (2の10乗)印刷対象(FS) */
        public Int32 PrintNum_CF;                 /* (2の11乗)印刷対象(CF) */
        public Int32 PrintNum_BRFS_OCR;           /* (2の12乗)印刷対象(BRFS_OCR) */
        public Int32 PrintNum_IEB_OCR;            /* (2の13乗)印刷対象(IEB_OCR) */
        public Int32 PrintNum_BSPL_A3Y;           /* (2の14乗)印刷対象(BSPL A3横) */
        public Int32 PrintNum_BT_A3Y;             /* (2の15乗)印刷対象(BT A3横) */
        public Int32 PrintNum_17;                 /* (2の16乗)印刷対象(17) */
        public Int32 PrintNum_18;                 /* (2の17乗)印刷対象(18) */
        public Int32 PrintNum_19;                 /* (2の18乗)印刷対象(19) */
        public Int32 PrintNum_20;                 /* (2の19乗)印刷対象(20) */
        public Int32 PrintNum_21;                 /* (2の20乗)印刷対象(21) */
        public Int32 PrintNum_22;                 /* (2の21乗)印刷対象(22) */
        public Int32 PrintNum_23;                 /* (2の22乗)印刷対象(23) */
        public Int32 PrintNum_24;                 /* (2の23乗)印刷対象(24) */
        public Int32 PrintNum_25;                 /* (2の24乗)印刷対象(25) */
        public Int32 PrintNum_26;                 /* (2の25乗)印刷対象(26) */
        public Int32 PrintNum_27;                 /* (2の26乗)印刷対象(27) */
        public Int32 PrintNum_28;                 /* (2の27乗)印刷対象(28) */
        public Int32 PrintNum_29;                 /* (2の28乗)印刷対象(29) */
        /// <summary>
        /// This struct uses the same bit numbers as BPR_Order, so one selection value maps to the
        /// same reports in both.
        /// </summary>
        public Int32 PrintNum_30;                 /* (2の29乗)印刷対象(30) */
    }

    /// <summary>
    /// Not COM-visible. Printers holds BPR_GrpPrinter entries that each carry their own tray List,
    /// so a group is two List levels deep.
    /// </summary>
    [ComVisible(false)]
    public struct BPR_PrinterGroup
    {
        public Int32 GroupType;                 /* グループ種別 */
        public bool UseGroup;                   /* グループ指定実行フラグ true:グループ指定有、false:グループ指定無し */
        public List<BPR_GrpPrinter> Printers;   /* グループ内プリンタリスト */
    }

    /// <summary>
    /// Maps one page to a printer and tray without any group or sequence fields.
    /// </summary>
    [ComVisible(true)]
    public struct BPR_PrinterTray
    {
        public Int32 PageID;                     /* ページ番号 */
        public String PrinterName;               /* プリンター名 */
        public String TrayName;                  /* 用紙トレイ名称 */
        public String SourceBin;                 /* PrintSetting設定値「Prop.X.SourceBin」( トレイ名称取得時は値がnullの場合がある為、String型とし取得値反映前に必ずnullかどうかチェックする仕様とする）*/
    }

    /// <summary>
    /// 所見データ取得関数用引数構造体
    /// </summary>
    [ComVisible(true)]
    public struct BPS_FindingsBody
    {
        // 管理情報
        [MarshalAs(UnmanagedType.I4)]
        public int UniKCd;                      // 管理コード
        /// <summary>
        /// ByValTStr with SizeConst 10 embeds a fixed buffer of 10 character units in the struct,
        /// and the terminator takes one of them. At most 9 units of text pass; longer text is cut.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)] 
        public string MA1JCode;                 // 事業所コード

        // 条件
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 513)] 
        public string KnyName;                  //機関名
        /// <summary>
        /// The I4 fields between the text buffers are 4-byte ints, laid out in declaration order
        /// between the fixed buffers.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int EdDate;                      //終了年月日
        [MarshalAs(UnmanagedType.I4)]
        public int OrderKind;                   //注文種別
        [MarshalAs(UnmanagedType.I4)]
        public int ProcKbn;                     //処理区分
        [MarshalAs(UnmanagedType.I4)]
        public int ReportKind;                  //帳票種別
        [MarshalAs(UnmanagedType.I4)]
        public int FindingCode;                 //所見コード
        /// <summary>
        /// OrgMessage uses the same fixed-buffer form with 2048 units, and KnyName reserves 513.
        /// The struct's unmanaged size therefore stays the same whatever the text lengths are.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2048)]
        public string OrgMessage;               //元メッセージ

    }
}
