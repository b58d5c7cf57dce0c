/*
 * Writes an AoshinDocumentDto or ShushiDocumentDto to outputPath and returns a string; Format
 * identifies the exporter, and both calls take optional cancellation.
 */
using OCRClient.Application.Common;
using OCRClient.Application.DTOs;
using System.Threading.Tasks;

namespace OCRClient.Application.Interfaces.Export
{
    public interface IOcrExporter
    {
        OcrFormat Format { get; }

        Task<string> ExportAoshinAsync(AoshinDocumentDto document, string outputPath, System.Threading.CancellationToken cancellationToken = default);
        Task<string> ExportShushiAsync(ShushiDocumentDto document, string outputPath, System.Threading.CancellationToken cancellationToken = default);
    }
}
