namespace Evnevo.Text
{
  using System;
  using System.Text;

  /// <summary>
  /// TextFormat
  /// </summary>
  public class TextFormat
  {
    #region Property
    /// <summary>
    /// [require]の値を取得する
    /// </summary>
    protected bool Require
    {
      get { return require; }
    }

    /// <summary>
    /// 項目の最大長を取得/設定
    /// <para></para>
    /// 
    /// </summary>
    public int MaxLength
    {
      get { return maxLength;}
      protected set { maxLength = value; }
    }

    /// <summary>
    /// 数値範囲を取得/設定
    /// <para></para>
    /// 
    /// </summary>
    public string Range
    {
      get { return range; }
      protected set { range = value;}
    }

    /// <summary>
    /// この値がtrueならば長さチェックはバイトで取得する、
    /// falseならば文字で取得
    /// </summary>
    public bool CountByteSize
    {
      get { return countByteSize; }
      set
      {
        countByteSize = value;
      }
    }

    #endregion

    #region Field
    private bool require;
    private int maxLength;
    private string range;
    private bool countByteSize = true;
    #endregion Field

    /// <summary>
    /// Initializes a new instance of the <see cref="TextFormat"/> class.
    /// </summary>
    protected TextFormat()
    {
      
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TextFormat"/> class.
    /// </summary>
    /// <param name="require">if set to <c>true</c> [require].</param>
    protected TextFormat(bool require)
    {
      this.require = require;
    }

    /// <summary>
    /// 指定文字列のチェックをする
    /// <para></para>
    /// 
    /// </summary>
    /// <param name="s">チェックしたい文字列</param>
    /// <returns>チェック結果</returns>
    public virtual TextError.ErrorCode Validate(string s)
    {
      if (!IsValidRequire(s))
      {
        return TextError.ErrorCode.REQUIRE;
      }

      if (!IsValidLength(s))
      {
        return TextError.ErrorCode.LENGTH;
      }

      return TextError.ErrorCode.NONE;
    }

    /// <summary>
    /// REQUIRE判定
    /// <para></para>
    /// 
    /// </summary>
    /// <param name="s">指定の文字列</param>
    /// <returns>判定の結果(falseはERROR)</returns>
    protected bool IsValidRequire(string s)
    {
      return !Require || !s.Equals("");
    }

    /// <summary>
    /// LENGTH判定
    /// <para></para>
    /// 
    /// </summary>
    /// <param name="s">指定の文字列</param>
    /// <returns>判定の結果(falseはERROR)</returns>
    protected bool IsValidLength(string s)
    {
      if (MaxLength > 0)
      {
        Encoding myEnc = Encoding.GetEncoding("Shift_JIS");
        int length;
        
        if(countByteSize){
          length = myEnc.GetByteCount(s.ToCharArray());
        }else{
          length = s.ToCharArray().Length;
        }
        return (length <= MaxLength);
      }
      return true;
    }
  }

