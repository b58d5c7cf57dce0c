/*
 * Validates the Genka rows of both document kinds and adds errors to the shared result, keyed by
 * section, row index and field name. Each overload skips blank rows, then checks in turn the name,
 * the acquisition era-year-month and its range, the acquisition amount, the method, the useful
 * life, the business-use ratio, whether a named method comes with a month, and that the balance
 * does not exceed the acquisition amount. The overloads differ in which fields decide a blank row
 * and which amount field must be positive. Only the Aoshin overload tests the date against a
 * pattern before parsing.
 */
using System;
using System.Linq;
using OCRClient.Application.Common.Validation;
using OCRClient.Application.DTOs;
using OCRClient.Application.Interfaces.Validation;
using System.Text.RegularExpressions;

namespace OCRClient.Application.Validators.Sections;
public class GenkaValidator : IDocumentSectionValidator
{
    /// <summary>
    /// Methods are matched exactly and without trimming. Besides the method names, the list accepts
    /// the same five dash strings as StringUtility.DashValues.
    /// </summary>
    private static readonly string[] AllowedHouhou = { "定額", "定額法", "定率", "定率法", "旧定額", "旧定額法", "旧定率", "旧定率法", "一括", "-", "―", "－", "–", "ー" };

    /// <summary>
    /// Strips every character that is not a digit or minus sign before parsing, so "1,200円" gives
    /// 1200. Null becomes an empty string and fails, as do values too large for int and text with
    /// an inner minus such as "1-2".
    /// </summary>
    public static bool TryParseIntFromFormatted(string? text, out int value)
    {
        return int.TryParse(Regex.Replace(text ?? "", @"[^\d\-]", ""), out value);
    }


