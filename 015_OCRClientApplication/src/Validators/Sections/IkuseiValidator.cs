/*
 * Validates the Ikusei rows of both document kinds, with identical logic in each overload. Rows
 * whose eleven listed fields are all blank are skipped. Otherwise the name is required, and the
 * acquisition date must be a full era.year.month.day that the parser accepts. That date must also
 * lie between a fixed lower bound and the end of the previous year. Errors are keyed by section
 * name, row index and field name.
 */
using System;
using OCRClient.Application.Common.Validation;
using OCRClient.Application.DTOs;
using OCRClient.Application.Interfaces.Validation;
using System.Text.RegularExpressions;

namespace OCRClient.Application.Validators.Sections;
public class IkuseiValidator : IDocumentSectionValidator
{
    public void Validate(AoshinDocumentDto doc, FieldValidationResult result)
    {
        // A missing or empty list yields no errors.
        if (doc.Ikusei == null || doc.Ikusei.Count == 0) return;

        for (int i = 0; i < doc.Ikusei.Count; i++)
        {
            // Kubun and the amount fields only affect whether the row is skipped; nothing below
            // checks their values.
            var row = doc.Ikusei[i];

            // 全て空の行はスキップ
            if (string.IsNullOrWhiteSpace(row.Name)
                && string.IsNullOrWhiteSpace(row.Kubun)
                && string.IsNullOrWhiteSpace(row.ShutokuDate)
                && string.IsNullOrWhiteSpace(row.KishuKin)
                && string.IsNullOrWhiteSpace(row.PurchaseKin)
                && string.IsNullOrWhiteSpace(row.CostKin)
                && string.IsNullOrWhiteSpace(row.IkuseiKin)
                && string.IsNullOrWhiteSpace(row.ShunyuKin)
                && string.IsNullOrWhiteSpace(row.KasanKin)
                && string.IsNullOrWhiteSpace(row.SeijukuKin)
                && string.IsNullOrWhiteSpace(row.KimatsuKin))
                continue;

            if (string.IsNullOrWhiteSpace(row.Name))
            {
                result.AddError("Ikusei", i, nameof(row.Name), "育成費用の計算の名称を入力してください。");
            }

            // 取得年月日バリデーション
            var dateIsValid = false;
            DateTime? parsedDate = null;
            if (!string.IsNullOrWhiteSpace(row.ShutokuDate))
            {
                // Normalization mirrors GenkaValidator: upper-case, remove half- and full-width
                // spaces, and turn slashes into dots, so "r5/4/20" becomes "R5.4.20".
                var normalized = row.ShutokuDate.Trim();
                // 半角・全角スペース除去
                normalized = normalized.ToUpper().Replace(" ", "").Replace("\u3000", "");
                normalized = normalized.Replace("/", ".");
                // After a dot is inserted after the era letter, the pattern demands year, month
                // and day, each one or two digits. So "R.5.4.20" passes on to the parser, while
                // "R.5.4", which GenkaValidator accepts, fails here.
                if (normalized.Length >= 2 && normalized[1] != '.')
                {
                    normalized = normalized.Insert(1, ".");
                }
                // 日付として扱えるかの判定（年月日が必須）
                if (Regex.IsMatch(normalized, @"^[RHST]\.[0-9]{1,2}\.[0-9]{1,2}\.[0-9]{1,2}$")
                    && JapaneseDateParser.TryParse(normalized, out DateTime date2))
                {
                    parsedDate = date2;
                    dateIsValid = true;
                }
            }

            // A blank date, a missing day or a parser rejection all produce this single format
            // error, and the range check below is skipped for them.
            if (!dateIsValid)
            {
                result.AddError("Ikusei", i, nameof(row.ShutokuDate), "育成費用の計算の取得年月日を、元号年.月.日の形式で入力してください。（例：R5.4.20）");
            }

            // 取得年月日が前年以前かを判定
            if (dateIsValid)
            {
                // parsedDate is set whenever dateIsValid is true, so Value here cannot throw.
                DateTime threshold = parsedDate!.Value;
                int thresholdYear = DateTime.Today.Year;
                var currentYearStartDate = new DateTime(thresholdYear, 1, 1);
                // The lower bound is a different fixed year from GenkaValidator's. The upper limit
                // is again the first day of the current year, so any date this year errors.
                if (!(threshold >= new DateTime(1925, 1, 1) && threshold < currentYearStartDate))
                {
                    result.AddError("Ikusei", i, nameof(row.ShutokuDate), "育成費用の計算の取得年月日は、前年以前の日付で入力してください。");
                }
            }
        }
    }

