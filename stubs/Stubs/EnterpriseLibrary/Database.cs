// Stand-in for Enterprise Library Data's Database (Microsoft.Practices.EnterpriseLibrary.Data),
// which no registry serves: the members that the project calls, over ADO.NET.
using System;
using System.Data;
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public abstract class Database
    {
        protected Database(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; private set; }

        /// <summary>
        /// A command of the database's provider, not yet joined to a connection.
        /// </summary>
        protected abstract DbCommand CreateCommand();

        /// <summary>
        /// An open connection on which the command runs; the database decides when it is closed.
        /// </summary>
        protected abstract DbConnection GetOpenConnection();

        public DbCommand GetSqlStringCommand(string query)
        {
            DbCommand command = CreateCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = query;
            return command;
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.DbType = dbType;
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        public int ExecuteNonQuery(DbCommand command)
        {
            command.Connection = GetOpenConnection();
            return command.ExecuteNonQuery();
        }

        public int ExecuteNonQuery(CommandType commandType, string commandText)
        {
            return ExecuteNonQuery(GetCommand(commandType, commandText));
        }

        public object ExecuteScalar(DbCommand command)
        {
            command.Connection = GetOpenConnection();
            return command.ExecuteScalar();
        }

        public object ExecuteScalar(CommandType commandType, string commandText)
        {
            return ExecuteScalar(GetCommand(commandType, commandText));
        }

        public IDataReader ExecuteReader(DbCommand command)
        {
            command.Connection = GetOpenConnection();
            return command.ExecuteReader();
        }

        /// <summary>
        /// The rows of the command's result in the first table of a new DataSet, each column of
        /// the type that the reader gives.
        /// </summary>
        public DataSet ExecuteDataSet(DbCommand command)
        {
            DataSet dataSet = new DataSet();
            DataTable table = dataSet.Tables.Add("Table");
            using (IDataReader reader = ExecuteReader(command))
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                }
                object[] values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    reader.GetValues(values);
                    table.Rows.Add(values);
                }
            }
            return dataSet;
        }

        private DbCommand GetCommand(CommandType commandType, string commandText)
        {
            DbCommand command = GetSqlStringCommand(commandText);
            command.CommandType = commandType;
            return command;
        }
    }
}
