/*
 * Hands back an IOcrImporter for the given OcrFormat.
 */
using OCRClient.Application.Common;

namespace OCRClient.Application.Interfaces.Import
{
    public interface IOcrImportFactory
    {
        IOcrImporter GetImporter(OcrFormat format);
    }
}
