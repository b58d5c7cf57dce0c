/*
 * Requires Shimei on each non-blank SenjushaKyuyo row, for both document kinds. The overloads
 * differ only in which fields decide that a row is blank.
 */
using OCRClient.Application.Common.Validation;
using OCRClient.Application.DTOs;
using OCRClient.Application.Interfaces.Validation;

namespace OCRClient.Application.Validators.Sections;
public class SenjushaKyuyoValidator : IDocumentSectionValidator
{
    public void Validate(AoshinDocumentDto doc, FieldValidationResult result)
    {
        if (doc.SenjushaKyuyo == null || doc.SenjushaKyuyo.Count == 0) return;

        for (int i = 0; i < doc.SenjushaKyuyo.Count; i++)
        {
            var row = doc.SenjushaKyuyo[i];
            // For the Aoshin document, a row is blank only when all four listed fields are blank,
            // so a row with just Nenrei filled still needs a name.
            if (string.IsNullOrWhiteSpace(row.Shimei)
                && string.IsNullOrWhiteSpace(row.Tsuzukigara)
                && string.IsNullOrWhiteSpace(row.Nenrei)
                && string.IsNullOrWhiteSpace(row.Kyuryo))
                continue;

            if (string.IsNullOrWhiteSpace(row.Shimei))
            {
                result.AddError("SenjushaKyuyo", i, nameof(row.Shimei), "専従者の氏名を入力してください。");
            }
        }
    }

    public void Validate(ShushiDocumentDto doc, FieldValidationResult result)
    {
        if (doc.SenjushaKyuyo == null || doc.SenjushaKyuyo.Count == 0) return;

        for (int i = 0; i < doc.SenjushaKyuyo.Count; i++)
        {
            var row = doc.SenjushaKyuyo[i];
            // For the Shushi document only Shimei and Kyuryo decide blankness. A row with other
            // data but blank Shimei and Kyuryo is skipped without error.
            if (string.IsNullOrWhiteSpace(row.Shimei)
                && string.IsNullOrWhiteSpace(row.Kyuryo))
                continue;

            if (string.IsNullOrWhiteSpace(row.Shimei))
            {
                result.AddError("SenjushaKyuyo", i, nameof(row.Shimei), "専従者の氏名を入力してください。");
            }
        }
    }
}
