/*
 * Converts a domain OcrDocument into the generic OcrDocumentDto by turning each non-null form
 * section into an OcrSectionDto of typed rows. ToDto is the only public entry point. It calls one
 * Map* overload per section, chosen by whether the section has an Aoshin or a Shushi type. Each
 * mapper copies row fields one to one and converts the row's CellBoundingBox dictionary through
 * MapCellBBoxes. Table sections are flattened into one item list per section, with categories
 * recorded in Bunrui or Type. Base-info sections emit one item per field, and each item carries
 * only the bounding box for that field's code.
 */
using System;
using System.Collections.Generic;
using OCRClient.Application.Common;
using OCRClient.Application.DTOs;
using OCRClient.Application.Interfaces.Ocr;
using OCRClient.Domain.Aggregate;
using OCRClient.Domain.Aoshin;
using OCRClient.Domain.Shushi;
using System.Linq;

namespace OCRClient.Application.Services
{
    /// <summary>
    /// ドメインの OcrDocument → 汎用 OcrDocumentDto へ変換する。
    /// 青色申告（Aoshin）と白色申告（Shushi）の両方に対応する。
    /// </summary>
    public class OcrDocumentAssembler : IOcrDocumentAssembler
    {
        /// <summary>
        /// Sections are appended in a fixed order, Aoshin ones first and then Shushi ones. A null
        /// section is skipped rather than producing an empty entry. The two families are checked
        /// independently, so a document that has both an Aoshin and a Shushi base info yields two
        /// BASE_INFO sections.
        /// </summary>
        public OcrDocumentDto ToDto(OcrDocument document, string documentType, List<string> sourceFiles)
        {
            // RequestID comes from the document, while DocumentType and FilePaths come from the
            // caller's arguments.
            var dto = new OcrDocumentDto
            {
                DocumentType = documentType,
                RequestID = document.RequestID,
                FilePaths = sourceFiles
            };

            // 青色（Aoshin）
            if (document.AoshinBaseInfo != null) dto.Sections.Add(MapBaseInfo(document.AoshinBaseInfo));
            if (document.AoshinShunyu != null) dto.Sections.Add(MapShunyu(document.AoshinShunyu));
            if (document.AoshinGenka != null) dto.Sections.Add(MapGenka(document.AoshinGenka));
            if (document.AoshinIkusei != null) dto.Sections.Add(MapIkusei(document.AoshinIkusei));
            if (document.AoshinBS != null) dto.Sections.Add(MapBS(document.AoshinBS));
            if (document.AoshinKojinhi != null) dto.Sections.Add(MapKojinhi(document.AoshinKojinhi));
            // NonsanIgaiTana and BS are mapped only on the Aoshin side, because the Shushi block
            // below has no counterpart for them.
            if (document.AoshinNonsanIgaiTana != null) dto.Sections.Add(MapNonsanIgaiTana(document.AoshinNonsanIgaiTana));
            if (document.AoshinSenjushaKyuyo != null) dto.Sections.Add(MapSenjushaKyuyo(document.AoshinSenjushaKyuyo));

            // 白色（Shushi）
            if (document.ShushiBaseInfo != null) dto.Sections.Add(MapBaseInfo(document.ShushiBaseInfo));
            if (document.ShushiShunyu != null) dto.Sections.Add(MapShunyu(document.ShushiShunyu));
            if (document.ShushiGenka != null) dto.Sections.Add(MapGenka(document.ShushiGenka));
            if (document.ShushiIkusei != null) dto.Sections.Add(MapIkusei(document.ShushiIkusei));
            if (document.ShushiKojinhi != null) dto.Sections.Add(MapKojinhi(document.ShushiKojinhi));
            if (document.ShushiSenjushaKyuyo != null) dto.Sections.Add(MapSenjushaKyuyo(document.ShushiSenjushaKyuyo));

            return dto;
        }

