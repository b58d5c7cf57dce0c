/*
 * Holds one line returned by TextFileReader: its 1-based number, its items, its kind and, on
 * request, its raw text, together with its validation result. TextFileReader sets
 * EnableMoreThanFormat and then calls ValidateFormat. A column-count mismatch is recorded as a
 * line error, and each failing item is recorded under its column index in ItemErrors. ItemErrors
 * stays null until the first item error, so HasItemError covers both the null and the empty case.
 */
namespace Evnevo.Text
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// TextLine
  /// </summary>
  public class TextLine
  {
    /// <summary>
    /// テキスト行種類
    /// </summary>
    public enum TextLineType
    {
      /// <summary>
      /// データ行
      /// </summary>
      DATA_LINE = 0,

      /// <summary>
      /// ヘッダ行
      /// </summary>
      HEADER_LINE = 1
    }

    #region Property
    /// <summary>
    /// ファイルの行番号を取得
    /// <para></para>
    /// 
    /// </summary>
    public int LineNumber
    {
      get { return lineNumber; }
      private set { lineNumber = value; }
    }

    /// <summary>
    ///テキストの各項目を取得
    /// <para></para>
    /// 
    /// </summary>
    public List<string> Items
    {
      get { return items; }
      internal set { items = value; }
    }

    /// <summary>
    ///エラー項目群を取得
    /// <para></para>
    /// 
    /// </summary>
    public SortedList<int, TextError.ErrorCode> ItemErrors
    {
      get { return itemErrors; }
      internal set { itemErrors = value; }
    }

    /// <summary>
    ///行のエラーがあるかどうかを取得
    /// <para></para>
    /// 
    /// </summary>
    public bool HasLineError
    {
      get { return lineError; }
    }

    /// <summary>
    ///項目のエラーがあるかどうかを取得
    /// <para></para>
    /// 
    /// </summary>
    public bool HasItemError
    {
      get { return ItemErrors != null && ItemErrors.Count > 0; }
    }

    /// <summary>
    /// 行の種類を取得または設定
    /// <para></para>
    /// 
    /// </summary>
    public TextLineType LineType
    {
      get { return this.lineType; }
      internal set { this.lineType = value; }
    }

    /// <summary>
    /// HeaderLineを判定する
    /// </summary>
    public bool IsHeader
    {
      get { return lineType == TextLineType.HEADER_LINE; }
    }

    /// <summary>
    ///Raw行を取得する
    /// <para></para>
    /// 
    /// </summary>
    public string RawLine
    {
      get { return this.rawLine; }
      internal set { this.rawLine = value; }
    }
    #endregion Property

    #region Field
    private int lineNumber;
    private List<string> items;
    private SortedList<int, TextError.ErrorCode> itemErrors;
    /// <summary>
    /// Set only by ValidateFormat on a count mismatch, and never cleared.
    /// </summary>
    private bool lineError;
    private TextLineType lineType;
    private string rawLine;
    #endregion Field

    /// <summary>
    /// Initializes a new instance of the <see cref="TextLine"/> class.
    /// </summary>
    /// <param name="lineNumber">行番号</param>
    internal TextLine(int lineNumber)
    {
      this.LineNumber = lineNumber;
    }


    private bool enableMoreThanFormat;
    /// <summary>
    /// フォーマットの「項目数<=実際項目数」を許すかどうかを取得
    /// </summary>
    public bool EnableMoreThanFormat
    {
      get{ return enableMoreThanFormat;}
      internal set { enableMoreThanFormat = value; }
    }

    /// <summary>
    /// フォーマットをチェックする
    /// <para></para>
    /// 
    /// </summary>
    /// <param name="format">フォーマットを指定のlist</param>
    /// <returns>チェック結果</returns>
    internal bool ValidateFormat(List<TextFormat> format)
    {
      // Strict mode requires the item count to equal the format count. Example: 3 formats and 4
      // items is a line error here, while the other branch accepts it and leaves the fourth item
      // unchecked.
      if (!enableMoreThanFormat)
      {
        if (format.Count != Items.Count) // 項目数チェック
        {
          this.lineError = true;
          // A count mismatch returns before any item is checked, so ItemErrors stays empty for
          // such a line.
          return false;
        }

        // Every entry of format is called here, so no entry may be null in this mode.
        for (int i = 0; i < Items.Count; i++) // 項目チェック
        {
          string item = Items[i];

          TextError.ErrorCode rc = format[i].Validate(item);

          if (rc != TextError.ErrorCode.NONE)
          {
            this.AddItemError(i, rc);
          }
        }

      }
      else
      {
        // Lenient mode only needs at least as many items as formats.
        if (Items.Count < format.Count) // 項目数チェック
        {
          this.lineError = true;
          return false;
        }

        for (int i = 0; i < format.Count; i++) // 項目チェック
        {
          string item = Items[i];
          
          TextFormat textFormat = format[i];
          // In lenient mode, a null entry in format leaves that column unchecked.
          if (textFormat != null)
          {
            TextError.ErrorCode rc = format[i].Validate(item);

            if (rc != TextError.ErrorCode.NONE)
            {
              this.AddItemError(i, rc);
            }
          }
        }
      }
      // True only when no item failed; a line error has already returned false above.
      return (ItemErrors == null || ItemErrors.Count == 0);
    }

    /// <summary>
    /// 指定のインデックスにエラー
    /// </summary>
    /// <param name="index"></param>
    /// <param name="code"></param>
    public void AddItemError(int index, TextError.ErrorCode code)
    {
      if (ItemErrors == null)
      {
        ItemErrors = new SortedList<int, TextError.ErrorCode>();
      }
      // SortedList.Add throws ArgumentException for an index already present, so each index can
      // hold only one error code.
      ItemErrors.Add(index, code);
    }

  }
}
