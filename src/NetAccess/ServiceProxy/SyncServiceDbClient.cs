namespace Modes.NetAccess.ServiceProxy {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0"), 
     System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SyncServiceDbClient : System.ServiceModel.ClientBase<ISyncServiceDb>, ISyncServiceDb {
        
        public SyncServiceDbClient() {
        }
        
        public SyncServiceDbClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SyncServiceDbClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SyncServiceDbClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SyncServiceDbClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Microsoft.Synchronization.Data.SyncServerInfo GetServerInfo(Microsoft.Synchronization.Data.SyncSession syncSession) {
            return base.Channel.GetServerInfo(syncSession);
        }
        
        public Microsoft.Synchronization.Data.SyncContext ApplyChanges(Microsoft.Synchronization.Data.SyncGroupMetadata groupMetadata, System.Data.DataSet dataSet, Microsoft.Synchronization.Data.SyncSession syncSession) {
            return base.Channel.ApplyChanges(groupMetadata, dataSet, syncSession);
        }
        
        public Microsoft.Synchronization.Data.SyncContext GetChanges(Microsoft.Synchronization.Data.SyncGroupMetadata groupMetadata, Microsoft.Synchronization.Data.SyncSession syncSession) {
            return base.Channel.GetChanges(groupMetadata, syncSession);
        }
        
        public Microsoft.Synchronization.Data.SyncSchema GetSchema(string[] tableNames, Microsoft.Synchronization.Data.SyncSession syncSession) {
            return base.Channel.GetSchema(tableNames, syncSession);
        }
    }
}
