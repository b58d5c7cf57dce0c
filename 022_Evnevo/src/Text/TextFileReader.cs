/*
 * Reads a text file one line at a time through Next and returns each line as a TextLine. Lines
 * numbered below DataStart come back whole as header lines. Later lines are parsed by the parser
 * that ReaderType selects and checked against the TextFormat list built with AddFormat. Blank and
 * comment lines can be skipped and counted, and each failing line adds a TextError. A line number
 * of zero marks a fresh pass: Next then clears counters and errors, Prepare sets that marker after
 * reading to the end, and a path-based reader closed at end of input is reopened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Evnevo.Text {
    /// <summary>
    /// テキストファイルを解析するクラスです。
    /// </summary>
    public class TextFileReader {
        private static readonly Encoding[] EncodingsWithBom = new Encoding[] { Encoding.UTF8, Encoding.Unicode, Encoding.BigEndianUnicode, Encoding.UTF32, Encoding.GetEncoding("utf-32BE") };

        /// <summary>
        /// 簿記によるテキスト解析指定
        /// </summary>
        public enum ReaderType {
            /// <summary>簿記によるCSV解析</summary>
            BOKI_CSV,
            /// <summary>簿記によるタブ区切り解析</summary>
            BOKI_TAB,
            /// <summary>CSV解析</summary>
            CSV,
            /// <summary>固定長解析</summary>
            FIXED
        }

        /// <summary>
        /// Only the autoEnc constructor assigns this; otherwise it stays null and Reader reopens
        /// the file as Shift_JIS.
        /// </summary>
        public Encoding fileEncodhing;

        private int currentLineNumber;
        private bool skipBlankLine;
        private bool skipCommentLine;
        private int blankCount;
        private int commentCount;
        private int dataCount;
        private int lineCount;
        private string lineComment;
        /// <summary>
        /// One-based; lines numbered below this are headers, so the default of 1 makes every line a
        /// data line.
        /// </summary>
        private int dataStart = 1;
        private List<TextError> errors = new List<TextError>();
        private List<TextFormat> itemFormat = new List<TextFormat>();
        private bool holdRawLine;

        private TextParser parser;
        private TextReader reader;

        private bool enableMoreThanFormat; // 必要な項目数を超えている場合でもエラーにしない。

        private bool fillGapsCsv; // 項目数がcsvフォーマットを満たさない場合に、フォーマットで空文字列を埋める
        private string fileName;

        public Encoding FileEncodhing {
            get {
                return fileEncodhing;
            }
        }

        /// <summary>
        /// 現在の行番号を取得します。
        /// </summary>
        public int CurrentLineNumber {
            get {
                return currentLineNumber;
            }
        }

        /// <summary>
        /// データ開始行を取得または設定します。
        /// </summary>
        /// <remarks>データ開始行より前の行は、フォーマットチェックの対象になりません。</remarks>
        public int DataStart {
            get {
                return dataStart;
            }
            set {
                dataStart = value;
            }
        }

        /// <summary>
        /// 空行をスキップするかどうかを取得または設定します。
        /// </summary>
        public bool SkipBlankLine {
            get {
                return skipBlankLine;
            }
            set {
                skipBlankLine = value;
            }
        }

        /// <summary>
        /// コメント行をスキップするかどうかを取得または設定します。
        /// </summary>
        public bool SkipCommentLine {
            get {
                return skipCommentLine;
            }
            set {
                skipCommentLine = value;
            }
        }

        /// <summary>
        /// 空行の数を取得します。
        /// </summary>
        /// <remarks>データ開始行以降にある空行の数を表します。スキップしない場合は、 0のままになります。</remarks>
        public int BlankCount {
            get {
                return blankCount;
            }
        }

        /// <summary>
        /// コメント行の数を取得します。
        /// </summary>
        /// <remarks>データ開始行以降にあるコメント行の数を表します。スキップしない場合は、 0のままになります。</remarks>
        public int CommentCount {
            get {
                return commentCount;
            }
        }

        /// <summary>
        /// データ行の数を取得します。
        /// </summary>
        /// <remarks>データ開始行以降にある空行・コメント行を除いた行数を表します。</remarks>
        public int DataCount {
            get {
                return dataCount;
            }
        }

        /// <summary>
        /// 行数を取得します。
        /// </summary>
        /// <remarks>空行・コメント行を含んだ行数を表します。</remarks>
        public int LineCount {
            get {
                return lineCount;
            }
        }

        /// <summary>
        /// コメント行かどうかを判定する文字を取得または設定します。
        /// </summary>
        public string LineComment {
            get {
                return lineComment;
            }
            set {
                lineComment = value;
            }
        }

        /// <summary>
        /// 発生したエラーのリストを取得します。
        /// </summary>
        public List<TextError> Errors {
            get {
                return errors;
            }
        }

        /// <summary>
        /// 行解析時に未加工の行を保持するかどうかを設定します。
        /// </summary>
        public bool HoldRawLine {
            get {
                return holdRawLine;
            }
            set {
                holdRawLine = value;
            }
        }

        /// <summary>
        /// 項目数が指定されたフォーマットと一致しないエラーが含まれるかどうかを判定します。
        /// </summary>
        public bool HasLineFormatError {
            get {
                if (errors != null) {
                    foreach (TextError error in errors) {
                        if (error.Error == TextError.ErrorType.LINE_FORMAT) {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// 現在設定されている項目数を返します。
        /// </summary>
        public int FormatCount {
            get {
                return itemFormat.Count;
            }
        }

        /// <summary>
        /// 内部で利用しているTextReaderを取得します。
        /// それまで解析した結果の位置からやり直したい場合に利用してください。
        /// </summary>
        public TextReader Reader {
            get {
                // After Close sets reader to null, a reader built from a path is reopened here
                // from the start of the file; one built from a TextReader has no file name, so it
                // stays null and Next returns null.
                if (reader == null && !string.IsNullOrEmpty(fileName)) {
                    reader = new StreamReader(fileName, fileEncodhing ?? Encoding.GetEncoding("Shift_JIS"));
                }
                return reader;
            }
        }

        /// <summary>
        /// 必要な項目数を超えている場合でもエラーにしない。
        /// </summary>
        /// <remarks>true:必要な項目数を超えている場合でもエラーにしない。</remarks>
        public bool EnableMoreThanFormat {
            get {
                return enableMoreThanFormat;
            }
            set {
                enableMoreThanFormat = value;
            }
        }

        /// <summary>
        /// csvフォーマットに項目数が満たしていない場合に、空文字列で補填するかどうかを取得または設定します。
        /// </summary>
        public bool FillGapsCsv {
            get {
                return fillGapsCsv;
            }
            set {
                fillGapsCsv = value;
            }
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="readerType">解析する形式。</param>
        /// <param name="filePath">解析するファイルのパス。</param>
        /// <remarks>ファイルの文字コードは Shift_JIS と見なして解析します。</remarks>
        public TextFileReader(ReaderType readerType, string filePath) {
            parser = CreateParser(readerType);
            fileName = filePath;
            // fileEncodhing is left null here, so reopening through Reader also uses Shift_JIS.
            reader = new StreamReader(filePath, Encoding.GetEncoding("Shift_JIS"));
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="readerType">解析する形式。</param>
        /// <param name="tr">解析する TextReader クラスのストリーム。</param>
        public TextFileReader(ReaderType readerType, TextReader tr) {
            parser = CreateParser(readerType);
            // With no file name, this reader cannot be reopened once Close has run, so it allows a
            // single full pass.
            reader = tr;
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="readerType">解析する形式。</param>
        /// <param name="filePath">解析するファイルのパス。</param>
        /// <param name="autoEnc">文字コードを自動判定するか。</param>
        public TextFileReader(ReaderType readerType, string filePath, bool autoEnc) {
            parser = CreateParser(readerType);
            fileName = filePath;

            if (autoEnc) {
                //文字コード自動判定
                fileEncodhing = CharCode.GetFileKind(filePath);
                reader = new StreamReader(filePath, fileEncodhing);
            }
            else {
                fileEncodhing = Encoding.GetEncoding("Shift_JIS");
                reader = new StreamReader(filePath, fileEncodhing);
            }
        }

        /// <summary>
        /// Each instance gets its own parser; any value other than the four listed throws
        /// NotSupportedException.
        /// </summary>
        private static TextParser CreateParser(ReaderType readerType) {
            if (readerType == ReaderType.BOKI_CSV) {
                return new BokiCsvParser();
            }
            else if (readerType == ReaderType.BOKI_TAB) {
                return new BokiTabParser();
            }
            else if (readerType == ReaderType.CSV) {
                return new CsvParser();
            }
            else if (readerType == ReaderType.FIXED) {
                return new FixedTextParser();
            }
            else {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// 次の項目のフォーマットを追加設定します。
        /// </summary>
        /// <param name="format">フォーマットのインスタンス。</param>
        public void AddFormat(TextFormat format) {
            // Call order is column order: the n-th format added checks the n-th item, and for
            // fixed files it also gives the n-th width.
            itemFormat.Add(format);
        }

        /// <summary>
        /// テキストファイルの次の行を解析します。
        /// </summary>
        /// <returns>解析した結果格納した <c>TextLine</c> インスタンス。読み込みが終了している場合は null。</returns>
        public TextLine Next() {
            // Zero means a fresh pass, so counters and errors are cleared and the closed-reader
            // check is skipped, letting ReadNextLine reopen a path-based file through Reader.
            if (CurrentLineNumber == 0) {
                lineCount = 0;
                dataCount = 0;
                commentCount = 0;
                blankCount = 0;
                errors.Clear();
            }
            else if (reader == null) {
                return null;
            }

            //次の行を読み込む
            string rawLine = ReadNextLine();
            // End of input closes the reader; later calls return null through the reader check
            // above until the line number is set back to zero.
            if (rawLine == null) {
                Close();
                return null;
            }
            if (CurrentLineNumber == 1) {
                rawLine = GetStringWithoutBom(rawLine);
            }
            // The widths are set once, on the first data line, from each format's MaxLength, so
            // every AddFormat call must come before that line is read.
            if (parser is FixedTextParser && DataCount == 1) {
                int[] length = new int[itemFormat.Count];
                for (int i = 0; i < itemFormat.Count; ++i) {
                    length[i] = itemFormat[i].MaxLength;
                }
                ((FixedTextParser)parser).Format = length;
            }

            //解析する
            TextLine info = new TextLine(CurrentLineNumber);
            // Header lines keep the whole raw text as their single item and are never validated.
            if (currentLineNumber < dataStart) {
                info.Items = new List<string>();
                info.Items.Add(rawLine);
                info.LineType = TextLine.TextLineType.HEADER_LINE;
            }
            else {
                // The same list instance is handed over, so formats added later are seen too; once
                // set, it stays on the parser even if FillGapsCsv is turned off.
                if(fillGapsCsv && parser is CsvParser) {
                    ((CsvParser)parser).Format = itemFormat; 
                }
                info.Items = parser.parse(rawLine);
                info.LineType = TextLine.TextLineType.DATA_LINE;
                // This is set before ValidateFormat because that method reads it to choose strict
                // or lenient item counting.
                info.EnableMoreThanFormat = enableMoreThanFormat;
                if (!info.ValidateFormat(itemFormat)) {
                    //フォーマットチェック失敗
                    TextError error = new TextError();
                    error.LineNumber = info.LineNumber;
                    error.ItemErrors = info.ItemErrors;
                    // A count mismatch gives LINE_FORMAT with null ItemErrors; otherwise the
                    // per-item codes are passed on as ITEM_FORMAT.
                    error.Error = info.HasLineError ? TextError.ErrorType.LINE_FORMAT : TextError.ErrorType.ITEM_FORMAT;
                    errors.Add(error);
                }
            }
            if (holdRawLine) {
                // The stored text is taken after any byte order mark has been removed.
                info.RawLine = rawLine;
            }

            return info;
        }

        private string ReadNextLine() {
            string rawLine = null;
            while (true) {
                TextReader textReader = Reader;
                if (textReader == null) {
                    return null;
                }
                rawLine = textReader.ReadLine();
                if (rawLine == null) {
                    return null;
                }

                lineCount++;
                currentLineNumber++;
                if (currentLineNumber < dataStart) {
                    break;
                }
                else {
                    if (SkipBlankLine && string.IsNullOrEmpty(rawLine)) {
                        blankCount++;
                        continue;
                    }
                    else if (SkipCommentLine && rawLine.StartsWith(LineComment)) {
                        commentCount++;
                        continue;
                    }
                    else {
                        dataCount++;
                        break;
                    }
                }
            }
            return rawLine;
        }

        /// <summary>
        /// Re-encodes the decoded line with the matching encoding and compares its first bytes with
        /// that encoding's preamble. A leading U+FEFF character encodes to exactly those bytes, and
        /// only then are they dropped and the rest decoded. Readers that are not a StreamReader,
        /// encodings outside the list, and lines shorter than the preamble are returned unchanged.
        /// </summary>
        private string GetStringWithoutBom(string source) {
            StreamReader streamReader = Reader as StreamReader;
            if (streamReader == null) {
                return source;
            }

            Encoding encodingWithBom = Array.Find(EncodingsWithBom, e => e.CodePage == streamReader.CurrentEncoding.CodePage);
            if (encodingWithBom == null) {
                return source;
            }

            List<byte> bytes = new List<byte>(encodingWithBom.GetBytes(source));
            List<byte> preamble = new List<byte>(encodingWithBom.GetPreamble());
            if (bytes.Count < preamble.Count) {
                return source;
            }
            for (int i = 0; i < preamble.Count; i++) {
                if (preamble[i] != bytes[i]) {
                    return source;
                }
            }
            bytes.RemoveRange(0, preamble.Count);

            return encodingWithBom.GetString(bytes.ToArray());
        }

        /// <summary>
        /// テキストファイルがエラーなく解析できるかを検証します。
        /// </summary>
        /// <returns>エラーがなければtrue、あればfalse</returns>
        public bool Prepare() {
            // Reads every line to fill Errors, then sets the line number back to zero. Errors and
            // counters stay readable until the next Next call clears them. For a path-based reader
            // that call reopens the file from the start; a TextReader-based one has already been
            // closed and yields nothing more.
            Reset();
            while (Next() != null) {
                // nothing
            }
            currentLineNumber = 0;
            return errors.Count == 0;
        }

        /// <summary>
        /// 最初から解析をやり直します。
        /// </summary>
        public void Reset() {
            // Only a seekable StreamReader is rewound; DiscardBufferedData drops characters
            // already buffered, which would otherwise be returned before the rewound data. Other
            // readers keep their position, so for them only the counters restart.
            StreamReader streamReader = Reader as StreamReader;
            if (streamReader != null && streamReader.BaseStream.CanSeek) {
                streamReader.BaseStream.Seek(0, SeekOrigin.Begin);
                streamReader.DiscardBufferedData();
            }

            currentLineNumber = 0;
            lineCount = 0;
            dataCount = 0;
            commentCount = 0;
            blankCount = 0;
            errors.Clear();
        }

        /// <summary>
        /// 開いているリソースを解放します。
        /// </summary>
        /// <remarks>リソースは、 <c>Next</c> によって解析完了時に解放されます。明示的に解放する必要はありません。</remarks>
        public void Close() {
            // Nulling the field makes Next return null afterwards, until a line number of zero
            // lets a path-based reader be reopened.
            if (reader != null) {
                reader.Close();
                reader = null;
            }
        }
    }
}
