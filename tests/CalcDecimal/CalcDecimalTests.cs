/*
 * Checks CalcDecimal's truncating arithmetic on worked amounts, then its schedule calculations.
 * These split each column's tax-included amount by its numerator/denominator ratio between the
 * Keigen8 and Hyoujun10 outputs, add known amounts, and derive Zeinuki and Zei from the split.
 * Expected values follow from intermediate ratios cut to 25 places and results truncated toward
 * zero.
 */
using Evnevo.CalcDecimalDotNet;
using Xunit;

namespace Evnevo.Tests.CalcDecimal
{
    public class CalcDecimalTests
    {
        /// <summary>
        /// xunit builds a new test class instance for each test, so this field carries no state
        /// from one test to another.
        /// </summary>
        readonly Evnevo.CalcDecimalDotNet.CalcDecimal calc = new Evnevo.CalcDecimalDotNet.CalcDecimal();

        [Fact]
        public void ArithmeticTruncatesTowardZero()
        {
            // 1000 × (100/108): the ratio 0.925925… is cut, the product 925.9… truncated.
            Assert.Equal(925m, calc.AkakeruKakkoBwaruCKaakotojiWithRoundDown(1000, 100, 108));
            // 10800 × 6.24 / 108 = 624 exactly; 1000 × 100 / 108 = 925.9… → 925.
            Assert.Equal(624m, calc.AkakeruBwaruCWithRoundDown(10800, 6.24m, 108));
            // -925.9… becomes -925 because truncation goes toward zero, where a floor would give
            // -926.
            Assert.Equal(-925m, calc.AkakeruBwaruCWithRoundDown(-1000, 100, 108));
            // A zero factor gives 0 without reading the divisor.
            Assert.Equal(0m, calc.AkakeruKakkoBwaruCKaakotojiWithRoundDown(0, 1, 0));
            // 1000 × 1/4 × 100/108 = 231.48… → 231; (1000 − 250) × 100/108 = 694.4… → 694.
            Assert.Equal(231m, calc.ExTokureiCalcKeigen(1000, 1, 4, 100, 108));
            Assert.Equal(694m, calc.ExTokureiCalc(1000, 1, 4, 100, 108));
            // With no reduced part the whole amount goes into the second factor.
            Assert.Equal(925m, calc.ExTokureiCalc(1000, 0, 4, 100, 108));
            // 1/3 has 28 places: cut to 25.
            Assert.Equal(0.3333333333333333333333333m, Evnevo.CalcDecimalDotNet.CalcDecimal.RoundFloorForDivide(1m / 3m));
        }

        [Fact]
        public void SimplifiedScheduleSplitsMixedColumnsIntoTheirClass()
        {
            // The Jigyo arrays have six slots, and a column's JigyoBunrui n lands in slot n − 1,
            // so class 2 fills Jigyo[1] and class 3 fills Jigyo[2].
            var input = new TokureiKaniInputParam
            {
                KonnanColumn = new TokureiKaniInputParamKonnanColumn[3],
                KanouKeigen8 = new TokureiKaniInputParamKanou { Jigyo = new TokureiKaniInputParamKanouJigyoKingaku[6] },
                KanouHyoujun10 = new TokureiKaniInputParamKanou { Jigyo = new TokureiKaniInputParamKanouJigyoKingaku[6] },
            };
            // 10800 with a 30/120 ratio into class 2; a column marked "hard" uses 0.5; class 0 is unused.
            input.KonnanColumn[0] = new TokureiKaniInputParamKonnanColumn
            { JigyoBunrui = 2, KonnanZeikomiUriage = 10800, KonnanZeikomiKashidaore = 1000, KeigenWariaiBunshi = 30, KeigenWariaiBunbo = 120 };
            // This column's 1/100 ratio is ignored because it is marked hard.
            input.KonnanColumn[1] = new TokureiKaniInputParamKonnanColumn
            { JigyoBunrui = 3, KonnanZeikomiUriage = 2001, IsWariaiKeisanKonnan = true, KeigenWariaiBunshi = 1, KeigenWariaiBunbo = 100 };
            input.KonnanColumn[2] = new TokureiKaniInputParamKonnanColumn { JigyoBunrui = 0, KonnanZeikomiUriage = 99999 };
            // This is the known amount for class 2, added to that class's Hyoujun10 side.
            input.KanouHyoujun10.Jigyo[1].ZeikomiUriage = 11000;
            var output = new TokureiOutputKani { Jigyo = new TokureiOutputJigyobunruiKingaku[6] };
            output.Jigyo[0].Uriage.Keigen8.ZeikomiRaw = 5; // a caller's earlier value is cleared

            calc.CalcTokureiForFuhyoKani(ref input, ref output);

            var c2 = output.Jigyo[1].Uriage;
            // 10800 × 30/120 = 2700 goes to Keigen8, and the remaining 8100 goes to Hyoujun10.
            Assert.Equal(2700m, c2.Keigen8.Zeikomi);
            Assert.Equal(2500m, c2.Keigen8.Zeinuki);       // 2700 × 100/108
            Assert.Equal(155m, c2.Keigen8.Zei);            // 2700 × (6.24/108) = 155.99… → 155
            Assert.Equal(156m, c2.Keigen8.ZeiWariaiJojinai); // 2700 × 6.24 / 108 = 156
            Assert.Equal(19100m, c2.Hyoujun10.Zeikomi);    // 8100 + 11000
            Assert.Equal(17363m, c2.Hyoujun10.Zeinuki);    // 19100 × 100/110 = 17363.6…
            Assert.Equal(1354m, c2.Hyoujun10.Zei);         // 19100 × 7.8/110 = 1354.36…
            // 2001 × 0.5 = 1000.5: the tax-included amount is truncated, the tax is worked from 1000.5.
            Assert.Equal(1000m, output.Jigyo[2].Uriage.Keigen8.Zeikomi);
            Assert.Equal(926m, output.Jigyo[2].Uriage.Keigen8.Zeinuki); // 1000.5 × 100/108 = 926.3…
            Assert.Equal(0m, output.Jigyo[0].Uriage.Keigen8.ZeikomiRaw);
            // The total adds the untruncated amounts, 2700 + 1000.5 = 3700.5; the class 0 column's
            // 99999 is not counted.
            Assert.Equal(3700.5m, output.JigyoGoukei.Uriage.Keigen8.ZeikomiRaw);
            // The first column's KonnanZeikomiKashidaore of 1000 is split by its 30/120 ratio into
            // 250 and 750.
            Assert.Equal(250m, output.Kashidaore.Keigen8.Zeikomi);
            Assert.Equal(750m, output.Kashidaore.Hyoujun10.Zeikomi);
        }