        /// <summary>
        /// ドメインの CellBoundingBox 辞書を共有欄項目の CellBoundingBoxes（キー = CellBoundingBox.Key → BoundingBox）へ変換する。
        /// </summary>
        private static Dictionary<string, BoundingBox> MapCellBBoxes(Dictionary<string, CellBoundingBox>? domainBBoxes)
        {
            // A null dictionary yields an empty one, so every row DTO gets a non-null
            // CellBoundingBoxes.
            if (domainBBoxes == null)
                return new Dictionary<string, BoundingBox>();

            // The result is keyed by each box's own Key property, not by the source dictionary
            // key. If two boxes share a Key, ToDictionary throws ArgumentException. One-argument
            // calls bind to this overload, because C# prefers a candidate that needs no defaulted
            // optional parameter.
            return domainBBoxes.ToDictionary(
                kvp => kvp.Value.Key,
                kvp => new BoundingBox
                {
                    Section = kvp.Value.Section,
                    Key = kvp.Value.Key,
                    FileName = kvp.Value.FileName,
                    X = kvp.Value.X,
                    Y = kvp.Value.Y,
                    Width = kvp.Value.Width,
                    Height = kvp.Value.Height,
                });
        }

        /// <summary>
        /// フィールド識別子で絞り込んだ Dictionary に変換する。
        /// namekana は name の座標を使うため name にマッピングする。
        /// </summary>
        private static Dictionary<string, BoundingBox> MapCellBBoxes(Dictionary<string, CellBoundingBox>? source, string? code = null)
        {
            // A null source gives an empty dictionary, the same as the other overload.
            if (source == null) return new Dictionary<string, BoundingBox>();

            // A NAMEKANA request is redirected to the name box, so the NAMEKANA and NAME items
            // both resolve to the source entry whose key equals "name" ignoring case.
            if (!string.IsNullOrEmpty(code) && string.Equals(code, "namekana", StringComparison.OrdinalIgnoreCase))
                code = "name";

            // With a code present, the result holds at most one entry.
            if (!string.IsNullOrEmpty(code))
            {
                // フィールド識別子で絞り込む
                var cbbBox = source.FirstOrDefault(kvp =>
                    string.Equals(kvp.Key, code, StringComparison.OrdinalIgnoreCase));
                // FirstOrDefault returns the all-default pair when nothing matches, and a real
                // match has a non-null key, so comparing against default tells the two cases
                // apart. If several keys match ignoring case, the first one in the dictionary's
                // enumeration order wins.
                if (!cbbBox.Equals(default(KeyValuePair<string, CellBoundingBox>)))
                {
                    var cbb = cbbBox.Value;
                    // The single entry keeps the source dictionary's own key spelling rather than
                    // the requested code; e.g. code "YEAR" matched against key "year" produces the
                    // key "year".
                    return new Dictionary<string, BoundingBox>
                    {
                        [cbbBox.Key] = new BoundingBox
                        {
                            Section = cbb.Section, Key = cbb.Key, FileName = cbb.FileName,
                            X = cbb.X, Y = cbb.Y, Width = cbb.Width, Height = cbb.Height
                        }
                    };
                }
                // A code with no matching box yields an empty dictionary rather than null.
                return new Dictionary<string, BoundingBox>();
            }

            // This branch runs only when code is passed explicitly as null or empty. Unlike the
            // one-argument overload, it keys the result by the source dictionary key, not by the
            // box's Key property.
            return source.ToDictionary(
                kvp => kvp.Key,
                kvp => new BoundingBox
                {
                    Section = kvp.Value.Section,
                    Key = kvp.Value.Key,
                    FileName = kvp.Value.FileName,
                    X = kvp.Value.X,
                    Y = kvp.Value.Y,
                    Width = kvp.Value.Width,
                    Height = kvp.Value.Height,
                });
        }



