/*
 * Version 15.00 step, chosen by DbUpdater for versions from 0x000E0000 up to below 0x000F0000.
 * UpdateDatabase prints a start message and returns 0 without writing the Version table. The rest
 * of the class is ten per-table routines, for Siwake, Jirei, KanKamoku, HoKamoku, Bumon, HoTeki,
 * Okimari, ToriTeki, MLMeisai and BOOKKEEP. Each is built from the same three parts: a guard that
 * returns early when the table's last new column already exists, a loop that adds the columns with
 * one ALTER TABLE each, and an UPDATE that sets the new numeric columns to 0 on every row. All
 * statements go through the base ExecuteQuery and FieldExists helpers, which pass along
 * _currentTrans.
 */
using System;
using System.Data.OleDb;

namespace Evnevo.Nbk.DbUpdate
{
    public class DBUpdateBKF00 : DbUpdateBase
    {
        public DBUpdateBKF00(AccessDatabaseManager databaseManager) : base(databaseManager)
        {
        }

        /// <summary>
        /// Returns 0 for success or 1 after logging, the codes DbUpdater checks; any non-zero value
        /// stops its loop at once.
        /// </summary>
        public override int UpdateDatabase()
        {
            try
            {
                // 15.00 への更新処理
                Console.WriteLine("バージョン 15.00 への更新を開始します...");
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("バージョン 15.00 の更新エラー: " + ex.Message);
                Console.WriteLine("詳細: " + ex.StackTrace);
                return 1;
            }
        }

        // Siwake テーブルの更新
        private int DBUpdateBKF00_Siwake()
        {
            try
            {
                // dummy_txt2 is the last column CreateFieldInSiwake adds, so finding it means the
                // add loop ran to its end; the routine then returns 0 without altering or
                // rewriting Siwake, and a second run changes nothing.
                if (FieldExists("Siwake", "dummy_txt2"))
                    return 0; // 既に存在する

                // The columns must exist before the UPDATE names them, so the add step runs first;
                // an exception from either step is caught below and becomes a return value of 1.
                CreateFieldInSiwake();
                UpdateSiwakeInitialData();
                return 0;
            }
            catch (Exception ex)
            {
                // The routine's name in the message tells which table failed; the 1 returned is
                // the same failure code used by every routine in this class.
                Console.WriteLine("エラー: DBUpdateBKF00_Siwake - " + ex.Message);
                return 1;
            }
        }

        private void CreateFieldInSiwake()
        {
            // Each entry pairs a column name with an Access SQL type: BYTE, SHORT, LONG and DOUBLE
            // for numbers, TEXT(n) for strings of up to n characters. The guard above looks for
            // the last entry, so a column appended here moves the done marker too.
            var columns = new[]
            {
                new { Name = "dt0_exemption", Type = "BYTE" },
                new { Name = "dt1_exemption", Type = "BYTE" },
                new { Name = "tekiyo0_tekiyou_ex", Type = "TEXT(40)" },
                new { Name = "tekiyo1_tekiyou_ex", Type = "TEXT(40)" },
                new { Name = "dummy_n1", Type = "SHORT" },
                new { Name = "dummy_n2", Type = "SHORT" },
                new { Name = "dummy_l1", Type = "LONG" },
                new { Name = "dummy_l2", Type = "LONG" },
                new { Name = "dummy_d1", Type = "DOUBLE" },
                new { Name = "dummy_d2", Type = "DOUBLE" },
                new { Name = "dummy_d3", Type = "DOUBLE" },
                new { Name = "dummy_d4", Type = "DOUBLE" },
                new { Name = "dummy_txt1", Type = "TEXT(128)" },
                new { Name = "dummy_txt2", Type = "TEXT(128)" }
            };

            foreach (var col in columns)
            {
                // The name and type come only from the fixed array above; brackets make the name
                // read as an identifier, and each statement adds exactly one column.
                string sql = $"ALTER TABLE [Siwake] ADD COLUMN [{col.Name}] {col.Type}";
                ExecuteQuery(sql);
            }
        }

        private void UpdateSiwakeInitialData()
        {
            // No WHERE clause, so every existing row gets 0 in the ten numeric columns just added;
            // the four TEXT columns (tekiyo0_tekiyou_ex, tekiyo1_tekiyou_ex, dummy_txt1,
            // dummy_txt2) are not set here.
            string sql = @"UPDATE [Siwake] 
                   SET [dt0_exemption] = 0, 
                       [dt1_exemption] = 0, 
                       [dummy_n1] = 0, 
                       [dummy_n2] = 0, 
                       [dummy_l1] = 0, 
                       [dummy_l2] = 0, 
                       [dummy_d1] = 0, 
                       [dummy_d2] = 0, 
                       [dummy_d3] = 0, 
                       [dummy_d4] = 0";
            ExecuteQuery(sql);
        }

