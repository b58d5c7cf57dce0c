/*
 * Builds a URL query string by URL-encoding each key and value and joining the pairs with &. For
 * example, the pair "a b" and "1&2" gives a+b=1%262, and an empty source gives an empty string.
 * For a NameValueCollection, several values under one key arrive comma-joined.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;

namespace Evnevo.KTLWebAPI.Client.Web
{
    internal static class UrlQueryExtension
    {
        public static string ToQueryString(this IDictionary<string, string> source)
        {
            return string.Join("&", source.Select(kvp => string.Format("{0}={1}", HttpUtility.UrlEncode(kvp.Key), HttpUtility.UrlEncode(kvp.Value))).ToArray());
        }

        public static string ToQueryString(this NameValueCollection source)
        {
            return string.Join("&", source.AllKeys.Select(key => string.Format("{0}={1}", HttpUtility.UrlEncode(key), HttpUtility.UrlEncode(source[key]))).ToArray());
        }
    }
}
