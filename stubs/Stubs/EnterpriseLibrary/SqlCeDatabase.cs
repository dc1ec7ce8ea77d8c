// Stand-in for Enterprise Library Data's SqlCeDatabase
// (Microsoft.Practices.EnterpriseLibrary.Data.SqlCe), which no registry serves, over the
// SQL Server Compact stand-in.
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;

namespace Microsoft.Practices.EnterpriseLibrary.Data.SqlCe
{
    /// <summary>
    /// Keeps one open connection to the file until CloseSharedConnection; the next call opens it
    /// again.
    /// </summary>
    public class SqlCeDatabase : Database
    {
        private SqlCeConnection _sharedConnection;

        public SqlCeDatabase(string connectionString)
            : base(connectionString)
        {
        }

        protected override DbCommand CreateCommand()
        {
            return new SqlCeCommand(null, null);
        }

        protected override DbConnection GetOpenConnection()
        {
            if (_sharedConnection == null)
            {
                SqlCeConnection connection = new SqlCeConnection(ConnectionString);
                connection.Open();
                _sharedConnection = connection;
            }
            return _sharedConnection;
        }

        public void CloseSharedConnection()
        {
            if (_sharedConnection != null)
            {
                _sharedConnection.Dispose();
                _sharedConnection = null;
            }
        }

        public bool TableExists(string tableName)
        {
            DbCommand command = GetSqlStringCommand("select count(*) from INFORMATION_SCHEMA.TABLES where TABLE_NAME = @tableName");
            AddInParameter(command, "@tableName", DbType.String, tableName);
            return (int)ExecuteScalar(command) > 0;
        }
    }
}
