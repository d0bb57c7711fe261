/*
 * Runs SQL statements on a SQL Server database for the same ISQLAccess calls as CESQL. Connection
 * details come lazily from the CLINICAL section of a mapped .config file. The first call to
 * OpenConnection or to any Execute method reads that section, builds the connection string and
 * sets SettingsRead so it is read once. Every statement is then prefixed with a USE for the
 * configured database, run on the connection OpenConnection created, and rewrapped into a plain
 * Exception on failure. Without an open connection the Execute methods return -1 or null.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Collections.Specialized;
using System.Xml;

namespace PRIVEVEX.Noah.NoahSystemDBMaintenance
{
  public class MSSQL : ISQLAccess
  {
    private SqlConnection Connection = null;

    private string DatabaseCoreSettingsPath;
    private bool SettingsRead = false;
    private string DatabaseName;
    private string ConnectionString = "";
    /// <summary>
    /// The value is in seconds; it is replaced by QUERY_TIMEOUT when settings are read, and applied
    /// to non-query and adapter commands.
    /// </summary>
    private int CommandTimeoutStd = 300;

    public MSSQL(string databaseCoreSettingsPath)
    {
      DatabaseCoreSettingsPath = databaseCoreSettingsPath;
    }

    public void OpenConnection()
    {
      if (!SettingsRead)
      {
        GetDatbaseCoreSettings();
      }
      try
      {
        Connection = new SqlConnection(ConnectionString);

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

    #region Private

    #region settings

    private NameValueCollection GetNameValueCollectionSection(string sSection, string sfilePath)
    {
      // The file is opened as if it were an exe config, so sections can be read from any path, not
      // only from the application's own config.
      ExeConfigurationFileMap map = new ExeConfigurationFileMap { ExeConfigFilename = sfilePath };
      Configuration config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);

      ConfigurationSection configSection = config.GetSection(sSection);
      if (configSection == null)
      {
        return null;
      }

      // The section's raw XML is parsed again with NameValueSectionHandler, which turns its add
      // elements into key/value pairs; a section that exists but is empty gives null, like a
      // missing one.
      string rawXml = configSection.SectionInformation.GetRawXml();
      if (string.IsNullOrEmpty(rawXml))
      {
        return null;
      }

      XmlDocument doc = new XmlDocument();
      // With no resolver, external entity or DTD references in the section are not fetched.
      doc.XmlResolver = null;
      doc.LoadXml(rawXml);

      return new NameValueSectionHandler().Create(null, null, doc.DocumentElement) as NameValueCollection;
    }

    /// <summary>
    /// A key missing from the section, or a null section, yields the default; an empty string value
    /// is kept as it is.
    /// </summary>
    private string GetValue(NameValueCollection section, String key, String defaultvalue, bool log)
    {
      string val = null;
      if (section != null)
      {
        val = section.Get(key);
      }
      if (val == null)
      {
        val = defaultvalue;
      }

      return val;
    }

    private void GetDatbaseCoreSettings()
    {
      NameValueCollection sectionClinical = GetNameValueCollectionSection("CLINICAL", DatabaseCoreSettingsPath);


      // Clinical DB
      string server = GetValue(sectionClinical, "DB_SERVER", System.Environment.MachineName, false);
      string dbase = GetValue(sectionClinical, "DB_DATABASE", "Clinical", false);
      string user = GetValue(sectionClinical, "DB_USER", "NoahDbUser", false);
      string pswd = GetValue(sectionClinical, "DB_PASSWORD", "<password>", false);

      // With defaults and no file, the server is this machine's name on TCP port 1433 (DBMSSOCN
      // selects the TCP/IP network library) and the catalog is Clinical.
      ConnectionString = "Data Source=" + server +
                      ",1433;Network Library=DBMSSOCN;Initial Catalog=" + dbase + ";User ID=" + user + ";Password=" + pswd + ";";
      // Standard command timeout
      CommandTimeoutStd = Int32.Parse(GetValue(sectionClinical, "QUERY_TIMEOUT", "300", false));
      DatabaseName = dbase;

      // This is set last, so if Int32.Parse rejects a non-integer QUERY_TIMEOUT, the
      // FormatException leaves it false and the next call reads the file again.
      SettingsRead = true;
    }
    #endregion
    #endregion

    #region Interface
    private string PutInDatabaseAndOwner(string sql)
    {
      // Any statement containing executesqlcommand, in any letter case, is left without the USE
      // prefix.
      if (sql.ToLower().Contains("executesqlcommand"))
      {
        return sql;
      }
      if (DatabaseName != null)
      {
        // For example, "SELECT 1" with database Clinical becomes "USE [Clinical];SELECT 1";
        // DatabaseName stays null only until settings are read.
        sql = "USE [" + DatabaseName + "];" + sql;
      }
      return sql;
    }

    public int ExecuteNonQuery(string sql)
    {
      // Settings are loaded here too, though without an open connection nothing below runs.
      if (!SettingsRead)
      {
        GetDatbaseCoreSettings();
      }
      int nRowsEffected = -1;
      string executeSql = sql;
      if (Connection != null)
      {
        try
        {
          executeSql = PutInDatabaseAndOwner(sql);

          SqlCommand sqlCommand = new SqlCommand(executeSql, Connection);

          sqlCommand.CommandTimeout = CommandTimeoutStd;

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
      if (!SettingsRead)
      {
        GetDatbaseCoreSettings();
      }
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

          SqlCommand sqlCommand = new SqlCommand(executeSql, Connection);
          // No CommandTimeout is set here, so scalar queries use SqlCommand's default of 30
          // seconds rather than CommandTimeoutStd.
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
      if (!SettingsRead)
      {
        GetDatbaseCoreSettings();
      }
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

          SqlCommand sqlCommand = new SqlCommand(executeSql, Connection);
          sqlCommand.CommandTimeout = CommandTimeoutStd;

          SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand);
          ds = new DataSet();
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
