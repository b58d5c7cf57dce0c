/*
 * Checks the BaseInfo list of both document kinds with identical logic. A missing or empty list
 * yields one list-level error. Otherwise, each entry whose label is one of the required labels
 * must carry a non-blank value.
 */
using System.Linq;
using OCRClient.Application.Common.Validation;
using OCRClient.Application.DTOs;
using OCRClient.Application.Interfaces.Validation;

namespace OCRClient.Application.Validators.Sections;
public class BaseInfoValidator : IDocumentSectionValidator
{
    public void Validate(AoshinDocumentDto doc, FieldValidationResult result)
    {
        // 基本情報が空の場合は早期リターン
        if (doc.BaseInfo == null || doc.BaseInfo.Count == 0)
        {
            // This AddError overload takes no row index, so the error belongs to the list as a
            // whole; returning here keeps the loop off a null list.
            result.AddError("BaseInfo", "Value", "基本情報が空です。");
            return;
        }

        // 個別required項目の検証
        var requiredLabels = new[] { "年度", "氏名" };

        for (int i = 0; i < doc.BaseInfo.Count; i++)
        {
            var item = doc.BaseInfo[i];
            // Labels match only exactly, so a label with extra spaces is not treated as required.
            // Labels outside the array are never checked, and duplicate required labels can each
            // add an error at their own index.
            if (requiredLabels.Contains(item.Label) && string.IsNullOrWhiteSpace(item.Value))
            {
                result.AddError("BaseInfo", i, "Value", $"{item.Label} を入力してください。");
            }
        }
    }

    public void Validate(ShushiDocumentDto doc, FieldValidationResult result)
    {
        // 基本情報が空の場合は早期リターン
        if (doc.BaseInfo == null || doc.BaseInfo.Count == 0)
        {
            result.AddError("BaseInfo", "Value", "基本情報が空です。");
            return;
        }

        // 個別required項目の検証
        var requiredLabels = new[] { "年度", "氏名" };

        for (int i = 0; i < doc.BaseInfo.Count; i++)
        {
            var item = doc.BaseInfo[i];
            if (requiredLabels.Contains(item.Label) && string.IsNullOrWhiteSpace(item.Value))
            {
                result.AddError("BaseInfo", i, "Value", $"{item.Label} を入力してください。");
            }
        }
    }
}
