/*
 * Requires Kubun on each non-blank Shunyu row, with the same logic in both overloads; no other
 * field's value is validated.
 */
using OCRClient.Application.Common.Validation;
using OCRClient.Application.DTOs;
using OCRClient.Application.Interfaces.Validation;

namespace OCRClient.Application.Validators.Sections;
public class ShunyuValidator : IDocumentSectionValidator
{
    public void Validate(AoshinDocumentDto doc, FieldValidationResult result)
    {
        // A missing or empty list produces no errors.
        if (doc.Shunyu == null || doc.Shunyu.Count == 0) return;

        for (int i = 0; i < doc.Shunyu.Count; i++)
        {
            // Kubun is one of the nine fields in the blank test, so the error below fires only
            // when another field is filled and Kubun is blank. Example: HanbaiKin "20000" with a
            // blank Kubun errors, while a row with only Kubun filled passes.
            var row = doc.Shunyu[i];

            // 空行（全て空）の場合はスキップ
            if (string.IsNullOrWhiteSpace(row.Menseki)
                && string.IsNullOrWhiteSpace(row.Shukaku)
                && string.IsNullOrWhiteSpace(row.KishuTanaAmount)
                && string.IsNullOrWhiteSpace(row.KishuTanaKin)
                && string.IsNullOrWhiteSpace(row.HanbaiKin)
                && string.IsNullOrWhiteSpace(row.KajiKin)
                && string.IsNullOrWhiteSpace(row.KimatuTanaAmount)
                && string.IsNullOrWhiteSpace(row.KimatuTanaKin)
                && string.IsNullOrWhiteSpace(row.Kubun))
                continue;

            if (string.IsNullOrWhiteSpace(row.Kubun))
            {
                result.AddError("Shunyu", i, nameof(row.Kubun), "収入金額の内訳の区分を入力してください。");
            }
        }
    }

    public void Validate(ShushiDocumentDto doc, FieldValidationResult result)
    {
        if (doc.Shunyu == null || doc.Shunyu.Count == 0) return;

        for (int i = 0; i < doc.Shunyu.Count; i++)
        {
            // Same blank test and rule as the Aoshin overload.
            var row = doc.Shunyu[i];

            // 空行（全て空）の場合はスキップ
            if (string.IsNullOrWhiteSpace(row.Menseki)
                && string.IsNullOrWhiteSpace(row.Shukaku)
                && string.IsNullOrWhiteSpace(row.KishuTanaAmount)
                && string.IsNullOrWhiteSpace(row.KishuTanaKin)
                && string.IsNullOrWhiteSpace(row.HanbaiKin)
                && string.IsNullOrWhiteSpace(row.KajiKin)
                && string.IsNullOrWhiteSpace(row.KimatuTanaAmount)
                && string.IsNullOrWhiteSpace(row.KimatuTanaKin)
                && string.IsNullOrWhiteSpace(row.Kubun))
                continue;

            if (string.IsNullOrWhiteSpace(row.Kubun))
            {
                result.AddError("Shunyu", i, nameof(row.Kubun), "収入金額の内訳の区分を入力してください。");
            }
        }
    }
}
