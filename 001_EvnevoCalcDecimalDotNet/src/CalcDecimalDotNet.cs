/*
 * Works out, for callers over COM, how tax-inclusive amounts split into a Keigen8 part (divisor
 * 108) and a Hyoujun10 part (divisor 110), and what net amount and tax each part yields. A caller
 * passes an input struct and an output struct by reference to one of the CalcTokureiFor methods of
 * CalcDecimal. That method clears the output, then has it add raw amounts into ZeikomiRaw fields,
 * both from columns split by a ratio (CalculateKeigenWariai) and from amounts the caller has
 * already split. Only after every raw amount is summed does each TokureiOutputKingaku derive its
 * truncated figures, through the arithmetic methods of CalcDecimal in a ratio-first form and a
 * multiply-first form. RoundFloorForDivide cuts each quotient to a bounded number of decimal
 * places before it is multiplied.
 */
using System;
using System.Runtime.InteropServices;

namespace Evnevo.CalcDecimalDotNet
{
	// COMに公開しているインターフェイスの宣言
	[GuidAttribute("81CD6F00-8D54-4969-B049-DBAF3BA46343")]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ICalcDecimal
	{
		/// <summary>
		/// Each decimal crossing this dual interface is marshaled as a COM CURRENCY value, which
		/// carries four decimal places, so callers pass and receive amounts at that precision while
		/// the arithmetic inside runs on full decimal values.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Currency)]
		decimal AkakeruKakkoBwaruCKaakotojiWithRoundDown([MarshalAs(UnmanagedType.Currency)] decimal a, [MarshalAs(UnmanagedType.Currency)] decimal b, [MarshalAs(UnmanagedType.Currency)] decimal c);
		[return: MarshalAs(UnmanagedType.Currency)]
		decimal AkakeruBwaruCWithRoundDown([MarshalAs(UnmanagedType.Currency)] decimal a, [MarshalAs(UnmanagedType.Currency)] decimal b, [MarshalAs(UnmanagedType.Currency)] decimal c);
		[return: MarshalAs(UnmanagedType.Currency)]
		decimal ExTokureiCalcKeigen([MarshalAs(UnmanagedType.Currency)] decimal a, [MarshalAs(UnmanagedType.Currency)] decimal b, [MarshalAs(UnmanagedType.Currency)] decimal c, [MarshalAs(UnmanagedType.Currency)] decimal d, [MarshalAs(UnmanagedType.Currency)] decimal e);
		[return: MarshalAs(UnmanagedType.Currency)]
		decimal ExTokureiCalc([MarshalAs(UnmanagedType.Currency)] decimal a, [MarshalAs(UnmanagedType.Currency)] decimal b, [MarshalAs(UnmanagedType.Currency)] decimal c, [MarshalAs(UnmanagedType.Currency)] decimal d, [MarshalAs(UnmanagedType.Currency)] decimal e);
		/// <summary>
		/// The [In] input is only read, and the [In, Out] output is cleared and refilled by the
		/// call, so whatever the caller left in it beforehand is discarded.
		/// </summary>
		void CalcTokureiForFuhyoKani([In] ref TokureiKaniInputParam tokureiKaniInput, [In, Out] ref TokureiOutputKani tokureiOutputKani);
		void CalcTokureiForFuhyoGensokuKeigenuriagewariai([In] ref TokureiGensokuInputParamKeigenuriagewariai tokureiGensokuInput, [In, Out] ref TokureiOutputGensoku tokureiOutputGensoku);
		void CalcTokureiForFuhyoGensokuKeigenshiirewariai([In] ref TokureiGensokuInputParamKouritoukeigenshiirewariai tokureiGensokuInput, [In, Out] ref TokureiOutputGensoku tokureiOutputGensoku);
	}

