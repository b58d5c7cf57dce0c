/*
 * Converts numbers and strings to UserClassification, falling back to Unknown for anything that is
 * not a defined member.
 */
namespace Evnevo.VCAM.ComDef {
  using System;

  internal static class UserClassificationExtension {

    /// <summary>
    /// 数値型を、ユーザー区分型に変換する.
    /// </summary>
    /// <param name="source">変換元</param>
    /// <returns>ユーザー区分型</returns>
    public static UserClassification ToUserClassification(this int source) {
      return ToUserClassification(source.ToString());
    }

    /// <summary>
    /// 文字型を、ユーザー区分型に変換する.
    /// </summary>
    /// <param name="source">変換元</param>
    /// <returns>ユーザー区分型</returns>
    public static UserClassification ToUserClassification(this string source) {
      try {
        var result = (UserClassification)Enum.Parse(typeof(UserClassification), source);
        // Enum.Parse accepts a member name or any integer text, so "5" parses but fails IsDefined
        // and becomes Unknown; null, empty or unmatched text throws, and the catch returns
        // Unknown.
        return Enum.IsDefined(typeof(UserClassification), result) ? result : UserClassification.Unknown;
      }
      catch {
        return UserClassification.Unknown;
      }
    }
  }
}
