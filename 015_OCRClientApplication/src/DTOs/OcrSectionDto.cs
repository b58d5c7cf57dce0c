/*
 * Defines the section and row shapes that OcrDocumentDto converts from. A section keeps its rows
 * in a list of the base OcrItemDto, each section's rows are one subclass that GetSectionItems
 * later casts back to, and every subclass inherits a map of cell boxes. All cell values are kept
 * as strings, so blank or misread OCR text can be held without any parsing here.
 */
using OCRClient.Application.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace OCRClient.Application.DTOs
{
    /// <summary>
    /// Ocr2 Schema の section に対応する DTO
    /// </summary>
    public class OcrSectionDto
    {
        public string SectionCode { get; set; }

        public string SectionName { get; set; }

        /// <summary>
        /// Starts empty; a section read through GetSectionItems&lt;T&gt; must hold only T
        /// instances, or its Cast fails.
        /// </summary>
        public List<OcrItemDto> Items { get; set; }
            = new List<OcrItemDto>();
    }

    /// <summary>
    /// Section 内 fields の kv1 Dictionary に対応
    /// </summary>
    public class OcrItemDto
    {
        // (filename, section.key) = bbox
        public Dictionary<string, BoundingBox> CellBoundingBoxes { get; set; }
            = new Dictionary<string, BoundingBox>();
    }


    /// <summary>
    /// Code and Label default to empty strings while Value stays null until set, so a null Value
    /// means none was assigned.
    /// </summary>
    public class BaseInfoItemDto : OcrItemDto
    {
        public string Code { get; set; } = "";
        public string Label { get; set; } = "";
        public string Value { get; set; }
    }

    /// <summary>
    /// Read from the SHUNYU section by both conversions; none of its fields is parsed or checked in
    /// this type.
    /// </summary>
    public class ShunyuRowDto : OcrItemDto
    {
        public string Bunrui { get; set; }
        public string Kubun { get; set; }
        public string Menseki { get; set; }
        public string Shukaku { get; set; }

        public string KishuTanaAmount { get; set; }
        public string KishuTanaKin { get; set; }

        public string HanbaiKin { get; set; }
        public string KajiKin { get; set; }

        public string KimatuTanaAmount { get; set; }
        public string KimatuTanaKin { get; set; }
    }



    public class GenkaRowDto : OcrItemDto
    {
        public string Name { get; set; }
        public string Kubun { get; set; }
        public string Amount { get; set; }
        public string ShutokuMonth { get; set; }

        public string KisoKin { get; set; }
        public string ShutokuKin { get; set; }

        public string Shokyaku { get; set; }
        public string Houhou { get; set; }

        public string Taiyou { get; set; }
        public string Ritu { get; set; }
        public string Kikan { get; set; }

        public string FutsuKin { get; set; }

        public string WarimashiKin { get; set; }
        public string GokeiKin { get; set; }

        public string Wariai { get; set; }
        public string KeihiKin { get; set; }
        public string Zandaka { get; set; }
        public string Tekiyo { get; set; }
    }

    public class IkuseiRowDto : OcrItemDto
    {
        public string Name { get; set; }
        public string Kubun { get; set; }
        public string ShutokuDate { get; set; }

        public string KishuKin { get; set; }

        public string PurchaseKin { get; set; }
        public string CostKin { get; set; }

        public string IkuseiKin { get; set; }
        public string ShunyuKin { get; set; }

        public string KasanKin { get; set; }
        public string SeijukuKin { get; set; }

        public string KimatsuKin { get; set; }
    }

    /// <summary>
    /// Type decides routing in ApplyBs: only the exact strings "SHISAN" and "FUSAI" put a row into
    /// BsShisan or BsFusai, and any other value drops it from both.
    /// </summary>
    public class BSRowDto : OcrItemDto
    {
        public string Type { get; set; } // "SHISAN" / "FUSAI"
        public string Name { get; set; }
        public string Kishu { get; set; }
        public string Kimatsu { get; set; }
    }



    /// <summary>
    /// Rows of this type reach only AoshinDocumentDto; ToShushiDocument has no target for them.
    /// </summary>
    public class NonsanIgaiTanaRowDto : OcrItemDto
    {
        public string Bunrui { get; set; }
        public string Seihinmei { get; set; }

        public string KishuSuuryou { get; set; }
        public string KishuKingaku { get; set; }

        public string KimatuSuuryou { get; set; }
        public string KimatuKingaku { get; set; }
    }

    public class KojinhiRowDto : OcrItemDto
    {
        public string Koumokumei { get; set; }

        public string Nissuu { get; set; }

        public string Genkin { get; set; }
        public string Genbutsu { get; set; }
        public string Goukei { get; set; }

        public string Gensen { get; set; }
    }

    public class SenjushaKyuyoRowDto : OcrItemDto
    {
        public string Shimei { get; set; }

        public string Tsuzukigara { get; set; }
        public string Nenrei { get; set; }
        public string Juugigetsusuu { get; set; }

        public string Kyuryo { get; set; }
        public string Shouyo { get; set; }
        public string Goukei { get; set; }

        public string Gensen { get; set; }
    }
}