        /// <summary>
        /// Produces one KojinhiRowDto per entry of kojinhi.Items, in the same order. Each row keeps
        /// its own boxes through the one-argument MapCellBBoxes.
        /// </summary>
        private static OcrSectionDto MapKojinhi(AoshinKojinhi kojinhi)
        {
            var sec = new OcrSectionDto { SectionCode = "KOJINHI", SectionName = "雇人費の内訳" };
            foreach (var item in kojinhi.Items)
            {
                sec.Items.Add(new KojinhiRowDto
                {
                    Koumokumei = item.Koumokumei,
                    Nissuu = item.Nissuu,
                    Genkin = item.Genkin,
                    Genbutsu = item.Genbutsu,
                    Goukei = item.Goukei,
                    Gensen = item.Gensen,
                    CellBoundingBoxes = MapCellBBoxes(item.CellBoundingBoxes),
                });
            }
            return sec;
        }

        /// <summary>
        /// All four category lists are merged into one flat Items list, in the order of the Add
        /// calls below. Bunrui carries the category label, so consumers can regroup the rows.
        /// </summary>
        private static OcrSectionDto MapNonsanIgaiTana(AoshinNonsanIgaiTana src)
        {
            var sec = new OcrSectionDto { SectionCode = "NONSAN_IGAI_TANA", SectionName = "農産物以外の棚卸高の内訳" };
            void Add(string bunrui, IEnumerable<NonsanIgaiTanaItem>? items)
            {
                // A null category list is skipped, so a missing category adds no rows instead of
                // throwing.
                if (items == null) return;
                foreach (var it in items)
                {
                    sec.Items.Add(new NonsanIgaiTanaRowDto
                    {
                        Bunrui = bunrui,
                        Seihinmei = it.Seihinmei,
                        KishuSuuryou = it.KishuSuuryou,
                        KishuKingaku = it.KishuKingaku,
                        KimatuSuuryou = it.KimatuSuuryou,
                        KimatuKingaku = it.KimatuKingaku,
                        CellBoundingBoxes = MapCellBBoxes(it.CellBoundingBoxes),
                    });
                }
            }
            // e.g. two rows in MishuukakuNousanbutsu and one in NonsanIgaiTanaSonota give three
            // items: two tagged 未収穫農産物, followed by one tagged その他.
            Add("未収穫農産物", src.MishuukakuNousanbutsu);
            Add("販売用動物", src.HanbaiYouDoubutsu);
            Add("飼料・肥料等", src.ShiryouHiryouTou);
            Add("その他", src.NonsanIgaiTanaSonota);
            return sec;
        }

        /// <summary>
        /// This Aoshin version copies Kyuryo, Shouyo, Goukei and Gensen. These are in addition to
        /// the four fields that the Shushi overload copies.
        /// </summary>
        private static OcrSectionDto MapSenjushaKyuyo(AoshinSenjushaKyuyo kyuyo)
        {
            var sec = new OcrSectionDto { SectionCode = "SENJUSHA_KYUYO", SectionName = "専従者" };
            foreach (var item in kyuyo.Items)
            {
                sec.Items.Add(new SenjushaKyuyoRowDto
                {
                    Shimei = item.Shimei,
                    Tsuzukigara = item.Tsuzukigara,
                    Nenrei = item.Nenrei,
                    Juugigetsusuu = item.Juugigetsusuu,
                    Kyuryo = item.Kyuryo,
                    Shouyo = item.Shouyo,
                    Goukei = item.Goukei,
                    Gensen = item.Gensen,
                    CellBoundingBoxes = MapCellBBoxes(item.CellBoundingBoxes),
                });
            }
            return sec;
        }



        #region 貸借対照表（Aoshin）

