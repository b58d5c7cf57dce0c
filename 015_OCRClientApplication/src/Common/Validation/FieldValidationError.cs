/*
 * One problem found by validation; RowIndex stays null when the error is not tied to a row.
 */
using System.ComponentModel.DataAnnotations;

namespace OCRClient.Application.Common.Validation
{
    public class FieldValidationError
    {
        public string Section { get; set; } = "";
        public int? RowIndex { get; set; }
        public string Field { get; set; } = "";
        public string Message { get; set; } = "";
    }
}
