/*
 * Checks one text item against a set of rules. TextFormat.Validate returns REQUIRE for an empty
 * required item, then LENGTH when the size exceeds MaxLength, otherwise NONE, and subclasses add
 * type checks after these. StringTextFormat adds nothing. NumericTextFormat parses the item as a
 * long or decimal and checks bounds, digits after the point or a Range list, NumOnlyTextFormat
 * forbids a sign, and DateTextFormat needs a parsable date. Only the first failing check is
 * reported.
 */
using System;
using System.Text;
using System.Globalization;
using Evnevo.Types;

namespace Evnevo.Text {
    /// <summary>
    /// テキストフォーマットのベースクラスです。このクラスを継承して、利用してください。
    /// </summary>
    public class TextFormat {
        private bool require;
        private int maxLength;
        private string range;
        /// <summary>
        /// Chooses how IsValidLength measures: Shift_JIS bytes when true, UTF-16 characters when
        /// false.
        /// </summary>
        private bool countByteSize = true;    // バイト数をカウントするかどうか。

        /// <summary>
        /// 必須項目なのかを取得します。
        /// </summary>
        protected bool Require {
            // Stays false unless a constructor taking require sets it, so the parameterless base
            // constructor leaves items optional.
            get {
                return require;
            }
        }

        /// <summary>
        /// 項目の最大バイト数を取得します。
        /// </summary>
        public int MaxLength {
            // A value of zero or less turns the length check off; constructors that take no
            // maxLength leave it at 0.
            get {
                return maxLength;
            }
            protected set {
                maxLength = value;
            }
        }

        /// <summary>
        /// 範囲指定を取得します。
        /// </summary>
        public string Range {
            get {
                return range;
            }
            protected set {
                range = value;
            }
        }

        /// <summary>
        /// バイト数をカウントするかどうかを取得または設定します。
        /// </summary>
        public bool CountByteSize { get => countByteSize; set => countByteSize = value; }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        protected TextFormat()
            : base() {
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="require">項目が必須である時は true。任意である時は false。</param>
        protected TextFormat(bool require) {
            this.require = require;
        }

        /// <summary>
        /// 渡された文字列が TextFormat で指定された条件を満たしているかを検証します。
        /// </summary>
        /// <param name="s">検証したい文字列。</param>
        /// <returns>エラーがない場合は TextError.ErrorCode.NONE。それ以外は TextError.ErrorCode の該当するエラーコード。</returns>
        public virtual TextError.ErrorCode Validate(string s) {
            // Require is checked first, so an empty required item reports REQUIRE, never LENGTH.
            if (!IsValidRequire(s)) {
                return TextError.ErrorCode.REQUIRE;
            }

            if (!IsValidLength(s)) {
                return TextError.ErrorCode.LENGTH;
            }

            return TextError.ErrorCode.NONE;
        }

        /// <summary>
        /// 必須項目の条件を満たしているかを検証します。
        /// </summary>
        /// <param name="s">検証したい文字列。</param>
        /// <returns>条件を満たしている場合は true。条件を満たしていない場合は false。</returns>
        protected bool IsValidRequire(string s) {
            // Only an exactly empty string fails; whitespace passes, and a null s throws only when
            // Require is true.
            return (Require == false || (Require == true && !s.Equals("")));
        }

        /// <summary>
        /// 最大文字数の条件を満たしているかを検証します。
        /// </summary>
        /// <param name="s">検証したい文字列。</param>
        /// <returns>条件を満たしている場合は true。条件を満たしていない場合は false。</returns>
        protected bool IsValidLength(string s) {
            // Example: あいう is six Shift_JIS bytes, so MaxLength 5 fails with byte counting but
            // passes when three characters are counted.
            if (MaxLength > 0) {
                Encoding sjisEnc = Encoding.GetEncoding("Shift_JIS");
                int targetByteLen;

                if (countByteSize) {
                    targetByteLen = sjisEnc.GetByteCount(s.ToCharArray());
                }
                else {
                    // This counts UTF-16 code units, so a character outside the Basic Multilingual
                    // Plane counts as two.
                    targetByteLen = s.ToCharArray().Length;
                }

                return (targetByteLen <= MaxLength);
            }
            return true;
        }
    }

