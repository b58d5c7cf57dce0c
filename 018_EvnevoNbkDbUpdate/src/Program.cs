/*
 * Command-line entry point that opens the database file named by the first argument and hands the
 * manager to DbUpdater for the update run. Once a manager exists, it is disconnected on every exit
 * path. A nonzero UpdateDatabase result becomes the process exit code, while exceptions are
 * printed with their stack trace.
 */
using System;

namespace Evnevo.Nbk.DbUpdate
{
    class Program
    {
        static void Main(string[] args)
        {
            // Declared outside the try so the finally block can reach it; it stays null when the
            // usage message returns early.
            AccessDatabaseManager dbManager = null;
            try
            {
                if (args.Length == 0)
                {
                    Console.WriteLine("使用方法: Evnevo.Nbk.DbUpdate.exe <簿記データファイルパス>");
                    Console.WriteLine("例: Evnevo.Nbk.DbUpdate.exe C:\\Users\\Public\\Documents\\Evnevo\\BK13\\2026DATA\\DATA.NB13");
                    return;
                }

                // Only the first argument is used; any others are ignored.
                string mdbPath = args[0];
                string mdbPass = "YOUR_DB_PASSWORD";

                Console.WriteLine("=== MDB ファイル管理ツール ===\n");
                Console.WriteLine($"DB パス: {mdbPath}");

                // DB 管理クラスのインスタンス化
                dbManager = new AccessDatabaseManager(mdbPath, mdbPass);

                // DB に接続
                dbManager.Connect();

                // データベース更新実行
                DbUpdater dbUpdater = new DbUpdater(dbManager);
                int result = dbUpdater.UpdateDatabase();
                // Zero means success; any other code is passed out unchanged, so a result of 2
                // gives ExitCode 2.
                if (result != 0)
                {
                    Console.WriteLine($"\n更新処理が失敗しました (コード: {result})");
                    Environment.ExitCode = result;
                    return;
                }

                Console.WriteLine("\n=== 処理完了 ===");
                Console.WriteLine("ボタンを押して終了してください...");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"\nエラーが発生しました: {ex.Message}");
                Console.WriteLine($"詳細: {ex.StackTrace}");
            }
            finally
            {
                // DB 接続を閉じる
                dbManager?.Disconnect();
            }
        }
    }
}
