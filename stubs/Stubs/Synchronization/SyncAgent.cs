// Stand-in for Sync Services for ADO.NET (offline), which no registry serves: the agent that
// fills a client database from a server sync provider, table group by table group.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Microsoft.Synchronization.Data;

namespace Microsoft.Synchronization
{
    public enum TableCreationOption
    {
        UploadExistingOrCreateNewTable
    }

    public enum SyncDirection
    {
        DownloadOnly,
        UploadOnly
    }

    public class SyncGroup
    {
        public SyncGroup(string groupName)
        {
            GroupName = groupName;
        }

        public string GroupName { get; private set; }
    }

    public class SyncTable
    {
        public SyncTable(string tableName)
        {
            TableName = tableName;
        }

        public string TableName { get; private set; }
        public TableCreationOption CreationOption { get; set; }
        public SyncDirection SyncDirection { get; set; }
        public SyncGroup SyncGroup { get; set; }
    }

    public class SyncConfiguration
    {
        public SyncConfiguration()
        {
            SyncTables = new Collection<SyncTable>();
            SyncParameters = new Collection<SyncParameter>();
        }

        public Collection<SyncTable> SyncTables { get; private set; }
        public Collection<SyncParameter> SyncParameters { get; private set; }
    }

    public class SyncAgent : IDisposable
    {
        public SyncAgent()
        {
            Configuration = new SyncConfiguration();
        }

        public ClientSyncProvider LocalProvider { get; set; }
        public ServerSyncProvider RemoteProvider { get; set; }
        public SyncConfiguration Configuration { get; private set; }

        /// <summary>
        /// For each group of the configured tables, in their order: creates the tables missing
        /// from the client from the server's schema, sends the rows of the upload tables and
        /// applies the server's rows of the download tables. Every call to the server carries the
        /// configured parameters; its errors come out of here.
        /// </summary>
        public void Synchronize()
        {
            foreach (SyncGroup group in Configuration.SyncTables.Select(t => t.SyncGroup).Distinct().ToList())
            {
                List<SyncTable> tables = Configuration.SyncTables.Where(t => t.SyncGroup == group).ToList();
                SyncSession session = new SyncSession();
                session.SyncParameters.AddRange(Configuration.SyncParameters);

                Collection<string> missing = new Collection<string>(tables.Select(t => t.TableName).Where(name => !LocalProvider.TableExists(name)).ToList());
                if (missing.Count > 0)
                {
                    foreach (DataTable table in RemoteProvider.GetSchema(missing, session).SchemaDataSet.Tables)
                    {
                        LocalProvider.CreateTable(table);
                    }
                }

                List<string> upload = tables.Where(t => t.SyncDirection == SyncDirection.UploadOnly).Select(t => t.TableName).ToList();
                if (upload.Count > 0)
                {
                    SyncGroupMetadata metadata = new SyncGroupMetadata { GroupName = group.GroupName, TableNames = upload };
                    RemoteProvider.ApplyChanges(metadata, LocalProvider.GetChanges(upload), session);
                }

                List<string> download = tables.Where(t => t.SyncDirection == SyncDirection.DownloadOnly).Select(t => t.TableName).ToList();
                if (download.Count > 0)
                {
                    SyncGroupMetadata metadata = new SyncGroupMetadata { GroupName = group.GroupName, TableNames = download };
                    LocalProvider.ApplyChanges(RemoteProvider.GetChanges(metadata, session).DataSet);
                }
            }
        }

        public void Dispose()
        {
            if (LocalProvider != null)
            {
                LocalProvider.Dispose();
            }
        }
    }
}
