/*
 * Maps each RangeCode to a fixed range string, M01 to M04, in the order DR, MR, BHD, DD; other
 * values give an empty string.
 */
namespace Evnevo.DSAM.Constants {
    // 範囲コード拡張
    internal static class RangeCodeExt {
        //　範囲コード判定
        public static string ToRangeString(this RangeCode src) {
            switch (src) {
                case RangeCode.DR:
                    return "M01";
                case RangeCode.MR:
                    return "M02";
                case RangeCode.BHD:
                    return "M03";
                case RangeCode.DD:
                    return "M04";
                default:
                    return string.Empty;
            }
        }
    }
}
