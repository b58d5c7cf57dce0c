using System;

namespace Evnevo.DSAM.Constants {
    /// <summary>
    /// バックアップ役区分拡張
    /// </summary>
    internal static class BackupRoleKbnExtension {
        /// <summary>
        /// 数値文字列 => バックアップ役区分
        /// </summary>
        /// <param name="source">数値（文字列へキャストされます）</param>
        /// <returns>バックアップ役区分</returns>
        public static BackupRoleKbn ToBackupRoleKbn(this byte source) {
            return ToBackupRoleKbn(source.ToString());
        }

        /// <summary>
        /// 文字列 => バックアップ役区分
        /// </summary>
        /// <param name="source">文字列</param>
        /// <returns>バックアップ役区分</returns>
        public static BackupRoleKbn ToBackupRoleKbn(this string source) {
            try {
                return (BackupRoleKbn)Enum.Parse(typeof(BackupRoleKbn), source);
            }
            catch {
                return BackupRoleKbn.NO;
            }
        }
    }
}
