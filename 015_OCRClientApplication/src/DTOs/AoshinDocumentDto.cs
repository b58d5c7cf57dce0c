/*
 * Holds one recognised document with every section, including the two BS lists, alongside its
 * request id, source paths, cell boxes and file records. Every list except FilePaths starts empty,
 * so consumers can enumerate without null checks unless a caller assigns null.
 * OcrDocumentDto.ToAoshinDocument fills the section lists and routes BS rows into BsShisan or
 * BsFusai by their Type.
 */
using OCRClient.Application.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace OCRClient.Application.DTOs
{

    // =====================================================
    // 青色申告書 DTO
    // =====================================================
    public class AoshinDocumentDto
    {
        public string DocumentType { get; set; }

        public Guid? RequestID { get; set; }

        /// <summary>
        /// Has no initialiser, so it stays null until set; ToAoshinDocument assigns the same list
        /// instance that the OcrDocumentDto holds.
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

        public List<NonsanIgaiTanaRowDto> NonsanIgaiTana { get; set; }
            = new List<NonsanIgaiTanaRowDto>();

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

        public List<BSRowDto> BsShisan { get; set; }
            = new List<BSRowDto>();

        public List<BSRowDto> BsFusai { get; set; }
            = new List<BSRowDto>();
    }
}
