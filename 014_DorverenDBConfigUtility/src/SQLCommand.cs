/*
 * Thin wrapper over SqlClient bound to one connection string. Each query method opens a new
 * connection through CreateSQLConnection, runs a single command and closes the connection before
 * returning, so no transaction or session state carries over between calls. Errors reach the
 * caller as exceptions, and ADO.NET connection pooling, which is on by default, reuses the
 * underlying connections.
 */
using System.Xml.Serialization;
using System.Data.SqlClient;
namespace Dorveren.DBConfig.Utility
{
    public class SQLCommand
    {
        private string connString = string.Empty;
        public SQLCommand(string connectionString)
        {
            connString = connectionString;
        }

        public bool ExecuteQueryWithParam(string sqlQuery, string param)
        {
            SqlConnection sqlConn = null;
            try
            {
                sqlConn = CreateSQLConnection();
                SqlCommand comm = new SqlCommand(sqlQuery, sqlConn);
                // Only @user is bound, so the SQL text must refer to that name. The default
                // 30-second command timeout applies here, unlike the 300 seconds set by the other
                // methods.
                comm.Parameters.AddWithValue("@user", param);
                comm.ExecuteNonQuery();
            }
            catch (SqlException exp)
            {
                throw exp;
            }
            finally
            {
                if (sqlConn != null && sqlConn.State == System.Data.ConnectionState.Open)
                    sqlConn.Close();
            }
            return true;
        }

        public bool ExecuteNonQuery(string sqlQuery)
        {
            SqlConnection sqlConn = null;
            try
            {
                sqlConn = CreateSQLConnection();
                SqlCommand comm = new SqlCommand(sqlQuery, sqlConn);
                // The whole string runs as one batch. The method either returns true or throws; it
                // never returns false.
                comm.CommandTimeout = 300; // Change timeout length to 5 minutes.
                comm.ExecuteNonQuery();
            }
            catch (SqlException exp)
            {
                throw exp;
            }
            finally
            {
                if (sqlConn != null && sqlConn.State == System.Data.ConnectionState.Open)
                    sqlConn.Close();
            }
            return true;
        }

        /// <summary>
        /// Return the first row first column value
        /// </summary>
        /// <param name="sqlQuery"></param>
        /// <returns></returns>
        public object ExecuteScalar(string sqlQuery)
        {
            SqlConnection sqlConn = null;
            object objIdentity = null;
            try
            {
                sqlConn = CreateSQLConnection();
                SqlCommand comm = new SqlCommand(sqlQuery, sqlConn);
                comm.CommandTimeout = 300; // Change timeout length to 5 minutes.
                // Returns the first column of the first row, null when there are no rows, and
                // DBNull.Value when that cell is NULL.
                objIdentity = comm.ExecuteScalar();                
                
            }
            catch (SqlException exp)
            {
                throw exp;
            }
            finally
            {
                if (sqlConn != null && sqlConn.State == System.Data.ConnectionState.Open)
                    sqlConn.Close();
            }
            return objIdentity;
        }

        public System.Data.DataSet ReadToDataSet(string sqlQuery)
        {
            SqlConnection sqlConn = null;
            System.Data.DataSet dataSet = new System.Data.DataSet();
            
            try
            {
                sqlConn = CreateSQLConnection();
                SqlCommand command = new SqlCommand();
                command.CommandText = sqlQuery;
                command.Connection = sqlConn;
                SqlDataAdapter adapter = new SqlDataAdapter(command);
                // Fill leaves an already open connection open, so the finally block closes it.
                // Query errors propagate because this method has no catch.
                adapter.Fill(dataSet);
            }
            finally
            {
                if (sqlConn != null)
                    sqlConn.Close();
            }
            return dataSet;
        }

        public SqlConnection CreateSQLConnection()
        {
            SqlConnection sqlConn = new SqlConnection(connString);
            
            try
            {
                // A new SqlConnection always starts closed, so this check always opens it. The
                // caller owns the open connection and must close it.
                if (sqlConn.State != System.Data.ConnectionState.Open)
                {
                    sqlConn.Open();
                }
            }
            catch (SqlException exp)
            {
                throw exp;
            }
            return sqlConn;
        }
    }
}
