/*
 * Turns a ProductCode into its two-letter text, MA or MR.
 */
namespace Evnevo.DSAM.Constants
{
    /// <summary>
    /// 製品コード拡張
    /// </summary>
    internal static class ProductCodeExt
    {
        /// <summary>
        /// 製品コードの文字列への変換
        /// </summary>
        public static string ToString(this ProductCode p)
        {
            switch (p)
            {
                case ProductCode.MA:
                    return "MA";
                case ProductCode.MR:
                    return "MR";
                // Unlisted values fall through to an empty string.
                default:
                    return string.Empty;
            }
        }
    }
}
