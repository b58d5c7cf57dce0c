/*
 * Turns ProxyHelper.KeyName values into proxy setting key names by their position in a fixed
 * read-only list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Evnevo.Wrt.Client.Helper;

namespace Evnevo.Bk.SCloud.Client.Common
{
    public static class EnumExt
    {
        static readonly string[] keystring = { "ProxyUsed", "ProxyBrowserUsed", "ProxyAddress", "ProxyPort", "ProxyUserID", "ProxyPassword" };

        static private readonly ReadOnlyCollection<string> KEY_STRING = Array.AsReadOnly(keystring);

        public static string ToStr(ProxyHelper.KeyName k)
        {
            // Works only while the enum values 0 to 5 follow this array's order.
            int i = (int)k;
            return KEY_STRING[i];
        }

    }
 
}
