/*
 * Defines a COM-visible value type that carries one filing record's customer, tax accountant and
 * amount settings between managed and native code. Every field has an explicit MarshalAs, so the
 * attributes decide the native form: one-byte flags, BSTR strings, CURRENCY amounts and 32-bit
 * integers. The struct uses the default sequential layout, so declaration order is the native
 * field order. Inserting, removing or reordering a field shifts every later offset the native side
 * reads.
 */
using System.Runtime.InteropServices;
namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct ShinkokuInfo
    {
        // bool情報用フラグ
        // 農協、一般、不動産
        [MarshalAs(UnmanagedType.U1)]
        public byte hasNogyo;   // 農協有無                         1
        [MarshalAs(UnmanagedType.U1)]
        public byte hasIppan;   // 一般有無                         1
        [MarshalAs(UnmanagedType.U1)]
        public byte hasFudosan; // 不動産有無                       1
        [MarshalAs(UnmanagedType.U1)]
        public byte main;       // メイン                           1
        /// <summary>
        /// BStr fields are copied into COM BSTRs, which carry their own length. The marshaler does
        /// not enforce the trailing width numbers in these comments, and a null string crosses as a
        /// null BSTR.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;          // 顧客名                      40
        [MarshalAs(UnmanagedType.BStr)]
        public string Kana;          // 顧客カナ                    40
        [MarshalAs(UnmanagedType.BStr)]
        public string address1;      // 顧客住所１                  40
        [MarshalAs(UnmanagedType.BStr)]
        public string address2;      // 顧客住所２                  60
        [MarshalAs(UnmanagedType.BStr)]
        public string officeAddress; // 事務所住所
        [MarshalAs(UnmanagedType.BStr)]
        public string tel;           // 顧客TEL                     15
        [MarshalAs(UnmanagedType.BStr)]
        public string officeTel;     // 事務所TEL                   15
        [MarshalAs(UnmanagedType.BStr)]
        public string yago;          // 屋号                        60
        [MarshalAs(UnmanagedType.BStr)]
        public string nogyoGyoshu;   // 農協分類認識細目            10
        [MarshalAs(UnmanagedType.BStr)]
        public string noen;          // 農園                         4
        [MarshalAs(UnmanagedType.BStr)]
        public string ippanGyoshu;   // 一般分類認識細目             6
        [MarshalAs(UnmanagedType.BStr)]
        public string kanyuDantai;   // 加入団体                    32
        [MarshalAs(UnmanagedType.BStr)]
        public string fudosanShokugyo;// 不動産職業細目認識コード    3
        [MarshalAs(UnmanagedType.BStr)]
        public string seiriNo;       // 整理番号                    20
        [MarshalAs(UnmanagedType.BStr)]
        public string zeirishiAddress;// 税理士署名等を処理する場所 60
        [MarshalAs(UnmanagedType.BStr)]
        public string zeirishiName;  // 税理士　氏名又は名称        40
        [MarshalAs(UnmanagedType.BStr)]
        public string zeirishiTel;   // 税理士　署名等を処理する場所電話番号 15
                                     // ---------------------------------------
        [MarshalAs(UnmanagedType.Currency)]
        public decimal fudosanShotoku;//不動産所得金額
        [MarshalAs(UnmanagedType.Currency)]
        public decimal aoiroKojo;     //青色専従控除
        [MarshalAs(UnmanagedType.U1)]
        public byte FudosanNotJigyoKibo; //不動産所得の金額が事業的規模以外の方

        /// <summary>
        /// These dates are plain 32-bit integers in the commented digit pattern. No check here
        /// rejects an invalid one.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int PrintStartDate;      // 印刷期間 開始年月日(YYMMDD)
        [MarshalAs(UnmanagedType.I4)]
        public int PrintEndDate;        // 印刷期間 終了年月日(YYMMDD)
        [MarshalAs(UnmanagedType.I4)]
        public int BsCalcType;          // 消費税計算方法

        [MarshalAs(UnmanagedType.U1)]
        public byte Genka_hasuu;        // 原価端数処理方法(TRUEで硬式/FALSEで農協計算)
        [MarshalAs(UnmanagedType.U1)]
        public byte IsDenshiTyobo;      // 電子帳簿保存法対応の申告書を出力するか

        [MarshalAs(UnmanagedType.U1)]
        public byte hasBwh;           // 貸借対照表出力
        [MarshalAs(UnmanagedType.U1)]
        public byte isGyomu;          // 業務分
        [MarshalAs(UnmanagedType.U1)]
        public byte isSeizo;          // 製造分
    }
}
