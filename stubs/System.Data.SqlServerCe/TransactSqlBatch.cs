// Stands in for the T-SQL batch engine: runs a batch with DECLARE, SET @variable, SET NOCOUNT and WHILE ... BEGIN
// ... END statement by statement on SQLite, handing the variables on as parameters. A statement ends at ';' or at
// the end of its line.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    internal class TransactSqlBatch
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        private readonly SqliteConnection connection;
        private readonly Dictionary<string, object> variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private List<string> statements;
        private bool noCount;
        private int rowsAffected = -1;

        public TransactSqlBatch(SqliteConnection connection)
        {
            this.connection = connection;
        }

        public static bool IsBatch(string sql)
        {
            return Regex.IsMatch(sql, @"^\s*DECLARE\s", RegexOptions.IgnoreCase);
        }

        /// <summary>Returns the rows affected by the statements run while NOCOUNT is off, -1 when there are none.</summary>
        public int Run(string sql)
        {
            statements = new List<string>();
            foreach (Match statement in Regex.Matches(sql, @"(?:'[^']*'|[^;\r\n'])+"))
            {
                if (statement.Value.Trim().Length > 0)
                {
                    statements.Add(statement.Value.Trim());
                }
            }

            Execute(0, statements.Count);
            return rowsAffected;
        }

        private void Execute(int first, int end)
        {
            for (int i = first; i < end; i++)
            {
                string statement = statements[i];
                Match match;
                if ((match = Regex.Match(statement, @"^DECLARE\s+(@\w+)", Options)).Success)
                {
                    variables[match.Groups[1].Value] = DBNull.Value;
                }
                else if ((match = Regex.Match(statement, @"^SET\s+NOCOUNT\s+(ON|OFF)$", Options)).Success)
                {
                    noCount = match.Groups[1].Value.Equals("ON", StringComparison.OrdinalIgnoreCase);
                }
                else if ((match = Regex.Match(statement, @"^SET\s+(@\w+)\s*=\s*(.+)$", Options)).Success)
                {
                    variables[match.Groups[1].Value] = Scalar("SELECT " + match.Groups[2].Value) ?? DBNull.Value;
                }
                else if ((match = Regex.Match(statement, @"^WHILE\s+(.+)$", Options)).Success)
                {
                    // Unlike T-SQL, whose WHILE may govern a single statement without BEGIN ...
                    // END, this batch throws unless BEGIN is the very next statement.
                    int blockEnd = BlockEnd(i + 1);
                    while (Convert.ToInt32(Scalar("SELECT CASE WHEN " + match.Groups[1].Value + " THEN 1 ELSE 0 END")) == 1)
                    {
                        Execute(i + 2, blockEnd);
                    }

                    i = blockEnd;
                }
                else if (!Regex.IsMatch(statement, @"^(BEGIN|END)$", Options))
                {
                    int count;
                    using (var command = Command(statement))
                    {
                        count = command.ExecuteNonQuery();
                    }

                    if (!noCount)
                    {
                        rowsAffected = Math.Max(rowsAffected, 0) + count;
                    }
                }
            }
        }

        /// <summary>The index of the END that closes the BEGIN at the given index.</summary>
        private int BlockEnd(int begin)
        {
            if (begin >= statements.Count || !statements[begin].Equals("BEGIN", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("WHILE without BEGIN ... END");
            }

            for (int i = begin + 1, depth = 1; i < statements.Count; i++)
            {
                if (statements[i].Equals("BEGIN", StringComparison.OrdinalIgnoreCase))
                {
                    depth++;
                }
                else if (statements[i].Equals("END", StringComparison.OrdinalIgnoreCase) && --depth == 0)
                {
                    return i;
                }
            }

            throw new NotSupportedException("BEGIN without END");
        }

        private object Scalar(string sql)
        {
            using (var command = Command(sql))
            {
                return command.ExecuteScalar();
            }
        }

        private SqliteCommand Command(string sql)
        {
            var command = new SqliteCommand(SqlCeCommand.Translate(sql), connection);
            foreach (var variable in variables)
            {
                if (Regex.IsMatch(sql, Regex.Escape(variable.Key) + @"\b", RegexOptions.IgnoreCase))
                {
                    command.Parameters.AddWithValue(variable.Key, variable.Value);
                }
            }

            return command;
        }
    }
}
