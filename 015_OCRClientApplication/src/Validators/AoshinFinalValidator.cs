/*
 * Runs each injected section validator against one shared result object, in the order the sequence
 * yields them, so every section's errors collect into one result for the whole document.
 */
using System.Collections.Generic;
using OCRClient.Application.Common.Validation;
using OCRClient.Application.DTOs;
using OCRClient.Application.Interfaces.Validation;
namespace OCRClient.Application.Validators;
public class AoshinFinalValidator
{
    private readonly IEnumerable<IDocumentSectionValidator> _validators;
    public AoshinFinalValidator(
        IEnumerable<IDocumentSectionValidator> validators)
    {
        _validators = validators;
    }
    public FieldValidationResult Validate(AoshinDocumentDto doc)
    {
        var result = new FieldValidationResult();
        // An empty validator sequence returns an empty result; a null sequence makes the foreach
        // throw.
        foreach (var section in _validators)
        {
            section.Validate(doc, result);
        }
        return result;
    }
}
