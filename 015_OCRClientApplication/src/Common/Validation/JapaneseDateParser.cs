/*
 * Turns era-style dates such as "R5.3.1", "H31/4" or "S64" into a DateTime. It accepts only an era
 * letter R, H or S, an optional dot, the era year, and an optional month and day joined by "." or
 * "/". A missing month or day is filled with the first day of that period inside the era's range,
 * while a full date must itself lie in that range; any failure returns false.
 */
using System;
using System.Text.RegularExpressions;

namespace OCRClient.Application.Common.Validation
{
    public static class JapaneseDateParser
    {
        // ===============================
        // インスタンスは作らない（Utility判定）
        // ===============================
        private static readonly Regex WarekiRegex =
            new Regex(
                @"^(R|H|S)\.?(\d+)([./](\d+))?([./](\d+))?$");

        public static bool TryParse(string text, out DateTime date)
        {
            date = default;

            if (string.IsNullOrWhiteSpace(text))
                return false;

            var match = WarekiRegex.Match(text.Trim());
            if (!match.Success)
                return false;

            var era = match.Groups[1].Value;
            if (!int.TryParse(match.Groups[2].Value, out int eraYear))
                return false;

            bool hasMonth = match.Groups[4].Success;
            int month = 1;
            if (hasMonth && !int.TryParse(match.Groups[4].Value, out month))
                return false;

            bool hasDay = match.Groups[6].Success;
            int day = 1;
            if (hasDay && !int.TryParse(match.Groups[6].Value, out day))
                return false;

            // R5 gives 2018 + 5 = 2023, and H31 gives 1988 + 31 = 2019.
            int baseYear = era switch
            {
                "R" => 2018,
                "H" => 1988,
                "S" => 1925,
                _ => 0
            };

            try
            {
                int year = baseYear + eraYear;

                // ===============================
                // 年だけ
                // 1月1日から順に探索
                // 存在しない元号なら、翌日へ進める
                // ===============================
                if (!hasMonth)
                {
                    // R1 is 2019, whose days through 30 April fail the R range, so the scan
                    // returns 1 May 2019; R0 is 2018 and finds no day.
                    var startDay = new DateTime(year, 1, 1);
                    var endDay = new DateTime(year, 12, 31);

                    for (var d = startDay; d <= endDay; d = d.AddDays(1))
                    {
                        if (!IsValidEraDate(era, d))
                            continue;

                        date = d;
                        return true;
                    }

                    return false;
                }

                // ===============================
                // 日まで指定あり
                // 1日ズレ補正はしない
                // 厳密判定のみ
                // ===============================
                if (hasDay)
                {
                    // An impossible day such as R5.2.30 makes this constructor throw, and the
                    // catch returns false; H31.5.1 builds a real date outside H, so false comes
                    // back with that date still in the out value.
                    date = new DateTime(year, month, day);

                    return IsValidEraDate(era, date);
                }

                // ===============================
                // 年月のみ
                // 月の1日から順に探索
                // 元号の範囲外の日は飛ばす
                // ===============================
                var firstDay = new DateTime(year, month, 1);
                // Gives the last day of the month, so February 2024 ends on the 29th; H31.4
                // returns 1 April 2019, while R1.4 returns false.
                var lastDay = firstDay.AddMonths(1).AddDays(-1);

                for (var d = firstDay; d <= lastDay; d = d.AddDays(1))
                {
                    if (!IsValidEraDate(era, d))
                        continue;

                    date = d;
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        // ===============================
        // 書式が正しく元号範囲内かどうか
        // 存在しない日付は弾く（AI調整用）
        // ===============================
        private static bool IsValidEraDate(string era, DateTime date)
        {
            // Both bounds are inclusive, and R has no upper bound.
            return era switch
            {
                "S" => date >= new DateTime(1926, 12, 25) &&
                       date <= new DateTime(1989, 1, 7),

                "H" => date >= new DateTime(1989, 1, 8) &&
                       date <= new DateTime(2019, 4, 30),

                "R" => date >= new DateTime(2019, 5, 1),

                _ => false
            };
        }
    }
}
