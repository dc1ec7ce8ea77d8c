/*
 * Maps a storage type to an Enterprise Library Database. SqlCE gives a SqlCeDatabase over the
 * connection string. Any other value, such as one cast from an int, throws NotSupportedException
 * with that value as its message.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.SqlCe;

namespace Infrastructure
{
    public enum SqlStorageType
    {
        SqlCE
    }

    public static class DatabaseFactoryExtention
    {
        public static Database CreateDatabase(string connectionString, SqlStorageType storageType)
        {
            switch (storageType)
            {
                case SqlStorageType.SqlCE:
                    return new SqlCeDatabase(connectionString);
                default:
                    throw new NotSupportedException(storageType.ToString());
            }
        }
    }
}
