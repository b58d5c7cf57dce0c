/*
 * Validates serial numbers in two shapes: 16 plain digits, or digits grouped 4-4-5-3 with hyphens.
 * Development serials in their own patterns skip the numeric checks. ValidateSerialNumber matches
 * the patterns and removes the hyphens. It then checks the digit at index 6 with ValidateCheck and
 * the last three digits with ValidateSecurity, returning the first failure. IsOk folds both OK
 * results into true, and both numeric checks rely on the pattern step having guaranteed 16 digits.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Evnevo.Types
{
    /// <summary>
    /// 棚卸メンテナンス用の独自シリアル番号の入力チェック用クラス
    /// </summary>
    public static class SrSerialNumber
    {
        /// <summary>
        /// 入力チェック用の結果
        /// </summary>
        public enum ValidateResult
        {
            /// <summary>
            /// 正常
            /// </summary>
            OK,
            /// <summary>
            /// 正常(開発機専用)
            /// </summary>
            OK_DEV,
            /// <summary>
            /// フォーマット異常
            /// </summary>
            ERR_FORMAT,
            /// <summary>
            /// チェックデジット異常
            /// </summary>
            ERR_CHECK_DIGIT,
            /// <summary>
            /// セキリュティコード異常
            /// </summary>
            ERR_SECURITY_CODE
        }

        /// <summary>
        /// シリアル番号の正規表現(旧)
        /// </summary>
        private const string SERIAL_NUMBER_FORMAT = @"^\d{16}$";
        /// <summary>
        /// シリアル番号の正規表現(新)
        /// </summary>
        private const string SERIAL_NUMBER_FORMAT_WITH_HYPHEN = @"^\d{4}-\d{4}-\d{5}-\d{3}$";
        /// <summary>
        /// 開発機用のシリアル番号の正規表現
        /// </summary>
        private const string SERIAL_NUMBER_FORMAT_DEV = @"^s000agri\w{8}$";
        /// <summary>
        /// 開発機用のシリアル番号の正規表現(新)
        /// </summary>
        private const string SERIAL_NUMBER_FORMAT_DEV_WITH_HYPHEN = @"^s000-agri-\w{5}-\w{3}$";

        /// <summary>
        /// チェックデジットの位置
        /// </summary>
        private const int INDEX_CHECK = 6;
        /// <summary>
        /// チェックデジット判定用の文字列長(開発機用に、1字少ないのでここには設定しない)
        /// </summary>
        private const int LENGTH_SERIAL = 13;

        /// <summary>
        /// シリアル番号のフォーマットを検証する
        /// </summary>
        /// <param name="serialNumber">シリアル番号</param>
        /// <returns></returns>
        public static SrSerialNumber.ValidateResult ValidateSerialNumber(string serialNumber)
        {
            // 通常のシリアル番号に一致しない場合、開発機用かどうか判定する
            if (!Regex.IsMatch(serialNumber, SERIAL_NUMBER_FORMAT) && !Regex.IsMatch(serialNumber, SERIAL_NUMBER_FORMAT_WITH_HYPHEN))
            {
                // Development patterns are matched case-insensitively and return OK_DEV with no
                // check-digit or security validation.
                if (Regex.IsMatch(serialNumber, SERIAL_NUMBER_FORMAT_DEV, RegexOptions.IgnoreCase) ||
                    Regex.IsMatch(serialNumber, SERIAL_NUMBER_FORMAT_DEV_WITH_HYPHEN, RegexOptions.IgnoreCase))
                    return SrSerialNumber.ValidateResult.OK_DEV;
                else
                    return SrSerialNumber.ValidateResult.ERR_FORMAT;
            }

            // ハイフンを除去する
            string serialStr = serialNumber.Replace("-", "");

            // チェックデジットの検証
            if (!ValidateCheck(serialStr))
                return SrSerialNumber.ValidateResult.ERR_CHECK_DIGIT;
            // セキリュティーコードの検証
            if (!ValidateSecurity(serialStr))
                return SrSerialNumber.ValidateResult.ERR_SECURITY_CODE;
            return SrSerialNumber.ValidateResult.OK;
        }

        /// <summary>
        /// シリアル番号のフォーマットを検証する
        /// 開発機用も正常とする
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public static bool IsOk(string serialNumber)
        {
            // Development serials count as valid here, so a caller that must reject them needs
            // ValidateSerialNumber instead.
            var ret = ValidateSerialNumber(serialNumber);
            return ret == ValidateResult.OK || ret == ValidateResult.OK_DEV;
        }

        /// <summary>
        /// チェックデジットの検証
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns>正常:true,異常:false</returns>
        private static bool ValidateCheck(string serialNumber)
        {
            // serialをSrSerialTypeのTextBoxで検証しているのでここでは数字で正しくなるはず。
            var intNums = serialNumber.Take(LENGTH_SERIAL).Select(s => SrConvert.ToInt(s));

            // 奇数インデックス(チェックデジットを除外)の集計
            var sumOdd = intNums.Where((number, index) => { return index % 2 == 0 && index != INDEX_CHECK; }).Sum();
            // 偶数インデックスの集計
            var sumEven = intNums.Where((number, index) => { return index % 2 == 1; }).Sum();
            // [チェックデジットの正しい数の計算ロジック]
            // ( 10 - ( ( 奇数の和 * 3 + 偶数の和 ) % 10 ) ) %10
            int correctCheck = (10 - ((sumOdd * 3 + sumEven) % 10)) % 10;

            // Over the first 13 digits, those at even positions other than 6 (0, 2, 4, 8, 10, 12)
            // are weighted 3 and those at odd positions 1. Sums of 10 and 5 give (10 - (35 % 10))
            // % 10 = 5, and a total ending in 0 gives 0 thanks to the outer % 10. Each char
            // becomes a number through SrConvert.ToInt's string path.
            return (correctCheck == intNums.ElementAt(INDEX_CHECK));
        }

        /// <summary>
        /// セキュリティコードの検証
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns>正常:true,異常:false</returns>
        private static bool ValidateSecurity(string serialNumber)
        {
            // The first 13 digits fit in a long and are reduced modulo 999, so serialVal lies in
            // 0..998.
            long serialVal = SrConvert.ToLong(serialNumber.Substring(0, LENGTH_SERIAL)) % 999;
            // This is the check digit that ValidateCheck has already confirmed.
            int checkDig = SrConvert.ToInt(serialNumber.ElementAt(INDEX_CHECK));
            // チェックコード1～3位
            string securityCode = (serialVal * (checkDig + 1)).ToString().PadLeft(4, '0').Substring(1, 3);
            // The product is at most 998 * 10 = 9980, so padding to four characters always gives
            // exactly four, and characters 1 to 3 drop the first. serialVal 123 with check digit 4
            // gives 615, then "0615", then "615", which must equal the last three of the 16
            // digits.
            return (securityCode == serialNumber.Substring(13));
        }
    }
}
