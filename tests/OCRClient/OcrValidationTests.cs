/*
 * Tests the document validators. The nine section validators are handed to the Aoshin and Shushi
 * final validators, and each returns a FieldValidationResult whose errors carry a section, a row
 * index and a field. Keys turns those errors into "Section[row].Field" strings, so one assertion
 * compares the whole error list, order included. Messages pulls out the texts reported for one
 * field. The cases cover documents built by the OCR assembler, hand-built documents with one fault
 * per cell, one section validator run on its own, and the era date parser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OCRClient.Application.Common.Validation;
using OCRClient.Application.DTOs;
using OCRClient.Application.Interfaces.Validation;
using OCRClient.Application.Services;
using OCRClient.Application.Validators;
using OCRClient.Application.Validators.Sections;
using Xunit;

namespace Evnevo.Tests.Ocr
{
    public class OcrValidationTests
    {
        /// <summary>
        /// Both final validators get this same array of nine section validators. The Aoshin and
        /// Shushi tests below still get different errors from them for the same kinds of row.
        /// </summary>
        internal static IDocumentSectionValidator[] Sections() => new IDocumentSectionValidator[]
        {
            new BaseInfoValidator(), new ShunyuValidator(), new GenkaValidator(), new IkuseiValidator(), new BsShisanValidator(),
            new BsFusaiValidator(), new KojinhiValidator(), new NonsanIgaiTanaValidator(), new SenjushaKyuyoValidator(),
        };

        // Era year of the current year: a date in it is not "before this year".
        static readonly int ThisReiwa = DateTime.Today.Year - 2018;

        /// <summary>
        /// Keys keep the result's error order; an error with no row index prints with empty
        /// brackets, as in "BaseInfo[].Value".
        /// </summary>
        static string[] Keys(FieldValidationResult r) => r.Errors.Select(e => $"{e.Section}[{e.RowIndex}].{e.Field}").ToArray();

        /// <summary>
        /// Messages for one section and field in the order they were reported, so index 0 belongs
        /// to the first offending row.
        /// </summary>
        static string[] Messages(FieldValidationResult r, string section, string field) =>
            r.Errors.Where(e => e.Section == section && e.Field == field).Select(e => e.Message).ToArray();

        [Fact]
        public void ValidDocumentsAsAssembledFromOcrPass()
        {
            // Runs the assembler on the sample OCR passes from the assembler tests, then converts
            // each output to its form's document before validating.
            var assembler = new OcrDocumentAssembler();
            var aoshin = assembler.ToDto(OcrDocumentAssemblerTests.Aoshin(), "AOSHIN", null).ToAoshinDocument();
            var shushi = assembler.ToDto(OcrDocumentAssemblerTests.Shushi(), "SHUSHI", null).ToShushiDocument();

            Assert.Empty(new AoshinFinalValidator(Sections()).Validate(aoshin).Errors);
            var result = new ShushiFinalValidator(Sections()).Validate(shushi);
            // The failure text lists every error key, so a broken sample shows at once which cells
            // failed.
            Assert.True(result.IsValid, string.Join(", ", Keys(result)));
        }

        [Fact]
        public void AoshinValidatorReportsEachKindOfError()
        {
            // Nearly every section holds a fault, next to rows that are blank or have an allowed
            // gap, which must raise nothing.
            var doc = new AoshinDocumentDto
            {
                BaseInfo = { new BaseInfoItemDto { Label = "年度", Value = "" }, new BaseInfoItemDto { Label = "住所" },
                             new BaseInfoItemDto { Label = "氏名", Value = " " } },
                Shunyu = { new ShunyuRowDto { Kubun = "", HanbaiKin = "1000" }, new ShunyuRowDto() },
                Genka =
                {
                    // year only under a straight-line method, cost 0 below the balance, life and ratio out of range
                    new GenkaRowDto { Name = "", Amount = "1", ShutokuMonth = "R5", Houhou = "定額", ShutokuKin = "0", Zandaka = "500", Taiyou = "100", Wariai = "120" },
                    // acquired this year, unknown method while a balance remains
                    new GenkaRowDto { Name = "倉庫", ShutokuMonth = $"R{ThisReiwa}.1", ShutokuKin = "1000", Houhou = "償却", Zandaka = "100", Taiyou = "10", Wariai = "50" },
                    new GenkaRowDto { Name = "柵", ShutokuMonth = "平成5", ShutokuKin = "1000", Wariai = "100" },
                    // no name and no quantity: a blank row, skipped
                    new GenkaRowDto { Wariai = "abc" },
                },
                Ikusei =
                {
                    new IkuseiRowDto { Name = "", ShutokuDate = "R4.3" },
                    new IkuseiRowDto { Name = "梨", ShutokuDate = $"R{ThisReiwa}.1.1" },
                },
                Kojinhi =
                {
                    new KojinhiRowDto { Koumokumei = "", Genkin = "abc", Goukei = "x" },
                    new KojinhiRowDto { Koumokumei = "田植え", Genkin = "-5" },
                    new KojinhiRowDto { Nissuu = "3" },
                },
                NonsanIgaiTana =
                {
                    new NonsanIgaiTanaRowDto { Seihinmei = "", KimatuKingaku = "30000" },
                    // nothing left at the year end: no category needed
                    new NonsanIgaiTanaRowDto { Seihinmei = "", KishuKingaku = "100", KimatuKingaku = "0" },
                },
                SenjushaKyuyo = { new SenjushaKyuyoRowDto { Shimei = "", Kyuryo = "100" }, new SenjushaKyuyoRowDto { Tsuzukigara = "妻" } },
            };

            var result = new AoshinFinalValidator(Sections()).Validate(doc);

            Assert.False(result.IsValid);
            // Sections come in validator order and rows by ascending index. Within Genka[0] the
            // fields follow the order the checks run, with the date and the balance last. 住所 with
            // no value raises nothing, 氏名 holding only a space counts as empty, and Shunyu[1] and
            // Genka[3] are skipped as blank.
            Assert.Equal(new[]
            {
                "BaseInfo[0].Value", "BaseInfo[2].Value",
                "Shunyu[0].Kubun",
                "Genka[0].Name", "Genka[0].ShutokuKin", "Genka[0].Taiyou", "Genka[0].Wariai", "Genka[0].ShutokuMonth", "Genka[0].Zandaka",
                "Genka[1].ShutokuMonth", "Genka[1].Houhou",
                "Genka[2].ShutokuMonth",
                "Ikusei[0].Name", "Ikusei[0].ShutokuDate", "Ikusei[1].ShutokuDate",
                "Kojinhi[0].Koumokumei", "Kojinhi[0].Genkin", "Kojinhi[0].Goukei", "Kojinhi[1].Genkin", "Kojinhi[2].Koumokumei",
                "NonsanIgaiTana[0].Seihinmei",
                "SenjushaKyuyo[0].Shimei", "SenjushaKyuyo[1].Shimei",
            }, Keys(result));
            // The message is the item's label followed by a fixed text; index 1 is the 氏名 row.
            Assert.Equal("氏名 を入力してください。", result.Errors[1].Message);
            // Genka rows 0, 1 and 2 give the three date faults in order: a year with no month, a
            // date in the current year, and a string not in era-year.month form.
            var months = Messages(result, "Genka", "ShutokuMonth");
            Assert.Contains("月まで", months[0]);
            Assert.Contains("前年以前", months[1]);
            Assert.Contains("元号年.月の形式", months[2]);
            // Ikusei dates need a day, so "R4.3" fails on its form, while the current-year date
            // fails for not being before this year.
            var dates = Messages(result, "Ikusei", "ShutokuDate");
            Assert.Contains("元号年.月.日の形式", dates[0]);
            Assert.Contains("前年以前", dates[1]);
            // "abc" fails as not a number; "-5" parses but is below zero.
            var cash = Messages(result, "Kojinhi", "Genkin");
            Assert.Contains("数値", cash[0]);
            Assert.Contains("0以上", cash[1]);
        }

        [Fact]
        public void AoshinDepreciationRowWithoutNameOrQuantityIsStillChecked()
        {
            // Date (with a full-width space), cost and method filled; name and quantity left blank.
            var doc = new AoshinDocumentDto
            {
                Genka = { new GenkaRowDto { ShutokuMonth = "R\u30005.4", ShutokuKin = "1000", Houhou = "定額", Wariai = "100" } },
            };
            // A fresh result and one section validator, with no final validator, test the Genka
            // checks alone.
            var result = new FieldValidationResult();

            new GenkaValidator().Validate(doc, result);

            // Only the name is missing. The full-width space in the date is accepted, and with
            // date, cost and method filled the row is checked, whereas Genka[3] in the test above,
            // holding only a ratio, was skipped.
            Assert.Equal(new[] { "Genka[0].Name" }, Keys(result));
        }

        [Fact]
        public void DateParserRefusesDigitsItCannotRead()
        {
            // Full-width digits match the pattern but are not number digits; a long run overflows.
            Assert.False(JapaneseDateParser.TryParse("R５.4", out _));
            // Eleven digits exceed an int; the parser returns false instead of throwing.
            Assert.False(JapaneseDateParser.TryParse("R99999999999", out _));
            Assert.True(JapaneseDateParser.TryParse("R5.4", out var date));
            // Era year 5 plus 2018 gives 2023; the month is 4, and the missing day becomes 1.
            Assert.Equal(new DateTime(2023, 4, 1), date);
        }

        [Fact]
        public void ShushiValidatorAppliesItsOwnRules()
        {
            // The same kinds of row as in the Aoshin test, laid out to show where Shushi differs:
            // which rows count as blank, and which cost field is checked.
            var doc = new ShushiDocumentDto
            {
                BaseInfo = new List<BaseInfoItemDto>(),
                Shunyu = { new ShunyuRowDto { Kubun = "", HanbaiKin = "1000" } },
                Genka =
                {
                    // the cost checked here is the base amount; the balance is still compared with the acquisition cost
                    new GenkaRowDto { Name = "倉庫", ShutokuMonth = "R5.4", KisoKin = "0", ShutokuKin = "3,000", Zandaka = "5,000", Houhou = "定額", Taiyou = "10", Wariai = "100" },
                    // any filled cell makes the row count
                    new GenkaRowDto { Wariai = "abc" },
                },
                // rows with only days, or only a relationship, count as blank here
                Kojinhi = { new KojinhiRowDto { Nissuu = "3" }, new KojinhiRowDto { Koumokumei = "", Genkin = "1" } },
                SenjushaKyuyo = { new SenjushaKyuyoRowDto { Tsuzukigara = "妻" }, new SenjushaKyuyoRowDto { Shimei = "", Kyuryo = "100" } },
            };

            var result = new ShushiFinalValidator(Sections()).Validate(doc);

            // An empty BaseInfo list gives one error with no row index. Genka[0] fails on its base
            // amount of 0 and on a balance of 5,000 above its cost of 3,000, so comma-grouped
            // amounts are read as numbers. Genka[1], holding only a ratio, counts here and lacks
            // name, date and base amount besides its bad ratio.
            Assert.Equal(new[]
            {
                "BaseInfo[].Value",
                "Shunyu[0].Kubun",
                "Genka[0].KisoKin", "Genka[0].Zandaka",
                "Genka[1].Name", "Genka[1].ShutokuMonth", "Genka[1].KisoKin", "Genka[1].Wariai",
                "Kojinhi[1].Koumokumei",
                "SenjushaKyuyo[1].Shimei",
            }, Keys(result));
            // The empty-list error comes first, before any row error.
            Assert.Equal("基本情報が空です。", result.Errors[0].Message);
        }
    }
}