    /// <summary>
    /// Same checks as the overload above, applied to the ShushiDocumentDto list.
    /// </summary>
    public void Validate(ShushiDocumentDto doc, FieldValidationResult result)
    {
        if (doc.Ikusei == null || doc.Ikusei.Count == 0) return;

        for (int i = 0; i < doc.Ikusei.Count; i++)
        {
            var row = doc.Ikusei[i];

            // 全て空の行はスキップ
            if (string.IsNullOrWhiteSpace(row.Name)
                && string.IsNullOrWhiteSpace(row.Kubun)
                && string.IsNullOrWhiteSpace(row.ShutokuDate)
                && string.IsNullOrWhiteSpace(row.KishuKin)
                && string.IsNullOrWhiteSpace(row.PurchaseKin)
                && string.IsNullOrWhiteSpace(row.CostKin)
                && string.IsNullOrWhiteSpace(row.IkuseiKin)
                && string.IsNullOrWhiteSpace(row.ShunyuKin)
                && string.IsNullOrWhiteSpace(row.KasanKin)
                && string.IsNullOrWhiteSpace(row.SeijukuKin)
                && string.IsNullOrWhiteSpace(row.KimatsuKin))
                continue;

            if (string.IsNullOrWhiteSpace(row.Name))
            {
                result.AddError("Ikusei", i, nameof(row.Name), "育成費用の計算の名称を入力してください。");
            }

            // 取得年月日バリデーション
            var dateIsValid = false;
            // The same normalization, pattern and parser follow as in the Aoshin overload, so the
            // same inputs pass or fail.
            DateTime? parsedDate = null;
            if (!string.IsNullOrWhiteSpace(row.ShutokuDate))
            {
                var normalized = row.ShutokuDate.Trim();
                // 半角・全角スペース除去
                normalized = normalized.ToUpper().Replace(" ", "").Replace("\u3000", "");
                normalized = normalized.Replace("/", ".");
                if (normalized.Length >= 2 && normalized[1] != '.')
                {
                    normalized = normalized.Insert(1, ".");
                }
                // 日付として扱えるかの判定（年月日が必須）
                if (Regex.IsMatch(normalized, @"^[RHST]\.[0-9]{1,2}\.[0-9]{1,2}\.[0-9]{1,2}$")
                    && JapaneseDateParser.TryParse(normalized, out DateTime date2))
                {
                    parsedDate = date2;
                    dateIsValid = true;
                }
            }

            if (!dateIsValid)
            {
                result.AddError("Ikusei", i, nameof(row.ShutokuDate), "育成費用の計算の取得年月日を、元号年.月.日の形式で入力してください。（例：R5.4.20）");
            }

            // 取得年月日が前年以前かを判定
            if (dateIsValid)
            {
                DateTime threshold = parsedDate!.Value;
                int thresholdYear = DateTime.Today.Year;
                var currentYearStartDate = new DateTime(thresholdYear, 1, 1);
                if (!(threshold >= new DateTime(1925, 1, 1) && threshold < currentYearStartDate))
                {
                    result.AddError("Ikusei", i, nameof(row.ShutokuDate), "育成費用の計算の取得年月日は、前年以前の日付で入力してください。");
                }
            }
        }
    }
}
