/*
 * Checks the database updater on a fresh SQLite file for each test. MakeDatabase creates the
 * tables the update steps touch, at a chosen version. Update runs the connect, update and
 * disconnect sequence in a separate AppDomain. Value, Columns and Version then read the result
 * back, each through its own connection. The tests cover the chain from 15.00 to BK13, a file
 * already at the newest version, and two failures that must leave the file at the last completed
 * step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evnevo.Nbk.DbUpdate;
using Mono.Data.Sqlite;
using Xunit;

namespace Evnevo.Tests.NbkDbUpdate
{
    // The data file is an SQLite database reached through the JetSqlite stand-in named in the tests' App.config.
    public class DbUpdateTests : IDisposable
    {
        /// <summary>
        /// Versions are stored as major*65536 + minor (see Version). So 0x00110000 is 17.00, the
        /// row the 16.50 step writes, and 0x00120000 is 18.00.
        /// </summary>
        const long V1650 = 0x00110000, BK13 = 0x00120000;
        const string DummyId = "0x00000000000000000000000000000000";

        /// <summary>
        /// xunit builds a new instance per test, so this GUID-named directory keeps each test's
        /// file apart; Dispose removes it.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "nbkdbupdate-" + Guid.NewGuid().ToString("N"));
        readonly string path;

        // Enlist=N: the test thread may carry an ambient System.Transactions transaction that another test left.
        string Sqlite => "Data Source=" + path + ";Enlist=N";

        public DbUpdateTests()
        {
            Directory.CreateDirectory(dir);
            path = Path.Combine(dir, "DATA.NB13");
        }

        public void Dispose() => Directory.Delete(dir, true);

        // The tables with the columns the steps change, at version major.minor, with one row where a step updates rows.
        void MakeDatabase(int major, int minor, params string[] leaveOut)
        {
            // The column types use names such as SHORT, LONG and TEXT(n), which SQLite accepts as
            // declared. Card gets id plus tate0_name to tate44_name and yoko0_name to yoko7_name,
            // 54 columns in all.
            var tables = new Dictionary<string, string>
            {
                ["Version"] = "MajorVersion SHORT, MinorVersion SHORT",
                ["Siwake"] = "id LONG, tekiyo0_tekiyou TEXT(30), tekiyo1_tekiyou TEXT(30)",
                ["Jirei"] = "id LONG, tekiyo0_tekiyou TEXT(30), tekiyo1_tekiyou TEXT(30)",
                ["JireiList"] = "ikey TEXT(8)",
                ["ToriTeki"] = "bun TEXT(30), ikey TEXT(8)",
                ["HoTeki"] = "bun TEXT(30), ikey TEXT(8)",
                ["Okimari"] = "id LONG, tekiyou0_tekiyou TEXT(30), tekiyou1_tekiyou TEXT(30)",
                ["KanKamoku"] = "RyakuName TEXT(10), ikey TEXT(8)",
                ["HoKamoku"] = "SeiName TEXT(20), RyakuName TEXT(10), ikey TEXT(8)",
                ["Bumon"] = "SeiName TEXT(20), RyakuName TEXT(10), ikey TEXT(8)",
                ["AokamoE"] = "ikey TEXT(8)", ["AokamoF"] = "ikey TEXT(8)", ["AokamoN"] = "ikey TEXT(8)",
                ["SiroKamoE"] = "ikey TEXT(8)", ["SiroKamoF"] = "ikey TEXT(8)", ["SiroKamoN"] = "ikey TEXT(8)",
                ["KesKamoku"] = "ikey TEXT(8)",
                ["MLJisyo"] = "id LONG, tekiyo0_tekiyou TEXT(30), tekiyo1_tekiyou TEXT(30)",
                ["MLMeisai"] = "id LONG, tekiyo0_tekiyou TEXT(30), tekiyo1_tekiyou TEXT(30)",
                ["SearchKani"] = "id LONG, tekiyou TEXT(30)",
                ["SearchMoto"] = "id LONG, tekiyou TEXT(30)",
                ["SearchSui"] = "id LONG, tekiyou TEXT(30)",
                ["NewLog"] = "LGDT_KmkCode TEXT(10)",
                ["Card"] = "id LONG" + string.Concat(Enumerable.Range(0, 45).Select(i => $", tate{i}_name TEXT(20)"))
                                      + string.Concat(Enumerable.Range(0, 8).Select(i => $", yoko{i}_name TEXT(20)")),
                ["MLBook"] = "id LONG", ["MLLink"] = "id LONG", ["MLRireki"] = "id LONG", ["BOOKKEEP"] = "id LONG",
            };
            using (var conn = new SqliteConnection(Sqlite))
            {
                conn.Open();
                // Tables named in leaveOut are not created. Version must not be among them, since
                // its row is inserted unconditionally below.
                foreach (var t in tables.Where(t => !leaveOut.Contains(t.Key)))
                {
                    Exec(conn, $"CREATE TABLE [{t.Key}] ({t.Value})");
                    // Only tables whose columns start with "id " get a row (id 1), so the update
                    // steps have rows to fill; tables such as ToriTeki stay empty.
                    if (t.Value.StartsWith("id "))
                        Exec(conn, $"INSERT INTO [{t.Key}] (id) VALUES (1)");
                }
                // A single version row: for example (15, 0), which Version() reads back as
                // 15*65536 = 983040.
                Exec(conn, $"INSERT INTO Version VALUES ({major}, {minor})");
            }
        }

        static void Exec(SqliteConnection conn, string sql)
        {
            using (var cmd = new SqliteCommand(sql, conn))
                cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Opens a fresh connection per query and returns the first column of the first row. The
        /// tests also pass INSERT statements through it and ignore the result.
        /// </summary>
        object Value(string sql)
        {
            using (var conn = new SqliteConnection(Sqlite))
            using (var cmd = new SqliteCommand(sql, conn))
            {
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        List<string> Columns(string table)
        {
            using (var conn = new SqliteConnection(Sqlite))
            using (var cmd = new SqliteCommand($"PRAGMA table_info([{table}])", conn))
            {
                conn.Open();
                var names = new List<string>();
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                        names.Add(reader.GetString(1));
                return names;
            }
        }

        /// <summary>
        /// For example, 18 and 0 give 18*65536 = 0x00120000, the BK13 constant.
        /// </summary>
        long Version() => Convert.ToInt64(Value("SELECT MajorVersion FROM Version")) * 65536 + Convert.ToInt64(Value("SELECT MinorVersion FROM Version"));

        // Program.Main's steps (connect, update, disconnect), run in an AppDomain of its own that reads the tests'
        // App.config: in the shared test domain Mono hands ConfigurationManager over to System.Web's configuration
        // once any test has used HttpUtility, and the connection string would no longer be found.
        public sealed class Runner : MarshalByRefObject
        {
            /// <summary>
            /// Runs inside the child domain. Because Runner is a MarshalByRefObject, the caller
            /// holds a proxy, and only the path and the returned int cross the boundary. The tests
            /// expect 0 on success and 1 when a step fails.
            /// </summary>
            public int Update(string path)
            {
                var manager = new AccessDatabaseManager(path, "YOUR_DB_PASSWORD");
                manager.Connect();
                try
                {
                    return new DbUpdater(manager).UpdateDatabase();
                }
                finally
                {
                    // Disconnect runs whether UpdateDatabase returns or throws.
                    manager.Disconnect();
                }
            }
        }

        int Update()
        {
            // The child domain uses the test's base directory and configuration file, so it loads
            // the same assemblies and reads the tests' App.config on its own.
            var setup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile,
            };
            AppDomain domain = AppDomain.CreateDomain("NbkDbUpdate", null, setup);
            try
            {
                var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
                return runner.Update(path);
            }
            finally
            {
                // Unloading in finally drops the domain even when the update throws.
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void ChainUpgradesFrom1500ToBK13()
        {
            MakeDatabase(15, 0);

            Assert.Equal(0, Update());

            Assert.Equal(BK13, Version());
            // The version is rewritten in place: the table still holds one row after three steps.
            Assert.Equal(1L, Value("SELECT COUNT(*) FROM Version"));
            // 16.00: SSHT with its key.
            Assert.Contains("SSHT_SeqNoInTrans", Columns("SSHT"));
            // 16.50: the cloud ids, set to the dummy id on the rows there; LoginId has no default.
            Assert.Equal(DummyId, Value("SELECT OrgOwnerId FROM MLBook"));
            Assert.Equal(DummyId, Value("SELECT RefDataId FROM MLLink"));
            Assert.Equal(DummyId, Value("SELECT Current_RefDataId FROM MLRireki"));
            Assert.Equal(DBNull.Value, Value("SELECT LoginId FROM MLRireki"));
            // BK13: tax columns 0 on the journal tables, -1 on the search tables, the dummy owner on MLMeisai.
            foreach (var table in new[] { "Siwake", "Jirei", "Okimari", "MLJisyo", "MLMeisai" })
                Assert.Equal(0L, Value($"SELECT dt0_zei_ritu + dt1_zei_ritu + dt0_zei_flg + dt1_zei_flg + dt0_jigyou + dt1_jigyou FROM [{table}]"));
            // Seven columns, each at -1, add up to the -7 expected below.
            foreach (var table in new[] { "SearchKani", "SearchMoto", "SearchSui" })
                Assert.Equal(-7L, Value($"SELECT dt0_zei_ritu + dt1_zei_ritu + dt0_zei_flg + dt1_zei_flg + dt0_jigyou + dt1_jigyou + houhou FROM [{table}]"));
            Assert.Equal(DummyId, Value("SELECT OrgOwnerId FROM MLMeisai"));
            Assert.Equal(DummyId, Value("SELECT RefDataId FROM MLMeisai"));
            Assert.Equal("", Value("SELECT ShohyoNoPoo FROM BOOKKEEP"));
            Assert.Equal(0L, Value("SELECT ShohyoCount FROM BOOKKEEP"));
            // The added columns keep their defaults for new rows.
            Value("INSERT INTO SearchKani (id) VALUES (2)");
            Value("INSERT INTO MLBook (id) VALUES (2)");
            Value("INSERT INTO ToriTeki (bun) VALUES ('x')");
            // The INSERTs above left the new columns out, so these are the column defaults: -1 for
            // houhou, an empty string for RefDataId and 0 for dt1_jigyou.
            Assert.Equal(-1L, Value("SELECT houhou FROM SearchKani WHERE id = 2"));
            Assert.Equal("", Value("SELECT RefDataId FROM MLBook WHERE id = 2"));
            Assert.Equal(0L, Value("SELECT dt1_jigyou FROM ToriTeki"));
        }

        [Fact]
        public void NewestVersionIsLeftAlone()
        {
            // 18.00 equals BK13, so no step applies.
            MakeDatabase(18, 0);

            Assert.Equal(0, Update());

            Assert.Equal(BK13, Version());
            // SSHT is the table the 16.00 step adds, and its absence shows that no step ran.
            Assert.Equal(0L, Value("SELECT COUNT(*) FROM sqlite_master WHERE name = 'SSHT'"));
            Assert.DoesNotContain("dt0_zei_ritu", Columns("Siwake"));
            Assert.DoesNotContain("RefDataId", Columns("MLBook"));
        }

        [Fact]
        public void MissingTableFailsTheStepAndRollsItBack()
        {
            // 16.00 and 16.50 go through; BK13 fails at its last table, after it has changed the others.
            MakeDatabase(15, 0, "BOOKKEEP");

            // A return of 1 signals that a step failed.
            Assert.Equal(1, Update());

            // The version stays at 17.00 because 16.00 and 16.50 were committed. BK13's changes to
            // Siwake, SearchKani and MLMeisai were undone together with the failed step.
            Assert.Equal(V1650, Version());
            Assert.Contains("OrgOwnerId", Columns("MLBook"));
            Assert.DoesNotContain("dt0_zei_ritu", Columns("Siwake"));
            Assert.DoesNotContain("houhou", Columns("SearchKani"));
            Assert.DoesNotContain("OrgOwnerId", Columns("MLMeisai"));
        }

        [Fact]
        public void FailedVersionWriteRollsTheStepBack()
        {
            MakeDatabase(15, 0);
            using (var conn = new SqliteConnection(Sqlite))
            {
                // The trigger is made on this connection, which closes before Update opens the
                // file. It refuses only the row with MajorVersion 17, so the 16.00 step's own
                // version write still succeeds.
                conn.Open();
                // 16.50's version row (17.00) cannot be written.
                Exec(conn, "CREATE TRIGGER NoV1650 BEFORE INSERT ON Version WHEN NEW.MajorVersion = 17 BEGIN SELECT RAISE(ABORT, 'refused'); END");
            }

            Assert.Equal(1, Update());

            // 0x00100000 is 16*65536, the version the 16.00 step leaves. The MLBook column added
            // by 16.50 is gone along with that step's failed version write.
            Assert.Equal(0x00100000L, Version());
            Assert.DoesNotContain("OrgOwnerId", Columns("MLBook"));
        }

        [Fact]
        public void ProgramWithoutArgumentsPrintsTheUsage()
        {
            var output = new StringWriter();
            var stdout = Console.Out;
            Console.SetOut(output);
            try
            {
                // Main is called with an empty argument array. Console.Out is swapped for the call
                // and restored in finally, so later output reaches the console again.
                typeof(DbUpdater).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Console.SetOut(stdout);
            }
            Assert.StartsWith("使用方法: Evnevo.Nbk.DbUpdate.exe <簿記データファイルパス>", output.ToString());
            // Without a path, the program prints the usage and stops before it tries to connect.
            Assert.DoesNotContain("DB に接続", output.ToString());
        }
    }
}
