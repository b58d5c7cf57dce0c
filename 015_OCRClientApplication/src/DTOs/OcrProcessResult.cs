/*
 * Bundles what one OCR run produced: the source image paths, the domain document, its DTO, the
 * document type, the raw JSON text, and the box and file records read from that JSON. All members
 * are get-only and are set once by the constructor, which stores the arguments as given without
 * checks.
 */
using OCRClient.Application.Common;
using OCRClient.Domain.Aggregate;
using System.Collections.Generic;
using System.Text.Json;

namespace OCRClient.Application.DTOs
{
    /// <summary>
    /// OCR処理結果
    /// Export用に SourceFiles（元画像ファイル）を保持
    /// </summary>
    public class OcrProcessResult
    {
        public IReadOnlyList<string> SourceFiles { get; }

        public OcrDocument Domain { get; }
        public OcrDocumentDto Dto { get; }
        public string DocumentType { get; }
        public string RawJsonText { get; }

        // JSON から読み取った bounding boxes
        public IReadOnlyList<BoundingBox> BoundingBoxes { get; }

        // JSON から読み取った各 ファイル情報
        public IReadOnlyList<OcrFileInfo> Files { get; }

        /// <summary>
        /// rawJsonText comes before documentType here, the reverse of the property order; both are
        /// strings, so swapped arguments still compile.
        /// </summary>
        public OcrProcessResult(
            IReadOnlyList<string> sourceFiles,
            OcrDocument domain,
            OcrDocumentDto dto,
            string rawJsonText,
            string documentType,
            IReadOnlyList<BoundingBox> boundingBoxes,
            IReadOnlyList<OcrFileInfo> files)
        {
            SourceFiles = sourceFiles;

            Domain = domain;
            Dto = dto;
            RawJsonText = rawJsonText;
            DocumentType = documentType;
            BoundingBoxes = boundingBoxes;
            Files = files;
        }
    }
}
