/*
 * Wraps one shared connection to an Access-style database file and uses it to read table schemas,
 * add or retype columns, run statements and test whether tables or fields exist. The constructor
 * only builds a Jet OLE DB connection string, and nothing touches the file until Connect opens the
 * shared connection. The command and schema methods depend on that connection, so Connect must
 * come first. SyncTableColumns ties the pieces together: it reads the current column types,
 * compares each required column through ToRuntimeTypeName, and issues ADD COLUMN or ALTER COLUMN
 * statements one at a time. Most failures are written to the console and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

namespace Evnevo.Nbk.DbUpdate
{
    public class  AccessDatabaseManager
    {
        /// <summary>
        /// Jet OLE DB string, used only when the NbkData configuration entry names no provider.
        /// </summary>
        private readonly string _connectionString;
        /// <summary>
        /// Kept separately so that a configured provider's connection string can have its Data
        /// Source replaced with this path.
        /// </summary>
        private readonly string _mdbPath;
        /// <summary>
        /// Shared by every command this class creates; null until Connect runs.
        /// </summary>
        private DbConnection _connection;

        public  AccessDatabaseManager(string mdbPath, string password)
        {
            _mdbPath = mdbPath;
            // パスワードがある場合と、無い場合の接続文字列
            _connectionString = string.IsNullOrEmpty(password)
                ? $"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={mdbPath};"
                : $"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={mdbPath};Jet OLEDB:Database Password={password};";
        }

        /// <summary>
        /// DB を開く
        /// </summary>
        public void Connect()
        {
            try
            {
                // If Open fails, the field still holds the unopened connection, and the error is
                // logged and rethrown to the caller.
                _connection = CreateConnection();
                _connection.Open();
                Console.WriteLine("DB に接続しました。");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"接続エラー: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// 接続を作成（exe.config の接続文字列 NbkData がプロバイダを指定していればそのプロバイダ、無ければ Jet OLE DB）
        /// </summary>
        private DbConnection CreateConnection()
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["NbkData"];
            // A missing NbkData entry and an entry with an empty provider name both fall back to
            // the Jet string, which is the only path that carries the password.
            if (string.IsNullOrEmpty(setting?.ProviderName))
                return new OleDbConnection(_connectionString);

            // GetFactory throws if the named provider is not registered, so a bad provider name
            // makes Connect fail.
            DbConnection connection = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection();
            var builder = new DbConnectionStringBuilder { ConnectionString = setting.ConnectionString };
            // Whatever Data Source the config holds is overwritten, so the command-line path
            // always decides which file is opened; other keywords from the config are kept.
            builder["Data Source"] = _mdbPath;
            connection.ConnectionString = builder.ConnectionString;
            return connection;
        }

        /// <summary>
        /// コマンドを作成（トランザクション付き）
        /// </summary>
        public DbCommand CreateCommand(string query, DbTransaction trans)
        {
            // Connect must have run first; a null trans is allowed and runs the command outside
            // any transaction.
            DbCommand command = _connection.CreateCommand();
            command.CommandText = query;
            command.Transaction = trans;
            return command;
        }

        /// <summary>
        /// DB を閉じる
        /// </summary>
        public void Disconnect()
        {
            // Only an open connection is closed and disposed, so a second call prints nothing.
            if (_connection != null && _connection.State == ConnectionState.Open)
            {
                _connection.Close();
                _connection.Dispose();
                Console.WriteLine("DB から切断しました。");
            }
        }

        /// <summary>
        /// テーブルの列情報を取得
        /// </summary>
        public Dictionary<string, string> GetTableColumns(string tableName)
        {
            Dictionary<string, string> columns = new Dictionary<string, string>();

            try
            {
                // The always-false filter returns no rows, so only the result schema is read.
                string query = $"SELECT * FROM [{tableName}] WHERE 1=0";
                using (DbCommand command = CreateCommand(query, null))
                {
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        DataTable schemaTable = reader.GetSchemaTable();
                        if (schemaTable != null)
                        {
                            foreach (DataRow row in schemaTable.Rows)
                            {
                                string columnName = row["ColumnName"].ToString();
                                // DataType holds a Type, so this yields full names such as
                                // System.Int32, the same form ToRuntimeTypeName produces for
                                // comparison.
                                string dataType = row["DataType"].ToString();
                                // The indexer overwrites on a repeated name instead of throwing.
                                columns[columnName] = dataType;
                            }
                        }
                    }
                }

                Console.WriteLine($"テーブル [{tableName}] から {columns.Count} 個の列を取得しました。");
                return columns;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"列取得エラー: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// テーブルに列を追加
        /// </summary>
        public void AddColumn(string tableName, string columnName, string columnType)
        {
            try
            {
                // Names are bracketed but inserted as given; columnType is raw SQL text such as
                // TEXT(50) or LONG.
                string alterTableSQL = $"ALTER TABLE [{tableName}] ADD COLUMN [{columnName}] {columnType}";

                using (DbCommand command = CreateCommand(alterTableSQL, null))
                {
                    command.ExecuteNonQuery();
                    Console.WriteLine($"列 [{columnName}] を テーブル [{tableName}] に追加しました。");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"列追加エラー: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// テーブルの列の型を変更
        /// 注: ALTER COLUMNもサポート
        /// </summary>
        public void AlterColumn(string tableName, string columnName, string newColumnType)
        {
            try
            {
                string alterSQL = $"ALTER TABLE [{tableName}] ALTER COLUMN [{columnName}] {newColumnType}";

                using (DbCommand command = CreateCommand(alterSQL, null))
                {
                    command.ExecuteNonQuery();
                    Console.WriteLine($"列 [{columnName}] を テーブル [{tableName}] で変更しました。新しい型: {newColumnType}");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"列変更エラー: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// 特定テーブルの列情報を更新
        /// </summary>
        public void SyncTableColumns(string tableName, Dictionary<string, string> requiredColumns)
        {
            // Columns that exist in the table but not in requiredColumns are left alone; nothing
            // is dropped.
            Dictionary<string, string> currentColumns = GetTableColumns(tableName);

            // 不足している列を追加
            foreach (var required in requiredColumns)
            {
                string columnName = required.Key;
                string columnType = required.Value;

                // The lookup uses the dictionary's default comparer, so column names are matched
                // case-sensitively.
                if (!currentColumns.ContainsKey(columnName))
                {
                    Console.WriteLine($"列 [{columnName}] が見つかりません。追加します。");
                    AddColumn(tableName, columnName, columnType);
                }
                else
                {
                    // 型が異なる場合は変更
                    string existingType = currentColumns[columnName];
                    // For example, a required LONG maps to System.Int32 and matches an existing
                    // Int32 column, so nothing changes. A required TEXT(20) is returned unchanged
                    // and can never equal a runtime name, so that column is altered on every run.
                    if (existingType != ToRuntimeTypeName(columnType))
                    {
                        Console.WriteLine($"列 [{columnName}] の型が異なります。{existingType} → {columnType}");
                        AlterColumn(tableName, columnName, columnType);
                    }
                    else
                    {
                        Console.WriteLine($"列 [{columnName}] は既に存在し、型は正しいです。");
                    }
                }
            }
        }

        /// <summary>
        /// SQL の型名を実行時の型名に変換（不明な型はそのまま返す）
        /// </summary>
        private static string ToRuntimeTypeName(string sqlType)
        {
            // Maps SQL type names to the CLR full type names that GetTableColumns reports, so the
            // two can be compared as strings.
            if (sqlType == null) return null;
            // 桁数付きの型（TEXT(20) など）は実行時の型から桁数が分からないため、従来どおり変更する
            if (sqlType.IndexOf('(') >= 0) return sqlType;
            string name = sqlType.Trim().ToUpperInvariant();
            // Only the first word is kept, so LONG INTEGER becomes LONG and maps to System.Int32.
            int end = name.IndexOfAny(new[] { '(', ' ' });
            if (end >= 0) name = name.Substring(0, end);
            switch (name)
            {
                case "TEXT": case "VARCHAR": case "CHAR": case "MEMO": case "LONGTEXT": return "System.String";
                case "INTEGER": case "INT": case "LONG": case "COUNTER": case "AUTOINCREMENT": return "System.Int32";
                case "SHORT": case "SMALLINT": return "System.Int16";
                case "BYTE": case "TINYINT": return "System.Byte";
                case "DOUBLE": case "FLOAT": case "NUMBER": return "System.Double";
                case "SINGLE": case "REAL": return "System.Single";
                case "CURRENCY": case "MONEY": case "DECIMAL": case "NUMERIC": return "System.Decimal";
                case "DATETIME": case "DATE": case "TIME": return "System.DateTime";
                case "BIT": case "YESNO": case "LOGICAL": return "System.Boolean";
                case "GUID": case "UNIQUEIDENTIFIER": return "System.Guid";
                case "BINARY": case "VARBINARY": case "LONGBINARY": case "OLEOBJECT": case "IMAGE": return "System.Byte[]";
                // Unknown names come back in their original case and never match a runtime name,
                // which leads to an ALTER COLUMN.
                default: return sqlType;
            }
        }

        /// <summary>
        /// スクリプト実行
        /// </summary>
        public int ExecuteQuery(string query, DbTransaction trans)
        {
            try
            {
                using (DbCommand command = CreateCommand(query, trans))
                {
                    // Returns the affected row count reported by the provider; a non-null trans
                    // must belong to this manager's connection.
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"クエリ実行エラー: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// DB への接続を取得（直接クエリを実行する場合に利用）
        /// </summary>
        public DbConnection GetConnection()
        {
            // Returns null before Connect; callers share this instance with the manager, so
            // disposing it breaks later calls.
            return _connection;
        }

        /// <summary>
        /// テーブルの存在確認
        /// </summary>
        public bool TableExists(string tableName)
        {
            try
            {
                DataTable schemaTable = _connection.GetSchema("Tables");
                foreach (DataRow row in schemaTable.Rows)
                {
                    // Column 2 is TABLE_NAME in the OLE DB Tables schema; the match is exact and
                    // case-sensitive.
                    if (row[2].ToString() == tableName)
                        return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // Errors are logged and reported as false, so false cannot tell a missing table
                // from a failed lookup.
                Console.WriteLine($"エラー: TableExists - {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// フィールドの存在確認
        /// </summary>
        public bool FieldExists(string tableName, string columnName, DbTransaction trans)
        {
            try
            {
                using (DbCommand command = CreateCommand(
                    $"SELECT [{columnName}] FROM [{tableName}] WHERE 1=0", 
                    trans))
                {
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        // Only one column is selected, so a query that runs at all reports a
                        // positive field count.
                        return reader.FieldCount > 0;
                    }
                }
            }
            catch
            {
                // Any error, including a missing table or an unusable transaction, is reported as
                // the field not existing.
                return false;
            }
        }
    }
}
