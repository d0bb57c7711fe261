// Stands in for System.Data.SqlServerCe.SqlCeCommand (SQL Server Compact): runs the statement through SQLite. A
// batch that declares variables runs through TransactSqlBatch; the T-SQL functions come from SqlServerFunctions.cs.
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand
    {
        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public SqlCeConnection Connection { get; set; }

        public int ExecuteNonQuery()
        {
            if (TransactSqlBatch.IsBatch(CommandText))
            {
                return new TransactSqlBatch(Connection.Connection).Run(CommandText);
            }

            using (var command = CreateCommand())
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>The first column of the first row; null when there is no row, DBNull for NULL.</summary>
        public object ExecuteScalar()
        {
            using (var command = CreateCommand())
            {
                return command.ExecuteScalar();
            }
        }

        internal SqliteCommand CreateCommand()
        {
            return new SqliteCommand(Translate(CommandText), Connection.Connection);
        }

        /// <summary>
        /// The date part of DATEDIFF is a bare word in T-SQL; SQLite would read it as a column, so it is quoted.
        /// </summary>
        internal static string Translate(string sql)
        {
            return Regex.Replace(sql, @"\bDATEDIFF\s*\(\s*(\w+)\s*,", "DATEDIFF('$1',", RegexOptions.IgnoreCase);
        }
    }
}
