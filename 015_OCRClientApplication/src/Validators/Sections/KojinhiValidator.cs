/*
 * Checks the Kojinhi rows of both document kinds. Blank rows are skipped and the item name is
 * required. Genkin must be a non-negative decimal when given, and Goukei must be a decimal when
 * given. The overloads differ only in that the Aoshin one also reads Nissuu when deciding whether
 * a row is blank.
 */
using OCRClient.Application.Common.Validation;
using OCRClient.Application.DTOs;
using OCRClient.Application.Interfaces.Validation;

namespace OCRClient.Application.Validators.Sections;
public class KojinhiValidator : IDocumentSectionValidator
{
    public void Validate(AoshinDocumentDto doc, FieldValidationResult result)
    {
        // 行が無ければ検証しない
        if (doc.Kojinhi == null || doc.Kojinhi.Count == 0) return;

        for (int i = 0; i < doc.Kojinhi.Count; i++)
        {
            // Nissuu decides only whether the row is blank; its value is never checked.
            var row = doc.Kojinhi[i];

            // 空行（全て空）ならスキップ
            if (string.IsNullOrWhiteSpace(row.Koumokumei)
                && string.IsNullOrWhiteSpace(row.Genkin)
                && string.IsNullOrWhiteSpace(row.Nissuu)
                && string.IsNullOrWhiteSpace(row.Goukei))
                continue;

            if (string.IsNullOrWhiteSpace(row.Koumokumei))
            {
                result.AddError("Kojinhi", i, nameof(row.Koumokumei), "氏名・住所又は作業名を入力してください。");
            }

            // A blank Genkin is allowed. decimal.TryParse uses its default number style and the
            // current culture, so "1,500" passes and "1500円" gets the numeric error.
            if (!string.IsNullOrWhiteSpace(row.Genkin))
            {
                if (!decimal.TryParse(row.Genkin, out decimal g))
                {
                    result.AddError("Kojinhi", i, nameof(row.Genkin), "現金は数値で入力してください。");
                }
                else if (g < 0)
                {
                    // Parse failure and a negative value are exclusive branches, so a row gets at
                    // most one Genkin error.
                    result.AddError("Kojinhi", i, nameof(row.Genkin), "現金は0以上で入力してください。");
                }
            }

            if (!string.IsNullOrWhiteSpace(row.Goukei))
            {
                // Goukei has no sign check, so "-100" passes.
                if (!decimal.TryParse(row.Goukei, out decimal s))
                {
                    result.AddError("Kojinhi", i, nameof(row.Goukei), "合計は数値で入力してください。");
                }
            }
        }
    }

    public void Validate(ShushiDocumentDto doc, FieldValidationResult result)
    {
        // 行が無ければ検証しない
        if (doc.Kojinhi == null || doc.Kojinhi.Count == 0) return;

        for (int i = 0; i < doc.Kojinhi.Count; i++)
        {
            // The blank test reads three fields, one fewer than the Aoshin overload, and the
            // checks that follow are the same.
            var row = doc.Kojinhi[i];

            // 空行（全て空）ならスキップ
            if (string.IsNullOrWhiteSpace(row.Koumokumei)
                && string.IsNullOrWhiteSpace(row.Genkin)
                && string.IsNullOrWhiteSpace(row.Goukei))
                continue;

            if (string.IsNullOrWhiteSpace(row.Koumokumei))
            {
                result.AddError("Kojinhi", i, nameof(row.Koumokumei), "氏名・住所又は作業名を入力してください。");
            }

            if (!string.IsNullOrWhiteSpace(row.Genkin))
            {
                if (!decimal.TryParse(row.Genkin, out decimal g))
                {
                    result.AddError("Kojinhi", i, nameof(row.Genkin), "現金は数値で入力してください。");
                }
                else if (g < 0)
                {
                    result.AddError("Kojinhi", i, nameof(row.Genkin), "現金は0以上で入力してください。");
                }
            }

            if (!string.IsNullOrWhiteSpace(row.Goukei))
            {
                if (!decimal.TryParse(row.Goukei, out decimal s))
                {
                    result.AddError("Kojinhi", i, nameof(row.Goukei), "合計は数値で入力してください。");
                }
            }
        }
    }
}
