/*
 * Hands back an IOcrExporter for the given OcrFormat.
 */
using OCRClient.Application.Common;

namespace OCRClient.Application.Interfaces.Export
{
    public interface IOcrExportFactory
    {
        IOcrExporter GetExporter(OcrFormat format);
    }
}