        // Jirei テーブルの更新
        private int DBUpdateBKF00_Jirei()
        {
            try
            {
                // tekiyo1_tekiyou_ex is the last of the four columns CreateFieldInJirei adds, so
                // its presence marks the table as already updated.
                if (FieldExists("Jirei", "tekiyo1_tekiyou_ex"))
                    return 0;

                CreateFieldInJirei();
                UpdateJireiInitialData();
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: DBUpdateBKF00_Jirei - " + ex.Message);
                return 1;
            }
        }

        private void CreateFieldInJirei()
        {
            // The same four columns, with the same types, as the first four added to Siwake;
            // Okimari gets this identical list.
            var columns = new[]
            {
                new { Name = "dt0_exemption", Type = "BYTE" },
                new { Name = "dt1_exemption", Type = "BYTE" },
                new { Name = "tekiyo0_tekiyou_ex", Type = "TEXT(40)" },
                new { Name = "tekiyo1_tekiyou_ex", Type = "TEXT(40)" }
            };

            foreach (var col in columns)
            {
                string sql = $"ALTER TABLE [Jirei] ADD COLUMN [{col.Name}] {col.Type}";
                ExecuteQuery(sql);
            }
        }

        private void UpdateJireiInitialData()
        {
            // Only the two BYTE columns are zeroed on every row; the two TEXT(40) columns are left
            // as the ALTER created them.
            string sql = @"UPDATE [Jirei] 
                   SET [dt0_exemption] = 0, 
                       [dt1_exemption] = 0";
            ExecuteQuery(sql);
        }

        // KanKamoku テーブルの更新
        private int DBUpdateBKF00_KanKamoku()
        {
            try
            {
                // dummy_memo2 is the last of the seven columns added below, so it serves as the
                // done marker; HoKamoku and Bumon use the same marker for the same list.
                if (FieldExists("KanKamoku", "dummy_memo2"))
                    return 0;

                CreateFieldInKanKamoku();
                UpdateKanKamokuInitialData();
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: DBUpdateBKF00_KanKamoku - " + ex.Message);
                return 1;
            }
        }

        private void CreateFieldInKanKamoku()
        {
            // Five SHORT flags and two TEXT(50) memos; HoKamoku and Bumon get an identical list,
            // so the three tables end up with matching extra columns.
            var columns = new[]
            {
                new { Name = "dummy_flg1", Type = "SHORT" },
                new { Name = "dummy_flg2", Type = "SHORT" },
                new { Name = "dummy_flg3", Type = "SHORT" },
                new { Name = "dummy_flg4", Type = "SHORT" },
                new { Name = "dummy_flg5", Type = "SHORT" },
                new { Name = "dummy_memo1", Type = "TEXT(50)" },
                new { Name = "dummy_memo2", Type = "TEXT(50)" }
            };

            foreach (var col in columns)
            {
                string sql = $"ALTER TABLE [KanKamoku] ADD COLUMN [{col.Name}] {col.Type}";
                ExecuteQuery(sql);
            }
        }

        private void UpdateKanKamokuInitialData()
        {
            // Zeroes the five SHORT flags on every row; the two memo columns are not set.
            string sql = @"UPDATE [KanKamoku] 
                   SET [dummy_flg1] = 0, 
                       [dummy_flg2] = 0, 
                       [dummy_flg3] = 0, 
                       [dummy_flg4] = 0, 
                       [dummy_flg5] = 0";
            ExecuteQuery(sql);
        }

        // HoKamoku テーブルの更新
        private int DBUpdateBKF00_HoKamoku()
        {
            try
            {
                // dummy_memo2 closes the seven-column list below, so its presence means HoKamoku
                // was already updated.
                if (FieldExists("HoKamoku", "dummy_memo2"))
                    return 0;

                CreateFieldInHoKamoku();
                UpdateHoKamokuInitialData();
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: DBUpdateBKF00_HoKamoku - " + ex.Message);
                return 1;
            }
        }

        private void CreateFieldInHoKamoku()
        {
            // Same seven columns and types as KanKamoku and Bumon.
            var columns = new[]
            {
                new { Name = "dummy_flg1", Type = "SHORT" },
                new { Name = "dummy_flg2", Type = "SHORT" },
                new { Name = "dummy_flg3", Type = "SHORT" },
                new { Name = "dummy_flg4", Type = "SHORT" },
                new { Name = "dummy_flg5", Type = "SHORT" },
                new { Name = "dummy_memo1", Type = "TEXT(50)" },
                new { Name = "dummy_memo2", Type = "TEXT(50)" }
            };

            foreach (var col in columns)
            {
                string sql = $"ALTER TABLE [HoKamoku] ADD COLUMN [{col.Name}] {col.Type}";
                ExecuteQuery(sql);
            }
        }

