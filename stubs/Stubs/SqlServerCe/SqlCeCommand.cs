// Stand-in for SQL Server Compact's SqlCeCommand (System.Data.SqlServerCe). It runs SQL Server
// Compact statements on SQLite (Mono.Data.Sqlite), turning the dialect's differences that the
// callers use into SQLite's and giving SQL Server Compact's results.
using System;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        private static readonly Regex DeleteWithoutFrom = new Regex(@"^(\s*delete)\s+(?!from\b)", RegexOptions.IgnoreCase);
        private static readonly Regex InsertWithoutInto = new Regex(@"^(\s*insert)\s+(?!into\b)", RegexOptions.IgnoreCase);
        // '%;' + cast(x as nvarchar(16)) + ';%': a + beside a string literal concatenates.
        private static readonly Regex Concatenation = new Regex(@"(?<='\s*)\+|\+(?=\s*')");
        private static readonly Regex Nonclustered = new Regex(@"\bNONCLUSTERED\s+", RegexOptions.IgnoreCase);
        // An identity column must be the table's integer primary key in SQLite.
        private static readonly Regex IdentityKey = new Regex(@"\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*1\s*\)((?:\s+NOT\s+NULL)?)\s+PRIMARY\s+KEY", RegexOptions.IgnoreCase);
        private static readonly Regex AlterIdentity = new Regex(@"^\s*ALTER\s+TABLE\s+\[([^\]]+)\]\s+ALTER\s+COLUMN\s+\[[^\]]+\]\s+IDENTITY\s*\(\s*(-?\d+)\s*,\s*1\s*\)\s*;?\s*$", RegexOptions.IgnoreCase);
        /// <summary>
        /// The temporary views carry only the columns created in the script below. SQL Server
        /// Compact's INFORMATION_SCHEMA views carry more, such as DATA_TYPE in COLUMNS, so a query
        /// naming such a column fails here.
        /// </summary>
        private static readonly Regex InformationSchema = new Regex(@"\bINFORMATION_SCHEMA\.(TABLES|COLUMNS|INDEXES)\b", RegexOptions.IgnoreCase);

        /// <summary>
        /// Fills the views of INFORMATION_SCHEMA, as temporary tables of the connection, from the
        /// file's tables as they stand now.
        /// </summary>
        private const string InformationSchemaScript = @"
create temp table if not exists INFORMATION_SCHEMA_TABLES (TABLE_NAME nvarchar(128), TABLE_TYPE nvarchar(30));
create temp table if not exists INFORMATION_SCHEMA_COLUMNS (TABLE_NAME nvarchar(128), COLUMN_NAME nvarchar(128), IS_NULLABLE nvarchar(3), AUTOINC_INCREMENT bigint);
create temp table if not exists INFORMATION_SCHEMA_INDEXES (TABLE_NAME nvarchar(128), INDEX_NAME nvarchar(128), COLUMN_NAME nvarchar(128));
delete from temp.INFORMATION_SCHEMA_TABLES;
delete from temp.INFORMATION_SCHEMA_COLUMNS;
delete from temp.INFORMATION_SCHEMA_INDEXES;
insert into temp.INFORMATION_SCHEMA_TABLES
    select t.name, 'TABLE' from main.sqlite_master t where t.type = 'table' and t.name not like 'sqlite\_%' escape '\';
insert into temp.INFORMATION_SCHEMA_COLUMNS
    select t.name, c.name,
           case when c.""notnull"" = 1 or c.pk > 0 then 'NO' else 'YES' end,
           case when c.pk = 1 and upper(c.type) = 'INTEGER' and upper(t.sql) like '%AUTOINCREMENT%' then 1 end
    from main.sqlite_master t join pragma_table_info(t.name) c
    where t.type = 'table' and t.name not like 'sqlite\_%' escape '\' order by t.name, c.cid;
insert into temp.INFORMATION_SCHEMA_INDEXES
    select t.name, i.name, c.name
    from main.sqlite_master t join pragma_index_list(t.name) i join pragma_index_info(i.name) c
    where t.type = 'table' and t.name not like 'sqlite\_%' escape '\';";

        private readonly SqliteCommand _inner = new SqliteCommand();
        private SqlCeConnection _connection;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            CommandType = CommandType.Text;
            _connection = connection;
        }

        public override string CommandText { get; set; }

        public override int CommandTimeout
        {
            get { return _inner.CommandTimeout; }
            set { _inner.CommandTimeout = value; }
        }

        /// <summary>
        /// CommandType is stored but never read, so every command runs as SQL text. SQL Server
        /// Compact's SqlCeCommand also runs CommandType.TableDirect by opening the named table.
        /// </summary>
        public override CommandType CommandType { get; set; }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
            set { _connection = (SqlCeConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return _inner.Parameters; }
        }

        /// <summary>
        /// The transaction set here never reaches the SQLite command, so statements run outside it.
        /// SqlCeCommand runs inside its Transaction.
        /// </summary>
        protected override DbTransaction DbTransaction { get; set; }

        public override void Cancel()
        {
            _inner.Cancel();
        }

        /// <summary>
        /// Prepare does nothing in this stub, while SqlCeCommand prepares the command on the data
        /// source.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return _inner.CreateParameter();
        }

        public override int ExecuteNonQuery()
        {
            return ToSqlite().ExecuteNonQuery();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ToSqlite().ExecuteReader(behavior);
        }

        public override object ExecuteScalar()
        {
            using (DbDataReader reader = ToSqlite().ExecuteReader())
            {
                if (!reader.Read())
                {
                    return null;
                }
                object value = reader.GetValue(0);
                // An expression has no declared type and SQLite gives its integers as Int64, where
                // SQL Server Compact gives COUNT(*) and other integer expressions as Int32.
                if (value is long && String.IsNullOrEmpty(reader.GetDataTypeName(0)))
                {
                    return Convert.ToInt32(value);
                }
                return value;
            }
        }

        private SqliteCommand ToSqlite()
        {
            SqliteConnection connection = _connection.Inner;
            string text = CommandText;

            Match alter = AlterIdentity.Match(text);
            if (alter.Success)
            {
                // The next generated value of an AUTOINCREMENT key is one past the table's row in
                // sqlite_sequence.
                SqliteCommand sequence = new SqliteCommand("delete from sqlite_sequence where name = @name; insert into sqlite_sequence (name, seq) values (@name, @seq);", connection);
                sequence.Parameters.Add(new SqliteParameter("@name", alter.Groups[1].Value));
                sequence.Parameters.Add(new SqliteParameter("@seq", long.Parse(alter.Groups[2].Value) - 1));
                return sequence;
            }

            text = DeleteWithoutFrom.Replace(text, "$1 from ");
            text = InsertWithoutInto.Replace(text, "$1 into ");
            text = Concatenation.Replace(text, "||");
            text = Nonclustered.Replace(text, "");
            text = IdentityKey.Replace(text, "integer$1 PRIMARY KEY AUTOINCREMENT");
            if (InformationSchema.IsMatch(text))
            {
                using (SqliteCommand refresh = new SqliteCommand(InformationSchemaScript, connection))
                {
                    refresh.ExecuteNonQuery();
                }
                text = InformationSchema.Replace(text, "temp.INFORMATION_SCHEMA_$1");
            }

            // SQL Server Compact takes a parameter's name with or without its '@'.
            foreach (SqliteParameter parameter in _inner.Parameters)
            {
                if (!parameter.ParameterName.StartsWith("@"))
                {
                    parameter.ParameterName = "@" + parameter.ParameterName;
                }
            }
            _inner.Connection = connection;
            _inner.CommandText = text;
            return _inner;
        }
    }
}
