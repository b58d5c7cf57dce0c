/*
 * Shared base for every version step: a step implements UpdateDatabase and returns 0 on success,
 * non-zero on failure. Versions are stored in the Version table as MajorVersion and MinorVersion
 * and handled in code as one long equal to major * 65536 + minor; GetDataVersion and
 * SetDataVersion convert between the two forms. The protected helpers forward to
 * AccessDatabaseManager, and ExecuteQuery and FieldExists pass along _currentTrans, so a subclass
 * that sets it runs those statements inside its transaction.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Evnevo.Nbk.DbUpdate
{
    public abstract class DbUpdateBase
    {
        protected readonly AccessDatabaseManager _databaseManager;
        protected const int ERR_OK = 0;
        /// <summary>
        /// Null until a subclass assigns it; DBUpdate_1600 sets it to the transaction it begins,
        /// and GetDataVersion, ExecuteQuery and FieldExists all hand it on.
        /// </summary>
        protected DbTransaction _currentTrans;

        // 抽象メソッド - サブクラスで実装必須
        public abstract int UpdateDatabase();

        // コンストラクタ
        protected DbUpdateBase(AccessDatabaseManager databaseManager)
        {
            _databaseManager = databaseManager ?? throw new ArgumentNullException(nameof(databaseManager));
            _currentTrans = null;
        }

        // バージョン情報取得 - Version テーブルから最新のバージョンを取得
        public long GetDataVersion()
        {
            short nMajor = 0;
            short nMinor = 0;
            long lRetVer = 0;

            try
            {
                // Version テーブルから最新のバージョンを取得
                using (var cmd = _databaseManager.CreateCommand(
                    "SELECT * FROM Version ORDER BY MajorVersion, MinorVersion", 
                    _currentTrans))
                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        var dataTable = new DataTable();
                        dataTable.Load(reader);
                        
                        if (dataTable.Rows.Count > 0)
                        {
                            // ORDER BY で並べたため、最後の行が最新バージョン
                            var lastRow = dataTable.Rows[dataTable.Rows.Count - 1];
                            
                            // SELECT * is read by position, so the table's first two columns must
                            // be the major and minor numbers; a NULL in either leaves that part at
                            // 0.
                            if (lastRow[0] != DBNull.Value)
                                nMajor = Convert.ToInt16(lastRow[0]);
                            if (lastRow[1] != DBNull.Value)
                                nMinor = Convert.ToInt16(lastRow[1]);
                        }
                    }
                }

                // Example: major 15, minor 0 gives 15 * 65536 = 983040 (0x000F0000). An empty
                // table, or any exception, yields 0, which DbUpdater treats as the oldest version.
                lRetVer = nMajor * 65536L + nMinor;
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー (DbUpdateBase::GetDataVersion): " + ex.Message);
                Console.WriteLine("詳細: " + ex.StackTrace);
                return 0;
            }

            return lRetVer;
        }

        // バージョン情報更新
        public int SetDataVersion(long version)
        {
            // Reverses GetDataVersion's packing: 0x00100000 (1048576) splits into major 16, minor
            // 0.
            long nMajor = version / 65536L;
            long nMinor = version % 65536L;

            try
            {
                // 既存のバージョンを削除
                string deleteQuery = "DELETE FROM Version";
                // Clearing the table first leaves a single row after the insert; if the insert
                // fails after the delete, the table stays empty unless a surrounding transaction
                // is rolled back.
                ExecuteQuery(deleteQuery);

                // 新しいバージョンを挿入
                string insertQuery = $"INSERT INTO Version ( MajorVersion, MinorVersion ) VALUES ( {nMajor}, {nMinor} )";
                ExecuteQuery(insertQuery);
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: SetDataVersion - " + ex.Message);
                return 1;
            }

            return 0;
        }

        // 接続取得ヘルパー - AccessDatabaseManager から接続を取得
        protected DbConnection GetConnection()
        {
            return _databaseManager.GetConnection();
        }

        // クエリ実行ヘルパー
        protected int ExecuteQuery(string query)
        {
            return _databaseManager.ExecuteQuery(query, _currentTrans);
        }

        // テーブル存在確認ヘルパー
        protected bool TableExists(string tableName)
        {
            // Unlike FieldExists, this check is not given _currentTrans.
            return _databaseManager.TableExists(tableName);
        }

        // フィールド存在確認ヘルパー（トランザクション付き）
        protected bool FieldExists(string tableName, string columnName)
        {
            return _databaseManager.FieldExists(tableName, columnName, _currentTrans);
        }
    }
}
