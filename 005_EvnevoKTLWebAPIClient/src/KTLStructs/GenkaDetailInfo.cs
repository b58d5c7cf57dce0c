/*
 * Holds one detail row of amounts, flags, dates and rates for exchange with COM code as a
 * sequentially laid out value type. Text crosses as BSTR, flags and small codes as unsigned bytes,
 * dates and most rates as 4-byte integers, and amounts as OLE CURRENCY. The unmanaged side reads
 * fields by position, so any change to field order or type alters what it receives.
 */
using System.Runtime.InteropServices;

namespace Evnevo.KTLWebAPI.Client.KTLStructs
{
    [ComVisible(true)]
    public struct GenkaDetailInfo
    {
        /// <summary>
        /// The code travels as a BSTR string here, while IkuseiDetailInfo and KamokuDetailInfo
        /// carry their code as a 4-byte integer.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string code;
        [MarshalAs(UnmanagedType.U1)]
        public byte Kubun;
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;
        [MarshalAs(UnmanagedType.U1)]
        public byte jokyo;
        [MarshalAs(UnmanagedType.I4)]
        public int shutokuDate;
        /// <summary>
        /// Kept as text rather than a number, so any numeric parsing is left to whoever reads it.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string suryo;
        [MarshalAs(UnmanagedType.BStr)]
        public string Tekiyo;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal shutokuKin;
        [MarshalAs(UnmanagedType.U1)]
        public byte asshukuFlg;
        [MarshalAs(UnmanagedType.I4)]
        public int uketoriDate;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal asshukuKin;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal choseiasshukuKin;
        [MarshalAs(UnmanagedType.U1)]
        public byte kishuKinFlag;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal kishuKin;
        [MarshalAs(UnmanagedType.U1)]
        public byte hoho;
        [MarshalAs(UnmanagedType.U1)]
        public byte taiyo;
        /// <summary>
        /// These rates are whole 4-byte integers, and this struct fixes no scale for them.
        /// jigyoRitsu and the three rates near the end are CURRENCY instead, with four decimal
        /// places.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int shokyakuRitsu;
        [MarshalAs(UnmanagedType.I4)]
        public int hoteiRitsu;
        [MarshalAs(UnmanagedType.U1)]
        public byte gendoKubun;
        [MarshalAs(UnmanagedType.I4)]
        public int gendoRitsu;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal gendoKin;
        [MarshalAs(UnmanagedType.U1)]
        public byte kanben;
        [MarshalAs(UnmanagedType.U1)]
        public byte kikanFlag;
        [MarshalAs(UnmanagedType.U1)]
        public byte kikan;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal zanzonKin;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal kisoKin;
        [MarshalAs(UnmanagedType.U1)]
        public byte futsuShokyakuFlag;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal futsuShokyakuKin;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal warimashiKin;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal shokyakuKin;	//減価償却計算用
        [MarshalAs(UnmanagedType.Currency)]
        public decimal jigyoRitsu;	//事業専用割合
        [MarshalAs(UnmanagedType.Currency)]
        public decimal keihiKin;	//必要経費
        [MarshalAs(UnmanagedType.Currency)]
        public decimal ruikeiKin;	//累計額
        [MarshalAs(UnmanagedType.Currency)]
        public decimal kimatsuKin;	//期末帳簿価額
        [MarshalAs(UnmanagedType.Currency)]
        public decimal choseimaeKin;	//調整前帳簿価額
        [MarshalAs(UnmanagedType.I4)]
        public int hoshoRitsu;
        [MarshalAs(UnmanagedType.I4)]
        public int kaiteiRitsu;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal hoshoKin;
        [MarshalAs(UnmanagedType.U1)]
        public byte kaiteiKinFlag;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal kaiteiKin;
        [MarshalAs(UnmanagedType.I4)]
        public int baikyakuDate;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal baikyakuKin;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal baikyakuSonekiKin;
        [MarshalAs(UnmanagedType.U1)]
        public byte h19kaisei;	//平成１９年税制改正対応（減価償却）
        [MarshalAs(UnmanagedType.U1)]
        public byte kinto5;	//開発研究、船舶。５年均等償
        /// <summary>
        /// This flag is a signed 2-byte integer, unlike the single-byte flags around it. It spans
        /// -32768 to 32767 and occupies two bytes in the layout.
        /// </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short sozokuFlg;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal sozokuKin;
        [MarshalAs(UnmanagedType.U1)]
        public byte h23kaisei;	//平成２３年税制改正対応	20120322
        /// <summary>
        /// The three rates and three costs that follow are all CURRENCY, so each keeps at most four
        /// decimal places; a rate such as 0.3333 fits exactly, while 0.33335 does not.
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public decimal nogyoRate;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal ippanRate;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal fudosanRate;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal nogyoDepreCost;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal ippanDepreCost;
        [MarshalAs(UnmanagedType.Currency)]
        public decimal fudosanDepreCost;
    }
}
