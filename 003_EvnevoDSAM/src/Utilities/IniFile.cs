/*
 * Reads single values from an INI file. Each GetString call opens and scans the whole file, and
 * the object keeps no state between calls beyond the path. Edits to the file are therefore seen on
 * the next call.
 */
using System;
using System.IO;
using System.Text;

namespace Evnevo.DSAM.Utilities
{
    /// <summary>
    /// INI ファイル（Shift_JIS）の読み込み
    /// セクション名とキー名は大文字小文字を区別しません。ファイル・セクション・キーがなければ既定値を返します。
    /// </summary>
    internal class IniFile
    {
        private readonly string _path;

        public IniFile(string path)
        {
            this._path = path;
        }

        /// <summary>
        /// 文字列値の取得
        /// </summary>
        /// <param name="section">セクション名</param>
        /// <param name="key">キー名</param>
        /// <param name="defaultValue">既定値</param>
        /// <returns>値</returns>
        public string GetString(string section, string key, string defaultValue)
        {
            if (!File.Exists(this._path))
            {
                return defaultValue;
            }

            bool inSection = false;
            // The first matching key inside a matching section wins. Because inSection is
            // recomputed at every header, a section name that appears twice is searched at each
            // occurrence.
            foreach (var raw in File.ReadAllLines(this._path, Encoding.GetEncoding(932)))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                {
                    continue;
                }
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                int eq = line.IndexOf('=');
                // The check eq > 0 skips lines that start with '=', since they have no key name.
                if (inSection && eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    var value = line.Substring(eq + 1).Trim();
                    // Only a matching pair of outer quotes is removed: 'abc' becomes abc, while
                    // "abc' or a lone " is kept as written.
                    if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                    {
                        value = value.Substring(1, value.Length - 2);
                    }
                    return value;
                }
            }
            return defaultValue;
        }
    }
}
