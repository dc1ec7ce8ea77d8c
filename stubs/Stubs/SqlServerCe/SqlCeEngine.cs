// Stand-in for SQL Server Compact's SqlCeEngine (System.Data.SqlServerCe), a native Windows
// engine that no registry serves for this runtime. The database file is an SQLite file.
using System;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeEngine : IDisposable
    {
        public string LocalConnectionString { get; set; }

        /// <summary>
        /// Creates the database file; fails where the file exists, as SQL Server Compact does.
        /// </summary>
        public void CreateDatabase()
        {
            string path = SqlCeConnection.GetFilePath(LocalConnectionString);
            if (File.Exists(path))
            {
                throw new IOException(String.Format("The database file already exists: {0}", path));
            }
            SqliteConnection.CreateFile(path);
        }

        /// <summary>
        /// Holds nothing open: the file is created and closed by CreateDatabase.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
