/*
 * Reads a text file line by line, splits each data line with a parser chosen by ReaderType, and
 * checks the items against the TextFormat objects added in column order. Next pulls lines through
 * ReadNextLine, which counts physical, blank, comment and data lines and skips blank or comment
 * lines only after the header block. Lines before DataStart come back unparsed as header lines,
 * and each data line that fails validation adds a TextError to Errors. Prepare runs Next over the
 * whole input and then sets the line number back to zero. The next call to Next then starts a
 * fresh pass, which clears the counters and Errors and, for a path-based reader, reopens the file
 * through Reader.
 */
namespace Evnevo.Text
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Text;

  /// <summary>
  /// テキストファイルのReader
  /// </summary>
  public class TextFileReader
  {
    /// <summary>
    /// 読み込むファイルのデータ形式を定義します。
    /// </summary>
    public enum ReaderType
    {
      /// <summary>
      /// 帳票のCSVフォーマット
      /// </summary>
      BOKI_CSV = 0,
      /// <summary>
      /// 帳票のTABフォーマット
      /// </summary>
      BOKI_TAB = 1,
      /// <summary>
      /// CSV
      /// </summary>
      CSV = 2,

      /// <summary>
      /// FIXED
      /// </summary>
      FIXED = 3
    }

    #region Property
    /// <summary>
    /// ファイルの内容のエンコディングを取得
    /// </summary>
    public Encoding FileEncodhing
    {
      // Null after the two-argument path constructor, which opens the file as Shift_JIS without
      // recording the encoding; set by the three-argument constructor.
      get { return fileEncodhing; }
    }

    /// <summary>
    /// 現在の行番号
    /// <para></para>
    /// </summary>
    public int CurrentLineNumber
    {
      get { return currentLineNumber; }
    }

    /// <summary>
    /// データ行が始まる行番号
    /// <para></para>
    /// </summary>
    public int DataStart
    {
      get { return dataStart; }
      set { dataStart = value; }
    }

    /// <summary>
    /// 空白行をスキップする
    /// <para></para>
    /// </summary>
    public bool SkipBlankLine
    {
      get { return skipBlankLine; }
      set { skipBlankLine = value; }
    }

    /// <summary>
    /// コメント行をスキップする
    /// <para></para>
    /// </summary>
    public bool SkipCommentLine
    {
      get { return skipCommentLine; }
      set { skipCommentLine = value; }
    }

    /// <summary>
    /// 空行の数
    /// <para></para>
    /// 
    /// </summary>
    public int BlankCount
    {
      get { return blankCount; }
    }

    /// <summary>
    /// コメント行の数
    /// <para></para>
    /// 
    /// </summary>
    public int CommentCount
    {
      get { return commentCount; }
    }

    /// <summary>
    /// 有効データ行の数
    /// <para></para>
    /// 
    /// </summary>
    public int DataCount
    {
      get { return dataCount; }
    }

    /// <summary>
    /// 行数の取得
    /// <para></para>
    /// 
    /// </summary>
    public int LineCount
    {
      // Counts every physical line read in the current pass, including header, blank and comment
      // lines.
      get { return lineCount; }
    }

    /// <summary>
    /// コメント行を判定するプレフィックスを取得/設定
    /// <para></para>
    /// 
    /// </summary>
    public string LineComment
    {
      // Must be non-null whenever SkipCommentLine is true, because ReadNextLine passes it to
      // string.StartsWith, which throws ArgumentNullException for null.
      get { return lineComment; }
      set { lineComment = value; }
    }

    /// <summary>
    /// テキストファイルエラーを取得
    /// <para></para>
    /// 
    /// </summary>
    public List<TextError> Errors
    {
      get { return errors; }
    }

    /// <summary>
    /// 元ラインを保持するかどうかの判定を取得/設定
    /// <para></para>
    /// 
    /// </summary>
    public bool HoldRawLine
    {
      get { return holdRawLine; }
      set { holdRawLine = value; }
    }

    /// <summary>
    /// 行フォーマットエラーがあるかどうか判断する
    /// <para></para>
    /// 
    /// </summary>
    public bool HasLineFormatError
    {
      get
      {
        // Errors holds only the current pass, since both Next (at line zero) and Reset clear it.
        if (errors != null)
        {
          foreach (TextError err in errors)
          {
            // LINE_FORMAT is recorded only for a column-count mismatch, so this reports whether
            // any line had the wrong number of items.
            if (err.Error == TextError.ErrorType.LINE_FORMAT)
            {
              return true;
            }
          }
        }
        return false;
      }
    }

    /// <summary>
    /// 項目フォーマットの個数を取得する
    /// <para></para>
    /// 
    /// </summary>
    public int FormatCount
    {
      get { return itemFormat.Count; }
    }
    /// <summary>
    /// TextReader
    /// </summary>
    public TextReader Reader
    {
      get
      {
        // Recreates the reader from the stored path when the field is null, for example after
        // Close at end of input. Readers built from a TextReader have no path and stay null.
        if (reader == null && !string.IsNullOrEmpty(fileName))
        {
          // Falls back to Shift_JIS when no encoding was recorded, matching the two-argument path
          // constructor.
          reader =new StreamReader(fileName,fileEncodhing ?? Encoding.GetEncoding("Shift_JIS"));
        }
        return reader;
      }
    }

    /// <summary>
    /// フォーマットの「項目数<=実際項目数」を許すかどうか設定する。デフォートはfalse。
    /// 『項目数>実際項目数』の行が存在した場合、超過分をチェックしない
    /// </summary>
    /// <example>
    /// Hoge,Foo
    /// A,B,C
    /// 以下の二つのような場合でもエラーではない
    /// StringTextFormat("Hoge"),StringTextFormat("Foo")
    /// StringTextFormat("Hoge"),StringTextFormat("Foo"),null
    /// </example>
    public bool EnableMoreThanFormat
    {
      get { return enableMoreThanFormat; }
      set { enableMoreThanFormat = value; }
    }

    /// <summary>
    /// 項目数が足りない場合は不足項目を長さ0の文字列で補い、フォーマットによるチェックをするかどうか設定する。デフォートはfalse。
    /// 
    /// <para>Readerタイプ：CSVの場合のみ</para>
    /// </summary>
    public bool FillGapsCsv
    {
      // Takes effect only with the CSV parser: when this is true, Next hands itemFormat to
      // CsvParser before parsing each data line.
      get { return fillGapsCsv; }
      set { fillGapsCsv = value; }
    }
    #endregion Property

    #region Field
    /// <summary>
    /// A 1-based line number. With the default of 1, no line is treated as a header.
    /// </summary>
    private int dataStart = 1;
    /// <summary>
    /// ファイルの内容のエンコディング
    /// </summary>
    public Encoding fileEncodhing;
    private int currentLineNumber = 0;
    private bool skipBlankLine = false;
    private bool skipCommentLine = false;
    private int blankCount = 0; // 空行の数
    private int commentCount = 0; // コメント行の数
    private int dataCount = 0; // 有効データ行の数（ヘッダ行、データ開始行より前の行は含まない）
    private int lineCount = 0; // 行数
    private string lineComment;
    private List<TextError> errors = new List<TextError>();
    private List<TextFormat> itemFormat = new List<TextFormat>();
    private bool holdRawLine;
    private TextParser parser;
    private TextReader reader;
    private bool enableMoreThanFormat;
    private bool fillGapsCsv;
    private string fileName;

    //ByteOrderMarkを持つエンコーディング
    static readonly Encoding[] EncodingsWithBom = new Encoding[]{
      Encoding.UTF8,
      Encoding.Unicode, // UTF-16LE
      Encoding.BigEndianUnicode,
      Encoding.UTF32,
      Encoding.GetEncoding("utf-32BE")
    };
    #endregion Field

    /// <summary>
    /// Initializes a new instance of the <see cref="TextFileReader"/> class.
    /// </summary>
    /// <param name="readerType">Type of the Reader.</param>
    /// <param name="filePath">テキストファイルのファイルパス</param>
    public TextFileReader(ReaderType readerType,string filePath)
    {
      this.parser = CreateParser(readerType);
      this.fileName = filePath;
      // Opens the file at once, so a missing file throws here rather than on the first Next.
      reader = new StreamReader(filePath, Encoding.GetEncoding("Shift_JIS"));
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TextFileReader"/> class.
    /// </summary>
    /// <param name="readerType">Type of the Reader.</param>
    /// <param name="tr">TextReader</param>
    public TextFileReader(ReaderType readerType, TextReader tr)
    {
      this.parser = CreateParser(readerType);
      // The caller's reader is used as it is. Close closes it, and it cannot be reopened, so after
      // end of input Next keeps returning null.
      this.reader = tr;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TextFileReader"/> class.
    /// </summary>
    /// <param name="readerType">Type of the Reader.</param>
    /// <param name="filePath">テキストファイルのファイルパス</param>
    /// <param name="autoEnc">エンコディングを自動判定するかどうか決めるパラメータ</param>
    public TextFileReader(ReaderType readerType, string filePath,bool autoEnc)
    {
      this.parser = CreateParser(readerType);
      this.fileName = filePath;

      if (autoEnc)
      {
        // The detected encoding is stored so that a later reopen through Reader uses it too.
        this.fileEncodhing=CharCode.GetFileKind(filePath);
        reader = new StreamReader(filePath, fileEncodhing);
      }
      else
      {
        this.fileEncodhing = Encoding.GetEncoding("Shift_JIS");
        reader = new StreamReader(filePath, fileEncodhing);
      }
    }
      
    /// <summary>
    /// Maps each ReaderType to a new parser instance. Any other value, such as an out-of-range
    /// cast, throws NotSupportedException.
    /// </summary>
    static TextParser CreateParser(ReaderType readerType)
    {
      if (readerType == ReaderType.BOKI_CSV)
      {
        return new BokiCsvParser();
      }
      else if (readerType == ReaderType.BOKI_TAB)
      {
        return new BokiTabParser();
      }
      else if (readerType == ReaderType.CSV)
      {
        return new CsvParser();
      }
      else if (readerType == ReaderType.FIXED)
      {
        return new FixedTextParser();
      }
      throw new NotSupportedException();
    }

    /// <summary>
    /// 項目フォーマットを列挙順で追加
    /// <para></para>
    /// 
    /// </summary>
    /// <param name="format">TextFormat</param>
    public void AddFormat(TextFormat format)
    {
      // Formats are matched to items by position, so formats must be added in column order.
      itemFormat.Add(format);
    }

    /// <summary>
    /// 次の行を読み込む。フォーマットが設定されている場合は、合わせてチェックを行なう
    /// <para></para>
    /// 
    /// </summary>
    /// <returns>TextLine</returns>
    public TextLine Next()
    {
      // Line number zero marks the start of a pass (a new reader, or after Prepare), so the
      // counters and Errors are cleared before reading.
      if (CurrentLineNumber == 0)
      {
        lineCount = 0;
        dataCount = 0;
        commentCount = 0;
        blankCount = 0;
        errors.Clear();
      }
      else if (reader == null)
      {
        // Past the start of a pass, a null reader means the pass has already ended.
        return null;
      }
      string line= ReadNextLine();

      if (line == null)
      {
        // End of input closes the reader. A path-based file can be reopened through Reader only on
        // a later pass.
        Close();
        return null;
      }

      if (CurrentLineNumber == 1)
      {
        // Only the first physical line can carry a byte order mark left in the decoded text.
        line = GetStringWithoutBom(line);
      }

      // DataCount is 1 only while the first data line of a pass is handled, so the fixed-width
      // parser gets its widths once per pass. Formats added after that point are not seen.
      // Example: formats with MaxLength 4, 10 and 2 give the widths {4, 10, 2}.
      if (parser is FixedTextParser && DataCount == 1)
      {
        // TextFormatより読みMaxLengthの配列を取得する
        int[] format = new int[itemFormat.Count];

        for (int i = 0; i < itemFormat.Count; i++)
        {
          format[i] = itemFormat[i].MaxLength;
        }
        ((FixedTextParser)parser).Format = format;
      }

      TextLine textLine = new TextLine(CurrentLineNumber);

      if (currentLineNumber < dataStart)
      {
        textLine.Items = new List<string>();
        textLine.Items.Add(line);
        textLine.LineType = TextLine.TextLineType.HEADER_LINE;
      }
      else
      {
        if (this.fillGapsCsv && parser is CsvParser)
        {
          ((CsvParser)parser).Format = this.itemFormat;
        }

        textLine.Items = parser.parse(line);
        textLine.LineType = TextLine.TextLineType.DATA_LINE;

        // The line needs this flag before ValidateFormat, which uses it to choose between an exact
        // item count and an at-least item count.
        textLine.EnableMoreThanFormat = enableMoreThanFormat;
        
        // A line that fails is still returned; the failure is only recorded. The error type is
        // LINE_FORMAT for a count mismatch and ITEM_FORMAT otherwise.
        if (textLine.ValidateFormat(this.itemFormat) == false)
        {
          TextError err = new TextError();
          err.LineNumber = textLine.LineNumber;
          err.ItemErrors = textLine.ItemErrors;
          err.Error = textLine.HasLineError ? TextError.ErrorType.LINE_FORMAT : TextError.ErrorType.ITEM_FORMAT;

          errors.Add(err);
        }
      }

      if (holdRawLine)
      {
        textLine.RawLine = line;
      }
      return textLine;
    }

    /// <summary>
    /// Returns the next line the caller should see, looping past blank and comment lines when
    /// skipping is on. Every physical line raises LineCount and the current line number, but only
    /// returned data lines raise DataCount.
    /// </summary>
    string ReadNextLine()
    {
      string line = null;
      while (true)
      {
        TextReader textReader = Reader;
        if (textReader == null)
        {
          return null;
        }
        line = textReader.ReadLine();
        if (line == null)
        {
          return null;
        }
        else
        {
          lineCount++;
          currentLineNumber++;

          // Header lines are returned before the skip checks, so a blank or comment line inside
          // the header block is still returned as a header.
          if (currentLineNumber < this.dataStart)
          {
            break;
          }

          // With skipping off, an empty line counts as data and is parsed and validated.
          if (this.SkipBlankLine && string.IsNullOrEmpty(line))
          {
            blankCount++;
            continue;
          }

          if (this.SkipCommentLine && line.StartsWith(this.LineComment))
          {
            commentCount++;
            continue;
          }
          dataCount++;
          break;
        }
      }
      return line;
    }

    /// <summary>
    /// Byte Order Mark（バイトオードマーク；BOM）を削除 
    /// </summary>
    string GetStringWithoutBom(string source)
    {
      // The mark can be checked only against the encoding of a StreamReader. With any other reader
      // the text is returned unchanged.
      StreamReader sr = Reader as StreamReader;
      if (sr == null)
      {
        return source;
      }

      // Matching by code page finds the listed encoding even when the reader's encoding is a
      // different instance.
      Encoding bomEnc = Array.Find(EncodingsWithBom, e=>e.CodePage==sr.CurrentEncoding.CodePage);
      if (bomEnc == null)
      {
        return source;
      }
      // A mark that survived decoding appears as a leading U+FEFF character. In each listed
      // encoding, that character encodes to the encoding's preamble, so re-encoding the line and
      // comparing its first bytes detects the mark.
      List<byte> used = new List<byte>(bomEnc.GetBytes(source));
      List<byte> bom = new List<byte>(bomEnc.GetPreamble());

      if (used.Count < bom.Count)
      {
        return source;
      }
        
      for (int i = 0; i < bom.Count; i++)
      {
        if (bom[i] != used[i])
        {
          return source;
        }
      }

      // Removes exactly the preamble bytes and decodes the rest. For example, the UTF-8 bytes EF
      // BB BF 41 become "A".
      used.RemoveRange(0, bom.Count);
      return bomEnc.GetString(used.ToArray());
    }

    /// <summary>
    /// 全行を読み込んでチェックする
    /// <para></para>
    /// 
    /// </summary>
    /// <returns>bool</returns>
    public bool Prepare()
    {
      // Rewinds seekable streams first, so a partly read file is checked from its first line.
      Reset();
      while (Next() != null)
      {
      }
      // Zero makes the next call to Next start a fresh pass, which clears Errors. Read the result
      // returned here, or read Errors, before calling Next again.
      currentLineNumber = 0;
      
      return errors.Count == 0;
    }

    /// <summary>
    /// [reader]をファイルの最初に戻る
    /// <para></para>
    /// </summary>
    public void Reset()
    {
      StreamReader r  = Reader as StreamReader;
      // Only a StreamReader over a seekable stream is rewound. Other readers keep their position,
      // but the counters below are still reset.
      if (r != null && r.BaseStream.CanSeek)
      {
        r.BaseStream.Seek(0, SeekOrigin.Begin);
        // StreamReader reads ahead of the stream position into a buffer. That buffer must be
        // dropped, or stale text would be returned after the seek.
        r.DiscardBufferedData();
      }
      
      this.currentLineNumber = 0;
      this.lineCount =0;
      this.dataCount = 0;
      this.commentCount = 0;
      this.blankCount = 0;
      this.errors.Clear();
    }

    /// <summary>
    /// [reader]を閉じる
    /// </summary>
    public void Close()
    {
      // Setting the field to null lets Reader reopen a path-based file later, and makes Next
      // return null for the rest of the current pass.
      if (reader != null)
      {
        reader.Close();
        reader = null;
      }
    }
  }
}
