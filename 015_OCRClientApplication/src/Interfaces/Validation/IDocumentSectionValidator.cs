/*
 * Checks one document of either kind and appends problems to the FieldValidationResult passed in,
 * so several validators can share one result.
 */
using OCRClient.Application.Common.Validation;
using OCRClient.Application.DTOs;

namespace OCRClient.Application.Interfaces.Validation
{
    public interface IDocumentSectionValidator
    {
        void Validate(
            AoshinDocumentDto doc,
            FieldValidationResult result);

        void Validate(
            ShushiDocumentDto doc,
            FieldValidationResult result);
    }
}