	// COMに公開しているクラスの宣言
	[GuidAttribute("08304F59-09C1-3C97-A250-9F27FC4E11CD")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class CalcDecimal : ICalcDecimal
	{
        // A×（B÷C）
        [return: MarshalAs(UnmanagedType.Currency)]
        public decimal AkakeruKakkoBwaruCKaakotojiWithRoundDown([MarshalAs(UnmanagedType.Currency)] decimal a, [MarshalAs(UnmanagedType.Currency)] decimal b, [MarshalAs(UnmanagedType.Currency)] decimal c)
        {
            // When a or b is zero the result is 0 without any division, so c may then be zero;
            // with both nonzero, a zero c throws DivideByZeroException.
            if (!((a == 0) || (b == 0)))
            {
                // The quotient is cut by RoundFloorForDivide before the multiply, so the result
                // can come out one lower than the multiply-first form. For a=1080, b=100, c=108,
                // b/c has 28 places and is cut to 25; times 1080 that is just under 1000 and
                // truncates to 999, while AkakeruBwaruCWithRoundDown gives 1000.
                return decimal.Truncate(a * RoundFloorForDivide(b / c));
            }

            return 0;
        }

        // A×B÷C
        [return: MarshalAs(UnmanagedType.Currency)]
        public decimal AkakeruBwaruCWithRoundDown([MarshalAs(UnmanagedType.Currency)] decimal a, [MarshalAs(UnmanagedType.Currency)] decimal b, [MarshalAs(UnmanagedType.Currency)] decimal c)
        {
            if (!((a == 0) || (b == 0)))
            {
                // Multiplies before dividing, so no intermediate quotient is cut and only the
                // final value is truncated toward zero. For example, 11000×7.8÷110 is exactly 780.
                return decimal.Truncate(a * b / c);
            }

            return 0;
        }

        // (A×(B÷C)×(D÷E))
        [return: MarshalAs(UnmanagedType.Currency)]
        public decimal ExTokureiCalcKeigen([MarshalAs(UnmanagedType.Currency)] decimal a, [MarshalAs(UnmanagedType.Currency)] decimal b, [MarshalAs(UnmanagedType.Currency)] decimal c, [MarshalAs(UnmanagedType.Currency)] decimal d, [MarshalAs(UnmanagedType.Currency)] decimal e)
        {
            // Only a, b and c are checked. With any of them zero the result is 0 whatever d and e
            // are; with all three nonzero, a zero e throws.
            if (!((a == 0) || (b == 0) || (c == 0)))
            {
                // The two quotients are cut separately, and the product of a with both cut ratios
                // is truncated once at the end.
                return decimal.Truncate(a * RoundFloorForDivide(b / c) * RoundFloorForDivide(d / e));
            }

            return 0;
        }

        // ((A-(A×(B÷C)))×(D÷E))
        [return: MarshalAs(UnmanagedType.Currency)]
        public decimal ExTokureiCalc([MarshalAs(UnmanagedType.Currency)] decimal a, [MarshalAs(UnmanagedType.Currency)] decimal b, [MarshalAs(UnmanagedType.Currency)] decimal c, [MarshalAs(UnmanagedType.Currency)] decimal d, [MarshalAs(UnmanagedType.Currency)] decimal e)
        {
            // temp is the a×(b÷c) portion, left untruncated; it is 0 when a, b or c is zero, so
            // the whole of a then carries into the next step.
            decimal temp = (a == 0 || b == 0 || c == 0) ? 0 : a * RoundFloorForDivide(b / c);

            // d÷e is evaluated on every call, so e must be nonzero even when a is zero; a−temp
            // keeps its fraction until the single final Truncate.
            return decimal.Truncate((a - temp) * RoundFloorForDivide(d / e));
        }

        public void CalcTokureiForFuhyoKani([In] ref TokureiKaniInputParam tokureiKaniInput, [In, Out] ref TokureiOutputKani tokureiOutputKani)
        {
            // Calculate adds into the output with +=, so this clear keeps values from an earlier
            // call or from the caller from being summed in.
            tokureiOutputKani.Clear();
            tokureiOutputKani.Calculate(ref tokureiKaniInput);
        }

        public void CalcTokureiForFuhyoGensokuKeigenuriagewariai([In] ref TokureiGensokuInputParamKeigenuriagewariai tokureiGensokuInput, [In, Out] ref TokureiOutputGensoku tokureiOutputGensoku)
        {
            // Same clear-then-accumulate order as the Kani path; this input carries three ratio
            // columns.
            tokureiOutputGensoku.Clear();
            tokureiOutputGensoku.Calculate(ref tokureiGensokuInput);
        }

        public void CalcTokureiForFuhyoGensokuKeigenshiirewariai([In] ref TokureiGensokuInputParamKouritoukeigenshiirewariai tokureiGensokuInput, [In, Out] ref TokureiOutputGensoku tokureiOutputGensoku)
        {
            // Same path with a two-column input; both Gensoku inputs end up in the one private
            // TokureiOutputGensoku.Calculate.
            tokureiOutputGensoku.Clear();
            tokureiOutputGensoku.Calculate(ref tokureiGensokuInput);
        }

        // ※COMに公開する必要はない
        [ComVisible(false)]
        public static decimal RoundFloorForDivide(decimal value)
        {
            // Element 3 of GetBits holds the sign and the scale, and bits 16 to 23 are the scale,
            // the count of decimal places, from 0 to 28.
            int[] bits = decimal.GetBits(value);
            byte value2 = (byte)((bits[3] >> 16) & 0xff);

            // A value with at most 15 decimal places is returned unchanged.
            if (value2 <= 15)
            {
                return value;
            }

            decimal multiple;
            // For 16 to 25 places the last digit is dropped: a scale of 20 gives a multiple of
            // 10^19, so the value keeps 19 places.
            if (value2 >= 16 && value2 <= 25)
            {
                multiple = (decimal)Math.Pow(10, value2 - 1);
            }
            else
            {
                // Scales 26 to 28 are all cut to 25 places, the same result a scale of 26 gets
                // under the rule above.
                multiple = (decimal)Math.Pow(10, 25);
            }

            // Truncate drops the digits past the multiple toward zero, so a positive value never
            // grows and a negative value moves toward zero.
            return decimal.Truncate(value * multiple) / multiple;
        }
    }

	// COMで公開する型宣言
	[ComVisible(true)]
	public struct TokureiOutputKingaku
	{
		/// <summary>
		/// Not marked as Currency, so this sum keeps full decimal precision across COM, including
		/// the fractions left by ratio splits. It is the only field the Calculate methods read;
		/// every other field is derived from it.
		/// </summary>
		public decimal ZeikomiRaw;	// 税込金額（端数処理前）

		[MarshalAs(UnmanagedType.Currency)]
		public decimal Zeikomi;		// 税込金額（端数は切り捨てられている）

		[MarshalAs(UnmanagedType.Currency)]
		public decimal Zeinuki;		// 課税売上（税抜き。剰余は切り捨てられている）

		[MarshalAs(UnmanagedType.Currency)]
		public decimal Zei;			// 課税売上に対する消費税額

		[MarshalAs(UnmanagedType.Currency)]
		public decimal ZeinukiWariaiJojiru;	// 税抜き額（割合を先に求めて乗じた額）

		[MarshalAs(UnmanagedType.Currency)]
		public decimal ZeiWariaiJojinai; // 消費税額（割合を先に求めずに計算した額）

        /// <summary>
        /// Zeroes every field so the += sums start from nothing; a struct whose ZeikomiRaw stays 0
        /// keeps these zeros, because the Calculate methods return early for it.
        /// </summary>
        public void Clear()
        {
            ZeikomiRaw = 0;
            
			Zeikomi = 0;
            Zeinuki = 0;
            Zei = 0;
            ZeinukiWariaiJojiru = 0;
            ZeiWariaiJojinai = 0;
        }

        /// <summary>
        /// Sets Zeinuki with the multiply-first form and ZeinukiWariaiJojiru with the ratio-first
        /// form; for ZeikomiRaw 1080 with 100/108 they come to 1000 and 999. Zeikomi is ZeikomiRaw
        /// truncated toward zero.
        /// </summary>
        public void CalculateZeinuki
        (decimal bunshi,
        decimal bunbo)
        {
            // A zero sum leaves the derived fields as they are, which after Clear is 0.
            if (ZeikomiRaw == 0)
            {
                return;
            }

            CalcDecimal cd = new CalcDecimal();

            Zeinuki = cd.AkakeruBwaruCWithRoundDown(ZeikomiRaw, bunshi, bunbo);

            ZeinukiWariaiJojiru = cd.AkakeruKakkoBwaruCKaakotojiWithRoundDown(ZeikomiRaw, bunshi, bunbo);

            Zeikomi = decimal.Truncate(ZeikomiRaw);
        }

        /// <summary>
        /// The roles are swapped here: Zei takes the ratio-first form and ZeiWariaiJojinai the
        /// multiply-first form. For ZeikomiRaw 11000 with 7.8/110, Zei is 779, because 7.8÷110 is
        /// cut to 25 places before the multiply, and ZeiWariaiJojinai is 780.
        /// </summary>
        public void CalculateZei
        (decimal bunshi,
        decimal bunbo)
        {
            if (ZeikomiRaw == 0)
            {
                return;
            }

            CalcDecimal cd = new CalcDecimal();

            Zei = cd.AkakeruKakkoBwaruCKaakotojiWithRoundDown(ZeikomiRaw, bunshi, bunbo);

            ZeiWariaiJojinai = cd.AkakeruBwaruCWithRoundDown(ZeikomiRaw, bunshi, bunbo);
        }
	}

	/// <summary>
	/// Pairs the Keigen8 and Hyoujun10 parts of one kind of amount, and derives each part with its
	/// own divisor.
	/// </summary>
	[ComVisible(true)]
	public struct TokureiOutputZeiritsubetsuKingaku
	{
		public TokureiOutputKingaku Keigen8;
		public TokureiOutputKingaku Hyoujun10;

        public void Clear()
        {
            Keigen8.Clear();
            Hyoujun10.Clear();
        }

        public void CalculateZeinukiAndZei()
        {
            // Keigen8 uses divisor 108 with numerator 100 for the net amount and 6.24 for tax;
            // Hyoujun10 uses 110 with 100 and 7.8.
            Keigen8.CalculateZeinuki((decimal)100, (decimal)108);
            Keigen8.CalculateZei((decimal)6.24, (decimal)108);
            Hyoujun10.CalculateZeinuki((decimal)100, (decimal)110);
            Hyoujun10.CalculateZei((decimal)7.8, (decimal)110);
        }
	}

	/// <summary>
	/// Holds the Uriage and UriageHenkan amounts of one Jigyo entry, each split into its two rate
	/// parts.
	/// </summary>
	[ComVisible(true)]
	public struct TokureiOutputJigyobunruiKingaku
	{
		public TokureiOutputZeiritsubetsuKingaku Uriage;
		public TokureiOutputZeiritsubetsuKingaku UriageHenkan;

        public void Clear()
        {
            Uriage.Clear();
            UriageHenkan.Clear();
        }

        public void CalculateZeinukiAndZei()
        {
            Uriage.CalculateZeinukiAndZei();
            UriageHenkan.CalculateZeinukiAndZei();
        }
	}

	/// <summary>
	/// Output of the Kani path: amounts per Jigyo entry, their total in JigyoGoukei, and Kashidaore
	/// and KashidaoreKaisyu, which are kept only as overall totals.
	/// </summary>
	[ComVisible(true)]
	public struct TokureiOutputKani
	{
		/// <summary>
		/// Over COM the marshaler supplies six entries. Clear and Calculate read Jigyo.Length, so a
		/// .NET caller must allocate the array before calling either.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public TokureiOutputJigyobunruiKingaku[] Jigyo;

		public TokureiOutputJigyobunruiKingaku JigyoGoukei;
        public TokureiOutputZeiritsubetsuKingaku Kashidaore;
        public TokureiOutputZeiritsubetsuKingaku KashidaoreKaisyu;
		
        /// <summary>
        /// The order of steps matters. Every column and the Kanou amounts must be added before
        /// CalculateJigyouGoukei sums ZeikomiRaw, and that sum must exist before
        /// CalculateZeinukiAndZei derives the truncated figures. The loop covers as many columns as
        /// the input holds, three when marshaled.
        /// </summary>
        public void Calculate(ref TokureiKaniInputParam tokureiKaniInput)
		{
            for (int i = 0; i < tokureiKaniInput.KonnanColumn.Length; i++)
            {
                AddKonnnanColumnKani(ref tokureiKaniInput.KonnanColumn[i]);
            }

            AddKanouKani(ref tokureiKaniInput.KanouKeigen8, ref tokureiKaniInput.KanouHyoujun10);
            CalculateJigyouGoukei();
            CalculateZeinukiAndZei();
        }

        private void AddKonnnanColumnKani(ref TokureiKaniInputParamKonnanColumn konnancol)
        {
            // A column with JigyoBunrui 0 adds nothing. Otherwise the column goes to entry
            // JigyoBunrui − 1, so only 1 to 6 are valid and any other value throws
            // IndexOutOfRangeException.
            if (konnancol.JigyoBunrui == 0)
            {
                return;
            }

            // The ratio is the Keigen8 share, from 0 to 1; with IsWariaiKeisanKonnan set it is 0.5
            // whatever the fraction says.
            decimal wariai = CalcTokureiForFuhyo.CalculateKeigenWariai(konnancol.KeigenWariaiBunshi, konnancol.KeigenWariaiBunbo, konnancol.IsWariaiKeisanKonnan);

            decimal uriageKeigen8 = konnancol.KonnanZeikomiUriage * wariai;
            decimal uriageHenkanKeigen8 = konnancol.KonnanZeikomiUriageHenkan * wariai;
            decimal kashidaoreKeigen8 = konnancol.KonnanZeikomiKashidaore * wariai;
            decimal kashidaoreKaisyuKeigen8 = konnancol.KonnanZeikomiKashidaoreKaisyu * wariai;

            // Hyoujun10 takes the input minus the Keigen8 share rather than a product of its own,
            // so the two parts add back exactly to the input; 1000 at ratio 0.25 gives 250 and
            // 750. Neither share is truncated here.
            decimal uriageHyoujun10 = konnancol.KonnanZeikomiUriage - uriageKeigen8;
            decimal uriageHenkanHyoujun10 = konnancol.KonnanZeikomiUriageHenkan - uriageHenkanKeigen8;
            decimal kashidaoreHyoujun10 = konnancol.KonnanZeikomiKashidaore - kashidaoreKeigen8;
            decimal kashidaoreKaisyuHyoujun10 = konnancol.KonnanZeikomiKashidaoreKaisyu - kashidaoreKaisyuKeigen8;

            // Uriage and UriageHenkan go to the chosen Jigyo entry, while Kashidaore and
            // KashidaoreKaisyu from every column go to one shared total.
            Jigyo[konnancol.JigyoBunrui - 1].Uriage.Keigen8.ZeikomiRaw += uriageKeigen8;
            Jigyo[konnancol.JigyoBunrui - 1].UriageHenkan.Keigen8.ZeikomiRaw += uriageHenkanKeigen8;
            Kashidaore.Keigen8.ZeikomiRaw += kashidaoreKeigen8;
            KashidaoreKaisyu.Keigen8.ZeikomiRaw += kashidaoreKaisyuKeigen8;

            Jigyo[konnancol.JigyoBunrui - 1].Uriage.Hyoujun10.ZeikomiRaw += uriageHyoujun10;
            Jigyo[konnancol.JigyoBunrui - 1].UriageHenkan.Hyoujun10.ZeikomiRaw += uriageHenkanHyoujun10;
            Kashidaore.Hyoujun10.ZeikomiRaw += kashidaoreHyoujun10;
            KashidaoreKaisyu.Hyoujun10.ZeikomiRaw += kashidaoreKaisyuHyoujun10;
        }

        /// <summary>
        /// Adds amounts the caller has already split; entry i of each input Jigyo array goes into
        /// output entry i, so both input arrays need at least as many entries as the output.
        /// </summary>
        private void AddKanouKani(ref TokureiKaniInputParamKanou kanouKeigen8, ref TokureiKaniInputParamKanou kanouHyoujun10)
        {
            for (int i = 0; i < Jigyo.Length; i++)
            {
                Jigyo[i].Uriage.Keigen8.ZeikomiRaw += kanouKeigen8.Jigyo[i].ZeikomiUriage;
                Jigyo[i].UriageHenkan.Keigen8.ZeikomiRaw += kanouKeigen8.Jigyo[i].ZeikomiUriageHenkan;

                Jigyo[i].Uriage.Hyoujun10.ZeikomiRaw += kanouHyoujun10.Jigyo[i].ZeikomiUriage;
                Jigyo[i].UriageHenkan.Hyoujun10.ZeikomiRaw += kanouHyoujun10.Jigyo[i].ZeikomiUriageHenkan;
            }
            Kashidaore.Keigen8.ZeikomiRaw += kanouKeigen8.ZeikomiKashidaore;
            KashidaoreKaisyu.Keigen8.ZeikomiRaw += kanouKeigen8.ZeikomiKashidaoreKaisyu;

            Kashidaore.Hyoujun10.ZeikomiRaw += kanouHyoujun10.ZeikomiKashidaore;
            KashidaoreKaisyu.Hyoujun10.ZeikomiRaw += kanouHyoujun10.ZeikomiKashidaoreKaisyu;
        }

        /// <summary>
        /// JigyoGoukei is cleared first so that a repeated call does not double it. Its truncated
        /// figures are later derived from this raw sum, so they can differ from the sum of the
        /// entries' own figures: two Hyoujun10 entries of 1 each get Zeinuki 0, but their total of
        /// 2 gets 1.
        /// </summary>
        private void CalculateJigyouGoukei()
        {
            JigyoGoukei.Clear();

            for (int i = 0; i < Jigyo.Length; i++)
            {
                JigyoGoukei.Uriage.Keigen8.ZeikomiRaw += Jigyo[i].Uriage.Keigen8.ZeikomiRaw;
                JigyoGoukei.UriageHenkan.Keigen8.ZeikomiRaw += Jigyo[i].UriageHenkan.Keigen8.ZeikomiRaw;

                JigyoGoukei.Uriage.Hyoujun10.ZeikomiRaw += Jigyo[i].Uriage.Hyoujun10.ZeikomiRaw;
                JigyoGoukei.UriageHenkan.Hyoujun10.ZeikomiRaw += Jigyo[i].UriageHenkan.Hyoujun10.ZeikomiRaw;
            }
        }

        /// <summary>
        /// Every ZeikomiRaw, including JigyoGoukei's, must be final here, because each derived
        /// field is written once from it.
        /// </summary>
        private void CalculateZeinukiAndZei()
        {
            for (int i = 0; i < Jigyo.Length; i++)
            {
                Jigyo[i].CalculateZeinukiAndZei();
            }

            JigyoGoukei.CalculateZeinukiAndZei();

            Kashidaore.CalculateZeinukiAndZei();
            KashidaoreKaisyu.CalculateZeinukiAndZei();
        }

		/// <summary>
		/// Clears each Jigyo entry and all three totals; CalcDecimal calls this before Calculate.
		/// </summary>
		public void Clear()
		{
            for (int i = 0; i < Jigyo.Length; i++)
            {
                Jigyo[i].Clear();
            }

            JigyoGoukei.Clear();
            Kashidaore.Clear();
            KashidaoreKaisyu.Clear();
		}
	}

	/// <summary>
	/// Output of the Gensoku path: the same four kinds of amount as Kani, but as single totals with
	/// no Jigyo breakdown.
	/// </summary>
	[ComVisible(true)]
	public struct TokureiOutputGensoku
	{
		public TokureiOutputZeiritsubetsuKingaku Uriage;
        public TokureiOutputZeiritsubetsuKingaku UriageHenkan;
		public TokureiOutputZeiritsubetsuKingaku Kashidaore;
		public TokureiOutputZeiritsubetsuKingaku KashidaoreKaisyu;

        /// <summary>
        /// Both public overloads hand their fields to the private Calculate; the two inputs differ
        /// only in column count, three here and two in the other when marshaled.
        /// </summary>
        public void Calculate(ref TokureiGensokuInputParamKeigenuriagewariai tokureiGensokuInput)
        {
            Calculate(ref tokureiGensokuInput.KonnanColumn, ref tokureiGensokuInput.KanouKeigen8, ref tokureiGensokuInput.KanouHyoujun10);
        }

        public void Calculate(ref TokureiGensokuInputParamKouritoukeigenshiirewariai tokureiGensokuInput)
        {
            Calculate(ref tokureiGensokuInput.KonnanColumn, ref tokureiGensokuInput.KanouKeigen8, ref tokureiGensokuInput.KanouHyoujun10);
        }

        /// <summary>
        /// Unlike the Kani path there is no JigyoBunrui to skip on, so every column is added; an
        /// all-zero column adds zero.
        /// </summary>
        private void Calculate(ref TokureiGensokuInputParamKonnanColumn[] konnanColumn, ref TokureiGensokuInputParamKanou kanouKeigen8, ref TokureiGensokuInputParamKanou kanouHyoujun10)
        {
            for (int i = 0; i < konnanColumn.Length; i++)
            {
                AddKonnnanColumnGensoku(ref konnanColumn[i]);
            }

            AddKanouGensoku(ref kanouKeigen8, ref kanouHyoujun10);
            CalculateZeinukiAndZei();
        }

        /// <summary>
        /// Same split as AddKonnnanColumnKani: Keigen8 gets amount×ratio and Hyoujun10 gets the
        /// remainder, both untruncated.
        /// </summary>
        private void AddKonnnanColumnGensoku(ref TokureiGensokuInputParamKonnanColumn konnancol)
        {
            decimal wariai = CalcTokureiForFuhyo.CalculateKeigenWariai(konnancol.KeigenWariaiBunshi, konnancol.KeigenWariaiBunbo, konnancol.IsWariaiKeisanKonnan);

            decimal uriageKeigen8 = konnancol.KonnanZeikomiUriage * wariai;
            decimal uriageHenkanKeigen8 = konnancol.KonnanZeikomiUriageHenkan * wariai;
            decimal kashidaoreKeigen8 = konnancol.KonnanZeikomiKashidaore * wariai;
            decimal kashidaoreKaisyuKeigen8 = konnancol.KonnanZeikomiKashidaoreKaisyu * wariai;

            decimal uriageHyoujun10 = konnancol.KonnanZeikomiUriage - uriageKeigen8;
            decimal uriageHenkanHyoujun10 = konnancol.KonnanZeikomiUriageHenkan - uriageHenkanKeigen8;
            decimal kashidaoreHyoujun10 = konnancol.KonnanZeikomiKashidaore - kashidaoreKeigen8;
            decimal kashidaoreKaisyuHyoujun10 = konnancol.KonnanZeikomiKashidaoreKaisyu - kashidaoreKaisyuKeigen8;

            Uriage.Keigen8.ZeikomiRaw += uriageKeigen8;
            UriageHenkan.Keigen8.ZeikomiRaw += uriageHenkanKeigen8;
            Kashidaore.Keigen8.ZeikomiRaw += kashidaoreKeigen8;
            KashidaoreKaisyu.Keigen8.ZeikomiRaw += kashidaoreKaisyuKeigen8;

            Uriage.Hyoujun10.ZeikomiRaw += uriageHyoujun10;
            UriageHenkan.Hyoujun10.ZeikomiRaw += uriageHenkanHyoujun10;
            Kashidaore.Hyoujun10.ZeikomiRaw += kashidaoreHyoujun10;
            KashidaoreKaisyu.Hyoujun10.ZeikomiRaw += kashidaoreKaisyuHyoujun10;
        }

        private void AddKanouGensoku(ref TokureiGensokuInputParamKanou kanouKeigen8, ref TokureiGensokuInputParamKanou kanouHyoujun10)
        {
            Uriage.Keigen8.ZeikomiRaw += kanouKeigen8.ZeikomiUriage;
            UriageHenkan.Keigen8.ZeikomiRaw += kanouKeigen8.ZeikomiUriageHenkan;
            Kashidaore.Keigen8.ZeikomiRaw += kanouKeigen8.ZeikomiKashidaore;
            KashidaoreKaisyu.Keigen8.ZeikomiRaw += kanouKeigen8.ZeikomiKashidaoreKaisyu;

            Uriage.Hyoujun10.ZeikomiRaw += kanouHyoujun10.ZeikomiUriage;
            UriageHenkan.Hyoujun10.ZeikomiRaw += kanouHyoujun10.ZeikomiUriageHenkan;
            Kashidaore.Hyoujun10.ZeikomiRaw += kanouHyoujun10.ZeikomiKashidaore;
            KashidaoreKaisyu.Hyoujun10.ZeikomiRaw += kanouHyoujun10.ZeikomiKashidaoreKaisyu;
        }

        /// <summary>
        /// Public, but it derives only from whatever the ZeikomiRaw fields already hold; Calculate
        /// calls it last.
        /// </summary>
        public void CalculateZeinukiAndZei()
        {
            Uriage.CalculateZeinukiAndZei();
            UriageHenkan.CalculateZeinukiAndZei();
            Kashidaore.CalculateZeinukiAndZei();
            KashidaoreKaisyu.CalculateZeinukiAndZei();
        }

        public void Clear()
        {
            Uriage.Clear();
            UriageHenkan.Clear();
            Kashidaore.Clear();
            KashidaoreKaisyu.Clear();
        }
	}

    class CalcTokureiForFuhyo
    {
        /// <summary>
        /// Returns the Keigen8 share. The checks run in order, so the flag wins over the fraction,
        /// and a non-positive numerator wins over a non-positive denominator: 0 over 0 gives 0, 5
        /// over 0 gives 1, and 5 over 4 gives 1.
        /// </summary>
        public static decimal CalculateKeigenWariai(decimal wariaiBunshi, decimal wariaiBunbo, bool isWariaiKeisanKonnan)
        {
            if (isWariaiKeisanKonnan)
            {
                return (decimal)0.5;
            }

            if (wariaiBunshi <= 0)
            {
                return 0;
            }
            if (wariaiBunbo <= 0)
            {
                return 1;
            }
            if (wariaiBunshi > wariaiBunbo)
            {
                return 1;
            }

            // Only a fraction from 0 to 1 with a positive denominator reaches the division; 1 over
            // 3 comes out with 28 places and is cut to 25.
            return CalcDecimal.RoundFloorForDivide(wariaiBunshi / wariaiBunbo);
        }
    }

	/// <summary>
	/// Kani input: up to three ratio-split columns, each naming its Jigyo entry, plus two sets of
	/// amounts the caller has already split, one per rate part.
	/// </summary>
	[ComVisible(true)]
	public struct TokureiKaniInputParam
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public TokureiKaniInputParamKonnanColumn[] KonnanColumn;

		public TokureiKaniInputParamKanou KanouKeigen8;
        public TokureiKaniInputParamKanou KanouHyoujun10;
	}