  /// <summary>
  /// StringTextFormat
  /// </summary>
  public class StringTextFormat : TextFormat
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="StringTextFormat"/> class.
    /// <para></para>
    /// </summary>
    /// <param name="maxLength">最大長</param>
    public StringTextFormat(int maxLength)
    {
      MaxLength = maxLength;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="StringTextFormat"/> class.
    /// <para></para>
    /// </summary>
    /// <param name="maxLength">最大長</param>
    /// <param name="require">指定文字列は必須かどうか</param>
    public StringTextFormat(int maxLength, bool require): base(require)
    {
      MaxLength = maxLength;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="StringTextFormat"/> class.
    /// <para></para>
    /// </summary>
    /// <param name="maxLength">最大長</param>
    /// <param name="require">指定文字列は必須かどうか</param>
    /// <param name="countByteSize">
    /// この値がtrueならば長さチェックはバイトで取得する、
    /// falseならば文字で取得
    /// </param>
    public StringTextFormat(int maxLength, bool require, bool countByteSize)
      : base(require)
    {
      MaxLength = maxLength;
      CountByteSize = countByteSize;
    }

    /// <summary>
    /// 指定文字列のチェックをする(REQUIREとLENGTH判定)
    /// <para></para>
    /// 
    /// </summary>
    /// <param name="s">チェックしたい文字列</param>
    /// <returns>チェック結果</returns>

    public override TextError.ErrorCode Validate(string s)
    {
      return base.Validate(s);
    }
  }

  /// <summary>
  /// NumericTextFormat
  /// </summary>
  public class NumericTextFormat : TextFormat
  {
    #region Property
    /// <summary>
    /// isIntを取得/設定
    /// <para></para>
    /// 
    /// </summary>
    public bool IsInt
    {
      get { return isInt; }
      set { isInt = value; }
    }

    /// <summary>
    /// 最小値を取得/設定
    /// <para></para>
    /// 
    /// </summary>
    public decimal MinValue
    {
      get { return minValue; }
      set { minValue = value; }
    }

    /// <summary>
    /// 最大値を取得/設定
    /// <para></para>
    /// 
    /// </summary>
    public decimal MaxValue
    {
      get { return maxValue; }
      set { maxValue = value; }
    }

    /// <summary>
    /// 精度を取得
    /// <para></para>
    /// 
    /// </summary>
    public int Precision
    {
      get { return precision; }
    }

    #endregion Property

    #region Field
    private bool isInt = false;
    private decimal minValue;
    private decimal maxValue;
    private int precision;
    /// <summary>
    /// 符号を使えるかどうか
    /// </summary>
    protected bool enableSign = true;
    #endregion Field

    /// <summary>
    /// Initializes a new instance of the <see cref="NumericTextFormat"/> class.
    /// </summary>
    /// <param name="maxLength">項目の最大長</param>
    public NumericTextFormat(int maxLength)
    {
      MaxLength = maxLength;
      MinValue = decimal.MinValue;
      MaxValue = decimal.MaxValue;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NumericTextFormat"/> class.
    /// </summary>
    /// <param name="maxLength">項目の最大長</param>
    /// <param name="minValue">数値項目の最小値</param>
    /// <param name="maxValue">数値項目の最大値</param>
    public NumericTextFormat(int maxLength, long minValue, long maxValue)
    {
      MaxLength = maxLength;
      MinValue = minValue;
      MaxValue = maxValue;
      isInt = true;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NumericTextFormat"/> class.
    /// </summary>
    /// <param name="maxLength">項目の最大長</param>
    /// <param name="minValue">数値項目の最小値</param>
    /// <param name="maxValue">数値項目の最大値</param>
    /// <param name="require">require</param>
    public NumericTextFormat(int maxLength, long minValue, long maxValue, bool require)
      : base(require)
    {
      MaxLength = maxLength;
      MinValue = minValue;
      MaxValue = maxValue;
      isInt = true;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NumericTextFormat"/> class.
    /// </summary>
    /// <param name="maxLength">項目の最大長</param>
    /// <param name="minValue">数値項目の最小値</param>
    /// <param name="maxValue">数値項目の最大値</param>
    public NumericTextFormat(int maxLength, decimal minValue, decimal maxValue)
      : this(maxLength, minValue, maxValue, false)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NumericTextFormat"/> class.
    /// </summary>
    /// <param name="maxLength">項目の最大長</param>
    /// <param name="minValue">数値項目の最小値</param>
    /// <param name="maxValue">数値項目の最大値</param>
    /// <param name="require">require</param>
    public NumericTextFormat(int maxLength, decimal minValue, decimal maxValue, bool require)
      : base(require)
    {
      MaxLength = maxLength;
      MinValue = minValue;
      MaxValue = maxValue;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NumericTextFormat"/> class.
    /// </summary>
    /// <param name="maxLength">項目の最大長</param>
    /// <param name="minValue">数値項目の最小値</param>
    /// <param name="maxValue">数値項目の最大値</param>
    /// <param name="precision">精度</param>
    public NumericTextFormat(int maxLength, decimal minValue, decimal maxValue, int precision)
      : this(maxLength, minValue, maxValue)
    {
      this.precision = precision;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NumericTextFormat"/> class.
    /// </summary>
    /// <param name="minValue">数値項目の最小値</param>
    /// <param name="maxValue">数値項目の最大値</param>
    public NumericTextFormat(long minValue, long maxValue)
      : base(false)
    {
      MinValue = minValue;
      MaxValue = maxValue;
      isInt = true;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NumericTextFormat"/> class.
    /// </summary>
    /// <param name="minValue">数値項目の最小値</param>
    /// <param name="maxValue">数値項目の最大値</param>
    /// <param name="require">require</param>
    public NumericTextFormat(long minValue, long maxValue, bool require)
      : base(require)
    {
      MinValue = minValue;
      MaxValue = maxValue;
      isInt = true;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NumericTextFormat"/> class.
    /// </summary>
    /// <param name="minValue">数値項目の最小値</param>
    /// <param name="maxValue">数値項目の最大値</param>
    public NumericTextFormat(decimal minValue, decimal maxValue)
      : base(false)
    {
      MinValue = minValue;
      MaxValue = maxValue;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NumericTextFormat"/> class.
    /// </summary>
    /// <param name="minValue">数値項目の最小値</param>
    /// <param name="maxValue">数値項目の最大値</param>
    /// <param name="require">require</param>
    public NumericTextFormat(decimal minValue, decimal maxValue, bool require)
      : base(require)
    {
      MinValue = minValue;
      MaxValue = maxValue;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NumericTextFormat"/> class.
    /// </summary>
    /// <param name="maxLength">項目の最大長</param>
    /// <param name="range">数値範囲（y～x）</param>
    /// <param name="require">require</param>
    public NumericTextFormat(int maxLength, string range, bool require)
      : base(require)
    {
      MaxLength = maxLength;
      Range = range;
    }

    /// <summary>
    /// 指定文字列のチェックをする(REQUIREとLENGTHとFORMAT判定)
    /// <para></para>
    /// 
    /// </summary>
    /// <param name="str">チェックしたい文字列</param>
    /// <returns>チェック結果</returns>
    public override TextError.ErrorCode Validate(string str)
    {
      string value = (MaxLength > 0) ? str.Trim() : str;

      TextError.ErrorCode err = base.Validate(value);
      if (err != TextError.ErrorCode.NONE)
      {
        return err;
      }

      if (Range != null && Range.Length > 0)
      {
        return ValidateRange(value);
      }
      if (IsInt == true)
      {
        return ValidateIntValue(value);
      }
      return ValidateDecimalValue(value);
    }

    /// <summary>
    /// 数値項目のチェック
    /// <para></para>
    /// 
    /// </summary>
    /// <param name="value">数値項目の文字列</param>
    /// <returns>チェック結果</returns>
    private TextError.ErrorCode ValidateIntValue(string value)
    {
      long num = 0;
      if (value.Length > 0)
      {
        System.Globalization.NumberStyles styles = System.Globalization.NumberStyles.Integer;
        if (enableSign == false)
        {
          styles ^= System.Globalization.NumberStyles.AllowLeadingSign;
        }
        if (long.TryParse(value, styles, null, out num) == false)
        {
          return TextError.ErrorCode.NUM_FORMAT;
        }
        if (num < MinValue || MaxValue < num)
        {
          return TextError.ErrorCode.NUM_RANGE;
        }
      }
      return TextError.ErrorCode.NONE;
    }

    /// <summary>
    /// 数値項目のチェック
    /// </summary>
    /// <param name="value">数値項目の文字列</param>
    /// <returns>チェック結果</returns>
    private TextError.ErrorCode ValidateDecimalValue(string value)
    {
      decimal num;
      return ValidateDecimalValue(value, out num);
    }

    /// <summary>
    /// 数値項目のチェック
    /// </summary>
    /// <param name="value">数値項目の文字列</param>
    /// <param name="num">数値項目の数値</param>
    /// <returns>チェック結果</returns>
    private TextError.ErrorCode ValidateDecimalValue(string value, out decimal num)
    {
      num = 0;
      decimal result = 0;
      if (value.Length > 0)
      {
        System.Globalization.NumberStyles styles = System.Globalization.NumberStyles.AllowLeadingWhite
          | System.Globalization.NumberStyles.AllowTrailingWhite
          | System.Globalization.NumberStyles.AllowLeadingSign
          | System.Globalization.NumberStyles.AllowDecimalPoint;

        if (enableSign == false)
        {
          styles ^= System.Globalization.NumberStyles.AllowLeadingSign;
        }

        if (decimal.TryParse(value, styles, null, out result) == false)
        {
          return TextError.ErrorCode.NUM_FORMAT;
        }

        if (result < this.MinValue || this.MaxValue < result)
        {
          return TextError.ErrorCode.NUM_RANGE;
        }

        if (precision > 0)
        {
          if (Types.SrTypeHelper.GetPrecision(result) > precision)
          {
            return TextError.ErrorCode.NUM_PRECISION;
          }
        }
      }
      num = result;
      return TextError.ErrorCode.NONE;
    }

    /// <summary>
    /// 数値範囲のチェック
    /// </summary>
    /// <param name="value">数値項目の文字列</param>
    /// <returns>チェック結果</returns>
    private TextError.ErrorCode ValidateRange(string value)
    {
      decimal result;
      TextError.ErrorCode err = TextError.ErrorCode.NONE;
      minValue = decimal.MinValue;
      maxValue = decimal.MaxValue;
      err = ValidateDecimalValue(value, out result);
      if (err != TextError.ErrorCode.NONE)
      {
        return err;
      }

      string[] data = Range.Split(',');

      bool  isInside = false;

      foreach (string txtDigit in data)
      {
        if (Types.SrRangeHelper.ParseDecimal(txtDigit, '～', decimal.MinValue, decimal.MaxValue).IsInside(result))
        {
          isInside = true;
          break;
        }
      }
      if (isInside == false)
      {
          return TextError.ErrorCode.NUM_RANGE;
      }
      return TextError.ErrorCode.NONE;
    }
  }

  /// <summary>
  /// NumOnlyTextFormat
  /// </summary>
  public class NumOnlyTextFormat : NumericTextFormat
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="NumOnlyTextFormat"/> class.
    /// </summary>
    /// <param name="maxLength">項目の最大長</param>
    /// <param name="minValue">数値項目の最小値</param>
    /// <param name="maxValue">数値項目の最大値</param>
    public NumOnlyTextFormat(int maxLength, long minValue, long maxValue)
      : base(maxLength, minValue, maxValue)
    {
      this.enableSign = false;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NumOnlyTextFormat"/> class.
    /// </summary>
    /// <param name="maxLength">項目の最大長</param>
    /// <param name="minValue">数値項目の最小値</param>
    /// <param name="maxValue">数値項目の最大値</param>
    /// <param name="require">指定値は必須かどうか</param>
    public NumOnlyTextFormat(int maxLength, long minValue, long maxValue, bool require)
      : base(maxLength, minValue, maxValue, require)
    {
      this.enableSign = false;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NumOnlyTextFormat"/> class.
    /// </summary>
    /// <param name="maxLength">項目の最大長</param>
    /// <param name="minValue">数値項目の最小値</param>
    /// <param name="maxValue">数値項目の最大値</param>
    public NumOnlyTextFormat(int maxLength, decimal minValue, decimal maxValue)
      : base(maxLength, minValue, maxValue)
    {
      this.enableSign = false;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NumOnlyTextFormat"/> class.
    /// </summary>
    /// <param name="maxLength">項目の最大長</param>
    /// <param name="minValue">数値項目の最小値</param>
    /// <param name="maxValue">数値項目の最大値</param>
    /// <param name="require">指定値は必須かどうか</param>
    public NumOnlyTextFormat(int maxLength, decimal minValue, decimal maxValue, bool require)
      : base(maxLength, minValue, maxValue, require)
    {
      this.enableSign = false;
    }
  }

  /// <summary>
  /// DateTextFormat
  /// </summary>
  public class DateTextFormat: TextFormat
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="DateTextFormat"/> class.
    /// </summary>
    /// <param name="require">指定値は必須かどうか</param>
    public DateTextFormat(bool require): base(require)
    {
    }

    /// <summary>
    /// 論理的に存在しているかチェック
    /// </summary>
    /// <param name="str">指定文字列</param>
    /// <returns>チェック結果</returns>
    public override TextError.ErrorCode Validate(string str)
    {
      if (!IsValidRequire(str))
      {
        return TextError.ErrorCode.REQUIRE;
      }

      if (!IsValidLength(str))
      {
        return TextError.ErrorCode.LENGTH;
      }

      DateTime dt;
      
      if (!string.IsNullOrEmpty(str) && !DateTime.TryParse(str,out dt))
      {
        return TextError.ErrorCode.OTHER;
      }

      return TextError.ErrorCode.NONE;
    }
  }
}
