using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;

namespace PRIVEVEX.Noah.NoahSystemDBMaintenance
{
    /// <summary>
    /// interface of SQL Access
    /// </summary>
    public interface ISQLAccess
    {
        /// <summary>
        /// Open connection
        /// </summary>
        void OpenConnection();

        /// <summary>
        /// Close connection
        /// </summary>
        void CloseConnection();

        /// <summary>
        /// Execuate SQL with insert update delect flag
        /// </summary>
        /// <param name="nonQuery"></param>
        /// <returns></returns>
        int ExecuteNonQuery(string nonQuery);

        /// <summary>
        /// get result of sql
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        object ExecuteScalar(string sql);

        /// <summary>
        /// get data from sql 
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        DataSet ExecuteSqlCeAdapter(string sql);
        
    }
}
