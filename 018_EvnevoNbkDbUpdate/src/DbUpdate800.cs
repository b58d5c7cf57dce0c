/*
 * Version 8.00 step, chosen for versions from 0x00070000 up to below 0x00080000: UpdateDatabase
 * prints a start message and returns 0 without changing the stored version, so DbUpdater's loop
 * stops after it.
 */
using System;
using System.Data.OleDb;

namespace Evnevo.Nbk.DbUpdate
{
    public class DBUpdate800 : DbUpdateBase
    {
        public DBUpdate800(AccessDatabaseManager databaseManager) : base(databaseManager)
        {
        }

        public override int UpdateDatabase()
        {
            try
            {
                // 8.00 への更新処理
                Console.WriteLine("バージョン 8.00 への更新を開始します...");
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("バージョン 8.00 の更新エラー: " + ex.Message);
                return 1;
            }
        }
    }
}
