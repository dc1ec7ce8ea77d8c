// Stand-in for Sync Services for ADO.NET (offline), which no registry serves: the providers of
// the server and of the client databases.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Microsoft.Synchronization.Data
{
    /// <summary>
    /// This stub declares only these three operations, whereas the library's ServerSyncProvider
    /// also requires GetServerInfo.
    /// </summary>
    public abstract class ServerSyncProvider
    {
        public abstract SyncSchema GetSchema(Collection<string> tableNames, SyncSession syncSession);
        public abstract SyncContext GetChanges(SyncGroupMetadata groupMetadata, SyncSession syncSession);
        public abstract SyncContext ApplyChanges(SyncGroupMetadata groupMetadata, DataSet dataSet, SyncSession syncSession);
    }

    /// <summary>
    /// Hands each call on to the operation of the same name of a synchronisation service's client
    /// proxy.
    /// </summary>
    public class ServerSyncProviderProxy : ServerSyncProvider
    {
        private readonly object _serviceProxy;

        public ServerSyncProviderProxy(object serviceProxy)
        {
            _serviceProxy = serviceProxy;
        }

        public override SyncSchema GetSchema(Collection<string> tableNames, SyncSession syncSession)
        {
            string[] names = new string[tableNames.Count];
            tableNames.CopyTo(names, 0);
            return (SyncSchema)Call("GetSchema", names, syncSession);
        }

        public override SyncContext GetChanges(SyncGroupMetadata groupMetadata, SyncSession syncSession)
        {
            return (SyncContext)Call("GetChanges", groupMetadata, syncSession);
        }

        public override SyncContext ApplyChanges(SyncGroupMetadata groupMetadata, DataSet dataSet, SyncSession syncSession)
        {
            return (SyncContext)Call("ApplyChanges", groupMetadata, dataSet, syncSession);
        }

        private object Call(string operation, params object[] arguments)
        {
            try
            {
                return _serviceProxy.GetType().GetMethod(operation).Invoke(_serviceProxy, arguments);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }

    /// <summary>
    /// These arguments carry only the error, whereas the library's ApplyChangeFailedEventArgs also
    /// describe the conflict and the action to take.
    /// </summary>
    public class ApplyChangeFailedEventArgs : EventArgs
    {
        public ApplyChangeFailedEventArgs(Exception error)
        {
            Error = error;
        }

        public Exception Error { get; private set; }
    }

    public abstract class ClientSyncProvider : IDisposable
    {
        internal abstract bool TableExists(string tableName);
        internal abstract void CreateTable(DataTable schema);
        internal abstract DataSet GetChanges(IEnumerable<string> tableNames);
        internal abstract void ApplyChanges(DataSet dataSet);
        public abstract void Dispose();
    }
}
