/*
 * Runs SQL statements against a SQL Server Compact database file through the ISQLAccess methods.
 * The constructor stores the connection string, OpenConnection creates and opens the connection,
 * and each Execute method builds a command on that connection. Until OpenConnection has run,
 * ExecuteNonQuery returns -1 and the other two return null without touching the database. Failures
 * are rewrapped into a plain Exception whose message holds the statement and the stack trace,
 * without the original as inner exception.
 */
using System;
using System.Data.SqlServerCe;
using System.Data;

namespace PRIVEVEX.Noah.NoahSystemDBMaintenance
{
  public class CESQL : ISQLAccess
  {
    private SqlCeConnection Connection = null;
    /// <summary>
    /// The field is static, so every instance opens with the string the last one was given.
    /// </summary>
    private static string ConnectionString = "";

    public CESQL(string databasePath)
    {
      // The path goes in unquoted, so a path of x.sdf gives "Data Source=x.sdf".
      ConnectionString = "Data Source=" + databasePath;
    }

    #region Interface
    public void OpenConnection()
    {
      try
      {
        Connection = new SqlCeConnection();

        Connection.ConnectionString = ConnectionString;

        Connection.Open();
      }
      catch (Exception exc)
      {
        throw exc;
      }
    }

    public void CloseConnection()
    {
      try
      {
        if (Connection != null)
        {
          Connection.Close();
        }
      }
      catch (Exception exc)
      {
        throw new Exception("CloseConnection : " + exc.Message + System.Environment.NewLine + System.Environment.NewLine + exc.StackTrace);
      }
    }

    /// <summary>
    /// Hands the statement back unchanged, whereas the MSSQL counterpart prefixes a USE clause.
    /// </summary>
    private string PutInDatabaseAndOwner(string sql)
    {
      return sql;
    }

    public int ExecuteNonQuery(string sql)
    {
      // Callers also get -1 when no connection is open, because the command is then never run.
      int nRowsEffected = -1;
      string executeSql = sql;
      if (Connection != null)
      {
        try
        {
          executeSql = PutInDatabaseAndOwner(sql);

          SqlCeCommand sqlCommand = new SqlCeCommand(executeSql, Connection);
          nRowsEffected = sqlCommand.ExecuteNonQuery();

        }
        catch (Exception exc)
        {
          throw new Exception("CommandError : " + exc.Message + System.Environment.NewLine + System.Environment.NewLine + "Statement : " + executeSql + System.Environment.NewLine + System.Environment.NewLine + exc.StackTrace);
        }
      }
      return nRowsEffected;
    }

    public object ExecuteScalar(string sql)
    {
      // An empty or null statement throws before the connection check, unlike ExecuteNonQuery,
      // which has no such check.
      if (sql == null || sql.Length == 0)
      {
        throw new Exception("No statement supplied!");
      }

      object retValue = null;
      if (Connection != null)
      {
        string executeSql = sql;
        try
        {
          executeSql = PutInDatabaseAndOwner(sql);

          SqlCeCommand sqlCommand = new SqlCeCommand(executeSql, Connection);
          retValue = sqlCommand.ExecuteScalar();
        }
        catch (Exception exc)
        {
          string msg = "ExecuteScalar error : " + exc.Message + System.Environment.NewLine + "    Statement : " + executeSql + System.Environment.NewLine + exc.StackTrace;
          throw new Exception(msg);
        }
      }
      return retValue;
    }

    public DataSet ExecuteSqlCeAdapter(string sql)
    {
      if (sql == null || sql.Length == 0)
      {
        throw new Exception("No statement supplied!");
      }

      DataSet ds = null;
      if (Connection != null)
      {
        string executeSql = sql;
        try
        {
          executeSql = PutInDatabaseAndOwner(sql);

          SqlCeCommand sqlCommand = new SqlCeCommand(executeSql, Connection);
          SqlCeDataAdapter adapter = new SqlCeDataAdapter(sqlCommand);
          ds = new DataSet();
          // Fill runs the command and adds one DataTable per result set; callers read Tables[0].
          adapter.Fill(ds);
        }
        catch (Exception exc)
        {
          string msg = "ExecuteSqlCeAdapter error : " + exc.Message + System.Environment.NewLine + "    Statement : " + executeSql + System.Environment.NewLine + exc.StackTrace;
          throw new Exception(msg);
        }
      }
      return ds;
    }
    #endregion
  }
}
