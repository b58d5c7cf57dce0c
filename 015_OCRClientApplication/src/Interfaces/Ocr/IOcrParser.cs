/*
 * Reads filePath into a JsonDocument, which the caller must dispose.
 */
using System.Text.Json;

namespace OCRClient.Application.Interfaces.Ocr
{
    public interface IOcrParser
    {
        JsonDocument Parse(string filePath);
    }
}
