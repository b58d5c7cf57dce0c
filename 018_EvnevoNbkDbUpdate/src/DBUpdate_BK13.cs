/*
 * Brings a database up to the BK13.00 layout in three stages. First it widens text columns across
 * many tables. Then it adds small numeric columns, described in the code as consumption-tax rate,
 * handling and business-category fields, to the journal-style tables, the three search tables,
 * MLMeisai and BOOKKEEP, and fills them in every existing row. Finally it writes the new data
 * version. UpdateDatabase runs eleven steps in a fixed order inside one transaction held in the
 * inherited _currentTrans, followed by SetDataVersion; the first result other than ERR_OK rolls
 * back and is returned, and only a full run commits. Two shared helpers, UpdateSiwakeTable and
 * UpdateSearchTable, apply one column set to several tables by name, with defaults of 0 and -1
 * respectively. Every column-adding step skips a table whose check column already exists, while
 * the width changes run on every call.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Evnevo.Nbk.DbUpdate
{
    /// <summary>
    /// ＞バージョン BK13.00のデータベース更新
    /// </summary>
    public class DBUpdate_BK13 : DbUpdateBase
    {
        #region Constructor

        /// <summary>
        /// Passes the database manager to DbUpdateBase; this class holds no fields of its own.
        /// </summary>
        public DBUpdate_BK13(AccessDatabaseManager databaseManager) : base(databaseManager)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// ＞バージョンBK13.00のデータベース更新
        /// </summary>
        public override int UpdateDatabase()
        {
            // Each step's result is assigned to nRet and tested in one expression, so a failing
            // step's own code is what this method returns.
            int nRet = ERR_OK;

            // Failures before the transaction exists, from GetConnection or BeginTransaction, land
            // in the outer handler, which logs and returns 1 without a rollback.
            try
            {
                Console.WriteLine("DBUpdate_BK13 - start");
                var connection = GetConnection();
                // The transaction is stored in the inherited _currentTrans field and must be set
                // before the first step runs.
                _currentTrans = connection.BeginTransaction();

                try
                {
                    // ＞フィールド列幅変更
                    Console.WriteLine("DBUpdate_BK13 - _FieldColumnChange関数");
                    // Column widths are changed before any column is added. This step has no
                    // existence check, so its 87 statements run again every time UpdateDatabase is
                    // called.
                    if ((nRet = _FieldColumnChange()) != ERR_OK)
                    {
                        _currentTrans.Rollback();
                        Console.WriteLine($"エラー: DBUpdate_BK13 - _FieldColumnChange nRet={nRet}");
                        return nRet;
                    }

                    // ＞Siwakeテーブル更新処理
                    Console.WriteLine("DBUpdate_BK13 - _DBUpdateBK13_Siwake関数");
                    // Siwake, Jirei, ToriTeki, Okimari and, further down, MLJisyo all go through
                    // UpdateSiwakeTable and receive the same six columns.
                    if ((nRet = _DBUpdateBK13_Siwake()) != ERR_OK)
                    {
                        _currentTrans.Rollback();
                        Console.WriteLine($"エラー: DBUpdate_BK13 - _DBUpdateBK13_Siwake nRet={nRet}");
                        return nRet;
                    }

                    // ＞Jireiテーブル更新処理
                    Console.WriteLine("DBUpdate_BK13 - _DBUpdateBK13_Jirei関数");
                    if ((nRet = _DBUpdateBK13_Jirei()) != ERR_OK)
                    {
                        _currentTrans.Rollback();
                        Console.WriteLine($"エラー: DBUpdate_BK13 - _DBUpdateBK13_Jirei nRet={nRet}");
                        return nRet;
                    }

                    // ＞_Toritekiテーブル更新処理
                    Console.WriteLine("DBUpdate_BK13 - _DBUpdateBK13_Toriteki関数");
                    if ((nRet = _DBUpdateBK13_Toriteki()) != ERR_OK)
                    {
                        _currentTrans.Rollback();
                        Console.WriteLine($"エラー: DBUpdate_BK13 - _DBUpdateBK13_Toriteki nRet={nRet}");
                        return nRet;
                    }

                    // ＞Okimariテーブル更新処理
                    Console.WriteLine("DBUpdate_BK13 - _DBUpdateBK13_Okimari関数");
                    if ((nRet = _DBUpdateBK13_Okimari()) != ERR_OK)
                    {
                        _currentTrans.Rollback();
                        Console.WriteLine($"エラー: DBUpdate_BK13 - _DBUpdateBK13_Okimari nRet={nRet}");
                        return nRet;
                    }

                    // ＞SearchKaniテーブル更新処理
                    Console.WriteLine("DBUpdate_BK13 - _DBUpdateBK13_SearchKani関数");
                    // The three search tables go through UpdateSearchTable, whose seven columns
                    // default to -1 rather than 0.
                    if ((nRet = _DBUpdateBK13_SearchKani()) != ERR_OK)
                    {
                        _currentTrans.Rollback();
                        Console.WriteLine($"エラー: DBUpdate_BK13 - _DBUpdateBK13_SearchKani nRet={nRet}");
                        return nRet;
                    }

                    // ＞SearchMotoテーブル更新処理
                    Console.WriteLine("DBUpdate_BK13 - _DBUpdateBK13_SearchMoto関数");
                    if ((nRet = _DBUpdateBK13_SearchMoto()) != ERR_OK)
                    {
                        _currentTrans.Rollback();
                        Console.WriteLine($"エラー: DBUpdate_BK13 - _DBUpdateBK13_SearchMoto nRet={nRet}");
                        return nRet;
                    }

                    // ＞SearchSuiテーブル更新処理
                    Console.WriteLine("DBUpdate_BK13 - _DBUpdateBK13_SearchSui関数");
                    if ((nRet = _DBUpdateBK13_SearchSui()) != ERR_OK)
                    {
                        _currentTrans.Rollback();
                        Console.WriteLine($"エラー: DBUpdate_BK13 - _DBUpdateBK13_SearchSui nRet={nRet}");
                        return nRet;
                    }

                    // ＞MLJisyoテーブル更新処理
                    Console.WriteLine("DBUpdate_BK13 - _DBUpdateBK13_MLJisyo関数");
                    if ((nRet = _DBUpdateBK13_MLJisyo()) != ERR_OK)
                    {
                        _currentTrans.Rollback();
                        Console.WriteLine($"エラー: DBUpdate_BK13 - _DBUpdateBK13_MLJisyo nRet={nRet}");
                        return nRet;
                    }

                    // ＞MLMeisaiテーブル更新処理
                    Console.WriteLine("DBUpdate_BK13 - _DBUpdateBK13_MLMeisai関数");
                    // MLMeisai has its own step because it gains OrgOwnerId on top of the six
                    // columns in the Siwake set.
                    if ((nRet = _DBUpdateBK13_MLMeisai()) != ERR_OK)
                    {
                        _currentTrans.Rollback();
                        Console.WriteLine($"エラー: DBUpdate_BK13 - _DBUpdateBK13_MLMeisai nRet={nRet}");
                        return nRet;
                    }

                    // ＞_DBUpdateBK13_BOOKKEEP
                    Console.WriteLine("DBUpdate_BK13 - _DBUpdateBK13_BOOKKEEP関数");
                    // BOOKKEEP is the last table step; its additions differ from every other
                    // table's, including a MEMO column.
                    if ((nRet = _DBUpdateBK13_BOOKKEEP()) != ERR_OK)
                    {
                        _currentTrans.Rollback();
                        Console.WriteLine($"エラー: DBUpdate_BK13 - _DBUpdateBK13_BOOKKEEP nRet={nRet}");
                        return nRet;
                    }

                    // バージョン更新
                    Console.WriteLine("DBUpdate_BK13 - SetDataVersion関数");
                    // Written only after all eleven steps returned ERR_OK, inside the same
                    // transaction as them.
                    if ((nRet = SetDataVersion(0x120000L)) != ERR_OK)
                    {
                        _currentTrans.Rollback();
                        Console.WriteLine($"エラー: DBUpdate_BK13 - SetDataVersion nRet={nRet}");
                        return nRet;
                    }
                    // Commit is reached only when every step and SetDataVersion returned ERR_OK.
                    _currentTrans.Commit();

                    Console.WriteLine("DBUpdate_BK13 - end");

                    return nRet;
                }
                catch (Exception ex)
                {
                    // Steps catch their own exceptions and return 1, so this handler sees
                    // exceptions raised outside them, such as from Commit. It rolls back when
                    // _currentTrans is not null and always returns 1.
                    _currentTrans?.Rollback();
                    Console.WriteLine("バージョン BK13.00 の更新エラー: " + ex.Message);
                    return 1;
                }
            }
            catch (Exception ex)
            {
                // This handler logs only the exception message, not the stack trace.
                Console.WriteLine("バージョン BK13.00 の更新エラー: " + ex.Message);
                return 1;
            }
        }

        #endregion

        #region Private Methods - Field Modification

        /// <summary>
        /// ＞フィールド列幅変更
        /// </summary>
        private int _FieldColumnChange()
        {
            int nRet = ERR_OK;
            // nNum is declared outside the try so the catch can report it; during execution it
            // holds the zero-based index of the statement being run.
            int nNum = 0;

            try
            {
                // 34 fixed ALTER COLUMN statements; the two loops below append 45 and 8 more for
                // Card, giving 87 in all.
                var strCols = new List<string>
                {
                    "ALTER TABLE [Siwake] ALTER COLUMN [tekiyo0_tekiyou] TEXT(40)",
                    "ALTER TABLE [Siwake] ALTER COLUMN [tekiyo1_tekiyou] TEXT(40)",
                    "ALTER TABLE [JireiList] ALTER COLUMN [ikey] TEXT(10)",
                    "ALTER TABLE [Jirei] ALTER COLUMN [tekiyo0_tekiyou] TEXT(40)",
                    "ALTER TABLE [Jirei] ALTER COLUMN [tekiyo1_tekiyou] TEXT(40)",
                    "ALTER TABLE [ToriTeki] ALTER COLUMN [bun] TEXT(40)",
                    "ALTER TABLE [ToriTeki] ALTER COLUMN [ikey] TEXT(10)",
                    "ALTER TABLE [HoTeki] ALTER COLUMN [bun] TEXT(40)",
                    "ALTER TABLE [HoTeki] ALTER COLUMN [ikey] TEXT(10)",
                    "ALTER TABLE [Okimari] ALTER COLUMN [tekiyou0_tekiyou] TEXT(40)",
                    "ALTER TABLE [Okimari] ALTER COLUMN [tekiyou1_tekiyou] TEXT(40)",
                    "ALTER TABLE [KanKamoku] ALTER COLUMN [RyakuName] TEXT(20)",
                    "ALTER TABLE [KanKamoku] ALTER COLUMN [ikey] TEXT(10)",
                    "ALTER TABLE [HoKamoku] ALTER COLUMN [SeiName] TEXT(30)",
                    "ALTER TABLE [HoKamoku] ALTER COLUMN [RyakuName] TEXT(20)",
                    "ALTER TABLE [HoKamoku] ALTER COLUMN [ikey] TEXT(10)",
                    "ALTER TABLE [AokamoE] ALTER COLUMN [ikey] TEXT(10)",
                    "ALTER TABLE [AokamoF] ALTER COLUMN [ikey] TEXT(10)",
                    "ALTER TABLE [AokamoN] ALTER COLUMN [ikey] TEXT(10)",
                    "ALTER TABLE [Bumon] ALTER COLUMN [SeiName] TEXT(40)",
                    "ALTER TABLE [Bumon] ALTER COLUMN [RyakuName] TEXT(20)",
                    "ALTER TABLE [Bumon] ALTER COLUMN [ikey] TEXT(10)",
                    "ALTER TABLE [SiroKamoF] ALTER COLUMN [ikey] TEXT(10)",
                    "ALTER TABLE [SiroKamoE] ALTER COLUMN [ikey] TEXT(10)",
                    "ALTER TABLE [SiroKamoN] ALTER COLUMN [ikey] TEXT(10)",
                    "ALTER TABLE [KesKamoku] ALTER COLUMN [ikey] TEXT(10)",
                    "ALTER TABLE [MLJisyo] ALTER COLUMN [tekiyo0_tekiyou] TEXT(40)",
                    "ALTER TABLE [MLJisyo] ALTER COLUMN [tekiyo1_tekiyou] TEXT(40)",
                    "ALTER TABLE [MLMeisai] ALTER COLUMN [tekiyo0_tekiyou] TEXT(40)",
                    "ALTER TABLE [MLMeisai] ALTER COLUMN [tekiyo1_tekiyou] TEXT(40)",
                    "ALTER TABLE [SearchKani] ALTER COLUMN [tekiyou] TEXT(40)",
                    "ALTER TABLE [SearchMoto] ALTER COLUMN [tekiyou] TEXT(40)",
                    "ALTER TABLE [SearchSui] ALTER COLUMN [tekiyou] TEXT(40)",
                    "ALTER TABLE [NewLog] ALTER COLUMN [LGDT_KmkCode] TEXT(16)"
                };

                // Cardテーブルの tate*_name フィールドの列幅変更
                for (nNum = 0; nNum < 45; nNum++)
                {
                    // Produces tate0_name through tate44_name, all set to TEXT(40).
                    strCols.Add($"ALTER TABLE [Card] ALTER COLUMN [tate{nNum}_name] TEXT(40)");
                }

                // Cardテーブルの yoko*_name フィールドの列幅変更
                for (nNum = 0; nNum < 8; nNum++)
                {
                    // Produces yoko0_name through yoko7_name, all set to TEXT(40).
                    strCols.Add($"ALTER TABLE [Card] ALTER COLUMN [yoko{nNum}_name] TEXT(40)");
                }

                // すべてのクエリを実行
                for (nNum = 0; nNum < strCols.Count; nNum++)
                {
                    // Statements run strictly in list order and stop at the first exception, so
                    // nothing after the failing statement is attempted.
                    ExecuteQuery(strCols[nNum]);
                }

                return nRet;
            }
            catch (Exception ex)
            {
                // nNum is the zero-based index into strCols; for example, a failure on tate0_name
                // reports 34, since that is the first Card statement after the 34 fixed ones.
                Console.WriteLine($"エラー: _FieldColumnChange - {nNum}回目の実行で失敗しました");
                Console.WriteLine("詳細: " + ex.Message);
                Console.WriteLine("スタックトレース: " + ex.StackTrace);
                // Returning 1 makes UpdateDatabase roll back before any column is added.
                return 1;
            }
        }

        #endregion

        #region Private Methods - Jirei

        /// <summary>
        /// ＞Jireiテーブル更新処理
        /// </summary>
        private int _DBUpdateBK13_Jirei()
        {
            // Jirei gets the Siwake column set; dt1_jigyou, the check field, is the sixth and last
            // column that CreateFieldInSiwake adds.
            return UpdateSiwakeTable("Jirei", "dt1_jigyou");
        }

        /// <summary>
        /// ＞_Toritekiテーブル更新処理
        /// </summary>
        private int _DBUpdateBK13_Toriteki()
        {
            // Same column set and check field as Siwake, applied to [ToriTeki].
            return UpdateSiwakeTable("ToriTeki", "dt1_jigyou");
        }

        /// <summary>
        /// ＞Okimariテーブル更新処理
        /// </summary>
        private int _DBUpdateBK13_Okimari()
        {
            // Same column set and check field as Siwake, applied to [Okimari].
            return UpdateSiwakeTable("Okimari", "dt1_jigyou");
        }

        /// <summary>
        /// ＞Siwakeテーブル更新処理
        /// </summary>
        private int _DBUpdateBK13_Siwake()
        {
            // Although this method is listed after Jirei, ToriTeki and Okimari, UpdateDatabase
            // runs it first among them.
            return UpdateSiwakeTable("Siwake", "dt1_jigyou");
        }

        /// <summary>
        /// ＞Siwake系テーブル更新処理（共通）
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        /// <param name="checkFieldName">存在チェック用フィールド名</param>
        private int UpdateSiwakeTable(string tableName, string checkFieldName)
        {
            // nRet is never reassigned, so a completed run returns ERR_OK and any exception thrown
            // by the helpers returns 1.
            int nRet = ERR_OK;

            try
            {
                //+------------------------------------------------------------------
                //< ＞クラウド対応
                //+------------------------------------------------------------------

                var connection = GetConnection();

                // フィールドの存在チェック
                if (FieldExists(tableName, checkFieldName))
                {
                    // Because the check field is added last, a table is skipped only once all six
                    // additions have gone through.
                    return ERR_OK; // フィールドが既に存在する場合は処理をスキップ
                }

                // テーブルに追加
                CreateFieldInSiwake(connection, tableName);

                // データ更新処理
                UpdateSiwakeData(connection, tableName);

                return nRet;
            }
            catch (Exception ex)
            {
                // The table name goes into the log line because five tables share this path.
                Console.WriteLine($"エラー: UpdateSiwakeTable({tableName}) - {ex.Message}");
                Console.WriteLine("詳細: " + ex.StackTrace);
                return 1;
            }
        }

        /// <summary>
        /// ＞AddField - Siwake系テーブル
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        private void CreateFieldInSiwake(DbConnection connection, string tableName)
        {
            //追加フィールド
            string sqlString = "";
            // Six columns: BYTE for the rate and flag pairs and SHORT for the jigyou pair. Each
            // gets DEFAULT 0 in the statement below.
            var addFields = new[]
                {
                        new { ColumnName =  "dt0_zei_ritu", ColumnType =  "BYTE", Description = "借方・消費税率"},
                        new { ColumnName = "dt1_zei_ritu", ColumnType = "BYTE", Description = "貸方・消費税率" },
                        new { ColumnName = "dt0_zei_flg", ColumnType = "BYTE", Description = "借方・消費税処理方法" },
                        new { ColumnName = "dt1_zei_flg", ColumnType = "BYTE", Description = "貸方・消費税処理方法" },
                        new { ColumnName = "dt0_jigyou", ColumnType = "SHORT", Description = "借方・消費税事業区分" },
                        new { ColumnName = "dt1_jigyou", ColumnType = "SHORT", Description = "貸方・消費税事業区分" }
                };

            try
            {
                foreach (var field in addFields)
                {
                    // Example for Jirei: ALTER TABLE [Jirei] ADD COLUMN [dt0_zei_ritu] BYTE
                    // DEFAULT 0.
                    sqlString = $"ALTER TABLE [{tableName}] ADD COLUMN [{field.ColumnName}] {field.ColumnType} DEFAULT 0";
                    ExecuteQuery(sqlString);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"エラー: CreateFieldInSiwake({tableName}) - {ex.Message}");
                // Rethrown so that UpdateSiwakeTable skips UpdateSiwakeData and returns 1.
                throw;
            }
        }

        /// <summary>
        /// ＞Siwake系テーブル - UpdateData
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        private void UpdateSiwakeData(DbConnection connection, string tableName)
        {
            // Sets all six new columns to 0 with no WHERE clause, so rows that existed before
            // ALTER TABLE hold the same 0 as rows inserted later with the default.
            try
            {
                //更新クエリ
                string strSql = $@"UPDATE [{tableName}] 
                        SET [dt0_zei_ritu] = 0, 
                            [dt1_zei_ritu] = 0, 
                            [dt0_zei_flg] = 0, 
                            [dt1_zei_flg] = 0, 
                            [dt0_jigyou] = 0, 
                            [dt1_jigyou] = 0";
                ExecuteQuery(strSql);
            }
            catch (Exception ex)
            {
                // Rethrown so that UpdateSiwakeTable logs the stack trace and returns 1.
                Console.WriteLine($"エラー: UpdateSiwakeData({tableName}) - {ex.Message}");
                throw;
            }
        }

        #endregion

        #region Private Methods - SearchKani/SearchMoto/SearchSui Table

        /// <summary>
        /// ＞SearchKaniテーブル更新処理
        /// </summary>
        private int _DBUpdateBK13_SearchKani()
        {
            // houhou is the check field because it is the seventh and last column that
            // CreateFieldInSearch adds.
            return UpdateSearchTable("SearchKani", "houhou");
        }

        /// <summary>
        /// ＞SearchMotoテーブル更新処理
        /// </summary>
        private int _DBUpdateBK13_SearchMoto()
        {
            // Same column set and check field as SearchKani, applied to [SearchMoto].
            return UpdateSearchTable("SearchMoto", "houhou");
        }

        /// <summary>
        /// ＞SearchSuiテーブル更新処理
        /// </summary>
        private int _DBUpdateBK13_SearchSui()
        {
            // Same column set and check field as SearchKani, applied to [SearchSui].
            return UpdateSearchTable("SearchSui", "houhou");
        }

        /// <summary>
        /// ＞SearchKani/SearchMoto/SearchSuiテーブル更新処理（共通）
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        /// <param name="checkFieldName">存在チェック用フィールド名</param>
        private int UpdateSearchTable(string tableName, string checkFieldName)
        {
            // nRet is never reassigned; success returns ERR_OK and any exception returns 1.
            int nRet = ERR_OK;

            try
            {
                //+------------------------------------------------------------------
                //< ＞クラウド対応
                //+------------------------------------------------------------------

                DbConnection connection = GetConnection();

                // フィールドの存在チェック
                if (FieldExists(tableName, checkFieldName))
                {
                    // Finding houhou means all seven columns were added earlier, since it comes
                    // last in the add order.
                    return ERR_OK; // フィールドが既に存在する場合は処理をスキップ
                }

                // テーブルに追加
                CreateFieldInSearch(connection, tableName);

                // データ更新処理
                UpdateSearchData(connection, tableName);

                return nRet;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"エラー: UpdateSearchTable({tableName}) - {ex.Message}");
                Console.WriteLine("詳細: " + ex.StackTrace);
                return 1;
            }
        }

        /// <summary>
        /// ＞AddField - SearchKani/SearchMoto/SearchSui Table
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        private void CreateFieldInSearch(DbConnection connection, string tableName)
        {
            //追加フィールド
            string sqlString = "";
            // Seven columns, all SHORT, including houhou, which the Siwake set does not have.
            var addFields = new[]
                {
                    new { ColumnName = "dt0_zei_ritu", ColumnType = "SHORT", Description = "借方・消費税率" },
                    new { ColumnName = "dt1_zei_ritu", ColumnType = "SHORT", Description = "貸方・消費税率" },
                    new { ColumnName = "dt0_zei_flg", ColumnType = "SHORT", Description = "借方･消費税フラグ" },
                    new { ColumnName = "dt1_zei_flg", ColumnType = "SHORT", Description = "貸方･消費税フラグ" },
                    new { ColumnName = "dt0_jigyou", ColumnType = "SHORT", Description = "借方・消費税事業区分" },
                    new { ColumnName = "dt1_jigyou", ColumnType = "SHORT", Description = "貸方・消費税事業区分" },
                    new { ColumnName = "houhou", ColumnType = "SHORT", Description = "伝票入力方法" }
                };

            try
            {
                foreach (var field in addFields)
                {
                    // Every column gets DEFAULT -1, whereas the Siwake-style tables use 0.
                    sqlString = $"ALTER TABLE [{tableName}] ADD COLUMN [{field.ColumnName}] {field.ColumnType} DEFAULT -1";
                    ExecuteQuery(sqlString);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"エラー: CreateFieldInSearch({tableName}) - {ex.Message}");
                // Rethrown so that UpdateSearchTable skips UpdateSearchData and returns 1.
                throw;
            }
        }

        /// <summary>
        /// ＞SearchKani/SearchMoto/SearchSui - UpdateData
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        private void UpdateSearchData(DbConnection connection, string tableName)
        {
            // Writes -1 to all seven columns in every row, so rows present before the change match
            // the column default.
            try
            {
                //更新クエリ
                string strSql = $@"UPDATE [{tableName}] 
                        SET [dt0_zei_ritu] = -1, 
                            [dt1_zei_ritu] = -1, 
                            [dt0_zei_flg] = -1, 
                            [dt1_zei_flg] = -1, 
                            [dt0_jigyou] = -1, 
                            [dt1_jigyou] = -1, 
                            [houhou] = -1";
                ExecuteQuery(strSql);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"エラー: UpdateSearchData({tableName}) - {ex.Message}");
                throw;
            }
        }

        #endregion

        #region Private Methods - MLJisyo Table

        /// <summary>
        /// ＞MLJisyoテーブル更新処理
        /// </summary>
        private int _DBUpdateBK13_MLJisyo()
        {
            // MLJisyo reuses the Siwake helper, so it receives the same six BYTE and SHORT columns
            // with DEFAULT 0 and the same dt1_jigyou check.
            return UpdateSiwakeTable("MLJisyo", "dt1_jigyou");
        }

        #endregion

        #region Private Methods - MLMeisai Table

        /// <summary>
        /// ＞MLMeisaiテーブル更新処理
        /// </summary>
        private int _DBUpdateBK13_MLMeisai()
        {
            // nRet is never reassigned; success returns ERR_OK and any exception from the helpers
            // returns 1.
            int nRet = ERR_OK;

            try
            {
                //+------------------------------------------------------------------
                //< ＞クラウド対応
                //+------------------------------------------------------------------

                DbConnection connection = GetConnection();

                // フィールドの存在チェック
                if (FieldExists("MLMeisai", "OrgOwnerId"))
                {
                    // OrgOwnerId is added last of the seven columns below, so finding it means the
                    // step already ran to the end.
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
                Console.WriteLine($"エラー: _DBUpdateBK13_MLMeisai - {ex.Message}");
                Console.WriteLine("詳細: " + ex.StackTrace);
                return 1;
            }
        }

        /// <summary>
        /// ＞MLMeisai - CreateFieldInMLMeisai
        /// </summary>
        private void CreateFieldInMLMeisai(DbConnection connection)
        {
            //追加フィールド
            var addFields = new[]
            {
                new { ColumnName = "dt0_zei_ritu", ColumnType = "BYTE", DefaultValue = "0" },
                new { ColumnName = "dt1_zei_ritu", ColumnType = "BYTE", DefaultValue = "0" },
                new { ColumnName = "dt0_zei_flg", ColumnType = "BYTE", DefaultValue = "0" },
                new { ColumnName = "dt1_zei_flg", ColumnType = "BYTE", DefaultValue = "0" },
                new { ColumnName = "dt0_jigyou", ColumnType = "SHORT", DefaultValue = "0" },
                new { ColumnName = "dt1_jigyou", ColumnType = "SHORT", DefaultValue = "0" },
                new { ColumnName = "OrgOwnerId", ColumnType = "TEXT(40)", DefaultValue = "''" }
            };

            // The six numeric columns are added first and OrgOwnerId last, one statement each; the
            // first failure stops the rest.
            try
            {
                foreach (var field in addFields)
                {
                    // DefaultValue is written into the SQL as given: 0 for the numeric columns and
                    // an empty SQL string literal for OrgOwnerId.
                    var sqlString = $"ALTER TABLE [MLMeisai] ADD COLUMN [{field.ColumnName}] {field.ColumnType} DEFAULT {field.DefaultValue}";
                    ExecuteQuery(sqlString);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"エラー: CreateFieldInMLMeisai - {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// ＞MLMeisai - UpdateMLMeisaiData
        /// </summary>
        private void UpdateMLMeisaiData(DbConnection connection)
        {
            // The six numeric columns get 0 and OrgOwnerId gets the placeholder string, in every
            // row, since there is no WHERE clause.
            try
            {
                string dummyGUID = "0x00000000000000000000000000000000";

                //更新クエリ
                string strSql = $@"UPDATE [MLMeisai] 
                        SET [dt0_zei_ritu] = 0, 
                            [dt1_zei_ritu] = 0, 
                            [dt0_zei_flg] = 0, 
                            [dt1_zei_flg] = 0, 
                            [dt0_jigyou] = 0, 
                            [dt1_jigyou] = 0, 
                            [OrgOwnerId] = '" + dummyGUID + @"'";
                ExecuteQuery(strSql);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"エラー: UpdateMLMeisaiData - {ex.Message}");
                throw;
            }
        }

        #endregion

        #region Private Methods - BOOKKEEP Table

        /// <summary>
        /// ＞BOOKKEEPテーブル更新処理
        /// </summary>
        private int _DBUpdateBK13_BOOKKEEP()
        {
            // nRet is never reassigned; success returns ERR_OK and any exception from the helpers
            // returns 1.
            int nRet = ERR_OK;

            try
            {
                //+------------------------------------------------------------------
                //< ＞クラウド対応
                //+------------------------------------------------------------------

                var connection = GetConnection();

                // フィールドの存在チェック
                if (FieldExists("BOOKKEEP", "ShohyoNoPoo"))
                {
                    // ShohyoNoPoo is the last column that CreateFieldInBOOKKEEP adds, so finding
                    // it means this step already ran.
                    return ERR_OK; // フィールドが既に存在する場合は処理をスキップ
                }

                //＞テーブル追加
                CreateFieldInBOOKKEEP(connection);

                //＞データ更新処理
                UpdateBOOKKEEPData(connection);

                return nRet;
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: _DBUpdateBK13_BOOKKEEP - " + ex.Message);
                Console.WriteLine("詳細: " + ex.StackTrace);
                return 1;
            }
        }

        /// <summary>
        /// ＞BOOKKEEP - CreateFieldInBOOKKEEP
        /// </summary>
        private void CreateFieldInBOOKKEEP(DbConnection connection)
        {
            //追加フィールド
            var addFields = new[]
            {
                new { ColumnName = "dt0_jigyou", ColumnType = "SHORT", DefaultValue = "0" },
                new { ColumnName = "dt1_jigyou", ColumnType = "SHORT", DefaultValue = "0" },
                new { ColumnName = "ShohyoCount", ColumnType = "SHORT", DefaultValue = "0" },
                new { ColumnName = "ShohyoNoPoo", ColumnType = "MEMO", DefaultValue = "''" }
            };

            // The three SHORT columns get DEFAULT 0 and the MEMO column ShohyoNoPoo gets DEFAULT
            // ''; they are added in array order, and the first failure stops the rest.
            try
            {
                foreach (var field in addFields)
                {
                    var sqlString = $"ALTER TABLE [BOOKKEEP] ADD COLUMN [{field.ColumnName}] {field.ColumnType} DEFAULT {field.DefaultValue}";
                    ExecuteQuery(sqlString);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"エラー: CreateFieldInBOOKKEEP - {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// ＞_BOOKKEEPテーブル- UpdateBOOKKEEPData
        /// </summary>
        private void UpdateBOOKKEEPData(DbConnection connection)
        {
            // Only the three SHORT columns are set to 0 in every row; ShohyoNoPoo is left as ALTER
            // TABLE created it.
            try
            {
                //更新クエリを実行
                string strSql = @"UPDATE [BOOKKEEP] 
                        SET [dt0_jigyou] = 0, 
                            [dt1_jigyou] = 0, 
                            [ShohyoCount] = 0";
                ExecuteQuery(strSql);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"エラー: UpdateBOOKKEEPData - {ex.Message}");
                // Rethrown so that _DBUpdateBK13_BOOKKEEP logs the stack trace and returns 1,
                // after which UpdateDatabase rolls back.
                throw;
            }
        }

        #endregion
    }
}
