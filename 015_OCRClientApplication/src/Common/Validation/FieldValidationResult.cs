/*
 * Collects errors from any number of checks into one list, and the document counts as valid only
 * while that list is empty, so a new result is valid. The three-argument AddError leaves RowIndex
 * null for errors that are not tied to a row, and the four-argument one records the row. Neither
 * overload removes duplicates.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace OCRClient.Application.Common.Validation
{
    public class FieldValidationResult
    {
        public List<FieldValidationError> Errors { get; } = new();

        public bool IsValid
            => !Errors.Any();

        public void AddError(
            string section,
            string field,
            string message)
        {
            Errors.Add(
                new FieldValidationError
                {
                    Section = section,
                    Field = field,
                    Message = message
                });
        }

        public void AddError(
            string section,
            int rowIndex,
            string field,
            string message)
        {
            Errors.Add(
                new FieldValidationError
                {
                    Section = section,
                    RowIndex = rowIndex,
                    Field = field,
                    Message = message
                });
        }
    }
}