        /// <summary>
        /// Shisan and Fusai rows share the BSRowDto type and one Items list. Type "SHISAN" or
        /// "FUSAI" tells them apart, and every Shisan row comes before every Fusai row.
        /// </summary>
        private static OcrSectionDto MapBS(AoshinBS bs)
        {
            var sec = new OcrSectionDto { SectionCode = "BS", SectionName = "貸借対照表" };
            // bs.Shisan and bs.Fusai must be non-null, because a foreach over a null list throws
            // NullReferenceException.
            foreach (var item in bs.Shisan)
            {
                sec.Items.Add(new BSRowDto
                {
                    Type = "SHISAN",
                    Name = item.Name,
                    Kishu = item.Kishu,
                    Kimatsu = item.Kimatsu,
                    CellBoundingBoxes = MapCellBBoxes(item.CellBoundingBoxes),
                });
            }
            foreach (var item in bs.Fusai)
            {
                sec.Items.Add(new BSRowDto
                {
                    Type = "FUSAI",
                    Name = item.Name,
                    Kishu = item.Kishu,
                    Kimatsu = item.Kimatsu,
                    CellBoundingBoxes = MapCellBBoxes(item.CellBoundingBoxes),
                });
            }
            return sec;
        }

        #endregion

        #region 育成費（Aoshin）

        /// <summary>
        /// Every amount column is copied through unchanged. No totals are recomputed here, so each
        /// DTO value is exactly what the domain row held.
        /// </summary>
        private static OcrSectionDto MapIkusei(AoshinIkusei ikusei)
        {
            var sec = new OcrSectionDto { SectionCode = "IKUSEI", SectionName = "育成費" };
            foreach (var item in ikusei.Items)
            {
                sec.Items.Add(new IkuseiRowDto
                {
                    Name = item.Name,
                    Kubun = item.Kubun,
                    ShutokuDate = item.ShutokuDate,
                    KishuKin = item.KishuKin,
                    PurchaseKin = item.PurchaseKin,
                    CostKin = item.CostKin,
                    IkuseiKin = item.IkuseiKin,
                    ShunyuKin = item.ShunyuKin,
                    KasanKin = item.KasanKin,
                    SeijukuKin = item.SeijukuKin,
                    KimatsuKin = item.KimatsuKin,
                    CellBoundingBoxes = MapCellBBoxes(item.CellBoundingBoxes),
                });
            }
            return sec;
        }

        #endregion

        #region 基本情報（Aoshin / Shushi）

        /// <summary>
        /// 青色（Aoshin）基本情報 → 汎用「基本情報」セクション。
        /// </summary>
        private static OcrSectionDto MapBaseInfo(AoshinBaseInfo baseInfo)
        {
            // The section code and name match the Shushi overload, so both forms produce the same
            // BASE_INFO shape.
            var sec = new OcrSectionDto { SectionCode = "BASE_INFO", SectionName = "基本情報" };

            // Each field becomes its own item, and its bounding-box dictionary is cut down to the
            // entry for that field's code by the two-argument MapCellBBoxes. A null
            // CellBoundingBoxes gives an empty dictionary on either path.
            void Add(string code, string label, string? value)
            {
                sec.Items.Add(new BaseInfoItemDto
                {
                    Code = code,
                    Label = label,
                    Value = value,
                    CellBoundingBoxes = baseInfo.CellBoundingBoxes != null
                        ? MapCellBBoxes(baseInfo.CellBoundingBoxes, code)
                        : new Dictionary<string, BoundingBox>(),
                });
            }

            // All eleven items are added even when their value is null, so the section always has
            // the same codes in the same order. Codes are matched against box keys ignoring case.
            Add("YEAR", "年度", baseInfo.Year);
            Add("ADDRESS", "住所", baseInfo.Address);
            // Inside MapCellBBoxes, NAMEKANA is redirected to the name box, so this item and the
            // NAME item below carry the same box.
            Add("NAMEKANA", "氏名（カナ）", baseInfo.NameKana);
            Add("NAME", "氏名", baseInfo.NameKanji);
            Add("GYOSHU", "業種", baseInfo.Gyoshu);
            Add("NOEN", "農園名", baseInfo.Noen);
            Add("TEL", "電話番号", baseInfo.Tel);
            Add("ZEIRISHIADDRESS", "税理士住所", baseInfo.ZeirishiAddress);
            Add("ZEIRISHINAME", "税理士氏名", baseInfo.ZeirishiName);
            Add("ZEIRISHITEL", "税理士電話", baseInfo.ZeirishiTel);
            Add("SEIRINO", "整理番号", baseInfo.SeiriNo);

            return sec;
        }

