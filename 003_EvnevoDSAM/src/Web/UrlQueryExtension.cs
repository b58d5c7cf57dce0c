/*
 * Builds a URL query string from a NameValueCollection, joining URL-encoded key=value pairs with
 * "&"; an empty collection gives "".
 */
using System.Collections.Specialized;
using System.Linq;
using System.Web;

namespace Evnevo.DSAM.Web
{
    internal static class UrlQueryExtension
    {
        public static string ToQueryString(this NameValueCollection source)
        {
            return string.Join("&", source.AllKeys.Select(key => string.Format("{0}={1}", HttpUtility.UrlEncode(key), HttpUtility.UrlEncode(source[key]))).ToArray());
        }
    }
}
