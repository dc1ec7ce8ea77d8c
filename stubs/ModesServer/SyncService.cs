// Stand-in for the Modes server's synchronisation service (ISyncServiceDb), a part of a whole
// host program that can't be had here. Its tables, with their structure and rows, come from a
// data file: a DataSet written as XML with its schema.
using System;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.Transactions;
using Microsoft.Synchronization.Data;
using Modes.NetAccess.ServiceProxy;

namespace ModesServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true)]
    public class SyncService : ISyncServiceDb
    {
        public SyncService(DataSet data)
        {
            Data = data;
        }

        /// <summary>
        /// The server's tables, named as the client names them (dbo.MODES_...).
        /// </summary>
        public DataSet Data { get; private set; }

        /// <summary>
        /// Hosts the service at http://host:8082/ServiceMODES/ with the tables of the data file.
        /// </summary>
        public static ServiceHost Start(string host, string dataFile)
        {
            DataSet data = new DataSet();
            data.ReadXml(dataFile, XmlReadMode.ReadSchema);

            // The same quotas as the client's binding in SyncAgentDb.
            BasicHttpBinding binding = new BasicHttpBinding();
            binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxDepth = int.MaxValue;
            binding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            binding.MaxReceivedMessageSize = int.MaxValue;

            ServiceHost serviceHost = new ServiceHost(new SyncService(data), new Uri(String.Format("http://{0}:8082/ServiceMODES/", host)));
            serviceHost.AddServiceEndpoint(typeof(ISyncServiceDb), binding, "").Behaviors.Add(new Modes.MessageCompressionAttribute());
            serviceHost.Open();
            // Mono's ServiceHost.Open leaves an ambient transaction on the thread that opens it,
            // which the caller's database connections would then enlist in.
            Transaction.Current = null;
            return serviceHost;
        }

        public SyncServerInfo GetServerInfo(SyncSession syncSession)
        {
            Log("GetServerInfo", new string[0], syncSession);
            return new SyncServerInfo();
        }

        /// <summary>
        /// The structure, without rows, of each named table that the server has.
        /// </summary>
        public SyncSchema GetSchema(string[] tableNames, SyncSession syncSession)
        {
            Log("GetSchema", tableNames, syncSession);
            DataSet schema = new DataSet();
            foreach (string name in tableNames.Where(n => Data.Tables.Contains(n)))
            {
                schema.Tables.Add(Data.Tables[name].Clone());
            }
            return new SyncSchema { SchemaDataSet = schema };
        }

        /// <summary>
        /// The rows of the group's tables; where the session carries @RigthMargin, rows whose dt
        /// is later are left out.
        /// </summary>
        public SyncContext GetChanges(SyncGroupMetadata groupMetadata, SyncSession syncSession)
        {
            Log("GetChanges", groupMetadata.TableNames, syncSession);
            SyncParameter margin = syncSession.SyncParameters.FirstOrDefault(p => p.Name == "@RigthMargin");
            DataSet changes = new DataSet();
            foreach (string name in groupMetadata.TableNames.Where(n => Data.Tables.Contains(n)))
            {
                DataTable table = Data.Tables[name];
                DataTable rows = table.Clone();
                changes.Tables.Add(rows);
                foreach (DataRow row in table.Rows)
                {
                    if (margin == null || !table.Columns.Contains("dt") || row.IsNull("dt") || (DateTime)row["dt"] <= (DateTime)margin.Value)
                    {
                        rows.ImportRow(row);
                    }
                }
            }
            return new SyncContext { DataSet = changes };
        }

        /// <summary>
        /// Stores the uploaded rows in the server's tables by their primary key.
        /// </summary>
        public SyncContext ApplyChanges(SyncGroupMetadata groupMetadata, DataSet dataSet, SyncSession syncSession)
        {
            Log("ApplyChanges", groupMetadata.TableNames, syncSession);
            foreach (DataTable uploaded in dataSet.Tables.Cast<DataTable>().Where(t => Data.Tables.Contains(t.TableName)))
            {
                DataTable table = Data.Tables[uploaded.TableName];
                foreach (DataRow row in uploaded.Rows)
                {
                    object[] values = table.Columns.Cast<DataColumn>().Select(c => uploaded.Columns.Contains(c.ColumnName) ? row[c.ColumnName] : DBNull.Value).ToArray();
                    // Mono's DataTable.LoadDataRow fails on a key that is present, so the row of
                    // the key is looked up first.
                    DataRow existing = table.Rows.Find(table.PrimaryKey.Select(c => values[c.Ordinal]).ToArray());
                    if (existing == null)
                    {
                        table.Rows.Add(values);
                    }
                    else
                    {
                        existing.ItemArray = values;
                    }
                }
            }
            return new SyncContext { DataSet = new DataSet() };
        }

        private static void Log(string operation, System.Collections.Generic.IEnumerable<string> tableNames, SyncSession syncSession)
        {
            Console.WriteLine("{0} [{1}] {2}", operation, String.Join(", ", tableNames),
                String.Join(", ", syncSession.SyncParameters.Select(p => String.Format("{0}={1}", p.Name, p.Value))));
        }
    }
}
