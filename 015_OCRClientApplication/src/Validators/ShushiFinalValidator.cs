/*
 * Runs each injected section validator over one document in enumeration order, all writing into
 * one shared result, which is returned after every validator has run.
 */
using System.Collections.Generic;
using OCRClient.Application.Common.Validation;
using OCRClient.Application.DTOs;
using OCRClient.Application.Interfaces.Validation;

namespace OCRClient.Application.Validators {
    public class ShushiFinalValidator {
        private readonly IEnumerable<IDocumentSectionValidator> _validators;

        public ShushiFinalValidator(IEnumerable<IDocumentSectionValidator> validators) {
            _validators = validators;
        }

        public FieldValidationResult Validate(ShushiDocumentDto doc) {
            // A fresh result for each call keeps errors from carrying over between documents; with
            // no validators it comes back empty.
            FieldValidationResult result = new FieldValidationResult();

            foreach (IDocumentSectionValidator validator in _validators) {
                validator.Validate(doc, result);
            }

            return result;
        }
    }
}
