/*
 * Converts an int or a string into a UserClassification; the int is formatted as text and parsed
 * by the string overload.
 */
using System;

namespace Evnevo.DSAM.Constants {
    internal static class UserClassificationExtension {
        #region "public method"
        /// <summary>
        /// 数値文字列 => 使用している添付文書提供サービス利用状況情報
        /// </summary>
        /// <param name="source">数値（文字列へキャストされます）</param>
        /// <returns>使用している添付文書提供サービス利用状況情報</returns>
        public static UserClassification ToUserClassification(this int source) {
            return ToUserClassification(source.ToString());
        }

        /// <summary>
        /// 文字列 => 使用している添付文書提供サービス利用状況情報
        /// </summary>
        /// <param name="source">文字列</param>
        /// <returns>使用している添付文書提供サービス利用状況情報</returns>
        public static UserClassification ToUserClassification(this string source) {
            try {
                // No IsDefined check follows, so a numeric string such as "99" comes back as that
                // number cast to the enum even if no member has it.
                return (UserClassification)Enum.Parse(typeof(UserClassification), source);
            }
            catch {
                return UserClassification.Unknown;
            }
        }
        #endregion
    }
}
