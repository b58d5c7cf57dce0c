/*
 * Turns the OCR server's JSON into the domain OcrDocument: AoshinOcrMapper ("AOSHIN", the blue-return
 * statement), ShushiOcrMapper ("SHUSHI", the income/expense statement) and the factory that picks one
 * by document type. The layout (also in the README):
 *   { "requestId": "<guid>", "documentType": "AOSHIN" | "SHUSHI",
 *     "files": [ { "type": "file", "filename": "p1.png", "width": 1654, "height": 2339 } ],
 *     "sections": {
 *       "BaseInfo": { "Year", "Address", "NameKana", "Name", "Gyoshu", "Noen", "Tel", "ZeirishiAddress",
 *                     "ZeirishiName", "ZeirishiTel", "SeiriNo" },
 *       "Shunyu": { "Tabata": [row], "Kaju": [row], "TokushuShisetsu": [row], "ChikusanbutsuSonota": [row] },
 *       "Genka": [row], "Ikusei": [row], "Kojinhi": [row], "SenjushaKyuyo": [row],
 *       "NonsanIgaiTana": { "HanbaiYouDoubutsu": [row], "ShiryouHiryouTou": [row],
 *                           "MishuukakuNousanbutsu": [row], "NonsanIgaiTanaSonota": [row] },
 *       "BS_Kari": [row], "BS_Kashi": [row] },
 *     "boxes": [ { "filename": "p1.png", "section": "Shunyu.Tabata[0]", "key": "HanbaiKin",
 *                  "x": 1, "y": 2, "width": 3, "height": 4 } ] }
 * Section names are those of Common.Enum; a row holds its values (strings or numbers) under the
 * domain item's property names (Aoshin Genka "Kikan" is an array of strings). A box belongs to the
 * row whose path it names ("Genka[0]", "BS_Kari[1]", "NonsanIgaiTana.HanbaiYouDoubutsu[0]") or to
 * "BaseInfo", whose keys are the header keys above (the reading of the name shares the "Name" box).
 * BS_Kari rows are assets (Shisan), BS_Kashi rows liabilities (Fusai); Shushi has neither, nor
 * NonsanIgaiTana. A section that is absent stays null on the document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using OCRClient.Application.Common.Constants;
using OCRClient.Application.Interfaces.Ocr;
using OCRClient.Domain.Aggregate;
using OCRClient.Domain.Aoshin;
using OCRClient.Domain.Shushi;
using static OCRClient.Application.Services.OcrJson;

namespace OCRClient.Application.Services
{
    /// <summary>
    /// 青色申告決算書の OCR JSON → OcrDocument
    /// </summary>
    public class AoshinOcrMapper : IOcrMapper
    {
        /// <summary>
        /// OcrMapperFactory compares this ignoring case, so "aoshin" also selects this mapper.
        /// </summary>
        public string DocumentType => "AOSHIN";

        /// <summary>
        /// Starts from NewDocument and fills one property per section found under "sections". Each
        /// block is independent, so a missing or JSON-null section leaves its property unset while
        /// the others still map. Every field goes through Text, so a missing key or a value that is
        /// neither string nor number becomes null rather than failing.
        /// </summary>
        public OcrDocument Map(JsonDocument json)
        {
            var root = json.RootElement;
            var s = SectionsOf(root);
            var doc = NewDocument(root);

            // BaseInfo is a single object, not rows, so its boxes are the ones whose section is
            // exactly the BaseInfo name, with no index.
            if (Has(s, Sections.BaseInfo, out var bi))
            {
                doc.AoshinBaseInfo = new AoshinBaseInfo(Text(bi, "Year"), Text(bi, "Address"), Text(bi, "NameKana"), Text(bi, "Name"),
                    Text(bi, "Gyoshu"), Text(bi, "Noen"), Text(bi, "Tel"), Text(bi, "ZeirishiAddress"), Text(bi, "ZeirishiName"),
                    Text(bi, "ZeirishiTel"), Text(bi, "SeiriNo"))
                { CellBoundingBoxes = Boxes(root, Sections.BaseInfo, true) };
            }

            // The Shunyu object is only tested for presence here; its rows come from the four
            // lists read by Add.
            if (Has(s, Sections.Shunyu, out _))
            {
                doc.AoshinShunyu = new AoshinShunyu();
                // Reads the named list inside the Shunyu object. A missing list, or one that is
                // not an array, adds nothing, so AoshinShunyu can exist with some or all lists
                // empty. Row paths carry the list name, e.g. the section name followed by
                // ".Tabata[2]" for the third Tabata row.
                void Add(string list, List<AoshinShunyuItem> target)
                {
                    foreach (var (r, path) in Rows(s, Sections.Shunyu, list))
                        target.Add(new AoshinShunyuItem(Text(r, "Bunrui"), Text(r, "Kubun"), Text(r, "Menseki"), Text(r, "Shukaku"),
                            Text(r, "KishuTanaAmount"), Text(r, "KishuTanaKin"), Text(r, "HanbaiKin"), Text(r, "KajiKin"),
                            Text(r, "KimatuTanaAmount"), Text(r, "KimatuTanaKin"))
                        { CellBoundingBoxes = Boxes(root, path, false) });
                }
                Add("Tabata", doc.AoshinShunyu.Tabata);
                Add("Kaju", doc.AoshinShunyu.Kaju);
                Add("TokushuShisetsu", doc.AoshinShunyu.TokushuShisetsu);
                Add("ChikusanbutsuSonota", doc.AoshinShunyu.ChikusanbutsuSonota);
            }

            // "Kikan" is the only field read with TextList. An array gives one entry per element,
            // a single string or number gives a one-item list, and a missing key gives an empty
            // list.
            if (Has(s, Sections.Genka, out _))
            {
                doc.AoshinGenka = new AoshinGenka();
                // Genka is a plain array of rows, so Rows gets no list name and each path is the
                // section name plus the row index.
                foreach (var (r, path) in Rows(s, Sections.Genka))
                    doc.AoshinGenka.Items.Add(new AoshinGenkaItem(Text(r, "Name"), Text(r, "Kubun"), Text(r, "Amount"),
                        Text(r, "ShutokuMonth"), Text(r, "KisoKin"), Text(r, "ShutokuKin"), Text(r, "Shokyaku"), Text(r, "Houhou"),
                        Text(r, "Taiyou"), Text(r, "Ritu"), TextList(r, "Kikan"), Text(r, "FutsuKin"), Text(r, "WarimashiKin"),
                        Text(r, "GokeiKin"), Text(r, "Wariai"), Text(r, "KeihiKin"), Text(r, "Zandaka"), Text(r, "Tekiyo"))
                    { CellBoundingBoxes = Boxes(root, path, false) });
            }

            if (Has(s, Sections.Ikusei, out _))
            {
                doc.AoshinIkusei = new AoshinIkusei();
                foreach (var (r, path) in Rows(s, Sections.Ikusei))
                    doc.AoshinIkusei.Items.Add(new AoshinIkuseiItem(Text(r, "Name"), Text(r, "Kubun"), Text(r, "ShutokuDate"),
                        Text(r, "KishuKin"), Text(r, "PurchaseKin"), Text(r, "CostKin"), Text(r, "IkuseiKin"), Text(r, "ShunyuKin"),
                        Text(r, "KasanKin"), Text(r, "SeijukuKin"), Text(r, "KimatsuKin"))
                    { CellBoundingBoxes = Boxes(root, path, false) });
            }

            // Either side alone is enough to create AoshinBS. The absent side's Rows yields
            // nothing, leaving that list empty.
            if (Has(s, Sections.BS_Kari, out _) || Has(s, Sections.BS_Kashi, out _))
            {
                doc.AoshinBS = new AoshinBS();
                // Each row's boxes are looked up by its own section's path, so asset and liability
                // rows at the same index do not share boxes.
                void Add(string section, List<BSItem> target)
                {
                    foreach (var (r, path) in Rows(s, section))
                        target.Add(new BSItem(Text(r, "Name"), Text(r, "Kishu"), Text(r, "Kimatsu")) { CellBoundingBoxes = Boxes(root, path, false) });
                }
                Add(Sections.BS_Kari, doc.AoshinBS.Shisan);
                Add(Sections.BS_Kashi, doc.AoshinBS.Fusai);
            }

            if (Has(s, Sections.Kojinhi, out _))
            {
                doc.AoshinKojinhi = new AoshinKojinhi();
                foreach (var (r, path) in Rows(s, Sections.Kojinhi))
                    doc.AoshinKojinhi.Items.Add(new AoshinKojinhiItem(Text(r, "Koumokumei"), Text(r, "Nissuu"), Text(r, "Genkin"),
                        Text(r, "Genbutsu"), Text(r, "Goukei"), Text(r, "Gensen"))
                    { CellBoundingBoxes = Boxes(root, path, false) });
            }

            // Same pattern as Shunyu: four named lists inside one object, with each row path
            // including the list name.
            if (Has(s, Sections.NonsanIgaiTana, out _))
            {
                doc.AoshinNonsanIgaiTana = new AoshinNonsanIgaiTana();
                void Add(string list, List<NonsanIgaiTanaItem> target)
                {
                    foreach (var (r, path) in Rows(s, Sections.NonsanIgaiTana, list))
                        target.Add(new NonsanIgaiTanaItem(Text(r, "Bunrui"), Text(r, "Seihinmei"), Text(r, "KishuSuuryou"),
                            Text(r, "KishuKingaku"), Text(r, "KimatuSuuryou"), Text(r, "KimatuKingaku"))
                        { CellBoundingBoxes = Boxes(root, path, false) });
                }
                Add("HanbaiYouDoubutsu", doc.AoshinNonsanIgaiTana.HanbaiYouDoubutsu);
                Add("ShiryouHiryouTou", doc.AoshinNonsanIgaiTana.ShiryouHiryouTou);
                Add("MishuukakuNousanbutsu", doc.AoshinNonsanIgaiTana.MishuukakuNousanbutsu);
                Add("NonsanIgaiTanaSonota", doc.AoshinNonsanIgaiTana.NonsanIgaiTanaSonota);
            }

            // Eight fields per row, including the pay columns that the Shushi mapper does not
            // read.
            if (Has(s, Sections.SenjushaKyuyo, out _))
            {
                doc.AoshinSenjushaKyuyo = new AoshinSenjushaKyuyo();
                foreach (var (r, path) in Rows(s, Sections.SenjushaKyuyo))
                    doc.AoshinSenjushaKyuyo.Items.Add(new AoshinSenjushaKyuyoItem(Text(r, "Shimei"), Text(r, "Tsuzukigara"),
                        Text(r, "Nenrei"), Text(r, "Juugigetsusuu"), Text(r, "Kyuryo"), Text(r, "Shouyo"), Text(r, "Goukei"),
                        Text(r, "Gensen"))
                    { CellBoundingBoxes = Boxes(root, path, false) });
            }

            return doc;
        }
    }

    /// <summary>
    /// 収支内訳書の OCR JSON → OcrDocument
    /// </summary>
    public class ShushiOcrMapper : IOcrMapper
    {
        public string DocumentType => "SHUSHI";

        /// <summary>
        /// Mirrors AoshinOcrMapper.Map but never reads BS_Kari, BS_Kashi or NonsanIgaiTana, even
        /// when they are present. Its Shunyu and SenjushaKyuyo rows also take fewer fields.
        /// </summary>
        public OcrDocument Map(JsonDocument json)
        {
            var root = json.RootElement;
            var s = SectionsOf(root);
            var doc = NewDocument(root);

            if (Has(s, Sections.BaseInfo, out var bi))
            {
                doc.ShushiBaseInfo = new ShushiBaseInfo(Text(bi, "Year"), Text(bi, "Address"), Text(bi, "NameKana"), Text(bi, "Name"),
                    Text(bi, "Gyoshu"), Text(bi, "Noen"), Text(bi, "Tel"), Text(bi, "ZeirishiAddress"), Text(bi, "ZeirishiName"),
                    Text(bi, "ZeirishiTel"), Text(bi, "SeiriNo"))
                { CellBoundingBoxes = Boxes(root, Sections.BaseInfo, true) };
            }

            if (Has(s, Sections.Shunyu, out _))
            {
                doc.ShushiShunyu = new ShushiShunyu();
                // Unlike the Aoshin rows, "Shukaku" is not read here.
                void Add(string list, List<ShushiShunyuItem> target)
                {
                    foreach (var (r, path) in Rows(s, Sections.Shunyu, list))
                        target.Add(new ShushiShunyuItem(Text(r, "Bunrui"), Text(r, "Kubun"), Text(r, "Menseki"),
                            Text(r, "KishuTanaAmount"), Text(r, "KishuTanaKin"), Text(r, "HanbaiKin"), Text(r, "KajiKin"),
                            Text(r, "KimatuTanaAmount"), Text(r, "KimatuTanaKin"))
                        { CellBoundingBoxes = Boxes(root, path, false) });
                }
                Add("Tabata", doc.ShushiShunyu.Tabata);
                Add("Kaju", doc.ShushiShunyu.Kaju);
                Add("TokushuShisetsu", doc.ShushiShunyu.TokushuShisetsu);
                Add("ChikusanbutsuSonota", doc.ShushiShunyu.ChikusanbutsuSonota);
            }

            if (Has(s, Sections.Genka, out _))
            {
                doc.ShushiGenka = new ShushiGenka();
                // Here "Kikan" goes through Text, so an array value becomes null; only a single
                // string or number is kept.
                foreach (var (r, path) in Rows(s, Sections.Genka))
                    doc.ShushiGenka.Items.Add(new ShushiGenkaItem(Text(r, "Name"), Text(r, "Kubun"), Text(r, "Amount"),
                        Text(r, "ShutokuMonth"), Text(r, "KisoKin"), Text(r, "ShutokuKin"), Text(r, "Shokyaku"), Text(r, "Houhou"),
                        Text(r, "Taiyou"), Text(r, "Ritu"), Text(r, "Kikan"), Text(r, "FutsuKin"), Text(r, "WarimashiKin"),
                        Text(r, "GokeiKin"), Text(r, "Wariai"), Text(r, "KeihiKin"), Text(r, "Zandaka"), Text(r, "Tekiyo"))
                    { CellBoundingBoxes = Boxes(root, path, false) });
            }

            if (Has(s, Sections.Ikusei, out _))
            {
                doc.ShushiIkusei = new ShushiIkusei();
                foreach (var (r, path) in Rows(s, Sections.Ikusei))
                    doc.ShushiIkusei.Items.Add(new ShushiIkuseiItem(Text(r, "Name"), Text(r, "Kubun"), Text(r, "ShutokuDate"),
                        Text(r, "KishuKin"), Text(r, "PurchaseKin"), Text(r, "CostKin"), Text(r, "IkuseiKin"), Text(r, "ShunyuKin"),
                        Text(r, "KasanKin"), Text(r, "SeijukuKin"), Text(r, "KimatsuKin"))
                    { CellBoundingBoxes = Boxes(root, path, false) });
            }

            if (Has(s, Sections.Kojinhi, out _))
            {
                doc.ShushiKojinhi = new ShushiKojinhi();
                foreach (var (r, path) in Rows(s, Sections.Kojinhi))
                    doc.ShushiKojinhi.Items.Add(new ShushiKojinhiItem(Text(r, "Koumokumei"), Text(r, "Nissuu"), Text(r, "Genkin"),
                        Text(r, "Genbutsu"), Text(r, "Goukei"), Text(r, "Gensen"))
                    { CellBoundingBoxes = Boxes(root, path, false) });
            }

            if (Has(s, Sections.SenjushaKyuyo, out _))
            {
                doc.ShushiSenjushaKyuyo = new ShushiSenjushaKyuyo();
                // Only these four columns are read; any pay fields in the row are ignored.
                foreach (var (r, path) in Rows(s, Sections.SenjushaKyuyo))
                    doc.ShushiSenjushaKyuyo.Items.Add(new ShushiSenjushaKyuyoItem(Text(r, "Shimei"), Text(r, "Tsuzukigara"),
                        Text(r, "Nenrei"), Text(r, "Juugigetsusuu"))
                    { CellBoundingBoxes = Boxes(root, path, false) });
            }

            return doc;
        }
    }

    public class OcrMapperFactory : IOcrMapperFactory
    {
        private readonly IEnumerable<IOcrMapper> _mappers;

        public OcrMapperFactory(IEnumerable<IOcrMapper> mappers)
        {
            _mappers = mappers;
        }

        /// <summary>
        /// Matching is ordinal and ignores case, and the first matching mapper wins. A null or
        /// unknown type throws NotSupportedException.
        /// </summary>
        public IOcrMapper GetMapper(string documentType)
            => _mappers.FirstOrDefault(m => string.Equals(m.DocumentType, documentType, StringComparison.OrdinalIgnoreCase))
               ?? throw new NotSupportedException($"帳票種別 {documentType} には対応していません。");
    }

    /// <summary>
    /// OCR JSON の読み取り（マッパー共通）
    /// </summary>
    internal static class OcrJson
    {
        /// <summary>
        /// When root is not an object or lacks "sections", this returns default(JsonElement), whose
        /// ValueKind is Undefined. Has then fails for every name, so Map returns just the
        /// NewDocument result.
        /// </summary>
        public static JsonElement SectionsOf(JsonElement root)
            => root.ValueKind == JsonValueKind.Object && root.TryGetProperty("sections", out var s) ? s : default;

        /// <summary>
        /// A section written as JSON null counts as absent; its kind is not otherwise checked. Rows
        /// needs an array, or an object holding the list, and Text gives null on a non-object, so a
        /// misshapen section yields an empty or all-null part rather than an exception.
        /// </summary>
        public static bool Has(JsonElement sections, string name, out JsonElement section)
        {
            section = default;
            return sections.ValueKind == JsonValueKind.Object && sections.TryGetProperty(name, out section)
                && section.ValueKind != JsonValueKind.Null;
        }

        /// <summary>requestId と type="file" のファイル名一覧を持つ空の帳票</summary>
        public static OcrDocument NewDocument(JsonElement root)
        {
            // FilePaths starts as an empty list, so JSON without "files" still gives a non-null
            // list.
            var doc = new OcrDocument { FilePaths = new List<string>() };
            // A requestId that is missing, numeric or not parsable as a GUID leaves RequestID
            // unassigned.
            if (Guid.TryParse(Text(root, "requestId"), out var id))
                doc.RequestID = id;
            // Unlike Text, TryGetProperty here needs root to be a JSON object and throws
            // InvalidOperationException otherwise. Only entries whose "type" is exactly "file"
            // (case-sensitive) are kept, and such an entry without a string "filename" adds null.
            if (root.TryGetProperty("files", out var files) && files.ValueKind == JsonValueKind.Array)
                doc.FilePaths.AddRange(files.EnumerateArray().Where(f => Text(f, "type") == "file").Select(f => Text(f, "filename")));
            return doc;
        }

        /// <summary>文字列はそのまま、数値は書かれたとおりの文字列、それ以外は null</summary>
        public static string Text(JsonElement obj, string name)
        {
            if (obj.ValueKind != JsonValueKind.Object || !obj.TryGetProperty(name, out var v))
                return null;
            // Numbers keep their written form with no parsing or rounding, e.g. 1.50 stays "1.50"
            // and 1e3 stays "1e3"; true, false, null, arrays and objects all give null.
            return v.ValueKind switch
            {
                JsonValueKind.String => v.GetString(),
                JsonValueKind.Number => v.GetRawText(),
                _ => null
            };
        }

        public static List<string> TextList(JsonElement obj, string name)
        {
            // Array elements that are not strings keep their raw JSON, e.g. ["4", 5, null] gives
            // "4", "5" and "null".
            if (obj.ValueKind == JsonValueKind.Object && obj.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.Array)
                return v.EnumerateArray().Select(e => e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText()).ToList();
            // A non-array value falls back to Text, so it follows the same string-or-number rule.
            var single = Text(obj, name);
            return single == null ? new List<string>() : new List<string> { single };
        }

        /// <summary>セクション（または表の一覧）の行と、その行の bounding box 用のパス（例: Shunyu.Tabata[0]）</summary>
        public static IEnumerable<(JsonElement Row, string Path)> Rows(JsonElement sections, string section, string list = null)
        {
            // As an iterator, none of this runs until the caller enumerates the result.
            if (!Has(sections, section, out var node))
                yield break;
            var path = section;
            if (list != null)
            {
                // node is replaced by the named list. A section that is not an object, or that
                // lacks the list, yields no rows.
                if (node.ValueKind != JsonValueKind.Object || !node.TryGetProperty(list, out node))
                    yield break;
                path = section + "." + list;
            }
            if (node.ValueKind != JsonValueKind.Array)
                yield break;
            // The index counts every array element whatever its kind, so each path number matches
            // the row's position in the JSON array that box sections refer to.
            var i = 0;
            foreach (var row in node.EnumerateArray())
                yield return (row, $"{path}[{i++}]");
        }

        /// <summary>
        /// section が path の box。基本情報は項目キーそのもの、表の行は Section.Key をキーにする
        /// （同じキーが複数あれば後のものが残る）。
        /// </summary>
        public static Dictionary<string, CellBoundingBox> Boxes(JsonElement root, string path, bool byBareKey)
        {
            // Each call scans the whole "boxes" array, once per row. It always returns a
            // dictionary, empty when there is no "boxes" array or no box matches.
            var result = new Dictionary<string, CellBoundingBox>();
            if (!root.TryGetProperty("boxes", out var boxes) || boxes.ValueKind != JsonValueKind.Array)
                return result;
            foreach (var b in boxes.EnumerateArray())
            {
                // The comparison is exact and case-sensitive; a box without a string "section"
                // gives null and is skipped.
                if (Text(b, "section") != path)
                    continue;
                var box = new CellBoundingBox
                {
                    Section = path,
                    Key = Text(b, "key") ?? "",
                    FileName = Text(b, "filename") ?? "",
                    X = Int(b, "x"),
                    Y = Int(b, "y"),
                    Width = Int(b, "width"),
                    Height = Int(b, "height"),
                };
                // Example: for path "Genka[0]", a box with key "Kubun" is stored as
                // "Genka[0].Kubun", and with byBareKey as just "Kubun". A box with no key is
                // stored under "Genka[0]." or "".
                result[byBareKey ? box.Key : $"{box.Section}.{box.Key}"] = box;
            }
            return result;
        }

        /// <summary>
        /// Int is reached only for boxes whose section matched, which requires b to be an object,
        /// so TryGetProperty never sees a non-object here. A fractional value such as 12.5, a
        /// number outside int range, or a numeric string gives null.
        /// </summary>
        private static int? Int(JsonElement obj, string name)
            => obj.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out var i) ? i : (int?)null;
    }
}
