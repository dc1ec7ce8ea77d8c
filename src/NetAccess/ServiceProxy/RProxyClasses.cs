using System.Data;

namespace Modes.NetAccess.ServiceProxy
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IServiceModesCallback
    {

        [System.ServiceModel.OperationContractAttribute(IsOneWay = true, Action = "http://renteza.ru.Modes/IServiceModes/OnCompletedOperation")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.Common.ResultOperationConnect))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.Common.ResultOperationSaveOriginal))]
        void OnCompletedOperation(Modes.Common.ResultOperation resultOperation);

        [System.ServiceModel.OperationContractAttribute(IsOneWay = true, Action = "http://renteza.ru.Modes/IServiceModes/OnEvent")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventBack))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventInterLevel))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventLayerNotify))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventUserAccess))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventBusinesProcess))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventNSIInfoGW))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventZVK))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventPG))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventSDC))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventModuleWorkProcess))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventMaket))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventDataInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventNSIInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventReglametTaskNotification))]
        void OnEvent(MEvent AEvent);

        [System.ServiceModel.OperationContractAttribute(IsOneWay = true, Action = "http://renteza.ru.Modes/IServiceModes/OnIsAlive")]
        void OnIsAlive();

        [System.ServiceModel.OperationContractAttribute(IsOneWay = true, Action = "http://renteza.ru.Modes/IServiceModes/OnClose")]
        void OnClose();
    }

    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "ServiceProxy.ISyncServiceDb")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ISyncServiceDb
    {
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ISyncServiceDb/GetServerInfo", ReplyAction = "http://tempuri.org/ISyncServiceDb/GetServerInfoResponse")]
        Microsoft.Synchronization.Data.SyncServerInfo GetServerInfo(Microsoft.Synchronization.Data.SyncSession syncSession);
        
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ISyncServiceDb/ApplyChanges", ReplyAction = "http://tempuri.org/ISyncServiceDb/ApplyChangesResponse")]
        Microsoft.Synchronization.Data.SyncContext ApplyChanges(Microsoft.Synchronization.Data.SyncGroupMetadata groupMetadata, DataSet dataSet, Microsoft.Synchronization.Data.SyncSession syncSession);
        
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ISyncServiceDb/GetChanges", ReplyAction = "http://tempuri.org/ISyncServiceDb/GetChangesResponse")]
        Microsoft.Synchronization.Data.SyncContext GetChanges(Microsoft.Synchronization.Data.SyncGroupMetadata groupMetadata, Microsoft.Synchronization.Data.SyncSession syncSession);
        
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ISyncServiceDb/GetSchema", ReplyAction = "http://tempuri.org/ISyncServiceDb/GetSchemaResponse")]
        Microsoft.Synchronization.Data.SyncSchema GetSchema(string[] tableNames, Microsoft.Synchronization.Data.SyncSession syncSession);
    }
}
