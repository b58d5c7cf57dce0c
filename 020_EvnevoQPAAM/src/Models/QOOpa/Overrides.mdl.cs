/*
 * Extension methods that build a URL query string from a string dictionary or a
 * NameValueCollection, URL-encoding each key and value and joining the pairs with &.
 */
namespace Evnevo.QPAAM.Models.QOOpa
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Web;

	/// <summary>
	/// URLのクエリ文字列を取得する拡張メソッド。
	/// </summary>
	internal static class UrlQueryExtension
	{
		/// <summary>
		/// ディクショナリをクエリ文字列取得する拡張メソッド。
		/// </summary>
		/// <param name="source">ディクショナリインスタンス</param>
		/// <returns>クエリ文字列</returns>
		public static string ToQueryString(this IDictionary<string, string> source)
		{
			// Pairs follow enumeration order and empty input gives an empty string; {"a b":"c&d"}
			// becomes a+b=c%26d.
			return string.Join("&", source.Select(kvp => string.Format("{0}={1}", HttpUtility.UrlEncode(kvp.Key), HttpUtility.UrlEncode(kvp.Value))).ToArray());
		}

		/// <summary>
		/// NameValueCollectionをクエリ文字列取得する拡張メソッド。
		/// </summary>
		/// <param name="source">NameValueCollectionインスタンス</param>
		/// <returns>クエリ文字列</returns>
		public static string ToQueryString(this System.Collections.Specialized.NameValueCollection source)
		{
			// A key holding several values yields them comma-joined as one encoded value.
			return string.Join("&", source.AllKeys.Select(key => string.Format("{0}={1}", HttpUtility.UrlEncode(key), HttpUtility.UrlEncode(source[key]))).ToArray());
		}
	}
}
