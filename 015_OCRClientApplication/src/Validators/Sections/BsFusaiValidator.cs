/*
 * Satisfies IDocumentSectionValidator with two empty overloads, so running it leaves the shared
 * result unchanged for either document kind.
 */
using OCRClient.Application.Common.Validation;
using OCRClient.Application.DTOs;
using OCRClient.Application.Interfaces.Validation;

namespace OCRClient.Application.Validators.Sections;
public class BsFusaiValidator : IDocumentSectionValidator
{
    public void Validate(AoshinDocumentDto doc, FieldValidationResult result)
    {
    }
    public void Validate(ShushiDocumentDto doc, FieldValidationResult result)
    {
    }
}
