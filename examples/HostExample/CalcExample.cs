// CalcDecimal as the host creates and calls it:
//   HostExample calc <mixed sales incl. tax> <ratio numerator> <ratio denominator> [class 1-6]
// The mixed amount is split by the reduced-rate ratio, in the simplified schedule (into the given
// business class) and in both general-method schedules.
using System;
using System.Globalization;
using Evnevo.CalcDecimalDotNet;

namespace HostExample
{
    static class CalcExample
    {
        /// <summary>
        /// Returns 2 for too few arguments and 0 once everything has printed; a malformed number
        /// makes decimal.Parse or int.Parse throw, and nothing here catches it.
        /// </summary>
        public static int Run(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: HostExample calc <amount> <numerator> <denominator> [class 1-6]");
                return 2;
            }
            // InvariantCulture makes the decimal point a period whatever the machine's culture, so
            // "1.5" always means one and a half.
            decimal amount = decimal.Parse(args[0], CultureInfo.InvariantCulture);
            decimal bunshi = decimal.Parse(args[1], CultureInfo.InvariantCulture);
            decimal bunbo = decimal.Parse(args[2], CultureInfo.InvariantCulture);
            // The class defaults to 1 and must be 1 to 6, because it becomes the index jigyo - 1
            // into the six-element output array read further down.
            int jigyo = args.Length > 3 ? int.Parse(args[3]) : 1;
            var calc = new CalcDecimal();

            // Both calls take the same three values; the labels show where each applies the
            // division, before or after multiplying by A.
            Console.WriteLine($"A*(B/C) = {calc.AkakeruKakkoBwaruCKaakotojiWithRoundDown(amount, bunshi, bunbo)}");
            Console.WriteLine($"A*B/C   = {calc.AkakeruBwaruCWithRoundDown(amount, bunshi, bunbo)}");
            // 100/108 and 100/110 are passed as numerator and denominator. By the label's formula,
            // 10800 with ratio 1/2 gives 5400 × 100/108 = 5000.
            Console.WriteLine($"A*(B/C)*(100/108)     = {calc.ExTokureiCalcKeigen(amount, bunshi, bunbo, 100, 108)}");
            Console.WriteLine($"(A-A*(B/C))*(100/110) = {calc.ExTokureiCalc(amount, bunshi, bunbo, 100, 110)}");

            // The arrays inside the input are allocated here at their sizes: three columns and six
            // class slots per rate. Only column 0 is filled below.
            var kani = new TokureiKaniInputParam
            {
                KonnanColumn = new TokureiKaniInputParamKonnanColumn[3],
                KanouKeigen8 = new TokureiKaniInputParamKanou { Jigyo = new TokureiKaniInputParamKanouJigyoKingaku[6] },
                KanouHyoujun10 = new TokureiKaniInputParamKanou { Jigyo = new TokureiKaniInputParamKanouJigyoKingaku[6] },
            };
            kani.KonnanColumn[0] = new TokureiKaniInputParamKonnanColumn
            {
                JigyoBunrui = jigyo, KonnanZeikomiUriage = amount, KeigenWariaiBunshi = bunshi, KeigenWariaiBunbo = bunbo
            };
            // The output's six class slots are allocated before the call, which fills the
            // structure through ref.
            var kaniOut = new TokureiOutputKani { Jigyo = new TokureiOutputJigyobunruiKingaku[6] };
            calc.CalcTokureiForFuhyoKani(ref kani, ref kaniOut);
            // A class number maps to slot number minus one, so class 3 prints Jigyo[2].
            Print("simplified, class " + jigyo, kaniOut.Jigyo[jigyo - 1].Uriage);
            Print("simplified, total", kaniOut.JigyoGoukei.Uriage);

            var column = new TokureiGensokuInputParamKonnanColumn
            {
                KonnanZeikomiUriage = amount, KeigenWariaiBunshi = bunshi, KeigenWariaiBunbo = bunbo
            };
            // Only the first of the three columns carries data; the other two are left at their
            // default.
            var uriage = new TokureiGensokuInputParamKeigenuriagewariai { KonnanColumn = new[] { column, default, default } };
            var gensokuOut = new TokureiOutputGensoku();
            calc.CalcTokureiForFuhyoGensokuKeigenuriagewariai(ref uriage, ref gensokuOut);
            Print("general, reduced-sales ratio", gensokuOut.Uriage);

            var shiire = new TokureiGensokuInputParamKouritoukeigenshiirewariai { KonnanColumn = new[] { column, default } };
            // gensokuOut from the previous call is passed again, so the next Print shows it as
            // this second call leaves it.
            calc.CalcTokureiForFuhyoGensokuKeigenshiirewariai(ref shiire, ref gensokuOut);
            Print("general, reduced-purchase ratio", gensokuOut.Uriage);
            return 0;
        }

        /// <summary>
        /// Prints one title line, then the tax-included, tax-excluded and tax amounts for the 8%
        /// and 10% rates.
        /// </summary>
        static void Print(string title, TokureiOutputZeiritsubetsuKingaku k)
        {
            Console.WriteLine($"{title}:");
            Console.WriteLine($"   8%: incl. {k.Keigen8.Zeikomi} excl. {k.Keigen8.Zeinuki} tax {k.Keigen8.Zei}");
            Console.WriteLine($"  10%: incl. {k.Hyoujun10.Zeikomi} excl. {k.Hyoujun10.Zeinuki} tax {k.Hyoujun10.Zei}");
        }
    }
}
