// Stand-in for Sync Services for ADO.NET (offline), which no registry serves: the types that
// travel between the client and the server's synchronisation service, serializable by
// XmlSerializer.
using System;
using System.Collections.Generic;
using System.Data;

namespace Microsoft.Synchronization.Data
{
    public class SyncParameter
    {
        public SyncParameter()
        {
        }

        public SyncParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class SyncSession
    {
        public SyncSession()
        {
            SyncParameters = new List<SyncParameter>();
        }

        public List<SyncParameter> SyncParameters { get; set; }
    }

    public class SyncGroupMetadata
    {
        public SyncGroupMetadata()
        {
            TableNames = new List<string>();
        }

        public string GroupName { get; set; }
        public List<string> TableNames { get; set; }
    }

    /// <summary>
    /// The structure of the requested tables, without rows.
    /// </summary>
    public class SyncSchema
    {
        public DataSet SchemaDataSet { get; set; }
    }

    /// <summary>
    /// The rows of a group's tables.
    /// </summary>
    public class SyncContext
    {
        public DataSet DataSet { get; set; }
    }

    public class SyncServerInfo
    {
    }
}
