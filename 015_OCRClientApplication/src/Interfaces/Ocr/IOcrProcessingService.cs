/*
 * Offers three routes to an OcrProcessResult: running OCR on files, or loading existing OCR JSON
 * from a path or from a string. A request's Guid ties together the other two calls, which save
 * corrected JSON and return that request's file paths. Every call takes optional cancellation.
 */
using OCRClient.Application.DTOs;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace OCRClient.Application.Interfaces.Ocr
{
    public interface IOcrProcessingService
    {
        Task<OcrProcessResult> ProcessAsync(
            IReadOnlyList<string> files,
            CancellationToken ct = default);

        Task SaveCorrectedJsonAsync(
            System.Guid requestId,
            string correctedJson,
            CancellationToken ct = default);

        Task<OcrProcessResult> ProcessFromJsonAsync(
            string jsonPath,
            CancellationToken ct = default);

        Task<OcrProcessResult> ProcessFromRawJsonAsync(
            string rawJson,
            CancellationToken ct = default);

        Task<List<string>> GetRequestFilePathsAsync(
            System.Guid requestId,
            CancellationToken ct = default);
    }
}