	[ComVisible(true)]
	public struct TokureiKaniInputParamKonnanColumn
	{
        /// <summary>
        /// 0 marks an unused column; 1 to 6 select the output Jigyo entry.
        /// </summary>
        public int JigyoBunrui;

        /// <summary>
        /// When true, the split uses 0.5 and the two ratio fields are ignored.
        /// </summary>
        public bool IsWariaiKeisanKonnan;

        [MarshalAs(UnmanagedType.Currency)]
        public decimal KonnanZeikomiUriage;
		
        [MarshalAs(UnmanagedType.Currency)]
        public decimal KonnanZeikomiUriageHenkan;
		
        [MarshalAs(UnmanagedType.Currency)]
        public decimal KonnanZeikomiKashidaore;
		
        [MarshalAs(UnmanagedType.Currency)]
        public decimal KonnanZeikomiKashidaoreKaisyu;
		
        /// <summary>
        /// Numerator and denominator of the Keigen8 share; CalculateKeigenWariai decides what zero,
        /// negative or greater-than-one fractions yield.
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public decimal KeigenWariaiBunshi;
		
        [MarshalAs(UnmanagedType.Currency)]
        public decimal KeigenWariaiBunbo;
	}

	/// <summary>
	/// Amounts the caller has already given to one rate part; its Jigyo entry i adds to output
	/// Jigyo entry i.
	/// </summary>
	[ComVisible(true)]
	public struct TokureiKaniInputParamKanou
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public TokureiKaniInputParamKanouJigyoKingaku[] Jigyo;
		
