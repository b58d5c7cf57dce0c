/*
 * Parses text such as "100,500" into SrRange<int> or SrRange<decimal>, using caller-supplied
 * defaults for any bound that cannot be parsed. Only the first two separated parts are read, and a
 * single value becomes both bounds. The bounds are not reordered, so "500,100" yields a range that
 * contains nothing.
 */
using System;

namespace Evnevo.Types
{
    /// <summary>
    /// SrRangeに簡単に操作できる機能を提供します。
    /// </summary>
    public static class SrRangeHelper
    {
        /// <summary>
        /// "100,500"のような文字列を指定された範囲を参照するSrRangeオブジェクトを生成します。
        /// </summary>
        /// <param name="source">範囲を示した文字列</param>
        /// <param name="defMin">デフォルト値(string parse失敗時に採用されるMin値)</param>
        /// <param name="defMax">デフォルト値(string parse失敗時に採用されるMax値)</param>
        /// <returns></returns>
        public static SrRange<int> ParseInt32(string source, int defMin, int defMax)
        {
            // The comma is the separator in this overload.
            return ParseInt32(source, ',', defMin, defMax);
        }

        /// <summary>
        /// "100,500"のような文字列を指定された範囲を参照するSrRangeオブジェクトを生成します。
        /// 文字列に範囲が一つしか含まれていない場合は、Min/Maxに同一の値が設定されます。
        /// 最初の数値のパースに失敗した場合は、defMinを最初の数値とします。
        /// 2文字目の数値は、最初の数値のパースに失敗したかどうかに限らず、パースに失敗した場合はdefMaxを2つめの数値とします。
        /// </summary>
        /// <param name="source">範囲を示した文字列</param>
        /// <param name="separator">区切り文字(defMax=0,defMax=10 の区切り文字 =なので ',' を指定）</param>
        /// <param name="defMin">デフォルト値(string parse失敗時に採用されるMin値)</param>
        /// <param name="defMax">デフォルト値(string parse失敗時に採用されるMax値)</param>
        /// <returns>指定された範囲を参照するSrRange</returns>
        public static SrRange<int> ParseInt32(string source, char separator, int defMin, int defMax)
        {
            int min = defMin;
            int max = defMax;
            // source must not be null; Split always returns at least one element, so any non-null
            // string reaches the parsing block.
            string[] values = source.Split(separator);

            // 範囲数値がstringに存在する場合には、整数に変換
            if (values != null && values.Length > 0)
            {
                // TryParse writes 0 to its out argument on failure, which is why the default has
                // to be assigned again afterwards.
                if(!int.TryParse(values[0].Trim(), out min))
                    min = defMin;
                // With one part, the same text feeds both bounds: "300" gives 300..300 and "abc"
                // gives defMin..defMax. "100," gives 100..defMax because the second part is empty.
                if (!int.TryParse((values.Length > 1 ? values[1] : values[0]).Trim(), out max))
                    max = defMax;
            }
            return new SrRange<int>(min, max);
        }

        /// <summary>
        /// 2文字目の数値は、最初の数値のパースに失敗したかどうかに限らず、パースに失敗した場合はdefMaxを2つめの数値とします。
        /// </summary>
        /// <param name="source"></param>
        /// <param name="separator"></param>
        /// <param name="defMin"></param>
        /// <param name="defMax"></param>
        /// <returns></returns>
        public static SrRange<decimal> ParseDecimal(string source, char separator, decimal defMin, decimal defMax)
        {
            decimal min = defMin;
            decimal max = defMax;
            string[] values = source.Split(separator);

            // 範囲数値がstringに存在する場合には、数値に変換
            if (values != null && values.Length > 0)
            {
                // The rules match ParseInt32: with ';' as separator, "10;x" gives 10..defMax and
                // "x;20" gives defMin..20.
                if (!decimal.TryParse(values[0].Trim(), out min))
                    min = defMin;
                if (!decimal.TryParse((values.Length > 1 ? values[1] : values[0]).Trim(), out max))
                    max = defMax;
            }
            return new SrRange<decimal>(min, max);
        }
    }
}