    /// <summary>
    /// 文字列型を表す <c>TextFormat</c> です。
    /// </summary>
    public class StringTextFormat : TextFormat {
        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="maxLength">最大バイト数。</param>
        public StringTextFormat(int maxLength) {
            // This constructor uses the parameterless base constructor, so the item is optional
            // and bytes are counted.
            MaxLength = maxLength;
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="maxLength">最大バイト数。</param>
        /// <param name="require">項目が必須である時は true。任意である時は false。</param>
        public StringTextFormat(int maxLength, bool require)
            : base(require) {
            MaxLength = maxLength;
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="maxLength">最大バイト数。</param>
        /// <param name="require">項目が必須である時は true。任意である時は false。</param>
        /// <param name="countByteSize">バイト数をカウントするかどうか。</param>
        public StringTextFormat(int maxLength, bool require, bool countByteSize) : base(require) {
            MaxLength = maxLength;

            CountByteSize = countByteSize;
        }

        /// <summary>
        /// Adds no rule of its own; the result is exactly the base require and length checks.
        /// </summary>
        public override TextError.ErrorCode Validate(string s) {
            return base.Validate(s);
        }
    }

    /// <summary>
    /// 数値型を表す <c>TextFormat</c> です。
    /// </summary>
    public class NumericTextFormat : TextFormat {
        /// <summary>
        /// When true, items must parse as long; when false, as decimal.
        /// </summary>
        private bool isInt;
        private decimal minValue;
        private decimal maxValue;
        /// <summary>
        /// 0 turns the check on digits after the point off; only the constructor with a precision
        /// argument sets it.
        /// </summary>
        private int precision;

        /// <summary>
        /// 値が整数型であるかを取得または設定します。
        /// </summary>
        public bool IsInt {
            get {
                return isInt;
            }
            set {
                isInt = value;
            }
        }

        /// <summary>
        /// 最小値を取得または設定します。
        /// </summary>
        public decimal MinValue {
            get {
                return minValue;
            }
            set {
                minValue = value;
            }
        }
        /// <summary>
        /// 最大値を取得または設定します。
        /// </summary>
        public decimal MaxValue {
            get {
                return maxValue;
            }
            set {
                maxValue = value;
            }
        }

        /// <summary>
        /// 小数部の桁数を取得します。
        /// </summary>
        public int Precision {
            get {
                return precision;
            }
        }

        /// <summary>
        /// NumOnlyTextFormat sets this to false to drop AllowLeadingSign, so -3 and +3 then give
        /// NUM_FORMAT.
        /// </summary>
        protected bool enableSign = true;

        /// <summary>
        /// 新しいインスタンスを初期化します。最小値・最大値は未判定になります。
        /// </summary>
        /// <param name="maxLength">最大バイト数。</param>
        public NumericTextFormat(int maxLength) {
            // No bounds are applied and isInt stays false, so any decimal within the length limit
            // passes.
            MaxLength = maxLength;
            MinValue = Decimal.MinValue;
            MaxValue = Decimal.MaxValue;
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="maxLength">最大バイト数。</param>
        /// <param name="minValue">最小値。</param>
        /// <param name="maxValue">最大値。</param>
        public NumericTextFormat(int maxLength, long minValue, long maxValue)
            : this(maxLength, (decimal)minValue, (decimal)maxValue) {
            // Integer-typed bounds select integer parsing; with int literals, new
            // NumericTextFormat(5, 0, 100) picks this overload over the decimal one, since int
            // converts better to long than to decimal.
            isInt = true;
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="maxLength">最大バイト数</param>
        /// <param name="minValue">最小値</param>
        /// <param name="maxValue">最大値</param>
        /// <param name="require">項目が必須である時は true。任意である時は false。</param>
        public NumericTextFormat(int maxLength, long minValue, long maxValue, bool require)
            : this(maxLength, (decimal)minValue, (decimal)maxValue, require) {
            isInt = true;
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="maxLength">最大バイト数。</param>
        /// <param name="minValue">最小値。</param>
        /// <param name="maxValue">最大値。</param>
        public NumericTextFormat(int maxLength, decimal minValue, decimal maxValue)
            : this(maxLength, minValue, maxValue, false) {
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="maxLength">最大バイト数。</param>
        /// <param name="minValue">最小値。</param>
        /// <param name="maxValue">最大値。</param>
        /// <param name="require">項目が必須である時は true。任意である時は false。</param>
        public NumericTextFormat(int maxLength, decimal minValue, decimal maxValue, bool require)
            : base(require) {
            // Decimal bounds leave isInt false, so fractions are allowed.
            MaxLength = maxLength;
            MinValue = minValue;
            MaxValue = maxValue;
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="maxLength">最大バイト数。</param>
        /// <param name="minValue">最小値。</param>
        /// <param name="maxValue">最大値。</param>
        /// <param name="precision">小数部の桁数。</param>
        public NumericTextFormat(int maxLength, decimal minValue, decimal maxValue, int precision)
            : this(maxLength, minValue, maxValue) {
            // Chains to the decimal constructor, so the item is optional and fractional; a
            // precision of 0 means no limit on digits.
            this.precision = precision;
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="minValue">最小値。</param>
        /// <param name="maxValue">最大値。</param>
        public NumericTextFormat(long minValue, long maxValue) : base(false) {
            // No maxLength is given, so MaxLength stays 0 and neither the length check nor the
            // trimming in Validate applies.
            MinValue = minValue;
            MaxValue = maxValue;
            isInt = true;
        }
        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="minValue">最小値。</param>
        /// <param name="maxValue">最大値。</param>
        /// <param name="require">項目が必須である時は true。任意である時は false。</param>
        public NumericTextFormat(long minValue, long maxValue, bool require)
            : base(require) {
            // The item is optional only when require is false; there is still no length limit.
            MinValue = minValue;
            MaxValue = maxValue;
            isInt = true;
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="minValue">最小値。</param>
        /// <param name="maxValue">最大値。</param>
        public NumericTextFormat(decimal minValue, decimal maxValue) : base(false) {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="minValue">最小値。</param>
        /// <param name="maxValue">最大値。</param>
        /// <param name="require">項目が必須である時は true。任意である時は false。</param>
        public NumericTextFormat(decimal minValue, decimal maxValue, bool require)
            : base(require) {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="maxLength">最大バイト数。</param>
        /// <param name="range">範囲表記。</param>
        /// <param name="require">項目が必須である時は true。任意である時は false。</param>
        public NumericTextFormat(int maxLength, string range, bool require)
            : base(require) {
            MaxLength = maxLength;
            // A Range takes priority over IsInt and the stored bounds during Validate.
            Range = range;
        }

        public override TextError.ErrorCode Validate(string str) {
            // Trimming happens only with a length limit: with MaxLength 5, " 12 " is checked as
            // 12, and all-blank input becomes empty and then fails a required item.
            string targetStr = MaxLength > 0 ? str.Trim() : str;
            TextError.ErrorCode result = base.Validate(targetStr);
            if (result != TextError.ErrorCode.NONE) {
                return result;
            }

            // 数値の大きさと桁をチェックする。
            if (!string.IsNullOrEmpty(Range)) {
                return ValidateRange(targetStr);
            }
            if (IsInt) {
                return ValidateIntValue(targetStr);
            }
            else {
                return ValidateDecimalValue(targetStr);
            }
        }

        /// <summary>
        /// Empty input passes here, since emptiness is handled by the require check. Text outside
        /// the long range fails TryParse and gives NUM_FORMAT. The bounds are truncated first, so
        /// MinValue 0.5 accepts 0.
        /// </summary>
        private TextError.ErrorCode ValidateIntValue(string value) {
            long longValue = 0;
            NumberStyles numberStyles = NumberStyles.Integer;
            if (!enableSign) {
                // XOR removes AllowLeadingSign from Integer, leaving only leading and trailing
                // white space allowed.
                numberStyles ^= NumberStyles.AllowLeadingSign;
            }

            if (value.Length > 0) {
                if (!long.TryParse(value, numberStyles, null, out longValue)) {
                    return TextError.ErrorCode.NUM_FORMAT;
                }
                if (longValue < Decimal.Truncate(MinValue) || Decimal.Truncate(MaxValue) < longValue) {
                    return TextError.ErrorCode.NUM_RANGE;
                }
            }
            return TextError.ErrorCode.NONE;
        }

        private TextError.ErrorCode ValidateDecimalValue(string value) {
            decimal result;
            return ValidateDecimalValue(value, out result);
        }
        
        /// <summary>
        /// Without AllowThousands or AllowExponent, 1,000 and 1e3 give NUM_FORMAT; a null provider
        /// uses the current culture's decimal point.
        /// </summary>
        private TextError.ErrorCode ValidateDecimalValue(string value, out decimal result) {
            result = 0;
            decimal decimalValue = 0;
            NumberStyles numberStyles = NumberStyles.AllowLeadingWhite |
                                        NumberStyles.AllowTrailingWhite |
                                        NumberStyles.AllowLeadingSign |
                                        NumberStyles.AllowDecimalPoint;
            if (!enableSign) {
                numberStyles ^= NumberStyles.AllowLeadingSign;
            }

            if (value.Length > 0) {
                if (!decimal.TryParse(value, numberStyles, null, out decimalValue)) {
                    return TextError.ErrorCode.NUM_FORMAT;
                }
                if (decimalValue < MinValue || MaxValue < decimalValue) {
                    return TextError.ErrorCode.NUM_RANGE;
                }
                // The digit check runs only for a precision above 0, after the bounds check, and
                // compares that limit with the result of the GetPrecision extension.
                if (precision > 0 && decimalValue.GetPrecision() > precision) {
                    return TextError.ErrorCode.NUM_PRECISION;
                }
            }
            // result stays 0 for empty input, and ValidateRange then tests that 0 against the
            // ranges.
            result = decimalValue;
            return TextError.ErrorCode.NONE;
        }

        private TextError.ErrorCode ValidateRange(string value) {
            decimal decimalValue;
            TextError.ErrorCode result = TextError.ErrorCode.NONE;

            // 初期化
            minValue = Decimal.MinValue;
            // Widening the stored bounds to the full decimal range leaves the parse below checking
            // only format and digits; MinValue and MaxValue then report these widened values.
            maxValue = Decimal.MaxValue;

            result = ValidateDecimalValue(value, out decimalValue);
            if (result != TextError.ErrorCode.NONE) {
                return result;
            }

            // Range is a comma-separated list. Each piece is parsed with '～' as separator and the
            // full decimal range as the other two arguments, and the value passes if any piece
            // contains it. An empty optional item is tested here as 0.
            string[] ranges = Range.Split(',');
            bool rangeCheckResult = false;
            foreach (string r in ranges) {
                if ((r.ParseDecimal('～', Decimal.MinValue, Decimal.MaxValue).IsInside(decimalValue))) {
                    rangeCheckResult = true;
                    break;
                }
            }
            if (!rangeCheckResult) {
                return TextError.ErrorCode.NUM_RANGE;
            }

            return TextError.ErrorCode.NONE;
        }
    }

    /// <summary>
    /// 符号なしの数値型を表す <c>TextFormat</c> です。
    /// </summary>
    public class NumOnlyTextFormat : NumericTextFormat {
        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="maxLength">最大バイト数。</param>
        /// <param name="minValue">最小値。</param>
        /// <param name="maxValue">最大値。</param>
        public NumOnlyTextFormat(int maxLength, long minValue, long maxValue)
            : base(maxLength, minValue, maxValue) {
            // This is set after the base constructor has run, but Validate reads it at call time,
            // so the order does not matter; long bounds also make isInt true.
            enableSign = false;
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="maxLength">最大バイト数</param>
        /// <param name="minValue">最小値</param>
        /// <param name="maxValue">最大値</param>
        /// <param name="require">項目が必須である時は true。任意である時は false。</param>
        public NumOnlyTextFormat(int maxLength, long minValue, long maxValue, bool require)
            : base(maxLength, minValue, maxValue, require) {
            enableSign = false;
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="maxLength">最大バイト数。</param>
        /// <param name="minValue">最小値。</param>
        /// <param name="maxValue">最大値。</param>
        public NumOnlyTextFormat(int maxLength, decimal minValue, decimal maxValue)
            : base(maxLength, minValue, maxValue) {
            // Decimal bounds here keep isInt false, so unsigned fractions such as 1.5 pass while
            // -1.5 gives NUM_FORMAT.
            enableSign = false;
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="maxLength">最大バイト数。</param>
        /// <param name="minValue">最小値。</param>
        /// <param name="maxValue">最大値。</param>
        /// <param name="require">項目が必須である時は true。任意である時は false。</param>
        public NumOnlyTextFormat(int maxLength, decimal minValue, decimal maxValue, bool require)
            : base(maxLength, minValue, maxValue, require) {
            enableSign = false;
        }
    }

    /// <summary>
    /// 日付型を表す <c>TextFormat</c> です。
    /// </summary>
    public class DateTextFormat : TextFormat {
        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="require">項目が必須である時は true。任意である時は false。</param>
        public DateTextFormat(bool require)
            : base(require) {
        }

        /// <summary>
        /// Repeats the base checks instead of calling base.Validate, then needs DateTime.TryParse
        /// with the current culture to succeed, and a failure gives OTHER. The constructor sets no
        /// MaxLength, so the length check stays off unless a subclass sets one.
        /// </summary>
        public override TextError.ErrorCode Validate(string str) {
            if (!IsValidRequire(str)) {
                return TextError.ErrorCode.REQUIRE;
            }

            if (!IsValidLength(str)) {
                return TextError.ErrorCode.LENGTH;
            }

            DateTime result;
            // Empty input skips parsing, so an optional empty date passes.
            if (!string.IsNullOrEmpty(str)) {
                if (!DateTime.TryParse(str, out result)) {
                    return TextError.ErrorCode.OTHER;
                }
            }

            return TextError.ErrorCode.NONE;
        }
    }
}
