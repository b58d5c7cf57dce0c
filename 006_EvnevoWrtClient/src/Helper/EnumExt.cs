/*
 * Converts each ProxyHelper.KeyName value to its key text by indexing a fixed list with the enum's
 * integer value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Evnevo.Wrt.Client.Common;

namespace Evnevo.Wrt.Client.Helper
{
    /// <summary>
    /// ProxyHelper.KeyName拡張クラス
    /// </summary>
    public static class EnumExt
    {
        private static readonly ReadOnlyCollection<string> KEY_STRING
                = Array.AsReadOnly( new string[] {
						"ProxyUsed"
						, "ProxyBrowserUsed"
						, "ProxyAddress"
						, "ProxyPort"
						, "ProxyUserID"
						, "ProxyPassword"
				} );
        public static string ToStr( this ProxyHelper.KeyName k ) {
            // The list order must match the enum values, ProxyUsed at 0 through ProxyPassword at
            // 5; an index outside that range throws ArgumentOutOfRangeException.
            int i   = (int)k;
            return KEY_STRING[ i ];
        }
    }
}
