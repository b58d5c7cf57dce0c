namespace Evnevo.Text
{
  using System.Collections.Generic;

  /// <summary>
  /// TextError
  /// </summary>
  public class TextError
  {
    #region ErrorCode
    /// <summary>
    /// CSV項目チェック用のエラーコードを定義する
    /// </summary>
    public enum ErrorCode
    {
      /// <summary>
      /// error無し
      /// </summary>
      NONE = 0,

      /// <summary>
      /// 必須エラー
      /// </summary>
      REQUIRE = 1,

      /// <summary>
      /// 長さエラー
      /// </summary>
      LENGTH = 2,

      /// <summary>
      /// 数値形式エラー
      /// </summary>
      NUM_FORMAT = 3,

      /// <summary>
      /// 数値範囲エラー
      /// </summary>
      NUM_RANGE = 4,

      /// <summary>
      /// 精度エラー
      /// </summary>
      NUM_PRECISION = 5,

      /// <summary>
      /// OTHER
      /// </summary>
      OTHER = 6,

    }
    #endregion ErrorCode

    #region ErrorType
    /// <summary>
    /// ErrorType
    /// </summary>
    public enum ErrorType
    {
      /// <summary>
      /// error無し
      /// </summary>
      NONE = 0,

      /// <summary>
      /// 項目エラー
      /// </summary>
      ITEM_FORMAT = 1,

      /// <summary>
      ///行エラー
      /// </summary>
      LINE_FORMAT = 2,

      /// <summary>
      /// 自定义错误
      /// </summary>
      CUSTOM = 3,

    }
    #endregion ErrorType

    #region Property
    /// <summary>
    /// エラー行番号を取得
    /// </summary>
    public int LineNumber
    {
      get { return lineNumber; }
      internal set { lineNumber = value; }
    }

    /// <summary>
    /// エラーを取得
    /// </summary>
    public ErrorType Error
    {
      get { return error; }
      internal set { error = value; }
    }

    /// <summary>
    /// エラー項目群を取得します。
    /// </summary>
    /// <value>The item errors.</value>
    public SortedList<int, ErrorCode> ItemErrors
    {
      get { return itemErrors; }
      internal set { itemErrors = value; }
    }

    /// <summary>
    /// CustomError
    /// </summary>
    public object CustomError
    {
      get
      {
        return customError;
      }
      set
      {
        customError = value;
      }
    }
    #endregion Property

    #region Field
    private int   lineNumber;
    private ErrorType    error;
    private SortedList<int, ErrorCode>   itemErrors;
    private object customError;
    #endregion Field
  }
}
