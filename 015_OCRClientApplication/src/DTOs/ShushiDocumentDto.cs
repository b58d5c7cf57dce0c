/*
 * Holds one recognised document without NonsanIgaiTana or BS lists, using the same header fields,
 * box and file lists and row types as AoshinDocumentDto. OcrDocumentDto.ToShushiDocument fills it.
 * Every list except FilePaths starts empty, and BoundingBoxes and FileInfos are not filled by that
 * conversion.
 */
using OCRClient.Application.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace OCRClient.Application.DTOs
{
    // =====================================================
    // 収支内訳書 DTO
    // =====================================================
    public class ShushiDocumentDto
    {
        public string DocumentType { get; set; }

        public Guid? RequestID { get; set; }

        /// <summary>
        /// Has no initialiser, so it stays null until set; ToShushiDocument hands over the
        /// OcrDocumentDto's own list instance.
        /// </summary>
        public List<string> FilePaths { get; set; }

        // Ocr2 の JSON から取得した bounding boxes
        public List<BoundingBox> BoundingBoxes { get; set; }
            = new List<BoundingBox>();

        // ★ type="file" と各filename属性の取得元
        public List<OcrFileInfo> FileInfos { get; set; }
            = new List<OcrFileInfo>();

        public List<BaseInfoItemDto> BaseInfo { get; set; }
            = new List<BaseInfoItemDto>();

        public List<KojinhiRowDto> Kojinhi { get; set; }
            = new List<KojinhiRowDto>();

        public List<ShunyuRowDto> Shunyu { get; set; }
            = new List<ShunyuRowDto>();

        public List<SenjushaKyuyoRowDto> SenjushaKyuyo { get; set; }
            = new List<SenjushaKyuyoRowDto>();

        public List<IkuseiRowDto> Ikusei { get; set; }
            = new List<IkuseiRowDto>();

        public List<GenkaRowDto> Genka { get; set; }
            = new List<GenkaRowDto>();
    }
}
