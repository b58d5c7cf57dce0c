/*
 * Reads an AoshinDocumentDto or ShushiDocumentDto from inputPath, with Format identifying the
 * importer and an optional cancellation token on both calls.
 */
using OCRClient.Application.Common;
using OCRClient.Application.DTOs;
using System.Threading.Tasks;

namespace OCRClient.Application.Interfaces.Import
{
    public interface IOcrImporter
    {
        OcrFormat Format { get; }

        Task<AoshinDocumentDto> ImportAoshinAsync(string inputPath, System.Threading.CancellationToken cancellationToken = default);
        Task<ShushiDocumentDto> ImportShushiAsync(string inputPath, System.Threading.CancellationToken cancellationToken = default);
    }
}
