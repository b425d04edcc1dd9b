using System.Configuration;
using System.Data;
using System.Data.Common;

namespace Bralerio.Shared.DataAccess
{
    #region DataLib
    /// <summary>
    /// ADO.NET helper that every DAL class is handed. The provider and connection string come
    /// from the application config's connectionStrings entry named by DataSourceKey, so this
    /// class knows nothing of any database product. All commands run on one connection, opened
    /// on first use, because SQL Server's # tables live only in the session that made them.
    /// </summary>
    public class DataLib
    {
        #region Varriables
        private string dataSourceKey = null;
        private IDbConnection connection = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the helper for one connectionStrings entry.
        /// </summary>
        /// <param name="dataSourceKey">Name of the connectionStrings entry to use.</param>
        public DataLib(string dataSourceKey)
        {
            this.dataSourceKey = dataSourceKey;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Name of the connectionStrings entry in use. Setting another key drops the held
        /// connection, so the next command opens the new entry's.
        /// </summary>
        public string DataSourceKey
        {
            get { return dataSourceKey; }
            set
            {
                if (value != dataSourceKey && connection != null)
                {
                    connection.Dispose();
                    connection = null;
                }
                dataSourceKey = value;
            }
        }

        /// <summary>
        /// The database the connection is on.
        /// </summary>
        public string DBInUse
        {
            get { return GetConnection().Database; }
        }
        #endregion

        #region GetConnection
        /// <summary>
        /// Opens, once, the connection of the configured entry through its provider factory, and
        /// returns that same open connection on every call.
        /// </summary>
        /// <returns>The open connection.</returns>
        public IDbConnection GetConnection()
        {
            if (connection == null)
            {
                ConnectionStringSettings entry = ConfigurationManager.ConnectionStrings[dataSourceKey];
                DbConnection newConnection = DbProviderFactories.GetFactory(entry.ProviderName).CreateConnection();
                newConnection.ConnectionString = entry.ConnectionString;
                newConnection.Open();
                connection = newConnection;
            }
            return connection;
        }
        #endregion

        #region ExecuteNonQuery
        /// <summary>
        /// Runs a command that returns no rows.
        /// </summary>
        /// <returns>The number of rows affected.</returns>
        public int ExecuteNonQuery(CommandType commandType, string commandText)
        {
            return ExecuteNonQuery(commandType, commandText, null);
        }

        /// <summary>
        /// Runs a command with parameters that returns no rows. Output parameters hold their
        /// values afterwards.
        /// </summary>
        /// <returns>The number of rows affected.</returns>
        public int ExecuteNonQuery(CommandType commandType, string commandText, IDbDataParameter[] parameters)
        {
            using (IDbCommand command = CreateCommand(GetConnection(), null, commandType, commandText, parameters))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs a command that returns no rows on the given connection.
        /// </summary>
        /// <returns>The number of rows affected.</returns>
        public int ExecuteNonQuery(IDbConnection conn, CommandType commandType, string commandText)
        {
            using (IDbCommand command = CreateCommand(conn, null, commandType, commandText, null))
            {
                return command.ExecuteNonQuery();
            }
        }
        #endregion

        #region ExecuteScalar
        /// <summary>
        /// Runs a command and returns the first column of its first row.
        /// </summary>
        /// <returns>The value, or null when there is no row.</returns>
        public object ExecuteScalar(CommandType commandType, string commandText)
        {
            return ExecuteScalar(commandType, commandText, null);
        }

        /// <summary>
        /// Runs a command with parameters and returns the first column of its first row.
        /// </summary>
        /// <returns>The value, or null when there is no row.</returns>
        public object ExecuteScalar(CommandType commandType, string commandText, IDbDataParameter[] parameters)
        {
            using (IDbCommand command = CreateCommand(GetConnection(), null, commandType, commandText, parameters))
            {
                return command.ExecuteScalar();
            }
        }
        #endregion

        #region GetDataTable
        /// <summary>
        /// Runs a text command and returns its first result set.
        /// </summary>
        public DataTable GetDataTable(string commandText)
        {
            return GetDataTable(commandText, CommandType.Text);
        }

        /// <summary>
        /// Runs a command of the given type and returns its first result set.
        /// </summary>
        public DataTable GetDataTable(string commandText, CommandType commandType)
        {
            return Fill(CreateCommand(GetConnection(), null, commandType, commandText, null)).Tables[0];
        }

        /// <summary>
        /// Runs a text command inside the transaction, on its connection, and returns its first
        /// result set.
        /// </summary>
        public DataTable GetDataTable(IDbTransaction transaction, string commandText)
        {
            return Fill(CreateCommand(transaction.Connection, transaction, CommandType.Text, commandText, null)).Tables[0];
        }
        #endregion

        #region ExecuteDataset
        /// <summary>
        /// Runs a command and returns every result set, one table each.
        /// </summary>
        public DataSet ExecuteDataset(CommandType commandType, string commandText)
        {
            return Fill(CreateCommand(GetConnection(), null, commandType, commandText, null));
        }
        #endregion

        #region Private Methods
        private static IDbCommand CreateCommand(IDbConnection conn, IDbTransaction transaction, CommandType commandType,
            string commandText, IDbDataParameter[] parameters)
        {
            IDbCommand command = conn.CreateCommand();
            command.Transaction = transaction;
            command.CommandType = commandType;
            command.CommandText = commandText;
            if (parameters != null)
            {
                foreach (IDbDataParameter parameter in parameters)
                {
                    command.Parameters.Add(parameter);
                }
            }
            return command;
        }

        /// <summary>
        /// Runs the command and loads each result set into a table of its own.
        /// </summary>
        private static DataSet Fill(IDbCommand command)
        {
            DataSet dataSet = new DataSet();
            using (command)
            using (IDataReader reader = command.ExecuteReader())
            {
                do
                {
                    DataTable table = new DataTable();
                    table.Load(reader);
                    dataSet.Tables.Add(table);
                }
                while (!reader.IsClosed);
            }
            return dataSet;
        }
        #endregion
    }
    #endregion
}
