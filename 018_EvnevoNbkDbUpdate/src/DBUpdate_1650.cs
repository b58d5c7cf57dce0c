/*
 * Brings a database up to the 16.50 layout by adding text columns to MLBook, MLMeisai, MLLink and
 * MLRireki, filling them in every existing row, and then writing the new data version.
 * UpdateDatabase opens a transaction on the connection from GetConnection and keeps it in the
 * inherited _currentTrans field. It then calls the four table steps in a fixed order, followed by
 * SetDataVersion. The first result other than ERR_OK rolls the transaction back and is returned,
 * and only a complete run commits. Each table step skips itself when the last column it would add
 * already exists. Inside a step, the column-adding and row-filling helpers log and rethrow, and
 * the step turns any exception into a return of 1.
 */
using System;
using System.Data.Common;

namespace Evnevo.Nbk.DbUpdate
{
    /// <summary>
    /// ＞バージョン16.50のデータベース更新
    /// </summary>
    public class DBUpdate_1650 : DbUpdateBase
    {
        #region Constructor

        /// <summary>
        /// Passes the database manager straight to DbUpdateBase; the only state this class uses is
        /// the inherited _currentTrans field.
        /// </summary>
        public DBUpdate_1650(AccessDatabaseManager databaseManager) : base(databaseManager)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// ＞バージョン16.50のデータベース更新
        /// </summary>
        public override int UpdateDatabase()
        {
            // nRet holds the latest step's result; each check below assigns and tests it in one
            // expression, so a failing step's own code is what gets returned.
            int nRet = ERR_OK;

            // The outer try catches failures that happen before a transaction exists, such as from
            // GetConnection or BeginTransaction, so its handler only logs and returns 1, with no
            // rollback.
            try
            {
                Console.WriteLine("バージョン 16.50 への更新を開始します...");

                // トランザクションを開始する
                var connection = GetConnection();
                // The transaction is stored in the inherited _currentTrans field rather than a
                // local variable, and it must be set before any table step runs.
                _currentTrans = connection.BeginTransaction();

                try
                {
                    // ＞MLBook更新処理
                    Console.WriteLine("_DBUpdate1650_MLBook を実行します...");
                    // MLBook goes first; the four table steps always run in this order, and a
                    // failure at any of them stops the later ones from running.
                    if ((nRet = _DBUpdate1650_MLBook()) != ERR_OK)
                    {
                        // Rolling back before returning means the transaction is never committed
                        // after a failed step.
                        _currentTrans.Rollback();
                        Console.WriteLine($"エラー: DBUpdate_1650 - _DBUpdate1650_MLBook nRet={nRet}");
                        return nRet;
                    }

                    // ＞MLMeisai更新処理
                    Console.WriteLine("_DBUpdate1650_MLMeisai を実行します...");
                    if ((nRet = _DBUpdate1650_MLMeisai()) != ERR_OK)
                    {
                        _currentTrans.Rollback();
                        Console.WriteLine($"エラー: DBUpdate_1650 - _DBUpdate1650_MLMeisai nRet={nRet}");
                        return nRet;
                    }

                    // ＞MLLink更新処理 
                    Console.WriteLine("_DBUpdate1650_MLLink を実行します...");
                    if ((nRet = _DBUpdate1650_MLLink()) != ERR_OK)
                    {
                        _currentTrans.Rollback();
                        Console.WriteLine($"エラー: DBUpdate_1650 - _DBUpdate1650_MLLink nRet={nRet}");
                        return nRet;
                    }

                    // ＞MLRireki更新処理 
                    Console.WriteLine("_DBUpdate1650_MLRireki を実行します...");
                    if ((nRet = _DBUpdate1650_MLRireki()) != ERR_OK)
                    {
                        _currentTrans.Rollback();
                        Console.WriteLine($"エラー: DBUpdate_1650 - _DBUpdate1650_MLRireki nRet={nRet}");
                        return nRet;
                    }

                    // バージョン更新
                    Console.WriteLine("バージョン情報を更新します...");
                    // The version value is written only after all four table steps returned
                    // ERR_OK, inside the same transaction as them.
                    if ((nRet = SetDataVersion(0x110000L)) != ERR_OK)
                    {
                        _currentTrans.Rollback();
                        Console.WriteLine($"エラー: DBUpdate_1650 - SetDataVersion nRet={nRet}");
                        return nRet;
                    }
                    // Commit is reached only when every table step and SetDataVersion returned
                    // ERR_OK.
                    _currentTrans.Commit();

                    Console.WriteLine("バージョン 16.50 への更新が完了しました...");

                    // nRet is ERR_OK here, because every non-OK result has already returned early.
                    return nRet;
                }
                catch (Exception ex)
                {
                    // The table steps catch their own exceptions and return 1, so this handler
                    // sees exceptions raised outside them, for example from Commit. The
                    // null-conditional call skips the rollback if _currentTrans is null, and the
                    // result is always 1.
                    _currentTrans?.Rollback();
                    Console.WriteLine("トランザクションエラー: " + ex.Message);
                    return 1;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("バージョン 16.50 の更新エラー: " + ex.Message);
                Console.WriteLine("詳細: " + ex.StackTrace);
                return 1;
            }
        }

        #endregion

        #region Private Methods - MLBook

        /// <summary>
        /// ＞MLBook更新処理
        /// </summary>
        private int _DBUpdate1650_MLBook()
        {
            // nRet is never reassigned in this method, so a completed run returns ERR_OK and any
            // exception returns 1.
            int nRet = ERR_OK;

            try
            {
                //+------------------------------------------------------------------
                //< ＞クラウド対応
                //+------------------------------------------------------------------

                var connection = GetConnection();

                // フィールドの存在チェック
                if (FieldExists("MLBook", "OrgOwnerId"))
                {
                    // OrgOwnerId is the second and last column that CreateFieldInMLBook adds, so
                    // the table counts as done only once both additions have gone through.
                    return ERR_OK; // フィールドが既に存在する場合は処理をスキップ
                }
                
                //＞テーブル追加
                CreateFieldInMLBook(connection);

                //＞データ更新処理
                UpdateMLBookData(connection);

                return nRet;
            }
            catch (Exception ex)
            {
                // The helpers' rethrows end here: this handler logs the message and stack trace
                // and reports 1 to UpdateDatabase, which then rolls back.
                Console.WriteLine("エラー: _DBUpdate1650_MLBook - " + ex.Message);
                Console.WriteLine("詳細: " + ex.StackTrace);
                return 1;
            }
        }

        /// <summary>
        /// ＞MLBook - CreateFieldInMLBook
        /// </summary>
        private void CreateFieldInMLBook(DbConnection connection)
        {
            //追加フィールド
            var addFields = new[]
            {
                new { ColumnName = "RefDataId", ColumnType = "TEXT(40)",DefaultValue = "''"},
                new { ColumnName = "OrgOwnerId", ColumnType = "TEXT(40)", DefaultValue = "''" }
            };

            // Columns are added one ALTER TABLE statement at a time, in array order (RefDataId,
            // then OrgOwnerId); if the first fails, the second is never attempted.
            try
            {
                foreach (var field in addFields)
                {
                    // Example: the first entry yields ALTER TABLE [MLBook] ADD COLUMN [RefDataId]
                    // TEXT(40) DEFAULT ''.
                    var sqlString = "ALTER TABLE [MLBook] ADD COLUMN [" + field.ColumnName + "] " + field.ColumnType + " DEFAULT " + field.DefaultValue;
                    ExecuteQuery(sqlString);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: CreateFieldInMLBook - " + ex.Message);
                // Rethrowing makes _DBUpdate1650_MLBook skip the data update and return 1 after
                // this method has logged which helper failed.
                throw;
            }
        }

        /// <summary>
        /// ＞MLBook - UpdateMLBookData
        /// </summary>
        private void UpdateMLBookData(DbConnection connection)
        {
            //更新処理
            try
            {
                //RefDataID しかるべき、OrgOwnerID = RefDataIDと同じ値
                string dummyGUID = "0x00000000000000000000000000000000";

                // There is no WHERE clause, so every row, including rows that existed before the
                // columns were added, gets the same placeholder string in both new columns.
                string sqlString = @"UPDATE [MLBook] 
                        SET [RefDataId] = '" + dummyGUID + @"', 
                            [OrgOwnerId] = '" + dummyGUID + @"'";
                ExecuteQuery(sqlString);
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: UpdateMLBookData - " + ex.Message);
                // Nothing here undoes the columns just added; the exception goes to the calling
                // step, which returns 1, and UpdateDatabase then rolls back.
                throw;
            }
        }

        #endregion

        #region Private Methods - MLMeisai

        /// <summary>
        /// ＞MLMeisai更新処理
        /// </summary>
        private int _DBUpdate1650_MLMeisai()
        {
            // Follows the same check, add and fill sequence as the MLBook step; nRet is never
            // reassigned.
            int nRet = ERR_OK;

            try
            {
                //+------------------------------------------------------------------
                //< ＞クラウド対応
                //+------------------------------------------------------------------

                var connection = GetConnection();

                // フィールドの存在チェック
                if (FieldExists("MLMeisai", "RefDataId"))
                {
                    // RefDataId is the only column that CreateFieldInMLMeisai adds, so its
                    // presence alone means this step has already run.
                    return ERR_OK; // フィールドが既に存在する場合は処理をスキップ
                }

                //＞テーブル追加
                CreateFieldInMLMeisai(connection);

                //＞データ更新処理
                UpdateMLMeisaiData(connection);

                return nRet;
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: _DBUpdate1650_MLMeisai - " + ex.Message);
                Console.WriteLine("詳細: " + ex.StackTrace);
                return 1;
            }
        }

        /// <summary>
        /// ＞AddField - MLMeisai
        /// </summary>
        private void CreateFieldInMLMeisai(DbConnection connection)
        {
            //追加フィールド
            var addFields = new[]
            {
                new { ColumnName = "RefDataId", ColumnType = "TEXT(40)",DefaultValue = "''"}
            };

            try
            {
                foreach (var field in addFields)
                {
                    // The list holds only RefDataId, so a single ALTER TABLE statement with
                    // DEFAULT '' runs.
                    var sqlString = "ALTER TABLE [MLMeisai] ADD COLUMN [" + field.ColumnName + "] " + field.ColumnType + " DEFAULT " + field.DefaultValue;
                    ExecuteQuery(sqlString);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: CreateFieldInMLMeisai - " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// ＞MLMeisai - UpdateMLMeisaiData
        /// </summary>
        private void UpdateMLMeisaiData(DbConnection connection)
        {
            //更新処理
            try
            {
                string dummyGUID = "0x00000000000000000000000000000000";

                // There is no WHERE clause, so RefDataId in every row receives the placeholder
                // string.
                string sqlString = @"UPDATE [MLMeisai] SET [RefDataId] = '" + dummyGUID + @"'";
                ExecuteQuery(sqlString);
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: UpdateMLMeisaiData - " + ex.Message);
                // Rethrown so that _DBUpdate1650_MLMeisai logs the stack trace and returns 1.
                throw;
            }
        }

        #endregion

        #region Private Methods - MLLink

        /// <summary>
        /// ＞MLLink更新処理
        /// </summary>
        private int _DBUpdate1650_MLLink()
        {
            int nRet = ERR_OK;

            try
            {
                //+------------------------------------------------------------------
                //< ＞クラウド対応
                //+------------------------------------------------------------------

                var connection = GetConnection();

                // フィールドの存在チェック
                if (FieldExists("MLLink", "OrgOwnerId"))
                {
                    // As with MLBook, the check uses OrgOwnerId, the last of the two columns that
                    // CreateFieldInMLLink adds.
                    return ERR_OK; // フィールドが既に存在する場合は処理をスキップ
                }

                //＞テーブル追加
                CreateFieldInMLLink(connection);

                //＞データ更新処理
                UpdateMLLinkData(connection);

                return nRet;
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: _DBUpdate1650_MLLink - " + ex.Message);
                Console.WriteLine("詳細: " + ex.StackTrace);
                return 1;
            }
        }

        /// <summary>
        /// ＞AddField - MLLink
        /// </summary>
        private void CreateFieldInMLLink(DbConnection connection)
        {
            //追加フィールド
            var addFields = new[]
            {
                new { ColumnName = "RefDataId", ColumnType = "TEXT(40)",DefaultValue = "''"},
                new { ColumnName = "OrgOwnerId", ColumnType = "TEXT(40)", DefaultValue = "''" }
            };

            try
            {
                foreach (var field in addFields)
                {
                    // Same statement shape as for MLBook, but aimed at [MLLink]; each column gets
                    // TEXT(40) with DEFAULT ''.
                    var sqlString = "ALTER TABLE [MLLink] ADD COLUMN [" + field.ColumnName + "] " + field.ColumnType + " DEFAULT " + field.DefaultValue;
                    ExecuteQuery(sqlString);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: CreateFieldInMLLink - " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// ＞MLLink - UpdateMLLinkData
        /// </summary>
        private void UpdateMLLinkData(DbConnection connection)
        {
            //更新処理
            try
            {
                //RefDataID しかるべき、OrgOwnerID = RefDataIDと同じ値
                string dummyGUID = "0x00000000000000000000000000000000";

                // Every row gets the placeholder in both RefDataId and OrgOwnerId, just as in
                // MLBook.
                string sqlString = @"UPDATE [MLLink] 
                        SET [RefDataId] = '" + dummyGUID + @"', 
                            [OrgOwnerId] = '" + dummyGUID + @"'";
                ExecuteQuery(sqlString);
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: UpdateMLLinkData - " + ex.Message);
                throw;
            }
        }

        #endregion

        #region Private Methods - MLRireki

        /// <summary>
        /// ＞MLRireki更新処理
        /// </summary>
        private int _DBUpdate1650_MLRireki()
        {
            int nRet = ERR_OK;

            try
            {
                //+------------------------------------------------------------------
                //< ＞クラウド対応
                //+------------------------------------------------------------------

                var connection = GetConnection();

                // フィールドの存在チェック
                if (FieldExists("MLRireki", "Current_RefDataId"))
                {
                    // Current_RefDataId is the second and last column that CreateFieldInMLRireki
                    // adds, so its presence marks the step as done.
                    return ERR_OK; // フィールドが既に存在する場合は処理をスキップ
                }

                //＞テーブル追加
                CreateFieldInMLRireki(connection);

                //＞データ更新処理
                UpdateMLRirekiData(connection);

                return nRet;
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: _DBUpdate1650_MLRireki - " + ex.Message);
                Console.WriteLine("詳細: " + ex.StackTrace);
                return 1;
            }
        }

        /// <summary>
        /// ＞AddField - MLRireki
        /// </summary>
        private void CreateFieldInMLRireki(DbConnection connection)
        {
            //追加フィールド
            var addFields = new[]
            {
                new { ColumnName = "LoginId", ColumnType = "TEXT(100)"},
                new { ColumnName = "Current_RefDataId", ColumnType = "TEXT(40)"}
            };

            try
            {
                foreach (var field in addFields)
                {
                    // These entries carry no DefaultValue, so, unlike the other three tables, the
                    // statement ends at the column type with no DEFAULT clause; LoginId is
                    // TEXT(100), wider than the other new columns.
                    var sqlString = "ALTER TABLE [MLRireki] ADD COLUMN [" + field.ColumnName + "] " + field.ColumnType;
                    ExecuteQuery(sqlString);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: CreateFieldInMLRireki - " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// ＞MLRireki - UpdateMLRirekiData
        /// </summary>
        private void UpdateMLRirekiData(DbConnection connection)
        {
            //更新処理
            try
            {
                string dummyGUID = "0x00000000000000000000000000000000";

                // Only Current_RefDataId is filled, in every row; the data update leaves LoginId
                // untouched.
                string sqlString = @"UPDATE [MLRireki] SET [Current_RefDataId] = '" + dummyGUID + @"'";
                ExecuteQuery(sqlString);
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: UpdateMLRirekiData - " + ex.Message);
                throw;
            }
        }

        #endregion
    }
}
