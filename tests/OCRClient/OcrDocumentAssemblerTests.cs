/*
 * Builds OCR domain documents by hand and checks two conversions. OcrDocumentAssembler first
 * flattens a document into a DTO of coded sections, and the DTO then regroups into the editor
 * documents. Aoshin fills every blue-return section and puts bounding boxes on some header and
 * income cells. Shushi fills the income/expense sections and leaves Ikusei empty. Each test checks
 * the section codes in order, then traces single fields from the values built here to the
 * regrouped rows, including values that come from the list a row sits in rather than from the row
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OCRClient.Application.Services;
using OCRClient.Domain.Aggregate;
using OCRClient.Domain.Aoshin;
using OCRClient.Domain.Shushi;
using Xunit;

namespace Evnevo.Tests.Ocr
{
    public class OcrDocumentAssemblerTests
    {
        /// <summary>
        /// A fixed id lets the tests check that both the DTO and the editor document carry the
        /// request id through.
        /// </summary>
        internal static readonly Guid RequestId = new Guid("6f1c2a9e-0000-4000-8000-000000000001");

        /// <summary>
        /// Y is x + 1, and every box is 30 by 12 on p1.png, so boxes are told apart by X alone, as
        /// the assertions do.
        /// </summary>
        internal static CellBoundingBox Box(string section, string key, int x) =>
            new CellBoundingBox { Section = section, Key = key, FileName = "p1.png", X = x, Y = x + 1, Width = 30, Height = 12 };

        /// <summary>A blue-return statement as the OCR mapper hands it over, every section filled and valid.</summary>
        internal static OcrDocument Aoshin()
        {
            var doc = new OcrDocument { FilePaths = new List<string> { "p1.png", "p2.png" }, RequestID = RequestId };
            // Eleven header values, matching the 11 header items checked in the first test: the
            // year first, then the address, the kana name and the kanji name.
            doc.AoshinBaseInfo = new AoshinBaseInfo("R5", "東京都千代田区1-1", "ノウカ タロウ", "農家 太郎", "稲作", "農家農園",
                "03-0000-0000", "", "", "", "123");
            doc.AoshinBaseInfo.CellBoundingBoxes["year"] = Box("BaseInfo", "Year", 10);
            // Stored only under "name", yet the test expects both the kanji and the kana header
            // items to carry this box.
            doc.AoshinBaseInfo.CellBoundingBoxes["name"] = Box("BaseInfo", "NameKanji", 50);

            doc.AoshinShunyu = new AoshinShunyu();
            // The first argument, "ignored", does not survive: the regrouped row takes its
            // category from the Tabata list instead.
            var rice = new AoshinShunyuItem("ignored", "米", "50", "3000", "", "", "1,200,000", "50,000", "", "");
            // Keyed here by section and cell, but the editor row keys it by the cell key
            // HanbaiKin, and its MapKey becomes "p1.png|Shunyu.Tabata[0].HanbaiKin".
            rice.CellBoundingBoxes["Shunyu.Tabata[0].HanbaiKin"] = Box("Shunyu.Tabata[0]", "HanbaiKin", 100);
            doc.AoshinShunyu.Tabata.Add(rice);
            doc.AoshinShunyu.Kaju.Add(new AoshinShunyuItem("", "みかん", "10", "800", "", "", "400,000", "", "", ""));

            doc.AoshinGenka = new AoshinGenka();
            // The period is a list, {"12", "3"}, and the Aoshin editor row keeps only its first
            // entry, "12".
            doc.AoshinGenka.Items.Add(new AoshinGenkaItem("トラクター", "機械", "1", "R5.4", "3,000,000", "3,000,000", "", "定額", "7",
                "0.143", new List<string> { "12", "3" }, "428,571", "", "428,571", "100", "428,571", "2,000,000", ""));

            doc.AoshinIkusei = new AoshinIkusei();
            doc.AoshinIkusei.Items.Add(new AoshinIkuseiItem("みかん", "果樹", "R4.3.15", "100000", "0", "50000", "50000", "0", "0", "0", "150000"));

            doc.AoshinBS = new AoshinBS();
            doc.AoshinBS.Shisan.Add(new BSItem("現金", "100", "200"));
            doc.AoshinBS.Fusai.Add(new BSItem("借入金", "50", "40"));

            doc.AoshinKojinhi = new AoshinKojinhi();
            doc.AoshinKojinhi.Items.Add(new AoshinKojinhiItem("田植え手伝い", "3", "30000", "", "30000", "0"));

            doc.AoshinNonsanIgaiTana = new AoshinNonsanIgaiTana();
            // As with the rice row, "x" is replaced by the category of the list it sits in, 販売用動物.
            doc.AoshinNonsanIgaiTana.HanbaiYouDoubutsu.Add(new NonsanIgaiTanaItem("x", "子牛", "1", "100000", "2", "200000"));

            doc.AoshinSenjushaKyuyo = new AoshinSenjushaKyuyo();
            doc.AoshinSenjushaKyuyo.Items.Add(new AoshinSenjushaKyuyoItem("農家 花子", "妻", "45", "12", "1,200,000", "", "1,200,000", "0"));
            return doc;
        }

        /// <summary>An income/expense statement, every section it has filled and valid.</summary>
        internal static OcrDocument Shushi()
        {
            // No RequestID is set here, and the Shushi test expects it to come back as null.
            var doc = new OcrDocument { FilePaths = new List<string> { "s1.png" } };
            doc.ShushiBaseInfo = new ShushiBaseInfo("R5", "大阪府", "ノウカ ジロウ", "農家 次郎", "畑作", "", "", "", "", "", "");
            doc.ShushiShunyu = new ShushiShunyu();
            doc.ShushiShunyu.ChikusanbutsuSonota.Add(new ShushiShunyuItem("", "鶏卵", "", "", "", "900,000", "", "", ""));
            doc.ShushiGenka = new ShushiGenka();
            doc.ShushiGenka.Items.Add(new ShushiGenkaItem("ビニールハウス", "構築物", "1", "H30.6", "800,000", "800,000", "", "定率", "14",
                "0.143", "12", "114,400", "", "114,400", "100", "114,400", "500,000", ""));
            // An empty section: the DTO still lists IKUSEI, and the editor document gets an empty
            // list.
            doc.ShushiIkusei = new ShushiIkusei();
            doc.ShushiKojinhi = new ShushiKojinhi();
            doc.ShushiKojinhi.Items.Add(new ShushiKojinhiItem("収穫作業", "5", "50000", "", "50000", ""));
            doc.ShushiSenjushaKyuyo = new ShushiSenjushaKyuyo();
            doc.ShushiSenjushaKyuyo.Items.Add(new ShushiSenjushaKyuyoItem("農家 三郎", "子", "20", "10"));
            return doc;
        }

        [Fact]
        public void AoshinDocumentFlattensToSectionsAndRegroupsIntoTheEditorDocument()
        {
            var dto = new OcrDocumentAssembler().ToDto(Aoshin(), "AOSHIN", new List<string> { "p1.png", "p2.png" });

            Assert.Equal("AOSHIN", dto.DocumentType);
            Assert.Equal(RequestId, dto.RequestID);
            // Sections come out in this fixed order, one for each filled part of the document.
            Assert.Equal(new[] { "BASE_INFO", "SHUNYU", "GENKA", "IKUSEI", "BS", "KOJINHI", "NONSAN_IGAI_TANA", "SENJUSHA_KYUYO" },
                dto.Sections.Select(s => s.SectionCode));

            var a = dto.ToAoshinDocument();
            Assert.Equal(RequestId, a.RequestID);
            Assert.Equal(new[] { "p1.png", "p2.png" }, a.FilePaths);

            // Header: one item per field in a fixed order; the boxes are looked up by the bare field code,
            // and the kana name shares the box of the name.
            Assert.Equal(11, a.BaseInfo.Count);
            Assert.Equal(("NAME", "氏名", "農家 太郎"), (a.BaseInfo[3].Code, a.BaseInfo[3].Label, a.BaseInfo[3].Value));
            Assert.Equal(10, a.BaseInfo[0].CellBoundingBoxes["year"].X);
            Assert.Equal(50, a.BaseInfo[2].CellBoundingBoxes["name"].X);
            Assert.Equal(50, a.BaseInfo[3].CellBoundingBoxes["name"].X);
            // The address, at index 1, has no box in the source, so its map is empty.
            Assert.Empty(a.BaseInfo[1].CellBoundingBoxes);

            // Income rows take their category from the list they sit in; their boxes are keyed by the cell key.
            Assert.Equal(new[] { ("田畑", "米", "3000"), ("果樹", "みかん", "800") }, a.Shunyu.Select(r => (r.Bunrui, r.Kubun, r.Shukaku)));
            Assert.Equal("p1.png|Shunyu.Tabata[0].HanbaiKin", a.Shunyu[0].CellBoundingBoxes["HanbaiKin"].MapKey);

            // The depreciation period list gives its first entry.
            Assert.Equal("12", a.Genka.Single().Kikan);
            Assert.Equal("2,000,000", a.Genka[0].Zandaka);
            Assert.Equal("R4.3.15", a.Ikusei.Single().ShutokuDate);

            // Balance sheet rows are split back into assets and liabilities.
            Assert.Equal(("現金", "200"), (a.BsShisan.Single().Name, a.BsShisan[0].Kimatsu));
            Assert.Equal(("借入金", "40"), (a.BsFusai.Single().Name, a.BsFusai[0].Kimatsu));

            Assert.Equal("30000", a.Kojinhi.Single().Goukei);
            Assert.Equal(("販売用動物", "子牛"), (a.NonsanIgaiTana.Single().Bunrui, a.NonsanIgaiTana[0].Seihinmei));
            Assert.Equal(("農家 花子", "1,200,000"), (a.SenjushaKyuyo.Single().Shimei, a.SenjushaKyuyo[0].Goukei));
        }

        [Fact]
        public void ShushiDocumentKeepsItsOwnSectionsAndWholeDepreciationPeriod()
        {
            var dto = new OcrDocumentAssembler().ToDto(Shushi(), "SHUSHI", new List<string> { "s1.png" });
            // BS and NONSAN_IGAI_TANA are absent, because Shushi() sets neither.
            Assert.Equal(new[] { "BASE_INFO", "SHUNYU", "GENKA", "IKUSEI", "KOJINHI", "SENJUSHA_KYUYO" },
                dto.Sections.Select(s => s.SectionCode));

            var s = dto.ToShushiDocument();
            Assert.Null(s.RequestID);
            Assert.Equal("農家 次郎", s.BaseInfo.Single(i => i.Code == "NAME").Value);
            // The category comes from the ChikusanbutsuSonota list, and the empty harvest field
            // comes back as null, not "".
            Assert.Equal(("畜産物・その他", "鶏卵", null), (s.Shunyu.Single().Bunrui, s.Shunyu[0].Kubun, s.Shunyu[0].Shukaku));
            // Shushi's period is one string: all of it is carried over, not its first character.
            Assert.Equal("12", s.Genka.Single().Kikan);
            Assert.Empty(s.Ikusei);
            Assert.Equal("収穫作業", s.Kojinhi.Single().Koumokumei);
            var kyuyo = s.SenjushaKyuyo.Single();
            // Fields the item was not given, such as the salary, read back as null.
            Assert.Equal(("農家 三郎", "10", null), (kyuyo.Shimei, kyuyo.Juugigetsusuu, kyuyo.Kyuryo));
        }
    }
}
