/*
 * Dash-detection extension methods shared by the validators; both compare whole strings against
 * DashValues exactly, with no trimming.
 */
using System.Linq;

namespace OCRClient.Application.Validators;
public static class StringUtility
{
    // ー（全角ハイフン）、－（全角マイナス）、―（全角ダッシュ）、- （半角ハイフン）、–（上付きダッシュ）
    public static readonly string[] DashValues = { "-", "ー", "―", "－", "–" };

    public static bool IsNullOrWhiteSpaceOrDash(this string value)
    {
        if (string.IsNullOrWhiteSpace(value)) return true;
        return DashValues.Contains(value);
    }

    /// <summary>
    /// Unlike the method above, null or blank input returns false.
    /// </summary>
    public static bool IsDashValue(this string value)
    {
        return DashValues.Contains(value);
    }
}
