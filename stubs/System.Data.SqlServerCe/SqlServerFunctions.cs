// Stands in for the T-SQL functions that SQL Server Compact has and SQLite lacks, as far as the callers' SQL uses
// them: NEWID() and DATEDIFF(year, start, end).
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>NEWID(): a new GUID for each call, as text.</summary>
    [SqliteFunction(Name = "NEWID", Arguments = 0, FuncType = FunctionType.Scalar)]
    internal class NewIdFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return Guid.NewGuid().ToString();
        }
    }

    /// <summary>
    /// DATEDIFF(datepart, start, end): the number of datepart boundaries crossed from start to end, NULL when either
    /// date is NULL. Only the year parts are known here.
    /// </summary>
    [SqliteFunction(Name = "DATEDIFF", Arguments = 3, FuncType = FunctionType.Scalar)]
    internal class DateDiffFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[1] == null || args[1] is DBNull || args[2] == null || args[2] is DBNull)
            {
                return null;
            }

            DateTime start = DateTime.Parse(Convert.ToString(args[1], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            DateTime end = DateTime.Parse(Convert.ToString(args[2], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            switch (Convert.ToString(args[0]).ToLowerInvariant())
            {
                case "yy":
                case "yyyy":
                case "year":
                    return end.Year - start.Year;
                default:
                    throw new NotSupportedException("DATEDIFF date part " + args[0]);
            }
        }
    }
}
