using System;

namespace Evnevo.DSAM.Constants {
    /// <summary>
    /// 同期モード拡張
    /// </summary>
    internal static class SyncModeExtension {
        /// <summary>
        /// 数値文字列 => 同期モード
        /// </summary>
        /// <param name="source">数値（文字列へキャストされます）</param>
        /// <returns>同期モード</returns>
        public static SyncMode ToSyncMode(this byte source) {
            return ToSyncMode(source.ToString());
        }

        /// <summary>
        /// 文字列 => 同期モード
        /// </summary>
        /// <param name="source">文字列</param>
        /// <returns>同期モード</returns>
        public static SyncMode ToSyncMode(this string source) {
            try {
                return (SyncMode)Enum.Parse(typeof(SyncMode), source);
            }
            catch {
                return SyncMode.None;
            }
        }
    }
}