        /// <summary>
        /// 白色（Shushi）基本情報 → 汎用「基本情報」セクション。
        /// </summary>
        private static OcrSectionDto MapBaseInfo(ShushiBaseInfo baseInfo)
        {
            // Uses the same field list, codes and labels as the Aoshin overload; only the source
            // type differs.
            var sec = new OcrSectionDto { SectionCode = "BASE_INFO", SectionName = "基本情報" };

            void Add(string code, string label, string? value)
            {
                sec.Items.Add(new BaseInfoItemDto
                {
                    Code = code,
                    Label = label,
                    Value = value,
                    CellBoundingBoxes = baseInfo.CellBoundingBoxes != null
                        ? MapCellBBoxes(baseInfo.CellBoundingBoxes, code)
                        : new Dictionary<string, BoundingBox>(),
                });
            }

            // The order and item count match the Aoshin mapping, which keeps the generic section
            // layout the same whichever form type is used.
            Add("YEAR", "年度", baseInfo.Year);
            Add("ADDRESS", "住所", baseInfo.Address);
            Add("NAMEKANA", "氏名（カナ）", baseInfo.NameKana);
            Add("NAME", "氏名", baseInfo.NameKanji);
            Add("GYOSHU", "業種", baseInfo.Gyoshu);
            Add("NOEN", "農園名", baseInfo.Noen);
            Add("TEL", "電話番号", baseInfo.Tel);
            Add("ZEIRISHIADDRESS", "税理士住所", baseInfo.ZeirishiAddress);
            Add("ZEIRISHINAME", "税理士氏名", baseInfo.ZeirishiName);
            Add("ZEIRISHITEL", "税理士電話", baseInfo.ZeirishiTel);
            Add("SEIRINO", "整理番号", baseInfo.SeiriNo);

            return sec;
        }

        #endregion

        #region 収入（Aoshin / Shushi）

        /// <summary>青色（Aoshin）の収入 → 汎用「収入」セクション（カテゴリ別に Rows を並べる）。</summary>
        private static OcrSectionDto MapShunyu(AoshinShunyu shunyu)
        {
            // Rows from the four categories are flattened into one list and tagged by Bunrui, in
            // the order 田畑, 果樹, 特殊施設, 畜産物・その他.
            var sec = new OcrSectionDto { SectionCode = "SHUNYU", SectionName = "収入" };
            void Add(string bunrui, IEnumerable<AoshinShunyuItem> items)
            {
                // Unlike the NonsanIgaiTana helper, this one has no null check, so each category
                // list must be non-null; a foreach over null throws NullReferenceException.
                foreach (var it in items)
                {
                    sec.Items.Add(new ShunyuRowDto
                    {
                        Bunrui = bunrui,
                        Kubun = it.Kubun,
                        Menseki = it.Menseki,
                        Shukaku = it.Shukaku,
                        KishuTanaAmount = it.KishuTanaAmount,
                        KishuTanaKin = it.KishuTanaKin,
                        HanbaiKin = it.HanbaiKin,
                        KajiKin = it.KajiKin,
                        KimatuTanaAmount = it.KimatuTanaAmount,
                        KimatuTanaKin = it.KimatuTanaKin,
                        CellBoundingBoxes = MapCellBBoxes(it.CellBoundingBoxes),
                    });
                }
            }
            Add("田畑", shunyu.Tabata);
            Add("果樹", shunyu.Kaju);
            Add("特殊施設", shunyu.TokushuShisetsu);
            Add("畜産物・その他", shunyu.ChikusanbutsuSonota);
            return sec;
        }

