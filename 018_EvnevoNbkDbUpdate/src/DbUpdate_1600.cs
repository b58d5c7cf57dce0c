/*
 * Version 16.00 step. Inside one transaction it creates the SSHT table if it is missing, then
 * records 0x00100000 as the data version, and commits only when both succeed. The transaction is
 * stored in _currentTrans so that the CREATE TABLE command and the DELETE and INSERT in
 * SetDataVersion all run in it. A failure rolls back and returns the failing step's code, or 1,
 * which stops DbUpdater's loop.
 */
using System;
using System.Data.Common;

namespace Evnevo.Nbk.DbUpdate
{
    public class DBUpdate_1600 : DbUpdateBase
    {
        public DBUpdate_1600(AccessDatabaseManager databaseManager) : base(databaseManager)
        {
        }

        public override int UpdateDatabase()
        {
            int nRet = 0;
            
            try
            {
                Console.WriteLine("バージョン 16.00 への更新を開始します...");
                
                // 接続取得
                var connection = GetConnection();
                
                // トランザクション開始
                _currentTrans = connection.BeginTransaction();
                
                try
                {
                    // SSHT テーブル作成
                    Console.WriteLine("SSHT テーブルを作成します...");
                    nRet = CreateTable_SSHT();
                    if (nRet != 0)
                    {
                        _currentTrans.Rollback();
                        Console.WriteLine($"エラー: DBUpdate_1600 - CreateTable_SSHT nRet={nRet}");
                        return nRet;
                    }
                    
                    // バージョン情報更新（16.00 = 0x00100000）
                    Console.WriteLine("バージョン情報を更新します...");
                    // SetDataVersion catches its own exceptions and returns 1, so a failed DELETE
                    // or INSERT reaches the nRet check below rather than the catch, and the
                    // transaction is rolled back there.
                    nRet = SetDataVersion(0x00100000);
                    if (nRet != 0)
                    {
                        _currentTrans.Rollback();
                        Console.WriteLine($"エラー: DBUpdate_1600 - SetDataVersion nRet={nRet}");
                        return nRet;
                    }
                    
                    // トランザクションコミット
                    _currentTrans.Commit();
                    
                    Console.WriteLine("バージョン 16.00 への更新が完了しました...");
                    return nRet;
                }
                catch (Exception ex)
                {
                    // An exception thrown by Rollback itself is not caught here; it reaches the
                    // outer handler, which also returns 1.
                    _currentTrans?.Rollback();
                    Console.WriteLine("トランザクションエラー: " + ex.Message);
                    return 1;
                }
            }
            catch (Exception ex)
            {
                // Reached for failures outside the inner try, such as from GetConnection or
                // BeginTransaction, and for a Rollback that throws.
                Console.WriteLine("バージョン 16.00 の更新エラー: " + ex.Message);
                Console.WriteLine("詳細: " + ex.StackTrace);
                return 1;
            }
        }

        // SSHT テーブルを作成
        private int CreateTable_SSHT()
        {
            try
            {
                var connection = GetConnection();
                
                // テーブル存在確認
                if (TableExists("SSHT"))
                {
                    Console.WriteLine("SSHT テーブルは既に存在します。");
                    return 0;
                }

                // SSHT テーブルを作成
                using (var cmd = _databaseManager.CreateCommand(@"
                    CREATE TABLE [SSHT]
                    (
                        [SSHT_DATT_Id] TEXT(40),
                        [SSHT_ShiwakeSerNo] LONG DEFAULT 0,
                        [SSHT_ShohyoKey] TEXT(40),
                        [SSHT_ShohyoNo] TEXT(40),
                        [SSHT_CreateDate] LONG DEFAULT 0,
                        [SSHT_CreateTime] LONG DEFAULT 0,
                        [SSHT_SeqNoInTrans] SHORT DEFAULT 0,
                        CONSTRAINT [SshtIndex] PRIMARY KEY ([SSHT_DATT_Id], [SSHT_ShiwakeSerNo], [SSHT_ShohyoKey])
                    )
                ", _currentTrans))
                {
                    cmd.ExecuteNonQuery();
                }

                Console.WriteLine("SSHT テーブルを作成しました。");
                return 0;
            }
            catch (DbException ex)
            {
                // テーブルが既に存在する場合はエラーとしない
                if (ex.Message.Contains("already exists") || ex.Message.Contains("duplicate"))
                {
                    Console.WriteLine("SSHT テーブルは既に存在します。");
                    return 0;
                }
                Console.WriteLine("エラー: CreateTable_SSHT - " + ex.Message);
                return 1;
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: CreateTable_SSHT - " + ex.Message);
                Console.WriteLine("詳細: " + ex.StackTrace);
                return 1;
            }
        }
    }
}
