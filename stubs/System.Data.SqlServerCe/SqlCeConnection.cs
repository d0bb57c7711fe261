// Stands in for System.Data.SqlServerCe.SqlCeConnection (SQL Server Compact, native Windows code): opens the
// database file named by "Data Source" with SQLite through Mono.Data.Sqlite.
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection
    {
        static SqlCeConnection()
        {
            SqliteFunction.RegisterFunction(typeof(NewIdFunction));
            SqliteFunction.RegisterFunction(typeof(DateDiffFunction));
        }

        public string ConnectionString { get; set; }

        internal SqliteConnection Connection { get; private set; }

        /// <summary>
        /// Like SQL Server Compact, a missing database file is an error (SQLite would create it). GUIDs are kept as
        /// text, so statements that compare a uniqueidentifier column with a quoted GUID match.
        /// </summary>
        public void Open()
        {
            Connection = new SqliteConnection(ConnectionString + ";FailIfMissing=True;BinaryGUID=False");
            Connection.Open();
        }

        public void Close()
        {
            if (Connection != null)
            {
                Connection.Close();
            }
        }
    }
}
