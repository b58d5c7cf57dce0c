/*
 * Chooses the IOcrMapper for a document type string.
 */
namespace OCRClient.Application.Interfaces.Ocr
{
    public interface IOcrMapperFactory
    {
        IOcrMapper GetMapper(string documentType);
    }
}
