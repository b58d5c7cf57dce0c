/*
 * Exports an Aoshin OCR document by asking the injected factory for the exporter that matches the
 * requested format. The document, output path and cancellation token go to that exporter, and its
 * string result is returned unchanged. Format selection rests entirely with the factory.
 */
using System.Threading;
using System.Threading.Tasks;
using OCRClient.Application.DTOs;
using OCRClient.Application.Interfaces.Export;
using OCRClient.Application.Common;

namespace OCRClient.Application.UseCases;
/// <summary>
/// OCR 結果を Excel / CSV にエクスポートするユースケース
/// </summary>
public class ExportOcrUseCase
{
    private readonly IOcrExportFactory _factory;
    public ExportOcrUseCase(IOcrExportFactory factory)
    {
        _factory = factory;
    }
    /// <summary>
    /// 青色様式 OCR 結果をエクスポート
    /// </summary>
    public async Task<string> ExecuteAoshinAsync(
        AoshinDocumentDto document,
        string outputPath,
        OcrFormat format,
        CancellationToken ct = default)
    {
        var exporter = _factory.GetExporter(format);
        return await exporter.ExportAoshinAsync(document, outputPath, ct);
    }
}
