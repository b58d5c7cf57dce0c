/*
 * Carries a FieldValidationResult so a catcher can read each error; the message text is the same
 * whatever the errors are.
 */
using System;
using System.ComponentModel.DataAnnotations;
using OCRClient.Application.Common.Validation;

namespace OCRClient.Application.Common.Validation
{
    public class ValidationException : Exception
    {
        public FieldValidationResult Result { get; }

        public ValidationException(FieldValidationResult result)
            : base("バリデーションに失敗しました")
        {
            Result = result;
        }
    }
}