        [MarshalAs(UnmanagedType.Currency)]
        public decimal ZeikomiKashidaore;

        [MarshalAs(UnmanagedType.Currency)]
        public decimal ZeikomiKashidaoreKaisyu;
	}

	[ComVisible(true)]
	public struct TokureiKaniInputParamKanouJigyoKingaku
	{
		[MarshalAs(UnmanagedType.Currency)]
		public decimal ZeikomiUriage;

		[MarshalAs(UnmanagedType.Currency)]
		public decimal ZeikomiUriageHenkan;
	}

	[ComVisible(true)]
	public struct TokureiGensokuInputParamKeigenuriagewariai
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public TokureiGensokuInputParamKonnanColumn[] KonnanColumn;

		public TokureiGensokuInputParamKanou KanouKeigen8;
		public TokureiGensokuInputParamKanou KanouHyoujun10;
	}

	[ComVisible(true)]
	public struct TokureiGensokuInputParamKouritoukeigenshiirewariai
	{
		/// <summary>
		/// Two columns instead of three; otherwise handled exactly like
		/// TokureiGensokuInputParamKeigenuriagewariai.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public TokureiGensokuInputParamKonnanColumn[] KonnanColumn;

		public TokureiGensokuInputParamKanou KanouKeigen8;
		public TokureiGensokuInputParamKanou KanouHyoujun10;
	}

    /// <summary>
    /// Same as the Kani column but without JigyoBunrui, since the Gensoku output has no Jigyo
    /// breakdown.
    /// </summary>
    [ComVisible(true)]
    public struct TokureiGensokuInputParamKonnanColumn
    {
        public bool IsWariaiKeisanKonnan;

        [MarshalAs(UnmanagedType.Currency)]
        public decimal KonnanZeikomiUriage;

        [MarshalAs(UnmanagedType.Currency)]
        public decimal KonnanZeikomiUriageHenkan;

        [MarshalAs(UnmanagedType.Currency)]
        public decimal KonnanZeikomiKashidaore;

        [MarshalAs(UnmanagedType.Currency)]
        public decimal KonnanZeikomiKashidaoreKaisyu;

        [MarshalAs(UnmanagedType.Currency)]
        public decimal KeigenWariaiBunshi;

        [MarshalAs(UnmanagedType.Currency)]
        public decimal KeigenWariaiBunbo;
    }

    /// <summary>
    /// One rate part's already split totals, added as they are to the matching output part.
    /// </summary>
    [ComVisible(true)]
    public struct TokureiGensokuInputParamKanou
    {
        [MarshalAs(UnmanagedType.Currency)]
        public decimal ZeikomiUriage;

        [MarshalAs(UnmanagedType.Currency)]
        public decimal ZeikomiUriageHenkan;

        [MarshalAs(UnmanagedType.Currency)]
        public decimal ZeikomiKashidaore;

        [MarshalAs(UnmanagedType.Currency)]
        public decimal ZeikomiKashidaoreKaisyu;
    }
}