    public void Validate(AoshinDocumentDto doc, FieldValidationResult result)
    {
        // A missing or empty list produces no errors; this section is optional, unlike BaseInfo.
        if (doc.Genka == null || doc.Genka.Count == 0) return;

        for (int i = 0; i < doc.Genka.Count; i++)
        {
            var row = doc.Genka[i];
            // 空行スキップ
            if (string.IsNullOrWhiteSpace(row.Name)
                && string.IsNullOrWhiteSpace(row.Amount)
                && string.IsNullOrWhiteSpace(row.ShutokuMonth)
                && string.IsNullOrWhiteSpace(row.ShutokuKin)
                && string.IsNullOrWhiteSpace(row.Houhou))
                continue;

            // Rows reaching here have at least one of the five tested fields filled, so a blank
            // name is an error.
            if (string.IsNullOrWhiteSpace(row.Name))
            {
                result.AddError("Genka", i, nameof(row.Name), "減価償却費の計算の名称等を入力してください。");
            }

            // dateIsEmpty is set true only when the text parses. While it stays false (blank,
            // off-pattern or rejected by the parser), the format error below is added.
            var dateIsEmpty = false;
            DateTime? dt = default;
            if (!string.IsNullOrWhiteSpace(row.ShutokuMonth))
            {
                // Normalization upper-cases the era letter, removes half- and full-width spaces
                // and turns slashes into dots: "r5/4" becomes "R5.4" here.
                var normalized = row.ShutokuMonth.Trim();
                // 半角・全角スペース除去
                normalized = normalized.ToUpper().Replace(" ", "").Replace("\u3000", "");
                normalized = normalized.Replace("/", ".");
                // Puts a dot after the first character if one is missing, so "R5.4" becomes
                // "R.5.4" and "R5" becomes "R.5". Input already written as "R.5" is left as is.
                if (normalized.Length >= 2 && normalized[1] != '.')
                {
                    normalized = normalized.Insert(1, ".");
                }
                // The pattern takes one era letter R, H, S or T, a one- or two-digit year and an
                // optional month. "R.5" and "R.5.4" reach the parser, while a day part such as
                // "R.5.4.1" fails here.
                if (Regex.IsMatch(normalized, @"^[RHST]\.[0-9]{1,2}(\.[0-9]{1,2})?$") && JapaneseDateParser.TryParse(normalized, out DateTime date2))
                {
                    dt = date2;
                    dateIsEmpty = true;
                    // 取得年月日のが前年以前かを判定
                    DateTime threshold = dt.Value;
                    int thresholdYear = DateTime.Today.Year;

                    var currentYearStartDate = new DateTime(thresholdYear, 1, 1);
                    // The date must fall on or after the fixed lower bound and strictly before the
                    // first day of the current year, taken from DateTime.Today. A date in the
                    // current year gets this range error instead of the format error.
                    if (!(threshold >= new DateTime(1868, 1, 1) && threshold < currentYearStartDate))
                    {
                        result.AddError("Genka", i, nameof(row.ShutokuMonth), "減価償却費の計算の取得年月は、前年以前の日付で入力してください。");
                    }
                }
            }

            if (!dateIsEmpty)
            {
                result.AddError("Genka", i, nameof(row.ShutokuMonth), "減価償却費の計算の取得年月を、元号年.月の形式で入力してください。（例：R5、R5.4）");
            }

            // A blank, non-numeric or zero amount all give the same error; "50,000" parses to
            // 50000 and passes.
            if (!(TryParseIntFromFormatted(row.ShutokuKin, out int shutokuKin) && shutokuKin > 0))
            {
                result.AddError("Genka", i, nameof(row.ShutokuKin), "減価償却費の計算の取得金額を入力してください。");
            }

            // 残高がnull・空文字・"0"の場合はスルー
            var parsedZandaka = !string.IsNullOrEmpty(row.Zandaka) && row.Zandaka != "0";

            var ritusIsEmpty = row.Houhou.IsNullOrWhiteSpaceOrDash() && row.Ritu?.Trim() == "1/3";
            // The method is checked only when the balance is filled and not the literal "0"; "00"
            // still counts as filled. The check is waived when the method is blank or a dash and
            // the trimmed rate is exactly "1/3".
            if (parsedZandaka && !AllowedHouhou.Contains(row.Houhou) && !ritusIsEmpty)
            {
                result.AddError("Genka", i, nameof(row.Houhou), "減価償却費の計算の償却方法は、定額、定率、旧定額、旧定率、一括、ーのいずれかを指定してください。");
            }

            // Useful life passes as an integer from 2 to 99. It is also waived when the balance is
            // empty or "0", the life is a dash, the 1/3-rate case applies, or the method is
            // exactly 一括. Example: balance "300000", method "定額" and life "1" give the error.
            if (!((string.IsNullOrEmpty(row.Zandaka) || row.Zandaka == "0" || row.Taiyou.IsDashValue() || ritusIsEmpty || row.Houhou == "一括") ||
                (int.TryParse(row.Taiyou, out int taiyouYears) && taiyouYears >= 2 && taiyouYears <= 99)))
            {
                result.AddError("Genka", i, nameof(row.Taiyou), "減価償却費の計算の耐用年数を数字で入力してください。");
            }

            // The ratio is checked on every non-blank row, so a blank ratio always errors;
            // double.TryParse reads it with the current culture.
            if (!(double.TryParse(row.Wariai, out double wariai) && wariai >= 0.0 && wariai <= 100.0))
            {
                result.AddError("Genka", i, nameof(row.Wariai), "減価償却費の計算の事業専用割合を、0.0～100.0で指定してください。");
            }

            // For the named methods only (一括 and dashes excluded), the month text is normalized
            // again. Exactly one dot afterwards means only the year was given: "R5" becomes "R.5"
            // and errors, while "R5.4" becomes "R.5.4" and passes. This can add a second
            // ShutokuMonth error beside the earlier ones.
            bool isInvalidMonth = false;
            // 「定額」等が選ばれているのに「取得年月」が月まで入力されていない場合為バリデーション
            if (!string.IsNullOrWhiteSpace(row.ShutokuMonth)
                    && new[] { "定額", "定額法", "定率", "定率法", "旧定額", "旧定率", "旧定額法", "旧定率法" }
                        .Contains(row.Houhou))
            {
                var normalizedMonth = row.ShutokuMonth.Trim().ToUpper()
                    .Replace(" ", "")
                    .Replace("/", ".");

                if (normalizedMonth.Length >= 2 && normalizedMonth[1] != '.')
                {
                    normalizedMonth = normalizedMonth.Insert(1, ".");
                }

                if (normalizedMonth.Count(c => c == '.') == 1)
                {
                    isInvalidMonth = true;
                }
            }

            if (isInvalidMonth)
            {
                result.AddError("Genka", i, nameof(row.ShutokuMonth), "減価償却費の計算の取得年月を、月まで入力してください。（例：R5.4）");
            }

            // Compares only when both values parse after stripping separators, so a blank or
            // non-numeric balance is never compared. Example: amount "100,000" with balance
            // "120,000" gives the error.
            if (TryParseIntFromFormatted(row.ShutokuKin, out int shutokuKinDec2) && TryParseIntFromFormatted(row.Zandaka, out int zandakaDec2))
            {
                if (zandakaDec2 > shutokuKinDec2)
                {
                    result.AddError("Genka", i, nameof(row.Zandaka), "減価償却費の計算の未償却残高が取得金額よりも大きくなっています。金額を見直してください。");
                }
            }

        }
    }
    /// <summary>
    /// Same sequence as the Aoshin overload; the differences are noted below.
    /// </summary>
    public void Validate(ShushiDocumentDto doc, FieldValidationResult result)
    {
        if (doc.Genka == null || doc.Genka.Count == 0) return;

        for (int i = 0; i < doc.Genka.Count; i++)
        {
            // A row counts as blank only when all ten listed fields are blank, a wider set than
            // the five the Aoshin overload tests.
            var row = doc.Genka[i];
            // 空行スキップ
            if (string.IsNullOrWhiteSpace(row.Name)
                && string.IsNullOrWhiteSpace(row.Kubun)
                && string.IsNullOrWhiteSpace(row.Amount)
                && string.IsNullOrWhiteSpace(row.ShutokuMonth)
                && string.IsNullOrWhiteSpace(row.ShutokuKin)
                && string.IsNullOrWhiteSpace(row.Houhou)
                && string.IsNullOrWhiteSpace(row.Taiyou)
                && string.IsNullOrWhiteSpace(row.Wariai)
                && string.IsNullOrWhiteSpace(row.Zandaka)
                && string.IsNullOrWhiteSpace(row.Tekiyo))
                continue;

            if (string.IsNullOrWhiteSpace(row.Name))
            {
                result.AddError("Genka", i, nameof(row.Name), "減価償却費の計算の名称等を入力してください。");
            }

            var dateIsEmpty = false;
            DateTime? dt = default;
            if (!string.IsNullOrWhiteSpace(row.ShutokuMonth))
            {
                var normalized = row.ShutokuMonth.Trim();
                // 半角・全角スペース除去
                normalized = normalized.ToUpper().Replace(" ", "").Replace("\u3000", "");
                normalized = normalized.Replace("/", ".");
                if (normalized.Length >= 2 && normalized[1] != '.')
                {
                    normalized = normalized.Insert(1, ".");
                }
                // The normalized text goes straight to JapaneseDateParser with no era pattern, so
                // the parser alone decides which inputs get the format error.
                if (JapaneseDateParser.TryParse(normalized, out DateTime date2))
                {
                    dt = date2;
                    dateIsEmpty = true;
                    //取得年月日のが前年以前かを判定
                    if (dt is DateTime d)
                    {
                        DateTime threshold = d;
                        int thresholdYear = DateTime.Today.Year;
                        var currentYearStartDate = new DateTime(thresholdYear, 1, 1);
                        if (!(threshold >= new DateTime(1868, 1, 1) && threshold < currentYearStartDate))
                        {
                            result.AddError("Genka", i, nameof(row.ShutokuMonth), "減価償却費の計算の取得年月は、前年以前の日付で入力してください。");
                        }
                    }
                }
            }

            if (!dateIsEmpty)
            {
                result.AddError("Genka", i, nameof(row.ShutokuMonth), "減価償却費の計算の取得年月を、元号年.月の形式で入力してください。（例：R5、R5.4）");
            }

            // The positive-amount check here reads KisoKin, while the balance comparison further
            // down reads ShutokuKin.
            if (!(TryParseIntFromFormatted(row.KisoKin, out int kisoKin) && kisoKin > 0))
            {
                result.AddError("Genka", i, nameof(row.KisoKin), "減価償却費の計算の取得金額を入力してください。");
            }

            var parsedZandaka = !string.IsNullOrEmpty(row.Zandaka) && row.Zandaka != "0";
            var ritusIsEmpty = row.Houhou.IsNullOrWhiteSpaceOrDash() && row.Ritu?.Trim() == "1/3";
            if (parsedZandaka && !AllowedHouhou.Contains(row.Houhou) && !ritusIsEmpty)
            {
                result.AddError("Genka", i, nameof(row.Houhou), "減価償却費の計算の償却方法は、定額、定率、旧定額、旧定率、一括、ーのいずれかを指定してください。");
            }

            if (!((string.IsNullOrEmpty(row.Zandaka) || row.Zandaka == "0" || row.Taiyou.IsDashValue() || ritusIsEmpty || row.Houhou == "一括") ||
            (int.TryParse(row.Taiyou, out int taiyouYears) && taiyouYears >= 2 && taiyouYears <= 99)))
            {
                result.AddError("Genka", i, nameof(row.Taiyou), "減価償却費の計算の耐用年数を数字で入力してください。");
            }

            if (!(double.TryParse(row.Wariai, out double wariai) && wariai >= 0.0 && wariai <= 100.0))
            {
                result.AddError("Genka", i, nameof(row.Wariai), "減価償却費の計算の事業専用割合を、0.0～100.0で指定してください。");
            }

            bool isInvalidMonth = false;
            // 「定額」等が選ばれているのに「取得年月」が月まで入力されていない場合為バリデーション
            if (!string.IsNullOrWhiteSpace(row.ShutokuMonth)
                && new[] { "定額", "定額法", "定率", "定率法", "旧定額", "旧定率", "旧定額法", "旧定率法" }.Contains(row.Houhou))
            {
                var normalizedMonth = row.ShutokuMonth.Trim().ToUpper()
                    .Replace(" ", "")
                    .Replace("/", ".");

                if (normalizedMonth.Length >= 2 && normalizedMonth[1] != '.')
                {
                    normalizedMonth = normalizedMonth.Insert(1, ".");
                }

                if (normalizedMonth.Count(c => c == '.') == 1)
                {
                    isInvalidMonth = true;
                }
            }

            if (isInvalidMonth)
            {
                result.AddError("Genka", i, nameof(row.ShutokuMonth), "減価償却費の計算の取得年月を、月まで入力してください。（例：R5.4）");
            }

            if (TryParseIntFromFormatted(row.ShutokuKin, out int shutokuKinDec2) && TryParseIntFromFormatted(row.Zandaka, out int zandakaDec2))
            {
                if (zandakaDec2 > shutokuKinDec2)
                {
                    {
                        result.AddError("Genka", i, nameof(row.Zandaka), "減価償却費の計算の未償却残高が取得金額よりも大きくなっています。金額を見直してください。");
                    }
                }
            }
        }
    }
}
