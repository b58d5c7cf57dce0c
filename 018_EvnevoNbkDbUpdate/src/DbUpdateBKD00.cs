/*
 * Version BK12.50 step, chosen for versions from 0x000C0000 up to below 0x000E0000: UpdateDatabase
 * prints a start message and returns 0 without writing the Version table, so DbUpdater's loop
 * stops after this pass.
 */
using System;
using System.Data.OleDb;

namespace Evnevo.Nbk.DbUpdate
{
    public class DBUpdateBKD00 : DbUpdateBase
    {
        public DBUpdateBKD00(AccessDatabaseManager databaseManager) : base(databaseManager)
        {
        }

        public override int UpdateDatabase()
        {
            try
            {
                // 12.50 への更新処理
                Console.WriteLine("バージョン BK12.50 への更新を開始します...");
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("バージョン BK12.50 の更新エラー: " + ex.Message);
                return 1;
            }
        }
    }
}
