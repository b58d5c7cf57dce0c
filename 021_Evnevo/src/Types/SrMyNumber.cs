/*
 * Checks 12-digit individual numbers and 13-digit corporate numbers. ValidateMyNumber rejects
 * non-digit text and then dispatches by length to ValidateKojin or ValidateHojin. Those two repeat
 * the format check, so they can also be called directly. Both reverse the digits so weights can be
 * indexed from the rightmost digit.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Evnevo.Types
{
    /// <summary>
    /// 個人番号クラス
    /// </summary>
    public class SrMyNumber
    {
        #region Field
        public enum ValidateResult
        {
            /// <summary>正常</summary>
            OK,
            /// <summary>フォーマット不正</summary>
            ERR_FORMAT,
            /// <summary>チェックデジット異常</summary>
            ERR_CHECK_DIGIT,
        }

        /// <summary>
        /// A shared, stateless pattern that guarantees every character is an ASCII digit, so the
        /// later int.Parse on each char cannot fail.
        /// </summary>
        private static Regex regex = new Regex(@"^[0-9]+\z");

        #endregion
        /// <summary>
        /// 個人番号の桁数に応じてチェック
        /// </summary>
        /// <param name="myNumber">個人番号</param>
        /// <returns></returns>
        public static ValidateResult ValidateMyNumber(string myNumber)
        {
            // An empty string does not match the pattern and is reported as a format error.
            if(!regex.IsMatch(myNumber))
                return ValidateResult.ERR_FORMAT;

            if(myNumber.Length == 12)
            {
                return ValidateKojin(myNumber);
            }
            else if(myNumber.Length == 13)
            {
                return ValidateHojin(myNumber);
            }
            else
            {
                return ValidateResult.ERR_FORMAT;
            }
        }

        /// <summary>
        /// 個人番号のチェック
        /// </summary>
        /// <param name="myNumber">個人番号</param>
        /// <returns></returns>
        public static ValidateResult ValidateKojin(string myNumber)
        {
            if (!regex.IsMatch(myNumber) || myNumber.Length != 12)
                return ValidateResult.ERR_FORMAT;

            var numberArr = Array.ConvertAll<char, int>(myNumber.ToCharArray(),
                s => { return int.Parse(s.ToString()); });
            Array.Reverse(numberArr);

            // After the reversal, index 0 holds the last digit of the input, which is the check
            // digit.
            var checkDigit = numberArr[0];

            // Reversed positions 1 to 6 are weighted 2 to 7, and positions 7 to 11 are weighted 2
            // to 6.
            var cal = Enumerable.Range(1, 11).Select(n => numberArr[n] * ((n >= 7) ? n - 5 : n + 1)).Sum() % 11;

            // A remainder of 0 or 1 means check digit 0; otherwise the digit is 11 minus the
            // remainder, so remainder 3 requires 8.
            cal = (cal <= 1) ? 0 : 11 - cal;

            return (cal == checkDigit) ? ValidateResult.OK : ValidateResult.ERR_CHECK_DIGIT;
        }

        /// <summary>
        /// 法人番号のチェック
        /// </summary>
        /// <param name="myNumber"></param>
        /// <returns>検証結果</returns>
        public static ValidateResult ValidateHojin(string myNumber)
        {
            if (!regex.IsMatch(myNumber) || myNumber.Length != 13)
                return ValidateResult.ERR_FORMAT;

            var numberArr = Array.ConvertAll<char, int>(myNumber.ToCharArray(),
                s => { return int.Parse(s.ToString()); });
            Array.Reverse(numberArr);

            // After the reversal, the last index holds the first digit of the input, which serves
            // as the check digit.
            var checkDigit = numberArr[myNumber.Length - 1];

            // The 12 digits after it, starting from the rightmost, get weights 1, 2, 1, 2 and so
            // on, and the sum is taken modulo 9.
            var cal = Enumerable.Range(1, 12).Select(n => numberArr[n - 1] * ((n % 2) != 0 ? 1 : 2)).Sum() % 9;

            // The expected digit is 9 minus the remainder: remainder 0 requires 9 and remainder 4
            // requires 5, so a leading 0 never passes.
            return (9 - cal == checkDigit) ? ValidateResult.OK : ValidateResult.ERR_CHECK_DIGIT;
        }



    }
}
