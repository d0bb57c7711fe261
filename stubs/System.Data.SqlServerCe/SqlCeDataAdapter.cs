// Stands in for System.Data.SqlServerCe.SqlCeDataAdapter (SQL Server Compact): fills a DataSet through SQLite.
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataAdapter
    {
        private readonly SqlCeCommand selectCommand;

        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            this.selectCommand = selectCommand;
        }

        /// <summary>
        /// Unlike SQL Server Compact, whose Fill opens a closed connection itself, this Fill needs
        /// the SqlCeConnection opened first.
        /// </summary>
        public int Fill(DataSet dataSet)
        {
            using (var command = selectCommand.CreateCommand())
            using (var adapter = new SqliteDataAdapter(command))
            {
                return adapter.Fill(dataSet);
            }
        }
    }
}
