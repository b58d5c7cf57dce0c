/*
 * Turns parsed OCR JSON into a domain OcrDocument for the DocumentType it reports.
 */
using OCRClient.Domain.Aggregate;
using System.Text.Json;

namespace OCRClient.Application.Interfaces.Ocr
{
    public interface IOcrMapper
    {
        string DocumentType { get; }

        OcrDocument Map(JsonDocument json);
    }
}
