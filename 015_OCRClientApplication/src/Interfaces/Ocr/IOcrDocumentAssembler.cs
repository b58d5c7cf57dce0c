/*
 * Builds an OcrDocumentDto from a domain OcrDocument, tagged with the document type and source
 * file paths.
 */
using OCRClient.Application.DTOs;
using OCRClient.Domain.Aggregate;
using System.Collections.Generic;

namespace OCRClient.Application.Interfaces.Ocr
{
    public interface IOcrDocumentAssembler
    {
        OcrDocumentDto ToDto(
            OcrDocument document,
            string documentType,
            List<string> sourceFiles);
    }
}