        /// <summary>白色（Shushi）の収入 → 汎用「収入」セクション。収穫量（Shukaku）は設定しない。</summary>
        private static OcrSectionDto MapShunyu(ShushiShunyu shunyu)
        {
            var sec = new OcrSectionDto { SectionCode = "SHUNYU", SectionName = "収入" };
            // The same non-null precondition on each category list applies here as in the Aoshin
            // overload.
            void Add(string bunrui, IEnumerable<ShushiShunyuItem> items)
            {
                foreach (var it in items)
                {
                    // Shukaku is not assigned, so it keeps whatever default ShunyuRowDto gives it.
                    // Every other column matches the Aoshin mapping.
                    sec.Items.Add(new ShunyuRowDto
                    {
                        Bunrui = bunrui,
                        Kubun = it.Kubun,
                        Menseki = it.Menseki,
                        KishuTanaAmount = it.KishuTanaAmount,
                        KishuTanaKin = it.KishuTanaKin,
                        HanbaiKin = it.HanbaiKin,
                        KajiKin = it.KajiKin,
                        KimatuTanaAmount = it.KimatuTanaAmount,
                        KimatuTanaKin = it.KimatuTanaKin,
                        CellBoundingBoxes = MapCellBBoxes(it.CellBoundingBoxes),
                    });
                }
            }
            Add("田畑", shunyu.Tabata);
            Add("果樹", shunyu.Kaju);
            Add("特殊施設", shunyu.TokushuShisetsu);
            Add("畜産物・その他", shunyu.ChikusanbutsuSonota);
            return sec;
        }

        #endregion



        #region 減価償却（Aoshin / Shushi）

        /// <summary>
        /// Columns are copied one to one, except Kikan, which is reduced to a single string.
        /// </summary>
        private static OcrSectionDto MapGenka(AoshinGenka genka)
        {
            var sec = new OcrSectionDto { SectionCode = "GENKA", SectionName = "減価償却" };
            foreach (var it in genka.Items)
            {
                // Kikan keeps only the first element of the domain sequence, converted with
                // ToString, and an empty sequence becomes null. For example, a sequence whose
                // first element is 5 yields "5", and the remaining elements are dropped. Kikan
                // must not be null here, because Enumerable.Any throws ArgumentNullException on
                // null.
                sec.Items.Add(new GenkaRowDto
                {
                    Name = it.Name,
                    Kubun = it.Kubun,
                    Amount = it.Amount,
                    ShutokuMonth = it.ShutokuMonth,
                    KisoKin = it.KisoKin,
                    ShutokuKin = it.ShutokuKin,
                    Shokyaku = it.Shokyaku,
                    Houhou = it.Houhou,
                    Taiyou = it.Taiyou,
                    Ritu = it.Ritu,
                    Kikan = it.Kikan.Any() ? it.Kikan.First().ToString() : null,
                    FutsuKin = it.FutsuKin,
                    WarimashiKin = it.WarimashiKin,
                    GokeiKin = it.GokeiKin,
                    Wariai = it.Wariai,
                    KeihiKin = it.KeihiKin,
                    Zandaka = it.Zandaka,
                    Tekiyo = it.Tekiyo,
                    CellBoundingBoxes = MapCellBBoxes(it.CellBoundingBoxes),
                });
            }
            return sec;
        }

