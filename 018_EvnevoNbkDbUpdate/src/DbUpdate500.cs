/*
 * Version 5.00 step for DbUpdater's chain, chosen for any stored version below 0x00050000:
 * UpdateDatabase prints a start message and returns 0 without writing the Version table, so
 * DbUpdater's loop stops after this pass.
 */
using System;
using System.Data.OleDb;

namespace Evnevo.Nbk.DbUpdate
{
    public class DBUpdate500 : DbUpdateBase
    {
        public DBUpdate500(AccessDatabaseManager databaseManager) : base(databaseManager)
        {
        }

        public override int UpdateDatabase()
        {
            try
            {
                // 5.00 への更新処理
                Console.WriteLine("バージョン 5.00 への更新を開始します...");
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("バージョン 5.00 の更新エラー: " + ex.Message);
                return 1;
            }
        }
    }
}