        private void UpdateHoKamokuInitialData()
        {
            // Zeroes the five flag columns on every row; the memo columns are not set.
            string sql = @"UPDATE [HoKamoku] 
                   SET [dummy_flg1] = 0, 
                       [dummy_flg2] = 0, 
                       [dummy_flg3] = 0, 
                       [dummy_flg4] = 0, 
                       [dummy_flg5] = 0";
            ExecuteQuery(sql);
        }

        // Bumon テーブルの更新
        private int DBUpdateBKF00_Bumon()
        {
            try
            {
                // dummy_memo2 is the last column in the list below and marks Bumon as already
                // updated.
                if (FieldExists("Bumon", "dummy_memo2"))
                    return 0;

                CreateFieldInBumon();
                UpdateBumonInitialData();
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: DBUpdateBKF00_Bumon - " + ex.Message);
                return 1;
            }
        }

        private void CreateFieldInBumon()
        {
            // Same seven columns and types as KanKamoku and HoKamoku.
            var columns = new[]
            {
                new { Name = "dummy_flg1", Type = "SHORT" },
                new { Name = "dummy_flg2", Type = "SHORT" },
                new { Name = "dummy_flg3", Type = "SHORT" },
                new { Name = "dummy_flg4", Type = "SHORT" },
                new { Name = "dummy_flg5", Type = "SHORT" },
                new { Name = "dummy_memo1", Type = "TEXT(50)" },
                new { Name = "dummy_memo2", Type = "TEXT(50)" }
            };

            foreach (var col in columns)
            {
                string sql = $"ALTER TABLE [Bumon] ADD COLUMN [{col.Name}] {col.Type}";
                ExecuteQuery(sql);
            }
        }

        private void UpdateBumonInitialData()
        {
            // Zeroes the five flag columns on every row; the memo columns are not set.
            string sql = @"UPDATE [Bumon] 
                   SET [dummy_flg1] = 0, 
                       [dummy_flg2] = 0, 
                       [dummy_flg3] = 0, 
                       [dummy_flg4] = 0, 
                       [dummy_flg5] = 0";
            ExecuteQuery(sql);
        }

        // HoTeki テーブルの更新
        private int DBUpdateBKF00_Hoteki()
        {
            try
            {
                // The guard uses dummy_flg2, the last of the three columns added below; the table
                // name is spelled HoTeki in the SQL.
                if (FieldExists("HoTeki", "dummy_flg2"))
                    return 0;

                CreateFieldInHoteki();
                UpdateHotekiInitialData();
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: DBUpdateBKF00_Hoteki - " + ex.Message);
                return 1;
            }
        }

        private void CreateFieldInHoteki()
        {
            // One TEXT(40) column, bun_ex, plus two SHORT flags; ToriTeki also gets a bun_ex
            // column.
            var columns = new[]
            {
                new { Name = "bun_ex", Type = "TEXT(40)" },
                new { Name = "dummy_flg1", Type = "SHORT" },
                new { Name = "dummy_flg2", Type = "SHORT" }
            };

            foreach (var col in columns)
            {
                string sql = $"ALTER TABLE [HoTeki] ADD COLUMN [{col.Name}] {col.Type}";
                ExecuteQuery(sql);
            }
        }

        private void UpdateHotekiInitialData()
        {
            // Zeroes both flags on every row; bun_ex is not set.
            string sql = @"UPDATE [HoTeki] 
                   SET [dummy_flg1] = 0, 
                       [dummy_flg2] = 0";
            ExecuteQuery(sql);
        }

        // Okimari テーブルの更新
        private int DBUpdateBKF00_Okimari()
        {
            try
            {
                // tekiyo1_tekiyou_ex is the last of the four columns added below and marks Okimari
                // as already updated.
                if (FieldExists("Okimari", "tekiyo1_tekiyou_ex"))
                    return 0;

                CreateFieldInOkimari();
                UpdateOkimariInitialData();
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: DBUpdateBKF00_Okimari - " + ex.Message);
                return 1;
            }
        }

        private void CreateFieldInOkimari()
        {
            // Same four columns and types as Jirei and the first four added to Siwake.
            var columns = new[]
            {
                new { Name = "dt0_exemption", Type = "BYTE" },
                new { Name = "dt1_exemption", Type = "BYTE" },
                new { Name = "tekiyo0_tekiyou_ex", Type = "TEXT(40)" },
                new { Name = "tekiyo1_tekiyou_ex", Type = "TEXT(40)" }
            };

            foreach (var col in columns)
            {
                string sql = $"ALTER TABLE [Okimari] ADD COLUMN [{col.Name}] {col.Type}";
                ExecuteQuery(sql);
            }
        }

