namespace Modes.NetAccess.ServiceProxy {
    using System.Data;
    using System;
    using System.ServiceModel;
    using Modes.Model53500;
    using Modes.Model53500.LocalEnums;
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Transmit client-> server
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://renteza.ru.Modes", ConfigurationName="ServiceProxy.IServiceModes", CallbackContract=typeof(IServiceModesCallback))]
    public interface IServiceModes {
        
        /// <summary>
        /// Получить гейты
        /// </summary>
        /// <returns>
        /// Массив объектов GateWay</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetGates", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetGatesResponse")]
        Modes.DataAccess.GateWay[] GetGates();
        
        /// <summary>
        /// Установить гейт(ы)
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/SetGates", ReplyAction="http://renteza.ru.Modes/IServiceModes/SetGatesResponse")]
        Modes.Common.ResultOperation SetGates(Modes.DataAccess.GateWay[] modifedGates, int[] removed);
        
        /// <summary>
        /// Получить все роли для модеса
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetAllRoles", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetAllRolesResponse")]
        Modes.Common.CardRole[] GetAllRoles();
        
        /// <summary>
        /// Получить всех пользователей
        /// </summary>
        /// <returns>
        /// Массив пользователей<br />
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetAllUsers", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetAllUsersResponse")]
        Modes.Common.CardUser[] GetAllUsers();
        
        /// <summary>
        /// Получить пользователя(и)
        /// </summary>
        /// <returns>
        /// пользователей<br />
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetUsers", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetUsersResponse")]
        Modes.Common.CardUser[] GetUsers(string[] ids);
        
        /// <summary>
        /// Установить пользователя(ей)
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/SetUsers", ReplyAction="http://renteza.ru.Modes/IServiceModes/SetUsersResponse")]
        void SetUsers(Modes.Common.CardUser[] user);
        
        /// <summary>
        /// Удалить(и) пользователя(ей)
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/RemoveUsers", ReplyAction="http://renteza.ru.Modes/IServiceModes/RemoveUsersResponse")]
        void RemoveUsers(string[] ids);
        
        /// <summary>
        /// Получить список СВ
        /// </summary>
        /// <returns>
        /// Массив данных о слоях<br />
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetLayers", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetLayersResponse")]
        Modes.DataAccess.OptionsDataSet GetLayers();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetMaxVersion", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetMaxVersionResponse")]
        System.DateTime GetMaxVersion();
        
        /// <summary>
        /// Получить список абонентов
        /// </summary>
        /// <returns>
        /// Массив абонетов</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetAbonents", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetAbonentsResponse")]
        Modes.DataAccess.OptionsDataSet GetAbonents();
        
        /// <summary>
        /// Метод возвращает тип и номер версии расписания
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetSchedule", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetScheduleResponse")]
        Modes.DataAccess.OptionsDataSet GetSchedule();
        
        /// <summary>
        /// Метод возвращает дату и время изменения расписания
        /// </summary>
        /// <returns>
        /// Дата и время изменения расписания</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetScheduleVersion", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetScheduleVersionResponse")]
        System.DateTime GetScheduleVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/ExecuteMaintainDB", ReplyAction="http://renteza.ru.Modes/IServiceModes/ExecuteMaintainDBResponse")]
        Modes.Common.ResultOperation ExecuteMaintainDB();
        
        /// <summary>
        /// Получить системные опции
        /// </summary>
        /// <returns>
        /// Массив</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetSysOptions", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetSysOptionsResponse")]
        Modes.DataAccess.OptionsDataSet GetSysOptions();
        
        /// <summary>
        /// Получить типы перечислений (типы значений входящие в перечисление - перечисления)
        /// </summary>
        /// <returns>
        /// Массив типов</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetLocalEnumTypes", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetLocalEnumTypesResponse")]
        Modes.Model53500.LocalEnums.EnumValueType[] GetLocalEnumTypes();
        
        /// <summary>
        /// Получить данные о метаданных
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetMetadata", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetMetadataResponse")]
        Modes.DataAccess.MetadataDataSet GetMetadata();
        
        /// <summary>
        /// Получить данные о метаданных
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetMetadataByArea", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetMetadataByAreaResponse")]
        Modes.DataAccess.MetadataDataSet GetMetadataByArea(int idArea);
        
        /// <summary>
        /// Получить данные о метаданных по дате
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetMetadataByDay", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetMetadataByDayResponse")]
        Modes.DataAccess.MetadataDataSet GetMetadataByDay(System.DateTime date, int idArea);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetMetaDataVersion", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetMetaDataVersionResponse")]
        System.DateTime GetMetaDataVersion(int idArea);
        
        /// <summary>
        /// Получить данные о объектах эл
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetEquipments", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetEquipmentsResponse")]
        Modes.DataAccess.EquipmentsDataSet GetEquipments();
        
        /// <summary>
        /// Получить данные о объектах эл
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetEquipmentsByArea", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetEquipmentsByAreaResponse")]
        Modes.DataAccess.EquipmentsDataSet GetEquipmentsByArea(int idArea);
        
        /// <summary>
        /// Получить данные о объектах эл
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetEquipmentsByDay", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetEquipmentsByDayResponse")]
        Modes.DataAccess.EquipmentsDataSet GetEquipmentsByDay(System.DateTime date, int idArea);
        
        /// <summary>
        /// Получить данные о объектах эл
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetEquipmentsByDayForObjs", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetEquipmentsByDayForObjsResponse")]
        Modes.DataAccess.EquipmentsDataSet GetEquipmentsByDayForObjs(System.DateTime date, int[] objIds, int idArea);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetPermanentRangeFromDay", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetPermanentRangeFromDayResponse")]
        System.Nullable<System.DateTime>[] GetPermanentRangeFromDay(System.DateTime dt);
        
        /// <summary>
        /// Получить сразу все периоды
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetAllPeriods", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetAllPeriodsResponse")]
        Modes.DataAccess.ModulesDataSet GetAllPeriods();
        
        /// <summary>
        /// Получить период по дате и версии
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetModuleByDate", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetModuleByDateResponse")]
        Modes.DataAccess.ModulesDataSet GetModuleByDate(System.DateTime dt, string vtRef);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetVersionModule", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetVersionModuleResponse")]
        System.DateTime GetVersionModule(Modes.ModesModule module);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetModuleFromDate", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetModuleFromDateResponse")]
        Modes.ModuleDate[] GetModuleFromDate(Modes.ModesModule module, System.DateTime dt);
        
        /// <summary>
        /// Получить сразу все периоды
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetAllPeriodsLocal", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetAllPeriodsLocalResponse")]
        Modes.DataAccess.ModulesDataSet GetAllPeriodsLocal();
        
        /// <summary>
        /// Получить период по дате и версии
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetModuleByDateLocal", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetModuleByDateLocalResponse")]
        Modes.DataAccess.ModulesDataSet GetModuleByDateLocal(System.DateTime dt, string vtRef);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetVersionModuleLocal", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetVersionModuleLocalResponse")]
        System.DateTime GetVersionModuleLocal(Modes.ModesModule module);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetModuleFromDateLocal", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetModuleFromDateLocalResponse")]
        Modes.ModuleDate[] GetModuleFromDateLocal(Modes.ModesModule module, System.DateTime dt);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetRawLocalModules", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetRawLocalModulesResponse")]
        Modes.DataAccess.ModulesDataSet GetRawLocalModules(bool isLocalModules);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/UpdateRawLocalModules", ReplyAction="http://renteza.ru.Modes/IServiceModes/UpdateRawLocalModulesResponse")]
        void UpdateRawLocalModules(Modes.DataAccess.ModulesDataSet modules, bool isLocalModules, bool IsIdentity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetPlanByDay", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetPlanByDayResponse")]
        Modes.DataAccess.PlanDataSet GetPlanByDay(System.DateTime dt, int[] types, Modes.SerializeGenObjectId[] objects);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetPlanNoData", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetPlanNoDataResponse")]
        System.Collections.Generic.KeyValuePair<System.DateTime, System.Collections.Generic.KeyValuePair<string, Modes.PlanType>[]>[] GetPlanNoData(System.Collections.Generic.KeyValuePair<System.DateTime, Modes.PlanType>[][] query);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetPlanValuesActual", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetPlanValuesActualResponse")]
        Modes.DataAccess.PlanDataSet GetPlanValuesActual(System.DateTime dtFrom, System.DateTime dtTo, Modes.SerializeGenObjectId genObject);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetPlanFactors", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetPlanFactorsResponse")]
        Modes.DataAccess.PlanDataSet GetPlanFactors();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetPlanVersions", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetPlanVersionsResponse")]
        Modes.DataAccess.GateTaskVersion[] GetPlanVersions(System.DateTime date);
        
        /// <summary>
        /// Проверить наличия соединения клиента с сервером
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/CheckConnection", ReplyAction="http://renteza.ru.Modes/IServiceModes/CheckConnectionResponse")]
        bool CheckConnection(Modes.ClientType client);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/ConnectToService", ReplyAction="http://renteza.ru.Modes/IServiceModes/ConnectToServiceResponse")]
        Modes.Common.ResultOperationConnect ConnectToService(Modes.ClientType client, Modes.CommunicationType communicationType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/DisСonnect", ReplyAction="http://renteza.ru.Modes/IServiceModes/DisСonnectResponse")]
        void DisСonnect();
        
        /// <summary>
        /// Получить описание отчетов
        /// </summary>
        /// <returns>
        /// Массив</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetReportDefinitions", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetReportDefinitionsResponse")]
        Modes.ReportDef[] GetReportDefinitions();
        
        /// <summary>
        /// Изменить описание отчета
        /// </summary>
        /// <param name="reportDef">
        /// Описание отчета</param    >
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/ChangeReportDefinition", ReplyAction="http://renteza.ru.Modes/IServiceModes/ChangeReportDefinitionResponse")]
        void ChangeReportDefinition(ref Modes.ReportDef reportDef);
        
        /// <summary>
        /// Сгенерировать отчет
        /// </summary>
        /// <param name="reportType">
        /// Тип отчета</param    >
        /// <param name="reportDef">
        /// Описание отчета</param    >
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GenerateReport", ReplyAction="http://renteza.ru.Modes/IServiceModes/GenerateReportResponse")]
        System.IO.Stream GenerateReport(string reportType, Modes.ReportDef reportDef);
        
        /// <summary>
        /// Добавить отчет
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/AddReport", ReplyAction="http://renteza.ru.Modes/IServiceModes/AddReportResponse")]
        Modes.ReportDef AddReport(string name, byte[] report);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/RemoveReport", ReplyAction="http://renteza.ru.Modes/IServiceModes/RemoveReportResponse")]
        void RemoveReport(int reportId);
        
        /// <summary>
        /// Изменить описание отчета
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/ChangeReportDescription", ReplyAction="http://renteza.ru.Modes/IServiceModes/ChangeReportDescriptionResponse")]
        void ChangeReportDescription(int reportId, string description);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/ChangeReportMacros", ReplyAction="http://renteza.ru.Modes/IServiceModes/ChangeReportMacrosResponse")]
        void ChangeReportMacros(int reportId, string macros);
        
        /// <returns>
        /// Массив заявок
        /// </returns>
        /// <remarks>
        /// 53500
        /// </remarks>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetZVK53500ByFilter", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetZVK53500ByFilterResponse")]
        Modes.ZVKHeader[] GetZVK53500ByFilter(System.DateTime dtBegin, System.DateTime dtEnd);
        
        /// <summary>
        /// Получить заявки ЗВК по фильтру
        /// </summary>
        /// <returns>
        /// Массив заявок
        /// </returns>
        /// <remarks>
        /// 53101
        /// </remarks>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetZVK53101ByFilter", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetZVK53101ByFilterResponse")]
        Modes.ZVKHeader[] GetZVK53101ByFilter(System.DateTime dtBegin, System.DateTime dtEnd);
        
        /// <summary>
        /// Получить заявку по Id
        /// </summary>
        /// <param name="idZVK">
        /// Идентификатор </param>
        /// <returns>
        /// Заявка
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetZVK", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetZVKResponse")]
        Modes.ZVK GetZVK(long idZVK);
        
        /// <summary>
        /// Получить заявки по фильтру
        /// </summary>
        /// <returns>
        /// Массив заявок
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetZVKByFilter", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetZVKByFilterResponse")]
        Modes.ZVK[] GetZVKByFilter(System.DateTime dtBegin, System.DateTime dtEnd, System.Nullable<Modes.DataAccess.ModelType> modelType, int[] objectInner, int[] zvkWorkState, int[] zvkUserState, int[] zvkCat, int[] repairType);
        
        /// <summary>
        /// Добавить заявку
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/AddZVK")]
        void AddZVK(int id, int idZVKEquipment, int repairType, System.DateTime dtCreate, int selfNumber, int alienNumber, string userState, string workState, string deviceState, System.DateTime createDate, System.Nullable<System.DateTime> planDateBegin, System.Nullable<System.DateTime> planDateEnd, System.Nullable<System.DateTime> NeedRepairDateBegin, System.Nullable<System.DateTime> NeedRepairDateEnd, System.Nullable<System.DateTime> permitRepairDateBegin, System.Nullable<System.DateTime> permitRepairDateEnd, System.Nullable<System.DateTime> factRepairDateBegin, System.Nullable<System.DateTime> factRepairDateEnd, string enterpriseName, int category, string condConstruction, int deviceTypeId, string contentWorks, string secureInstructions, string relayInstructions, string operationalInstructions, string remainInWork, string derivedFromWork, double power, double powerDown, string gtpgValues, int childDeviceId, int idZvkHost);
        
        /// <summary>
        /// Удалить ZVK по идентификатору
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/DeleteZVK")]
        void DeleteZVK(long idZVK);
        
        /// <summary>
        /// Запись карты соответствия адреса
        /// </summary>
        /// <param name="zvkObjectsMap">
        /// Карта объектов</param    >
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/SetZVKObjectsMap")]
        void SetZVKObjectsMap(System.Collections.Generic.IList<Modes.ZVKObjectMap> zvkObjectsMap);
        
        /// <summary>
        /// Синхронизация объектов 53101 из ЕСМ
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/ZVKSyncDictionary")]
        void ZVKSyncDictionary();

        /// <summary>
        /// Получение оборудования из ЕСМ
        /// </summary>
        /// <returns>
        /// Массив асу
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/ZVKGetEquipments", ReplyAction="http://renteza.ru.Modes/IServiceModes/ZVKGetEquipmentsResponse")]
        Modes.ZVKEquipment[] ZVKGetEquipments();
        
        /// <summary>
        /// Получить историю обменов по ZVK
        /// </summary>
        /// <returns>
        /// Массив обменов
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/ZVKGetHistoryTransfer", ReplyAction="http://renteza.ru.Modes/IServiceModes/ZVKGetHistoryTransferResponse")]
        Modes.ZVKTransferItem[] ZVKGetHistoryTransfer();
        
        /// <summary>
        /// Возвращает строковое представление объекта отправки
        /// </summary>
        /// <param name="id">
        /// id отправки</param>
        /// <returns>
        /// строка</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/ZVKGetTransferItem", ReplyAction="http://renteza.ru.Modes/IServiceModes/ZVKGetTransferItemResponse")]
        string ZVKGetTransferItem(int id, int idZvkHost);
        
        /// <summary>
        /// Удалить заявку из очереди по идентификатору заявки
        /// </summary>
        /// <param name="id">
        /// id заявки</param    >
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/ZVKDeleteTransferItem")]
        void ZVKDeleteTransferItem(int id, int idZvkHost);
        
        /// <summary>
        /// Переводит заявку из Fail в Wait
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/ZVKResetStatusTransferItem")]
        void ZVKResetStatusTransferItem(int id, int idZvkHost);
        
        /// <summary>
        /// Получить соответствие содержания заявки и параметров из локальной БД
        /// </summary>
        /// <returns>
        /// Массив параметров</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetZVKParamsMap", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetZVKParamsMapResponse")]
        Modes.ZVKParamsMapItem[] GetZVKParamsMap();
        
        /// <summary>
        /// Получить карту соответствия объектов 53101 ЕСМ и 53500
        /// </summary>
        /// <returns>
        /// Таблица соответсвия</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetZVKObjectsMap", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetZVKObjectsMapResponse")]
        Modes.ZVKObjectMap[] GetZVKObjectsMap();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetLocalCCInfo", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetLocalCCInfoResponse")]
        Modes.LocalCCInfo GetLocalCCInfo();
        
        /// <summary>
        /// Получить параметры соединения
        /// </summary>
        /// <returns>
        /// Параметры соединения</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetConnectionParams", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetConnectionParamsResponse")]
        Modes.DataAccess.GateConnectionParam[] GetConnectionParams();
        
        /// <summary>
        /// Установить параметры гейтов
        /// </summary>
        /// <param name="modifed">
        /// Модифицированные</param    >
        /// <param name="removed">
        /// Удаленные</param    >
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/SetConnectionParams")]
        void SetConnectionParams(Modes.DataAccess.GateConnectionParam[] modifed, int[] removed);
        
        /// <summary>
        /// Получить последнюю версию заявки
        /// </summary>
        /// <returns>
        /// Актуальная версия заявки</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetActualVersion", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetActualVersionResponse")]
        Modes.DataAccess.GateTaskVersion[] GetActualVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetBackVersionByDay", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetBackVersionByDayResponse")]
        Modes.DataAccess.GateTaskVersion[] GetBackVersionByDay(System.DateTime dt, string ClientId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetCurrentGatePlanVersionByDay", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetCurrentGatePlanVersionByDayResponse")]
        Modes.DataAccess.GateTaskVersion[] GetCurrentGatePlanVersionByDay(System.DateTime dt, string ClientId);
        
        /// <summary>
        /// Получить все доступные и валидные сертификаты на текущем сервере
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetServerSertificates", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetServerSertificatesResponse")]
        Modes.BusinessLogic.CertificateDescriptor[] GetServerSertificates();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/SetMaket53500")]
        void SetMaket53500(Modes.DataAccess.MaketListDataSet Maket53500);
        
        /// <summary>
        /// Подтвердить макет
        /// </summary>
        /// <param name="maketUid">
        /// Идентификатор макета</param    >
        /// <param name="objInners">
        /// ID объектов подтверждения</param    >
        /// <param name="idLayer">
        /// ID слоя</param    >
        /// <param name="partialAccept">
        /// признак подтверждения по позволенным ОИС для данного макета и пользователя</param    >
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/AcceptMaket53500")]
        void AcceptMaket53500(System.Guid maketUid, int[] objInners, System.DateTime dt, int idLayer, bool partialAccept);
        
        /// <summary>
        /// Метод отмены подтверждения макета
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/CancelAcceptMaket53500")]
        void CancelAcceptMaket53500(System.Guid maketUid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/ChangeMaketStatePosted53500")]
        void ChangeMaketStatePosted53500(System.Guid maketUid, Modes.StatePosted newStatePosted, string causeChangeState);
        
        /// <summary>
        /// Метод для изменения состояния макета в дипетчерском управлении
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/ChangeMaketStateProceed53500")]
        void ChangeMaketStateProceed53500(System.Guid maketUid, Modes.StateProceed newStateProceed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetMakets53500", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetMakets53500Response")]
        Modes.DataAccess.MaketListDataSet GetMakets53500(System.Guid[] arrMrid, bool fillData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetMaketHeadersByGuid53500", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetMaketHeadersByGuid53500Response")]
        Modes.DataAccess.MaketListDataSet GetMaketHeadersByGuid53500(System.Guid[] mridMaket);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetMaketHeadersByDate53500", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetMaketHeadersByDate53500Response")]
        Modes.DataAccess.MaketListDataSet GetMaketHeadersByDate53500(System.DateTime dt1, System.DateTime dt2);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetMaketHeadersByDateInLayer53500", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetMaketHeadersByDateInLayer53500Response")]
        Modes.DataAccess.MaketListDataSet GetMaketHeadersByDateInLayer53500(System.DateTime dt, int layer);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetAcceptMaket53500ByObjects", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetAcceptMaket53500ByObjectsResponse")]
        Modes.DataAccess.MaketListDataSet GetAcceptMaket53500ByObjects(int[] lstIdInnerObjects, System.DateTime date, int idlayer);
        
        /// <summary>
        /// Метод возвращает таблицу с объектами, которые незашифрованы соответствующими макетами, но не находятся в них
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetMaketsInfragibleObjects", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetMaketsInfragibleObjectsResponse")]
        System.Data.DataTable GetMaketsInfragibleObjects(System.Guid[] mridMakets);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/StopBP")]
        void StopBP(int IdBP);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/UnBlockBProcess")]
        void UnBlockBProcess(System.Nullable<int> inner, System.DateTime dt, bool Forced);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/BlockBProcess")]
        void BlockBProcess(int inner, System.DateTime dt, System.Nullable<int> idTask);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetModel", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetModelResponse")]
        Modes.Common.BusinessProcess[] GetModel();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/SetModel")]
        void SetModel(Modes.Common.BusinessProcess[] BPs);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/SetBPContent")]
        void SetBPContent(Modes.Common.BPRefine[] RefineBPs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetModelByUser", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetModelByUserResponse")]
        Modes.Common.BusinessProcess[] GetModelByUser();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetActiveBusinessProcess", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetActiveBusinessProcessResponse")]
        Modes.Common.BPStationState[] GetActiveBusinessProcess(System.DateTime dtStart, System.DateTime dtEnd);
        
        /// <summary>
        /// Возвращает состояние объекта в БП.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetBPStationStage", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetBPStationStageResponse")]
        Modes.Common.BPStationState GetBPStationStage(int inner, System.DateTime dt);
        
        /// <summary>
        /// Устанавливает состояние объекта в БП.
        /// </summary>
        /// <param name="inner">
        /// id объекта</param    >
        /// <param name="idStage">
        /// id состояния</param    >
        /// <param name="dt">
        /// учетный день</param    >
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/SetBPStationStage")]
        void SetBPStationStage(int inner, int idStage, System.DateTime dt, System.Nullable<System.Guid> Mrid, string Comment, int idPH);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/DeleteBPByDay")]
        void DeleteBPByDay(int inner, System.DateTime dt);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/SetSystemOptions")]
        void SetSystemOptions(string[] Options);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetSystemOptions", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetSystemOptionsResponse")]
        string[] GetSystemOptions(string[] Options);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/AddParam")]
        void AddParam(string paramName, int paramIdValueType, string paramXmlTag);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/DelParam")]
        void DelParam(int id);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/AddVarParam")]
        void AddVarParam(int idObjectType, int idParam, bool const_, System.DateTime dt1, System.Nullable<System.DateTime> dt2, bool input, bool required, System.Nullable<int> defSource, string defVal, int idSource, int order, string description, int[] idAreas, int step, int[] idTasks);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/DelVarParam")]
        void DelVarParam(int idObjectTypeParam);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/EditVarParam")]
        void EditVarParam(Modes.Model53500.VarParamPropertyes[] VarReincornations);
        
        /// <summary>
        /// Запись данных 53500
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/SetData53500")]
        void SetData53500(Modes.DataAccess.DataDataSet Data53500);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetData53500ForDay", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetData53500ForDayResponse")]
        Modes.DataAccess.DataDataSet GetData53500ForDay(System.DateTime date);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetData53500ForGenObjects", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetData53500ForGenObjectsResponse")]
        Modes.DataAccess.DataDataSet GetData53500ForGenObjects(int[] objInners, System.DateTime date, int sourceType, int idTask);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetActualData53500ForGenObjectDataWnd", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetActualData53500ForGenObjectDataWndResponse")]
        Modes.DataAccess.DataDataSet[] GetActualData53500ForGenObjectDataWnd(int objInner, System.DateTime date, int dataWnd, int sourceType, int idTask);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/SetComment53500", ReplyAction="http://renteza.ru.Modes/IServiceModes/SetComment53500Response")]
        void SetComment53500(int objInner, int idPar, System.DateTime dt, int idLayer, string comment);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetComment53500", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetComment53500Response")]
        Modes.CommentInfo GetComment53500(int objInner, int idPar, System.DateTime dt, int idLayer);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetHistory53500", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetHistory53500Response")]
        Modes.HistoryValue[] GetHistory53500(int objInner, int idPar, System.DateTime dt);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/DeleteData53500")]
        void DeleteData53500(int[] objInners, int idLayer, int idSource, System.DateTime dt);
        
        /// <summary>
        /// Блокировка ОИС
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/BlockStations", ReplyAction="http://renteza.ru.Modes/IServiceModes/BlockStationsResponse")]
        Modes.InfoLock[] BlockStations(Modes.TaskToLock[] stationsToLock);
        
        /// <summary>
        /// Освободить станцию от блокировки
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/ResetStation", ReplyAction="http://renteza.ru.Modes/IServiceModes/ResetStationResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.Common.ResultOperationConnect))]
        Modes.Common.ResultOperation ResetStation(Modes.TaskToLock[] stationsToLock);
        
        /// <summary>
        /// Оправка событий от клиента на сервер, а также отправка от сервера клиенту
        /// </summary>
        /// <param name="eventModes">
        /// Событие</param    >
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.Common.News))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventUserAccess))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventBack))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventNSIInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventDataInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventMaket))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.Common.EventFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventPG))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventSDC))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventZVK))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventNSIInfoGW))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventBusinesProcess))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventModuleWorkProcess))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventInterLevel))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.Common.ZVKMapping))]
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/GenerateEvent")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.Common.NewsVersion))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.Common.CKExportShedule))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventExport))]
        void GenerateEvent(Modes.NetAccess.MEvent eventModes);
        
        /// <summary>
        /// Запрос метаданных для регистрации событий
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetMetaEvents", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetMetaEventsResponse")]
        System.Data.DataSet GetMetaEvents();
        
        /// <summary>
        /// Запрос событий регистрации по фильтру
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetEventsByFilter", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetEventsByFilterResponse")]
        Modes.DataAccess.EventsDataSet GetEventsByFilter(int[] idsEvent, Renteza.Modes.Event.Filtration.EventRequestType reuestType, System.DateTime dtFrom, System.DateTime dtTo);
        
        /// <summary>
        /// Запрос событий регистрации от СО
        /// </summary>
        /// <param name="lstIdControlCenter">
        /// СО</param    >
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetHistoryEventsNSIExchange", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetHistoryEventsNSIExchangeResponse")]
        Modes.DataAccess.EventsDataSet GetHistoryEventsNSIExchange(string[] lstIdControlCenter);
        
        /// <summary>
        /// Каждому типу зоны ГЯ сопоставляется URI ЦС СВ
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetSyncZoneConfig", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetSyncZoneConfigResponse")]
        System.Collections.Generic.Dictionary<Modes.SyncZone, string> GetSyncZoneConfig();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/SetMaketOffLine")]
        void SetMaketOffLine(Modes.DataAccess.MaketListDataSet Maket53500);
        
        /// <summary>
        /// Подтвердить макет
        /// </summary>
        /// <param name="maketUid">
        /// Идентификатор макета</param    >
        /// <param name="objInners">
        /// ID объектов подтверждения</param    >
        /// <param name="idLayer">
        /// ID слоя</param    >
        /// <param name="partialAccept">
        /// признак подтверждения по позволенным ОИС для данного макета и пользователя</param    >
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/AcceptMaketOffLine")]
        void AcceptMaketOffLine(System.Guid maketUid, int[] objInners, System.DateTime dt, int idLayer, bool partialAccept);
        
        /// <summary>
        /// Метод отмены подтверждения макета
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/CancelAcceptMaketOffLine")]
        void CancelAcceptMaketOffLine(System.Guid maketUid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/ChangeMaketStateProceedOffLine")]
        void ChangeMaketStateProceedOffLine(System.Guid maketUid, Modes.StateProceed newStateProceed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetMaketsOffLine", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetMaketsOffLineResponse")]
        Modes.DataAccess.MaketListDataSet GetMaketsOffLine(System.Guid[] arrMrid, bool fillData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetMaketHeadersByGuidOffLine", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetMaketHeadersByGuidOffLineResponse")]
        Modes.DataAccess.MaketListDataSet GetMaketHeadersByGuidOffLine(System.Guid[] mridMaket);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetMaketHeadersByDateOffLine", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetMaketHeadersByDateOffLineResponse")]
        Modes.DataAccess.MaketListDataSet GetMaketHeadersByDateOffLine(System.DateTime dt1, System.DateTime dt2);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetMaketHeadersByDateInLayerOffLine", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetMaketHeadersByDateInLayerOffLineResponse")]
        Modes.DataAccess.MaketListDataSet GetMaketHeadersByDateInLayerOffLine(System.DateTime dt, int layer);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetAcceptMaketOffLineByObjects", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetAcceptMaketOffLineByObjectsResponse")]
        Modes.DataAccess.MaketListDataSet GetAcceptMaketOffLineByObjects(int[] lstIdInnerObjects, System.DateTime date, int idlayer);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/DeleteMaketOffLine")]
        void DeleteMaketOffLine(System.Guid[] Mrids, Modes.DataAccess.ModelType ModelType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetMaketsOffLineInfragibleObjects", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetMaketsOffLineInfragibleObjectsResponse")]
        System.Data.DataTable GetMaketsOffLineInfragibleObjects(System.Guid[] mridMakets);
        
        /// <summary>
        /// Экспорт данных в ЦК по заданной дате
        /// </summary>
        /// <param name="date">
        /// Дата</param    >
        /// <param name="exportType">
        /// Тип выгружаемых данных</param    >
        /// <param name="ClientId">
        /// Идентификатор шлюза, из которого прилетел запрос и в который надо выгрузить данные</param    >
        /// <param name="Types"> ClientType</param    >
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/ExportDataToCK")]
        void ExportDataToCK(System.DateTime date, Modes.ExportToCKDataType exportType, string ClientId, int[] Types);
        
        /// <summary>
        /// Получить действующих абонентов на заданную дату
        /// </summary>
        /// <param name="date">
        /// Дата</param    >
        /// <returns>
        /// Набор данных с информацией об абонентах</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetAbonentByDay", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetAbonentByDayResponse")]
        Modes.DataAccess.OptionsDataSet GetAbonentByDay(System.DateTime date);

        /// <summary>
        /// Получить GUID ПР, состоит макет в ПГ или нет
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetGuidRgt", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetGuidRgtResponse")]
        System.Guid[] GetGuidRgt(System.Guid[] mridMakets, bool WhichHas);

        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetGuidRgtOffLine", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetGuidRgtOffLineResponse")]
        System.Guid[] GetGuidRgtOffLine(System.Guid[] mridMakets, bool WhichHas);

        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetMaketMaketOffLineCross", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetMaketMaketOffLineCrossResponse")]
        Modes.BusinessLogic.MaketMaketOffLineCross[] GetMaketMaketOffLineCross(System.Guid[] MOffMakrets);

        /// <summary>
        /// Изменить подтвержденность слоя для объекта
        /// </summary>
        /// <param name="Change">
        /// Набор строк для установки</param    >
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/SetLayersChange")]
        void SetLayersChange(Modes.ModesLayerChange[] Change);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/SetLocalEnumTypes")]
        void SetLocalEnumTypes(Modes.Model53500.LocalEnums.EnumValueType[] eTypes);
        
        /// <summary>
        /// Установка ответов на макеты
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/SetGateMaketAnswers")]
        void SetGateMaketAnswers(System.Guid[] mridMakets, string[] Answers, string[] comments);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/SetAccComplete")]
        void SetAccComplete(Modes.DataAccess.GateTaskVersion[] task);
                
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetAccToSend", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetAccToSendResponse")]
        Modes.DataAccess.GateTaskVersion[] GetAccToSend(string avalibleClientIdFiltre);

        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/CurrentCL", ReplyAction="http://renteza.ru.Modes/IServiceModes/CurrentCLResponse")]
        string[] CurrentCL();
                
        /// <summary>
        /// Получить все ОИС на указанные дни
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetSendAbleProcesses", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetSendAbleProcessesResponse")]
        Modes.Common.BPStationState[] GetSendAbleProcesses(System.DateTime dtFrom, System.DateTime dtTo, Modes.ModesTaskType TargetTask);
        
        /// <summary>
        /// Удалить макет из таблицы макетов
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/DeleteMaket")]
        void DeleteMaket(System.DateTime DtTarget, int idInner);
        
        /// <summary>
        /// Получить перечень станций, для которых не был отправлен макет
        /// </summary>
        /// <param name="DtTarget">
        /// Дата, на которую смотрим</param    >
        /// <param name="idTask">
        /// Идентификатор подсистемы</param    >
        /// <param name="idArea">
        /// Профиль</param    >
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetStationUnSendMaketByDate", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetStationUnSendMaketByDateResponse")]
        string[] GetStationUnSendMaketByDate(System.DateTime DtTarget, int idTask, System.Nullable<int> idArea);
        
        /// <summary>
        /// Возвращает последний макет рассылки
        /// </summary>
        /// <param name="ClientId">
        /// Если ClientId пустой, то для всех шлюзов</param    >
        /// <param name="Task">
        /// Если Task пустой, то для всех заданий</param    >
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetLastMaketByParam", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetLastMaketByParamResponse")]
        System.Nullable<System.Guid> GetLastMaketByParam(string ClientId, int Task, System.DateTime dtTarget, int MaketFolder);

        /// <summary>
        /// Записывает планы в БД
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/SaveOriginal")]
        void SaveOriginal(System.DateTime DtTarget, int Type, int IdGate, System.DateTime dt, byte[] data, byte[] SoResponse, string sender);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/ImportOriginal")]
        void ImportOriginal(System.DateTime DtTarget, int Type, System.DateTime dt, byte[] data, byte[] SoResponse, System.Guid importer, System.Guid autor, int autorNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetMaketOriginal", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetMaketOriginalResponse")]
        byte[] GetMaketOriginal(System.DateTime DtTarget, int Type, System.DateTime dt);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.Common.DataQueryDate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.Common.DataQueryIds))]
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetModelData", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetModelDataResponse")]
        Modes.Common.DataModel[] GetModelData(Modes.Common.DataQuery query);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/SetModelData")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.NetAccess.MEventExport))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.Common.ZVKMetaData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.MaintainDB.MaintainDB))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.Common.CKExportShedule))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.Common.EventFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.Common.ZVKMapping))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.Common.ExportObjectMapping))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.Common.ExportParamMapping))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.CSV.CSVTemplate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.InterLevel.InterLevelAbonent))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Modes.BusinessLogic.GateInteractionOptions))]
        void SetModelData(Modes.Common.DataModel[] Data);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://renteza.ru.Modes/IServiceModes/ImportOriginalData")]
        void ImportOriginalData(int id);
        
        /// <summary>
        /// Получить текущее время сервера
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetServerUtcTime", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetServerUtcTimeResponse")]
        System.DateTime GetServerUtcTime();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetSdcList", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetSdcListResponse")]
        Modes.Sdc.SdcListItem[] GetSdcList(System.DateTime dt1, System.DateTime dt2, string[] gouCodes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetSdcPackAgrInfo", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetSdcPackAgrInfoResponse")]
        Modes.Sdc.SdcPackAgrInfo[] GetSdcPackAgrInfo(System.DateTime day, int idGate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/SetSdcProceedState", ReplyAction="http://renteza.ru.Modes/IServiceModes/SetSdcProceedStateResponse")]
        void SetSdcProceedState(Modes.Sdc.SdcListItem[] items);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/SetSdcPackProceedState", ReplyAction="http://renteza.ru.Modes/IServiceModes/SetSdcPackProceedStateResponse")]
        void SetSdcPackProceedState(Modes.Sdc.SdcPackAgrInfo sdcPack);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetSdcByUid", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetSdcByUidResponse")]
        Modes.Sdc.SdcListItem[] GetSdcByUid(System.Collections.Generic.IList<System.Guid> uids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetSdcPackAgrInfoByUid", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetSdcPackAgrInfoByUidResponse")]
        Modes.Sdc.SdcPackAgrInfo GetSdcPackAgrInfoByUid(System.Guid uid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetSdcVersionByDay", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetSdcVersionByDayResponse")]
        Modes.DataAccess.GateTaskVersion[] GetSdcVersionByDay(System.DateTime dt, Modes.Sdc.SdcPurpose purpose, string clientId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/SetSdcPackDeliveryState", ReplyAction="http://renteza.ru.Modes/IServiceModes/SetSdcPackDeliveryStateResponse")]
        void SetSdcPackDeliveryState(System.Guid packUid, Modes.Sdc.SdcPackDeliveredState state, System.DateTime dt, string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetAgreementPackSdc", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetAgreementPackSdcResponse")]
        Modes.Sdc.SdcPackAgreement GetAgreementPackSdc(System.Guid mridPack);
        
        /// <summary>
        /// Возвращает список uids объектов шлюза, которые могут возбудить интерфейсы
        /// </summary>
        /// <param name="idGate">
        /// идентификатор шлюза, для которого ищем объекты, списки инфраструктуры которых возбуждают интерфейсы</param>
        /// <returns>
        /// список uid объектов</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetGateInfrMembers", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetGateInfrMembersResponse")]
        System.Collections.Generic.IList<string> GetGateInfrMembers(int idGate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceModes/GetSdcHistoryByUid", ReplyAction="http://renteza.ru.Modes/IServiceModes/GetSdcHistoryByUidResponse")]
        Modes.Sdc.SdcChangeInfo[] GetSdcHistoryByUid(System.Collections.Generic.IList<System.Guid> uids);
    }
}