        [Fact]
        public void GeneralMethodCapsTheRatioAndAddsKnownAmounts()
        {
            var uriage = new TokureiGensokuInputParamKeigenuriagewariai
            {
                KonnanColumn = new[]
                {
                    new TokureiGensokuInputParamKonnanColumn { KonnanZeikomiUriage = 10800, KeigenWariaiBunshi = 30, KeigenWariaiBunbo = 120 },
                    // numerator above denominator: all at 8%
                    new TokureiGensokuInputParamKonnanColumn { KonnanZeikomiUriage = 1080, KeigenWariaiBunshi = 5, KeigenWariaiBunbo = 2 },
                    // zero denominator with a positive numerator: all at 8%
                    new TokureiGensokuInputParamKonnanColumn { KonnanZeikomiUriageHenkan = 108, KeigenWariaiBunshi = 1, KeigenWariaiBunbo = 0 },
                },
                KanouHyoujun10 = new TokureiGensokuInputParamKanou { ZeikomiUriage = 1100 },
            };
            var output = new TokureiOutputGensoku();
            calc.CalcTokureiForFuhyoGensokuKeigenuriagewariai(ref uriage, ref output);
            // The first column gives 2700 and the second gives all of its 1080, for 3780; then
            // 3780 × 100/108 = 3500.
            Assert.Equal(3780m, output.Uriage.Keigen8.Zeikomi);
            Assert.Equal(3500m, output.Uriage.Keigen8.Zeinuki);
            // The 8100 left from the first column plus the known 1100 gives 9200, and 9200 ×
            // 100/110 = 8363.6… → 8363.
            Assert.Equal(9200m, output.Uriage.Hyoujun10.Zeikomi);
            Assert.Equal(8363m, output.Uriage.Hyoujun10.Zeinuki);
            // Only the third column has a Henkan amount: 108 × 100/108 = 100.
            Assert.Equal(100m, output.UriageHenkan.Keigen8.Zeinuki);

            // Two columns; a zero numerator puts nothing at 8%, and the output starts from zero again.
            var shiire = new TokureiGensokuInputParamKouritoukeigenshiirewariai
            {
                KonnanColumn = new[]
                {
                    new TokureiGensokuInputParamKonnanColumn { KonnanZeikomiUriage = 11000, KeigenWariaiBunshi = 0, KeigenWariaiBunbo = 0 },
                    new TokureiGensokuInputParamKonnanColumn { KonnanZeikomiUriage = 3000, KeigenWariaiBunshi = 1, KeigenWariaiBunbo = 3 },
                },
            };
            calc.CalcTokureiForFuhyoGensokuKeigenshiirewariai(ref shiire, ref output);
            // 3000 × 0.333…(25 places) = 999.99…: included amount truncated to 999.
            Assert.Equal(999m, output.Uriage.Keigen8.Zeikomi);
            Assert.Equal(925m, output.Uriage.Keigen8.Zeinuki);
            // 11000 from the zero-numerator column plus 3000 − 999.99… = 2000.00…01 truncates to
            // 13000, not 13001, so the remainder is taken from the untruncated Keigen8 part.
            Assert.Equal(13000m, output.Uriage.Hyoujun10.Zeikomi);
            Assert.Equal(0m, output.UriageHenkan.Keigen8.Zeikomi);
        }
    }
}