        private static OcrSectionDto MapGenka(ShushiGenka genka)
        {
            var sec = new OcrSectionDto { SectionCode = "GENKA", SectionName = "減価償却" };
            foreach (var it in genka.Items)
            {
                // Here Kikan is passed through unchanged when it is non-null and non-empty, and
                // becomes null otherwise. As a result, this path never stores an empty Kikan.
                sec.Items.Add(new GenkaRowDto
                {
                    Name = it.Name,
                    Kubun = it.Kubun,
                    Amount = it.Amount,
                    ShutokuMonth = it.ShutokuMonth,
                    KisoKin = it.KisoKin,
                    ShutokuKin = it.ShutokuKin,
                    Shokyaku = it.Shokyaku,
                    Houhou = it.Houhou,
                    Taiyou = it.Taiyou,
                    Ritu = it.Ritu,
                    Kikan = it.Kikan != null && it.Kikan.Any() ? it.Kikan : null,
                    FutsuKin = it.FutsuKin,
                    WarimashiKin = it.WarimashiKin,
                    GokeiKin = it.GokeiKin,
                    Wariai = it.Wariai,
                    KeihiKin = it.KeihiKin,
                    Zandaka = it.Zandaka,
                    Tekiyo = it.Tekiyo,
                    CellBoundingBoxes = MapCellBBoxes(it.CellBoundingBoxes),
                });
            }
            return sec;
        }

        #endregion

        #region 雇人費の内訳（Shushi）

        /// <summary>
        /// Copies field for field, the same as the Aoshin overload; only the domain type differs.
        /// </summary>
        private static OcrSectionDto MapKojinhi(ShushiKojinhi kojinhi)
        {
            var sec = new OcrSectionDto { SectionCode = "KOJINHI", SectionName = "雇人費の内訳" };
            foreach (var item in kojinhi.Items)
            {
                sec.Items.Add(new KojinhiRowDto
                {
                    Koumokumei = item.Koumokumei,
                    Nissuu = item.Nissuu,
                    Genkin = item.Genkin,
                    Genbutsu = item.Genbutsu,
                    Goukei = item.Goukei,
                    Gensen = item.Gensen,
                    CellBoundingBoxes = MapCellBBoxes(item.CellBoundingBoxes),
                });
            }
            return sec;
        }

        #endregion

        #region 専従者給与（Shushi）

        private static OcrSectionDto MapSenjushaKyuyo(ShushiSenjushaKyuyo kyuyo)
        {
            var sec = new OcrSectionDto { SectionCode = "SENJUSHA_KYUYO", SectionName = "専従者" };
            foreach (var item in kyuyo.Items)
            {
                // Only Shimei, Tsuzukigara, Nenrei and Juugigetsusuu are copied. Kyuryo, Shouyo,
                // Goukei and Gensen stay at their DTO defaults, unlike in the Aoshin overload.
                sec.Items.Add(new SenjushaKyuyoRowDto
                {
                    Shimei = item.Shimei,
                    Tsuzukigara = item.Tsuzukigara,
                    Nenrei = item.Nenrei,
                    Juugigetsusuu = item.Juugigetsusuu,
                    CellBoundingBoxes = MapCellBBoxes(item.CellBoundingBoxes),
                });
            }
            return sec;
        }

        #endregion

        #region 育成費（Shushi）

        private static OcrSectionDto MapIkusei(ShushiIkusei ikusei)
        {
            var sec = new OcrSectionDto { SectionCode = "IKUSEI", SectionName = "育成費" };
            foreach (var it in ikusei.Items)
            {
                // Copies the same columns as the Aoshin overload, with no recomputation.
                sec.Items.Add(new IkuseiRowDto
                {
                    Name = it.Name,
                    Kubun = it.Kubun,
                    ShutokuDate = it.ShutokuDate,
                    KishuKin = it.KishuKin,
                    PurchaseKin = it.PurchaseKin,
                    CostKin = it.CostKin,
                    IkuseiKin = it.IkuseiKin,
                    ShunyuKin = it.ShunyuKin,
                    KasanKin = it.KasanKin,
                    SeijukuKin = it.SeijukuKin,
                    KimatsuKin = it.KimatsuKin,
                    CellBoundingBoxes = MapCellBBoxes(it.CellBoundingBoxes),
                });
            }
            return sec;
        }

        #endregion
    }
}
