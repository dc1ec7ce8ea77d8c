// Stand-in for Sync Services for ADO.NET (offline), which no registry serves: the client
// provider over a SQL Server Compact database (here the SQL Server Compact stand-in).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Linq;

namespace Microsoft.Synchronization.Data.SqlServerCe
{
    public class SqlCeClientSyncProvider : ClientSyncProvider
    {
        public SqlCeClientSyncProvider(string connectionString)
        {
            Connection = new SqlCeConnection(connectionString);
        }

        public SqlCeConnection Connection { get; private set; }

        /// <summary>
        /// Raised for each downloaded row that cannot be written; without a handler the error is
        /// thrown.
        /// </summary>
        public event EventHandler<ApplyChangeFailedEventArgs> ApplyChangeFailed;

        internal override bool TableExists(string tableName)
        {
            return Run(() =>
            {
                DbCommand command = Command("select count(*) from INFORMATION_SCHEMA.TABLES where TABLE_NAME = @name");
                Add(command, "@name", tableName);
                return (int)command.ExecuteScalar() > 0;
            });
        }

        /// <summary>
        /// Creates the table with the schema's columns and types, NOT NULL where the column takes
        /// no null, an identity column where it increments, and its primary key.
        /// </summary>
        internal override void CreateTable(DataTable schema)
        {
            bool keyInline = schema.PrimaryKey.Length == 1 && schema.PrimaryKey[0].AutoIncrement;
            List<string> definitions = new List<string>();
            foreach (DataColumn column in schema.Columns)
            {
                string definition = String.Format("{0} {1}", Quote(column.ColumnName), SqlType(column));
                if (column.AutoIncrement)
                {
                    definition += " IDENTITY(1,1)";
                }
                if (!column.AllowDBNull)
                {
                    definition += " NOT NULL";
                }
                if (keyInline && column.AutoIncrement)
                {
                    definition += " PRIMARY KEY";
                }
                definitions.Add(definition);
            }
            if (schema.PrimaryKey.Length > 0 && !keyInline)
            {
                definitions.Add(String.Format("PRIMARY KEY ({0})", String.Join(", ", schema.PrimaryKey.Select(c => Quote(c.ColumnName)))));
            }
            Run(() => Command(String.Format("create table {0} ({1})", Quote(schema.TableName), String.Join(", ", definitions))).ExecuteNonQuery());
        }

        /// <summary>
        /// Every row of each named table is read. The library's client provider returns only the
        /// changes made since the last synchronisation.
        /// </summary>
        internal override DataSet GetChanges(IEnumerable<string> tableNames)
        {
            DataSet dataSet = new DataSet();
            Run(() =>
            {
                foreach (string name in tableNames)
                {
                    using (DbDataReader reader = Command(String.Format("select * from {0}", Quote(name))).ExecuteReader())
                    {
                        dataSet.Tables.Add(name).Load(reader);
                    }
                }
                return 0;
            });
            return dataSet;
        }

        /// <summary>
        /// Writes each row by the table's primary key, updating the row of that key or inserting
        /// it; the table's other rows stay as they are.
        /// </summary>
        internal override void ApplyChanges(DataSet dataSet)
        {
            Run(() =>
            {
                foreach (DataTable table in dataSet.Tables)
                {
                    List<string> columns = table.Columns.Cast<DataColumn>().Select(c => Quote(c.ColumnName)).ToList();
                    string update = String.Format("update {0} set {1} where {2}", Quote(table.TableName),
                        String.Join(", ", columns.Select((c, i) => String.Format("{0} = @p{1}", c, i))),
                        String.Join(" and ", table.PrimaryKey.Select(c => String.Format("{0} = @p{1}", Quote(c.ColumnName), c.Ordinal))));
                    string insert = String.Format("insert into {0} ({1}) values ({2})", Quote(table.TableName),
                        String.Join(", ", columns), String.Join(", ", columns.Select((c, i) => "@p" + i)));
                    foreach (DataRow row in table.Rows)
                    {
                        try
                        {
                            if (table.PrimaryKey.Length == 0 || RowCommand(update, row).ExecuteNonQuery() == 0)
                            {
                                RowCommand(insert, row).ExecuteNonQuery();
                            }
                        }
                        catch (Exception error)
                        {
                            if (ApplyChangeFailed == null)
                            {
                                throw;
                            }
                            ApplyChangeFailed(this, new ApplyChangeFailedEventArgs(error));
                        }
                    }
                }
                return 0;
            });
        }

        public override void Dispose()
        {
            Connection.Dispose();
        }

        private T Run<T>(Func<T> work)
        {
            Connection.Open();
            try
            {
                return work();
            }
            finally
            {
                Connection.Close();
            }
        }

        private DbCommand Command(string text)
        {
            DbCommand command = Connection.CreateCommand();
            command.CommandText = text;
            return command;
        }

        private DbCommand RowCommand(string text, DataRow row)
        {
            DbCommand command = Command(text);
            for (int i = 0; i < row.Table.Columns.Count; i++)
            {
                Add(command, "@p" + i, row[i]);
            }
            return command;
        }

        private static void Add(DbCommand command, string name, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }

        private static string Quote(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Columns of other types, such as decimal or byte arrays, throw here. The library's client
        /// provider creates tables with such columns too.
        /// </summary>
        private static string SqlType(DataColumn column)
        {
            switch (Type.GetTypeCode(column.DataType))
            {
                case TypeCode.Int32: return "int";
                case TypeCode.Int64: return "bigint";
                case TypeCode.Boolean: return "bit";
                case TypeCode.DateTime: return "datetime";
                case TypeCode.Double: return "float";
                case TypeCode.String: return column.MaxLength > 0 ? String.Format("nvarchar({0})", column.MaxLength) : "ntext";
            }
            if (column.DataType == typeof(Guid))
            {
                return "uniqueidentifier";
            }
            throw new NotSupportedException(String.Format("Column type {0} of {1}.{2}", column.DataType, column.Table.TableName, column.ColumnName));
        }
    }
}
