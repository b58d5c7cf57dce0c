/*
 * Converts each ProxyHelper.KeyName value to its key text by indexing a fixed list with the enum's
 * integer value (the same list as 006's EnumExt, as an extension method as ProxyHelper calls it).
 */
using System;
using System.Collections.ObjectModel;

namespace Evnevo.CSAM.Helper
{
    /// <summary>
    /// ProxyHelper.KeyName拡張クラス
    /// </summary>
    public static class EnumExt
    {
        private static readonly ReadOnlyCollection<string> KEY_STRING
                = Array.AsReadOnly(new string[] {
                        "ProxyUsed"
                        , "ProxyBrowserUsed"
                        , "ProxyAddress"
                        , "ProxyPort"
                        , "ProxyUserID"
                        , "ProxyPassword"
                });
        public static string ToStr(this ProxyHelper.KeyName k)
        {
            int i = (int)k;
            return KEY_STRING[i];
        }
    }
}
