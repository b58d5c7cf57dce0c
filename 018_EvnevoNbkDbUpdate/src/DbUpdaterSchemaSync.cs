/*
 * Drives a schema update by handing two fixed column lists, one per table, to
 * AccessDatabaseManager.SyncTableColumns: first for "0.197 receipt", then for "5.100 joint".
 * UpdateDatabase runs the two steps in that order, and each step writes its progress to the
 * console. Any exception is written out by the failing step, written out again by UpdateDatabase
 * and then rethrown. A failure on the first table therefore means the second table is never
 * attempted.
 */
using System;
using System.Collections.Generic;

namespace Evnevo.Nbk.DbUpdate
{
    /// <summary>
    /// データベースの自動マイグレーション処理
    /// </summary>
    public class DbUpdater
    {
        /// <summary>
        /// Supplied by the caller and used by both table steps; the constructor does not check it,
        /// so a null manager only fails once UpdateDatabase runs.
        /// </summary>
        private readonly AccessDatabaseManager _dbManager;

        public DbUpdater(AccessDatabaseManager dbManager)
        {
            _dbManager = dbManager;
        }

        /// <summary>
        /// データベースを自動更新
        /// </summary>
        public void UpdateDatabase()
        {
            try
            {
                Console.WriteLine("データベース更新を開始します...\n");

                // 様式メインテーブルを更新
                UpdateForm();

                // 様式明細テーブルを更新
                UpdateFormDetl();

                Console.WriteLine("\nデータベース更新が完了しました。");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"データベース更新エラー: {ex.Message}");
                // A bare throw keeps the original stack trace, so the caller receives the failing
                // step's exception after two error lines have been printed.
                throw;
            }
        }

        /// <summary>
        /// 様式メインテーブルの更新
        /// </summary>
        private void UpdateForm()
        {
            Console.WriteLine("--- 様式メインテーブルを更新中 ---");

            // 必要な列定義
            var requiredColumns = new Dictionary<string, string>
            {
                { "年", "SMALLINT" },
                { "月", "SMALLINT" },
                { "枝番", "SMALLINT" },
                { "摘要", "TEXT(20)" },
                { "資料名", "TEXT(32)" },
                { "顧客先コード", "TEXT(10)" },
                { "伝票番号", "TEXT(10)" },
                { "消費税区分", "SMALLINT" }
            };

            try
            {
                // Keys are column names and values are SQL type texts; this list has eight
                // entries, including 消費税区分, which the detail table's list leaves out.
                _dbManager.SyncTableColumns("0.197 receipt", requiredColumns);
                Console.WriteLine("様式メインテーブルの更新が完了しました。\n");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"様式メインテーブル更新エラー: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// 様式明細テーブルの更新
        /// </summary>
        private void UpdateFormDetl()
        {
            Console.WriteLine("--- 様式明細テーブルを更新中 ---");

            // 必要な列定義
            var requiredColumns = new Dictionary<string, string>
            {
                { "年", "SMALLINT" },
                { "月", "SMALLINT" },
                { "枝番", "SMALLINT" },
                { "摘要", "TEXT(20)" },
                { "資料名", "TEXT(32)" },
                { "顧客先コード", "TEXT(10)" },
                { "伝票番号", "TEXT(10)" }
            };

            try
            {
                // By this point the main table step has already finished, so an error here leaves
                // that table's changes in place.
                _dbManager.SyncTableColumns("5.100 joint", requiredColumns);
                Console.WriteLine("様式明細テーブルの更新が完了しました。\n");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"様式明細テーブル更新エラー: {ex.Message}");
                throw;
            }
        }
    }
}
