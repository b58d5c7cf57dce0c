/*
 * Exercises the text reading and writing helpers. TextFileReader splits CSV, tab and fixed-width
 * input into items and checks each column against the format added for that position. The
 * *TextFormat types validate a single value into an error code, and the builders join added items
 * into one output line. Input files are written in Shift_JIS to temp paths, so byte-based lengths
 * and widths are tested on multi-byte text. Formats are added in column order before reading, and
 * for fixed-width input they also set the column widths.
 */
using System.IO;
using System.Text;
using Evnevo.Text;
using Xunit;

namespace Evnevo.Tests.Library
{
    public class TextTests
    {
        /// <summary>
        /// Shared by the file writer and the byte-count check, so test input and expected byte
        /// widths use the same encoding.
        /// </summary>
        static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");

        /// <summary>
        /// Returns the path of a new temp file holding the text encoded in Shift_JIS, the byte form
        /// the reader decodes.
        /// </summary>
        static string WriteSjis(string text)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, text, Sjis);
            return path;
        }

        [Fact]
        public void CsvIsReadAndEachBadColumnIsReported()
        {
            // Four lines: a header, a good row whose quoted name holds a comma, a row with doubled
            // quotes, a non-numeric amount and an impossible day, and a row with only two columns.
            var path = WriteSjis("名前,金額,日付\r\n\"山田, 太郎\",1200,2024/04/01\r\n\"say \"\"hi\"\"\",abc,2024/02/30\r\n佐藤,5\r\n");
            var reader = new TextFileReader(TextFileReader.ReaderType.CSV, path) { DataStart = 2 };
            // Formats apply by position: column 0 is a required string of at most 10, column 1 a
            // number of length 5 between 0 and 9999, column 2 a required date.
            reader.AddFormat(new StringTextFormat(10, true));
            reader.AddFormat(new NumericTextFormat(5, 0L, 9999L));
            reader.AddFormat(new DateTextFormat(true));

            Assert.True(reader.Next().IsHeader);
            var line = reader.Next();
            Assert.Equal(new[] { "山田, 太郎", "1200", "2024/04/01" }, line.Items);
            Assert.False(line.HasItemError);
            line = reader.Next();
            Assert.Equal("say \"hi\"", line.Items[0]);
            Assert.Equal(TextError.ErrorCode.NUM_FORMAT, line.ItemErrors[1]);
            // The impossible day fails the date format with the generic OTHER code.
            Assert.Equal(TextError.ErrorCode.OTHER, line.ItemErrors[2]);
            Assert.True(reader.Next().HasLineError); // too few columns
            // Null marks the end of input instead of an exception.
            Assert.Null(reader.Next());

            Assert.Equal(2, reader.Errors.Count);
            Assert.Equal(TextError.ErrorType.ITEM_FORMAT, reader.Errors[0].Error);
            // LineNumber counts physical lines from 1 including the header, so the second data row
            // is 3.
            Assert.Equal(3, reader.Errors[0].LineNumber);
            Assert.True(reader.HasLineFormatError);
            // DataCount counts data lines after the header, good or bad: three.
            Assert.Equal(3, reader.DataCount);
        }

        [Fact]
        public void FormatsCheckRequiredLengthRangeAndPrecision()
        {
            // An empty value fails a required string with REQUIRE, not LENGTH.
            Assert.Equal(TextError.ErrorCode.REQUIRE, new StringTextFormat(4, true).Validate(""));
            // Shift_JIS bytes are counted unless asked not to: "あいう" is 6 bytes, 3 characters.
            Assert.Equal(TextError.ErrorCode.LENGTH, new StringTextFormat(4, false).Validate("あいう"));
            // The third argument switches to counting characters, so three characters fit in 4.
            Assert.Equal(TextError.ErrorCode.NONE, new StringTextFormat(4, false, false).Validate("あいう"));
            // The upper bound is inclusive: 101 is out, while 100 passes on the next line once its
            // surrounding spaces are trimmed.
            Assert.Equal(TextError.ErrorCode.NUM_RANGE, new NumericTextFormat(5, 0L, 100L).Validate("101"));
            Assert.Equal(TextError.ErrorCode.NONE, new NumericTextFormat(5, 0L, 100L).Validate(" 100 "));
            // With decimal bounds and 2 decimal places allowed, 1.234 has three and fails on
            // precision, not range.
            Assert.Equal(TextError.ErrorCode.NUM_PRECISION, new NumericTextFormat(8, 0m, 1000m, 2).Validate("1.234"));
            // NumOnlyTextFormat takes digits only, so a minus sign is a format error rather than a
            // range error.
            Assert.Equal(TextError.ErrorCode.NUM_FORMAT, new NumOnlyTextFormat(5, 0L, 100L).Validate("-5"));
            // The range string lists inclusive spans joined by commas with ～ between the ends; 15
            // lies in 10～20, while 5 falls between the spans.
            var ranged = new NumericTextFormat(5, "1～3,10～20", true);
            Assert.Equal(TextError.ErrorCode.NONE, ranged.Validate("15"));
            Assert.Equal(TextError.ErrorCode.NUM_RANGE, ranged.Validate("5"));
        }

        [Fact]
        public void BokiTabAndFixedWidthLinesAreSplit()
        {
            // BOKI_CSV trims spaces around each field and its quotes, and an empty quoted field
            // stays an empty item.
            var boki = new TextFileReader(TextFileReader.ReaderType.BOKI_CSV, new StringReader(" \"001\" , 現金 ,\"\"\r\n"));
            Assert.Equal(new[] { "001", "現金", "" }, boki.Next().Items);

            // BOKI_TAB splits on tabs only, so the quoted comma stays inside the item, and the
            // unquoted number is trimmed.
            var tab = new TextFileReader(TextFileReader.ReaderType.BOKI_TAB, new StringReader("\"a,b\"\t 12 \r\n"));
            Assert.Equal(new[] { "a,b", "12" }, tab.Next().Items);

            // Widths come from the formats' MaxLength, in Shift_JIS bytes.
            var path = WriteSjis("0012山田太郎  000500\r\n0013佐藤      00070X\r\n");
            // Widths are 4, 10 and 6 bytes from the formats below; the four full-width characters
            // of the name take 8 bytes plus 2 spaces.
            var fixedReader = new TextFileReader(TextFileReader.ReaderType.FIXED, path);
            fixedReader.AddFormat(new NumOnlyTextFormat(4, 0L, 9999L));
            fixedReader.AddFormat(new StringTextFormat(10, true, true));
            fixedReader.AddFormat(new NumOnlyTextFormat(6, 0L, 999999L));
            // Prepare is expected to return false for this input and still leave reading at the
            // first line.
            Assert.False(fixedReader.Prepare());
            var line = fixedReader.Next();
            // Text items keep their trailing padding; the fixed reader does not trim them.
            Assert.Equal(new[] { "0012", "山田太郎  ", "000500" }, line.Items);
            line = fixedReader.Next();
            // The last field holds a letter, so the digits-only format flags column 2.
            Assert.Equal(TextError.ErrorCode.NUM_FORMAT, line.ItemErrors[2]);
        }

        [Fact]
        public void BuildersQuotePadAndTruncate()
        {
            // CsvBuilder quotes every item, numbers included, and doubles embedded quotes.
            var csv = new CsvBuilder();
            csv.Add(new StringTextItem("a\"b", 10));
            csv.Add(new NumericTextItem(1234m, 10));
            Assert.Equal("\"a\"\"b\",\"1234\"", csv.BuildString());
            Assert.Equal("", csv.BuildString()); // each line starts empty

            // This variant strips commas and quotes from the text before quoting it, so 1,234"
            // becomes 1234.
            var noComma = new CsvBuilderRemoveComma();
            noComma.Add(new StringTextItem("1,234\"", 10));
            Assert.Equal("\"1234\"", noComma.BuildString());

            // The Excel variant quotes only items holding a comma, a quote or a line break,
            // doubling inner quotes.
            var excel = new CsvBuilderExcel();
            excel.Add(new StringTextItem("plain", 5));
            excel.Add(new StringTextItem("a,b", 5));
            excel.Add(new StringTextItem("say \"x\"", 5));
            Assert.Equal("plain,\"a,b\",\"say \"\"x\"\"\"", excel.BuildString());

            // CsvBuilderETax swaps the ASCII comma for a full-width comma inside the quotes.
            var etax = new CsvBuilderETax();
            etax.Add(new StringTextItem("a,b", 5));
            Assert.Equal("\"a，b\"", etax.BuildString());

            // TabBuilder joins items with tabs and no quoting; ZeroPadTextItem is not padded here,
            // so 7 stays 7 despite width 3.
            var tab = new TabBuilder();
            tab.Add(new StringTextItem("x", 1));
            tab.Add(new ZeroPadTextItem(7m, 3));
            Assert.Equal("x\t7", tab.BuildString());

            // Fixed width in Shift_JIS bytes: text left-aligned and cut on a whole character,
            // numbers right-aligned, zero padding keeps the rightmost digits.
            var fixedBuilder = new FixedBuilder();
            fixedBuilder.Add(new StringTextItem("あいう", 5));
            fixedBuilder.Add(new NumericTextItem(42m, 4));
            fixedBuilder.Add(new ZeroPadTextItem(123456m, 4));
            fixedBuilder.Add(new ZeroPadTextItem(12m, 4));
            // Byte trace: あい is 4 of the 5 allowed (う would make 6) plus one space; 42
            // right-aligned in 4 is two spaces and 42; 123456 in 4 keeps 3456; 12 becomes 0012;
            // 5+4+4+4 = 17.
            var built = fixedBuilder.BuildString();
            Assert.Equal("あい   4234560012", built);
            Assert.Equal(17, Sjis.GetByteCount(built));
        }

        [Fact]
        public void IntegerCheckWithFullDecimalBoundsDoesNotOverflow()
        {
            // Only a length is given, so the bounds stay decimal.MinValue/MaxValue.
            Assert.Equal(TextError.ErrorCode.NONE, new NumericTextFormat(5) { IsInt = true }.Validate("12"));
        }

        [Fact]
        public void QuotedCsvFieldsKeepTheirColumns()
        {
            // A field opening with an escaped quote and a comma; a last field left open.
            var reader = new TextFileReader(TextFileReader.ReaderType.CSV, new StringReader("\"\"\",x\",y\r\na,\"b\"\"\r\n"));
            // The field opens with a doubled quote, so it starts with a literal quote and the
            // following comma stays inside it.
            Assert.Equal(new[] { "\",x", "y" }, reader.Next().Items);
            // The quoted last field left open still ends at the line break, keeping its inner
            // quote.
            Assert.Equal(new[] { "a", "b\"" }, reader.Next().Items);
        }

        [Fact]
        public void DetectedEncodingIsKeptAfterPrepare()
        {
            var path = Path.GetTempFileName();
            // UTF-8 without a byte order mark, so the encoding cannot be taken from a BOM.
            File.WriteAllText(path, "名前,金額\r\n", new UTF8Encoding(false));
            // The third argument asks the reader to detect the encoding; the names come back
            // intact only if Next decodes with that detected encoding after Prepare.
            var reader = new TextFileReader(TextFileReader.ReaderType.CSV, path, true);
            reader.Prepare();
            Assert.Equal(new[] { "名前", "金額" }, reader.Next().Items);
        }

        [Fact]
        public void PrepareOverATextReaderThenNextEnds()
        {
            var reader = new TextFileReader(TextFileReader.ReaderType.CSV, new StringReader("a,b\r\n"));
            // After Prepare over a TextReader, the single line is no longer returned by Next.
            reader.Prepare();
            Assert.Null(reader.Next());
        }

        [Fact]
        public void ExcelCsvQuotesLineBreaks()
        {
            var excel = new CsvBuilderExcel();
            // An item holding CR LF is quoted as a whole, keeping the break inside one CSV field.
            excel.Add(new StringTextItem("a\r\nb", 5));
            excel.Add(new StringTextItem("c", 5));
            Assert.Equal("\"a\r\nb\",c", excel.BuildString());
        }

        [Fact]
        public void KanjiCutsWholeCharactersAndWidens()
        {
            // KanjiStr cuts to a byte budget without splitting a character: with 2, a fits but あ
            // needs 2 more; with 3, a and あ fit and b is dropped.
            Assert.Equal("a", Kanji.KanjiStr("aあb", 2));
            Assert.Equal("aあ", Kanji.KanjiStr("aあb", 3));
            Assert.Equal("aあb", Kanji.KanjiStr("aあb", 10));
            // A zero budget gives an empty string.
            Assert.Equal("", Kanji.KanjiStr("abc", 0));
            // ConvertToZenkaku widens ASCII letters and digits and turns half-width katakana into
            // full-width.
            Assert.Equal("ａｂｃ１２３ア", Kanji.ConvertToZenkaku("abc123ｱ"));
        }
    }
}
