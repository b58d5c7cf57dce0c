/*
 * Runs the version steps in sequence. UpdateDatabase reads the stored version, asks GetUpdater for
 * the step class whose range contains it, runs that step, and reads the version again. It repeats
 * while each step moves the stored version forward, and stops when a step leaves it unchanged,
 * when no class matches, or on the first non-zero result, which it returns. Each step is a new
 * instance sharing the same AccessDatabaseManager.
 */
using System;
using System.Data.OleDb;

namespace Evnevo.Nbk.DbUpdate
{
    public class DbUpdater : DbUpdateBase
    {
        public DbUpdater(AccessDatabaseManager databaseManager) : base(databaseManager)
        {
            if (databaseManager == null)
                throw new ArgumentNullException(nameof(databaseManager));
        }

        // 最新バージョンまでの連続更新処理
        public override int UpdateDatabase()
        {
            try
            {
                // 現在のバージョン取得
                long currentVersion = GetDataVersion();
                // Printed as the packed number, for example 1048576 for 16.00.
                Console.WriteLine($"現在のデータベースバージョン: {currentVersion}");

                long newVersion = currentVersion;

                // 次のバージョンが存在する限りループ
                while (true)
                {
                    // バージョンに応じた DBUpdate クラスを取得
                    DbUpdateBase dbUpdater = GetUpdater(newVersion);
                    if (dbUpdater == null)
                    {
                        Console.WriteLine("対応する更新クラスが見つかりません。");
                        break;
                    }

                    // 更新処理実行
                    Console.WriteLine($"バージョン {newVersion} の更新を実行します...");
                    // A non-zero code ends the chain at once and is passed back to the caller;
                    // later steps are not attempted.
                    int nRet = dbUpdater.UpdateDatabase();
                    if (nRet != 0)
                    {
                        Console.WriteLine($"更新でエラーが発生しました。エラーコード: {nRet}");
                        return nRet;
                    }

                    // 次の新バージョン取得
                    newVersion = GetDataVersion();
                    Console.WriteLine($"更新後のデータベースバージョン: {newVersion}");

                    // バージョンが変わらなければ終了（新バージョンが存在しない）
                    if (newVersion == currentVersion)
                    {
                        Console.WriteLine("更新が完了しました。");
                        break;
                    }

                    currentVersion = newVersion;
                }

                return 0; // 正常終了
            }
            catch (Exception ex)
            {
                Console.WriteLine("DbUpdater エラー: " + ex.Message);
                Console.WriteLine("詳細: " + ex.StackTrace);
                return 1;
            }
        }

        // バージョンに応じた更新クラスを取得
        private DbUpdateBase GetUpdater(long currentVersion)
        {
            // バージョンの大きさに応じて適切な更新クラスを選択
            // バージョン例: 5.00 => 0x00050000, 6.00 => 0x00060000 など
            
            if (currentVersion < 0x00050000) // 5.00 未満
                return new DBUpdate500(_databaseManager);
            
            // The checks run in ascending order and the first threshold above the version wins, so
            // each class covers the range from the previous threshold up to just below its own;
            // version 0, which is also returned when the version cannot be read, selects
            // DBUpdate500.
            if (currentVersion < 0x00060000) // 6.00 未満
                return new DBUpdate600(_databaseManager);
            
            if (currentVersion < 0x00070000) // 7.00 未満
                return new DBUpdate700(_databaseManager);
            
            if (currentVersion < 0x00080000) // 8.00 未満
                return new DBUpdate800(_databaseManager);
            
            if (currentVersion < 0x00090000) // 9.00 未満
                return new DBUpdate900(_databaseManager);
            
            // There is no 0x000A0000 threshold, so 9.xx and 10.xx versions both go to DBUpdateB00;
            // 0x000B0000 is 11 * 65536 = 720896.
            if (currentVersion < 0x000B0000) // 11.00 未満
                return new DBUpdateB00(_databaseManager);

            if (currentVersion < 0x000C0000) // BK12.00未満
                return new DBUpdateBKC00(_databaseManager);

            // Likewise there is no 0x000D0000 threshold: anything from 0x000C0000 up to below
            // 0x000E0000 goes to DBUpdateBKD00.
            if (currentVersion < 0x000E0000) // 14.00 未満
                return new DBUpdateBKD00(_databaseManager);

            if (currentVersion < 0x000F0000) // BK15.00未満
                return new DBUpdateBKF00(_databaseManager);

            if (currentVersion < 0x00100000) // 16.00 未満
                return new DBUpdate_1600(_databaseManager);

            if (currentVersion < 0x00110000) // 17.00 未満
                return new DBUpdate_1650(_databaseManager);

            // From 0x00120000 upward the method returns null, which UpdateDatabase treats as the
            // end of the chain while still returning 0.
            if (currentVersion < 0x00120000) // BK13.00 未満
                return new DBUpdate_BK13(_databaseManager);

            // それ以降のバージョンが存在しない
            return null;
        }

        // バージョンを人間が読める形式で表示
        private static void DisplayVersionInfo(long version)
        {
            // Splits the packed value with a shift and a mask rather than division; 0x000F0000
            // prints as 15.00, because the minor part is padded to two digits.
            short major = (short)(version >> 16);
            short minor = (short)(version & 0xFFFF);
            Console.WriteLine($"バージョン: {major}.{minor:D2} (10進: {version}, 16進: 0x{version:X})");
        }
    }
}
