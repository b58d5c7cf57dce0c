/*
 * Carries parsed OCR output as a flat list of sections whose items are typed as OcrItemDto, and
 * converts it into one of the two document DTOs. Both conversions look up each section by code
 * through GetSectionItems, which casts the items to the row type the target list needs.
 * ToAoshinDocument then splits the BS section with ApplyBs. FilePaths is passed on as the same
 * list instance, and BoundingBoxes and FileInfos on the targets are left at their empty defaults.
 */
using OCRClient.Application.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace OCRClient.Application.DTOs
{
    /// <summary>
    /// Ocr2 の JSON から生成される帳票 DTO
    /// </summary>
    public class OcrDocumentDto
    {
        public string DocumentType { get; set; }

        public Guid? RequestID { get; set; }

        public List<string> FilePaths { get; set; }

        /// <summary>
        /// A missing section yields an empty list, so each section list on the result is non-null;
        /// every call builds a new DTO, but all of them share one FilePaths list.
        /// </summary>
        public AoshinDocumentDto ToAoshinDocument()
        {
            var doc = new AoshinDocumentDto
            {
                DocumentType = DocumentType,
                RequestID = RequestID,
                FilePaths = FilePaths
            };

            doc.BaseInfo = GetSectionItems<BaseInfoItemDto>("BASE_INFO");
            doc.Shunyu = GetSectionItems<ShunyuRowDto>("SHUNYU");
            doc.Genka = GetSectionItems<GenkaRowDto>("GENKA");
            doc.Ikusei = GetSectionItems<IkuseiRowDto>("IKUSEI");
            doc.NonsanIgaiTana = GetSectionItems<NonsanIgaiTanaRowDto>("NONSAN_IGAI_TANA");
            doc.Kojinhi = GetSectionItems<KojinhiRowDto>("KOJINHI");
            doc.SenjushaKyuyo = GetSectionItems<SenjushaKyuyoRowDto>("SENJUSHA_KYUYO");

            ApplyBs(doc);

            return doc;
        }

        /// <summary>
        /// Uses the same lookups as ToAoshinDocument except NonsanIgaiTana and BS, which
        /// ShushiDocumentDto has no lists for, so those sections are ignored here.
        /// </summary>
        public ShushiDocumentDto ToShushiDocument()
        {
            return new ShushiDocumentDto
            {
                DocumentType = DocumentType,
                RequestID = RequestID,
                FilePaths = FilePaths,

                BaseInfo = GetSectionItems<BaseInfoItemDto>("BASE_INFO"),
                Shunyu = GetSectionItems<ShunyuRowDto>("SHUNYU"),
                Genka = GetSectionItems<GenkaRowDto>("GENKA"),
                Ikusei = GetSectionItems<IkuseiRowDto>("IKUSEI"),
                Kojinhi = GetSectionItems<KojinhiRowDto>("KOJINHI"),
                SenjushaKyuyo = GetSectionItems<SenjushaKyuyoRowDto>("SENJUSHA_KYUYO"),
            };
        }

        /// <summary>
        /// Takes the first section whose code matches ignoring case, so "shunyu" finds "SHUNYU";
        /// sections with a null code are skipped, and with duplicate codes only the first one is
        /// read.
        /// </summary>
        private List<T> GetSectionItems<T>(string sectionCode)
            where T : OcrItemDto
        {
            var section = Sections.FirstOrDefault(s =>
                s.SectionCode?.Equals(sectionCode, StringComparison.OrdinalIgnoreCase) == true);

            if (section == null)
                return new List<T>();

            // Cast throws InvalidCastException if any item in the section is not a T, so each
            // section must hold only its own row type.
            return section.Items
                          .Cast<T>()
                          .ToList();
        }

        // BS セクションの行を Type により BsShisan（資産）と BsFusai（負債）に振り分ける
        private void ApplyBs(AoshinDocumentDto target)
        {
            var bsSection = Sections.FirstOrDefault(s =>
            s.SectionCode?.Equals("BS",
                                  StringComparison.OrdinalIgnoreCase) == true);

            if (bsSection == null)
                return;

            // Type is compared with case-sensitive ==, so a row typed "shisan" or null lands in
            // neither list.
            var rows = bsSection.Items.Cast<BSRowDto>().ToList();
            target.BsShisan = rows.Where(r => r.Type == "SHISAN").ToList();
            target.BsFusai = rows.Where(r => r.Type == "FUSAI").ToList();
        }

        public List<OcrSectionDto> Sections { get; set; }
            = new List<OcrSectionDto>();
    }
}
