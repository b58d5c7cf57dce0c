/*
 * Requires Seihinmei on non-blank NonsanIgaiTana rows of the Aoshin document whenever a closing
 * quantity or amount is present and non-zero. The ShushiDocumentDto overload adds nothing.
 */
using OCRClient.Application.Common.Validation;
using OCRClient.Application.DTOs;
using OCRClient.Application.Interfaces.Validation;

namespace OCRClient.Application.Validators.Sections;
public class NonsanIgaiTanaValidator : IDocumentSectionValidator
{
    public void Validate(AoshinDocumentDto doc, FieldValidationResult result)
    {
        // リストがnullの場合はスキップ
        if (doc.NonsanIgaiTana == null) return;

        // A null list returns early; an empty one runs the loop zero times.
        for (int i = 0; i < doc.NonsanIgaiTana.Count; i++)
        {
            var row = doc.NonsanIgaiTana[i];

            // 空行（全て空）ならスキップ
            if (string.IsNullOrWhiteSpace(row.Seihinmei)
                && string.IsNullOrWhiteSpace(row.KishuSuuryou)
                && string.IsNullOrWhiteSpace(row.KishuKingaku)
                && string.IsNullOrWhiteSpace(row.KimatuSuuryou)
                && string.IsNullOrWhiteSpace(row.KimatuKingaku))
                continue;

            // 期末数量・期末金額のいずれかが設定されている場合、区分の入力を必須とする
            bool hasAmount =
                !IsNullOrZero(row.KimatuSuuryou) ||
                !IsNullOrZero(row.KimatuKingaku);

            // Opening values alone never trigger the error. Example: closing amount "0" with a
            // blank closing quantity gives hasAmount false, so a blank Seihinmei passes.
            if (string.IsNullOrWhiteSpace(row.Seihinmei) && hasAmount)
            {
                result.AddError("NonsanIgaiTana", i, nameof(row.Seihinmei),
                    "農産物以外の棚卸高の内訳の区分を入力してください。");
            }
        }
    }

    private static bool IsNullOrZero(string? value)
    {
        // Non-numeric text is not treated as zero, so a value like "abc" counts as an amount.
        if (string.IsNullOrWhiteSpace(value)) return true;
        return decimal.TryParse(value, out decimal v) && v == 0;
    }

    public void Validate(ShushiDocumentDto doc, FieldValidationResult result) { }
}