        private void UpdateOkimariInitialData()
        {
            // Zeroes the two BYTE columns on every row; the TEXT columns are not set.
            string sql = @"UPDATE [Okimari] 
                   SET [dt0_exemption] = 0, 
                       [dt1_exemption] = 0";
            ExecuteQuery(sql);
        }

        // ToriTeki テーブルの更新
        private int DBUpdateBKF00_Toriteki()
        {
            try
            {
                // bun_ex is the last of the three columns added below, so it is the done marker
                // for ToriTeki.
                if (FieldExists("ToriTeki", "bun_ex"))
                    return 0;

                CreateFieldInToriteki();
                UpdateToritekiInitialData();
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: DBUpdateBKF00_Toriteki - " + ex.Message);
                return 1;
            }
        }

        private void CreateFieldInToriteki()
        {
            // Two BYTE exemption columns followed by bun_ex; bun_ex must stay last for the guard
            // above to mean the whole list was added.
            var columns = new[]
            {
                new { Name = "dt0_exemption", Type = "BYTE" },
                new { Name = "dt1_exemption", Type = "BYTE" },
                new { Name = "bun_ex", Type = "TEXT(40)" }
            };

            foreach (var col in columns)
            {
                string sql = $"ALTER TABLE [ToriTeki] ADD COLUMN [{col.Name}] {col.Type}";
                ExecuteQuery(sql);
            }
        }

        private void UpdateToritekiInitialData()
        {
            // Zeroes the two BYTE columns on every row; bun_ex is not set.
            string sql = @"UPDATE [ToriTeki] 
                   SET [dt0_exemption] = 0, 
                       [dt1_exemption] = 0";
            ExecuteQuery(sql);
        }

        // MLMeisai テーブルの更新
        private int DBUpdateBKF00_MLMeisai()
        {
            try
            {
                // dummy_memo2 is the last of the four columns added below and marks MLMeisai as
                // already updated.
                if (FieldExists("MLMeisai", "dummy_memo2"))
                    return 0;

                CreateFieldInMLMeisai();
                UpdateMLMeisaiInitialData();
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: DBUpdateBKF00_MLMeisai - " + ex.Message);
                return 1;
            }
        }

        private void CreateFieldInMLMeisai()
        {
            // Unlike Siwake, the dummy_n columns here are BYTE rather than SHORT, and the memo
            // columns are TEXT(40) rather than TEXT(50) as in KanKamoku.
            var columns = new[]
            {
                new { Name = "dummy_n1", Type = "BYTE" },
                new { Name = "dummy_n2", Type = "BYTE" },
                new { Name = "dummy_memo1", Type = "TEXT(40)" },
                new { Name = "dummy_memo2", Type = "TEXT(40)" }
            };

            foreach (var col in columns)
            {
                string sql = $"ALTER TABLE [MLMeisai] ADD COLUMN [{col.Name}] {col.Type}";
                ExecuteQuery(sql);
            }
        }

        private void UpdateMLMeisaiInitialData()
        {
            // Zeroes the two BYTE columns on every row; the memo columns are not set.
            string sql = @"UPDATE [MLMeisai] 
                   SET [dummy_n1] = 0, 
                       [dummy_n2] = 0";
            ExecuteQuery(sql);
        }

        // BOOKKEEP テーブルの更新
        private int DBUpdateBKF00_BOOKKEEP()
        {
            try
            {
                // dt1_exemption is the second and last column added below, so finding it means
                // both columns exist.
                if (FieldExists("BOOKKEEP", "dt1_exemption"))
                    return 0;

                CreateFieldInBOOKKEEP();
                UpdateBOOKKEEPInitialData();
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("エラー: DBUpdateBKF00_BOOKKEEP - " + ex.Message);
                return 1;
            }
        }

        private void CreateFieldInBOOKKEEP()
        {
            // The smallest list: only the two BYTE exemption columns.
            var columns = new[]
            {
                new { Name = "dt0_exemption", Type = "BYTE" },
                new { Name = "dt1_exemption", Type = "BYTE" }
            };

            foreach (var col in columns)
            {
                string sql = $"ALTER TABLE [BOOKKEEP] ADD COLUMN [{col.Name}] {col.Type}";
                ExecuteQuery(sql);
            }
        }

        private void UpdateBOOKKEEPInitialData()
        {
            // Both new columns are set to 0 on every row, which leaves no NULLs in them for
            // existing records.
            string sql = @"UPDATE [BOOKKEEP] 
                   SET [dt0_exemption] = 0, 
                       [dt1_exemption] = 0";
            ExecuteQuery(sql);
        }
    }
}
