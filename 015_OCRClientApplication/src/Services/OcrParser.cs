/*
 * Reads an OCR JSON file (UTF-8) into a JsonDocument; the caller disposes it.
 */
using System.IO;
using System.Text.Json;
using OCRClient.Application.Interfaces.Ocr;

namespace OCRClient.Application.Services
{
    public class OcrParser : IOcrParser
    {
        public JsonDocument Parse(string filePath)
        {
            return JsonDocument.Parse(File.ReadAllText(filePath));
        }
    }
}
