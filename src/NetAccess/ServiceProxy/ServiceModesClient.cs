namespace Modes.NetAccess.ServiceProxy
{
    using System.Diagnostics;
    using System.ServiceModel;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ServiceModesClient : System.ServiceModel.DuplexClientBase<IServiceModes>, IServiceModes {
        
        public ServiceModesClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }
        
        public ServiceModesClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }
        
        public ServiceModesClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceModesClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceModesClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }
        
        /// <summary>
        /// Устройства ТТУ
        /// </summary>
        public Modes.DataAccess.GateWay[] GetGates() {
            return base.Channel.GetGates();
        }
        
        /// <summary>
        /// Изменение состояния гейтов
        /// </summary>
        /// <param name="modifedGates">измененные гейты</param><param name="removed">удаленные гейты</param>
        public Modes.Common.ResultOperation SetGates(Modes.DataAccess.GateWay[] modifedGates, int[] removed) {
            return base.Channel.SetGates(modifedGates, removed);
        }
        
        /// <summary>
        /// Получить информацию о ролях
        /// </summary>
        public Modes.Common.CardRole[] GetAllRoles() {
            return base.Channel.GetAllRoles();
        }
        
        public Modes.Common.CardUser[] GetAllUsers() {
            return base.Channel.GetAllUsers();
        }
        
        public Modes.Common.CardUser[] GetUsers(string[] ids) {
            return base.Channel.GetUsers(ids);
        }
        
        public void SetUsers(Modes.Common.CardUser[] user) {
            base.Channel.SetUsers(user);
        }
        
        public void RemoveUsers(string[] ids) {
            base.Channel.RemoveUsers(ids);
        }
        
        /// <summary>
        /// Слои пакетов
        /// </summary>
        public Modes.DataAccess.OptionsDataSet GetLayers() {
            return base.Channel.GetLayers();
        }
        
        public System.DateTime GetMaxVersion() {
            return base.Channel.GetMaxVersion();
        }
        
        /// <summary>
        /// Операторы НСИ и элементы вложенности
        /// </summary>
        public Modes.DataAccess.OptionsDataSet GetAbonents() {
            return base.Channel.GetAbonents();
        }
        
        /// <summary>
        /// Расписание пакетов
        /// </summary>
        public Modes.DataAccess.OptionsDataSet GetSchedule() {
            return base.Channel.GetSchedule();
        }
        
        /// <summary>
        /// Версия расписания
        /// </summary>
        public System.DateTime GetScheduleVersion() {
            return base.Channel.GetScheduleVersion();
        }
        
        public Modes.DataAccess.OptionsDataSet GetSysOptions() {
            return base.Channel.GetSysOptions();
        }
        
        public Modes.Model53500.LocalEnums.EnumValueType[] GetLocalEnumTypes() {
            return base.Channel.GetLocalEnumTypes();
        }
        
        /// <summary>
        /// Метаданные
        /// </summary>
        public Modes.DataAccess.MetadataDataSet GetMetadata() {
            return base.Channel.GetMetadata();
        }
        
        /// <summary>
        /// Метаданные по конкретной области
        /// </summary>
        public Modes.DataAccess.MetadataDataSet GetMetadataByArea(int idArea) {
            return base.Channel.GetMetadataByArea(idArea);
        }
        
        /// <summary>
        /// Метаданные на текущий день по конкретной области
        /// </summary>
        public Modes.DataAccess.MetadataDataSet GetMetadataByDay(System.DateTime date, int idArea) {
            return base.Channel.GetMetadataByDay(date, idArea);
        }
        
        /// <summary>
        /// Возвращает версию метаданных для области 51200+
        /// </summary>
        public System.DateTime GetMetaDataVersion(int idArea) {
            return base.Channel.GetMetaDataVersion(idArea);
        }
        
        /// <summary>
        /// Оборудование
        /// </summary>
        public Modes.DataAccess.EquipmentsDataSet GetEquipments() {
            return base.Channel.GetEquipments();
        }
        
        /// <summary>
        /// Оборуование по конкретной области
        /// </summary>
        public Modes.DataAccess.EquipmentsDataSet GetEquipmentsByArea(int idArea) {
            return base.Channel.GetEquipmentsByArea(idArea);
        }
        
        /// <summary>
        /// Оборуование по конкретному дню по конкретной области
        /// </summary>
        public Modes.DataAccess.EquipmentsDataSet GetEquipmentsByDay(System.DateTime date, int idArea) {
            return base.Channel.GetEquipmentsByDay(date, idArea);
        }
        
        /// <summary>
        /// Оборуование по конкретному дню по конкретной области для нескольких конкретных объектов
        /// </summary>
        public Modes.DataAccess.EquipmentsDataSet GetEquipmentsByDayForObjs(System.DateTime date, int[] objIds, int idArea) {
            return base.Channel.GetEquipmentsByDayForObjs(date, objIds, idArea);
        }
        
        /// <summary>
        /// Диапазон возможных постоянных дат
        /// </summary>
        /// <param name="dt">supl=type(serverdate)</param>
        /// <returns>Массив из 2-х дат - минимальное и максимальное значения</returns>
        public System.Nullable<System.DateTime>[] GetPermanentRangeFromDay(System.DateTime dt) {
            return base.Channel.GetPermanentRangeFromDay(dt);
        }
        
        /// <summary>
        /// Все данные периодов
        /// </summary>
        public Modes.DataAccess.ModulesDataSet GetAllPeriods() {
            return base.Channel.GetAllPeriods();
        }
        
        /// <summary>
        /// Все данные периодов от определенной даты
        /// </summary>
        public Modes.DataAccess.ModulesDataSet GetModuleByDate(System.DateTime dt, string vtRef) {
            return base.Channel.GetModuleByDate(dt, vtRef);
        }
        
        /// <summary>
        /// Версия данных по конкретному модулю
        /// </summary>
        public System.DateTime GetVersionModule(Modes.ModesModule module) {
            return base.Channel.GetVersionModule(module);
        }
        
        /// <summary>
        /// Даты обновления модуля позже заданной
        /// </summary>
        public Modes.ModuleDate[] GetModuleFromDate(Modes.ModesModule module, System.DateTime dt) {
            return base.Channel.GetModuleFromDate(module, dt);
        }
        
        /// <summary>
        /// Все данные периодов ЛОКАЛЬНЫХ
        /// </summary>
        public Modes.DataAccess.ModulesDataSet GetAllPeriodsLocal() {
            return base.Channel.GetAllPeriodsLocal();
        }
        
        /// <summary>
        /// Все данные периодов ЛОКАЛЬНЫХ от определенной даты
        /// </summary>
        public Modes.DataAccess.ModulesDataSet GetModuleByDateLocal(System.DateTime dt, string vtRef) {
            return base.Channel.GetModuleByDateLocal(dt, vtRef);
        }
        
        /// <summary>
        /// Версия данных по конкретному модулю
        /// </summary>
        public System.DateTime GetVersionModuleLocal(Modes.ModesModule module) {
            return base.Channel.GetVersionModuleLocal(module);
        }
        
        /// <summary>
        /// Даты обновления модуля позже заданной ЛОКАЛЬНОГО
        /// </summary>
        public Modes.ModuleDate[] GetModuleFromDateLocal(Modes.ModesModule module, System.DateTime dt) {
            return base.Channel.GetModuleFromDateLocal(module, dt);
        }
        
        /// <summary>
        /// Получает модули согласно параметру
        /// </summary>
        /// <param name="isLocalModules">Если локальные, то true, иначе - false</param>
        public Modes.DataAccess.ModulesDataSet GetRawLocalModules(bool isLocalModules) {
            return base.Channel.GetRawLocalModules(isLocalModules);
        }
        
        /// <summary>
        /// Обновляет модули согласно параметру
        /// </summary>
        /// <param name="modules">Обновленный, либо новый данные модулей</param><param name="isLocalModules">Если локальные, то true, иначе - false</param><param name="IsIdentity">Если вставка новых данных, то true, иначе - false</param>
        public void UpdateRawLocalModules(Modes.DataAccess.ModulesDataSet modules, bool isLocalModules, bool IsIdentity) {
            base.Channel.UpdateRawLocalModules(modules, isLocalModules, IsIdentity);
        }
        
        /// <summary>
        /// Плановая мощность, также значения и признаки суркумстансов для лимитирующих исходов + факт по данному ГОУ, год, тип плана, к-те плана.
        /// </summary>
        public Modes.DataAccess.PlanDataSet GetPlanByDay(System.DateTime dt, int[] types, Modes.SerializeGenObjectId[] objects) {
            return base.Channel.GetPlanByDay(dt, types, objects);
        }
        
        /// <summary>
        /// Плановая мощность по запросу ценовых зон
        /// </summary>
        /// <param name="query">идентификаторы объекта ценовой зоны, год, тип плана</param>
        public System.Collections.Generic.KeyValuePair<System.DateTime, System.Collections.Generic.KeyValuePair<string, Modes.PlanType>[]>[] GetPlanNoData(System.Collections.Generic.KeyValuePair<System.DateTime, Modes.PlanType>[][] query) {
            return base.Channel.GetPlanNoData(query);
        }
        
        /// <summary>
        /// ProdPTab таблица для подсчета показателей эффективности выработки э/э, вспомогательных услуг, мощности и ПГП 2уровня
        /// Последние 4 дня плановой мощности по станции и множество сопутствующих параметров
        /// Значения плана по выдаче мощности для ГОУ за заданный диапазон дат для календарного типа плана или оба типа плана + факт
        /// </summary>
        public Modes.DataAccess.PlanDataSet GetPlanValuesActual(System.DateTime dtFrom, System.DateTime dtTo, Modes.SerializeGenObjectId genObject) {
            return base.Channel.GetPlanValuesActual(dtFrom, dtTo, genObject);
        }
        
        /// <summary>
        /// постоянные коэффициенты плана
        /// </summary>
        public Modes.DataAccess.PlanDataSet GetPlanFactors() {
            return base.Channel.GetPlanFactors();
        }
        
        /// <summary>
        /// ВерсииДанныхНаБиржу
        /// </summary>
        public Modes.DataAccess.GateTaskVersion[] GetPlanVersions(System.DateTime date) {
            return base.Channel.GetPlanVersions(date);
        }
        
        /// <summary>
        /// Проверка подключения клиента
        /// </summary>
        /// <param name="client">Клиент, который должен подключится</param>
        /// <returns>True - есть лицензия и клиент может подключиться, в противном случае - False</returns>
        public bool CheckConnection(Modes.ClientType client) {
            return base.Channel.CheckConnection(client);
        }
        
        /// <summary>
        /// Подключение клиента к сервису
        /// </summary>
        /// <param name="client">Тип подключаемого клиента</param><param name="communicationType">Тип подключения, организованного со стороны клиента</param>
        public Modes.Common.ResultOperationConnect ConnectToService(Modes.ClientType client, Modes.CommunicationType communicationType) {
            return base.Channel.ConnectToService(client, communicationType);
        }
        
        /// <summary>
        /// Штатное закрытиее сессии
        /// </summary>
        public void DisСonnect() {
            base.Channel.DisСonnect();
        }
        
        /// <summary>
        /// Возвращает список доп. отчетов
        /// </summary>
        public Modes.ReportDef[] GetReportDefinitions() {
            return base.Channel.GetReportDefinitions();
        }
        
        /// <summary>
        /// Изменение данных доп.. отчетов
        /// </summary>
        public void ChangeReportDefinition(ref Modes.ReportDef reportDef) {
            base.Channel.ChangeReportDefinition(ref reportDef);
        }
        
        /// <summary>
        /// Генерирует доп. отчёт
        /// </summary>
        /// <param name="reportType">Расширение типа отчёта</param><param name="reportDef">Описание отчёта</param>
        public System.IO.Stream GenerateReport(string reportType, Modes.ReportDef reportDef) {
            return base.Channel.GenerateReport(reportType, reportDef);
        }
        
        /// <summary>
        /// Добавление нового доп. отчёта в базу данных
        /// </summary>
        /// <param name="name">Наименование отчёта</param><param name="report">Zip-контейнер с файлами отчёта</param><returns>Описание добавленного доп. отчёта</returns>
        public Modes.ReportDef AddReport(string name, byte[] report) {
            return base.Channel.AddReport(name, report);
        }
        
        /// <summary>
        /// Удаляет доп. отчёт из базы данных
        /// </summary>
        /// <param name="reportId">Идентификатор доп. отчёта</param>
        public void RemoveReport(int reportId) {
            base.Channel.RemoveReport(reportId);
        }
        
        /// <summary>
        /// Изменение описания доп. отчёта в базе данных
        /// </summary>
        /// <param name="reportId">Идентификатор отчёта</param><param name="description">Описание</param>
        public void ChangeReportDescription(int reportId, string description) {
            base.Channel.ChangeReportDescription(reportId, description);
        }
        
        /// <summary>
        /// Изменение настроек доп. отчёта в базе данных
        /// </summary>
        /// <param name="reportId">Идентификатор отчёта</param><param name="macros">Хмл для замены макросов отчета(v5350. и стационар)</param>
        public void ChangeReportMacros(int reportId, string macros) {
            base.Channel.ChangeReportMacros(reportId, macros);
        }
        
        public Modes.ZVKHeader[] GetZVK53500ByFilter(System.DateTime dtBegin, System.DateTime dtEnd) {
            return base.Channel.GetZVK53500ByFilter(dtBegin, dtEnd);
        }
        
        public Modes.ZVKHeader[] GetZVK53101ByFilter(System.DateTime dtBegin, System.DateTime dtEnd) {
            return base.Channel.GetZVK53101ByFilter(dtBegin, dtEnd);
        }
        
        public Modes.ZVK GetZVK(long idZVK) {
            return base.Channel.GetZVK(idZVK);
        }
        
        public Modes.ZVK[] GetZVKByFilter(System.DateTime dtBegin, System.DateTime dtEnd, Modes.DataAccess.ModelType? modelType, int[] objectInner, int[] zvkWorkState, int[] zvkUserState, int[] zvkCat, int[] repairType) {
            return base.Channel.GetZVKByFilter(dtBegin, dtEnd, modelType, objectInner, zvkWorkState, zvkUserState, zvkCat, repairType);
        }
        
        public void AddZVK(int id, int idZVKEquipment, int repairType, System.DateTime dtCreate, int selfNumber, int alienNumber, string userState, string workState, string deviceState, System.DateTime createDate, System.Nullable<System.DateTime> planDateBegin, System.Nullable<System.DateTime> planDateEnd, System.Nullable<System.DateTime> NeedRepairDateBegin, System.Nullable<System.DateTime> NeedRepairDateEnd, System.Nullable<System.DateTime> permitRepairDateBegin, System.Nullable<System.DateTime> permitRepairDateEnd, System.Nullable<System.DateTime> factRepairDateBegin, System.Nullable<System.DateTime> factRepairDateEnd, string enterpriseName, int category, string condConstruction, int deviceTypeId, string contentWorks, string secureInstructions, string relayInstructions, string operationalInstructions, string remainInWork, string derivedFromWork, double power, double powerDown, string gtpgValues, int childDeviceId, int idZvkHost) {
            base.Channel.AddZVK(id, idZVKEquipment, repairType, dtCreate, selfNumber, alienNumber, userState, workState, deviceState, createDate, planDateBegin, planDateEnd, NeedRepairDateBegin, NeedRepairDateEnd, permitRepairDateBegin, permitRepairDateEnd, factRepairDateBegin, factRepairDateEnd, enterpriseName, category, condConstruction, deviceTypeId, contentWorks, secureInstructions, relayInstructions, operationalInstructions, remainInWork, derivedFromWork, power, powerDown, gtpgValues, childDeviceId, idZvkHost);
        }
        
        public void DeleteZVK(long idZVK) {
            base.Channel.DeleteZVK(idZVK);
        }
        
        public void SetZVKObjectsMap(System.Collections.Generic.IList<Modes.ZVKObjectMap> zvkObjectsMap) {
            base.Channel.SetZVKObjectsMap(zvkObjectsMap);
        }
        
        public void ZVKSyncDictionary() {
            base.Channel.ZVKSyncDictionary();
        }
        
        public Modes.ZVKEquipment[] ZVKGetEquipments() {
            return base.Channel.ZVKGetEquipments();
        }
        
        public Modes.ZVKTransferItem[] ZVKGetHistoryTransfer() {
            return base.Channel.ZVKGetHistoryTransfer();
        }
        
        public string ZVKGetTransferItem(int id, int idZvkHost) {
            return base.Channel.ZVKGetTransferItem(id, idZvkHost);
        }
        
        public void ZVKDeleteTransferItem(int id, int idZvkHost) {
            base.Channel.ZVKDeleteTransferItem(id, idZvkHost);
        }
        
        public void ZVKResetStatusTransferItem(int id, int idZvkHost) {
            base.Channel.ZVKResetStatusTransferItem(id, idZvkHost);
        }
        
        public Modes.ZVKParamsMapItem[] GetZVKParamsMap() {
            return base.Channel.GetZVKParamsMap();
        }
        
        public Modes.ZVKObjectMap[] GetZVKObjectsMap() {
            return base.Channel.GetZVKObjectsMap();
        }
        
        public Modes.LocalCCInfo GetLocalCCInfo() {
            return base.Channel.GetLocalCCInfo();
        }
        
        /// <summary>
        /// Используется для получения параметров соединения со шлюзами, передачи данных ТГ Конструктору, но не для КСАРЕ!
        /// </summary>
        public Modes.DataAccess.GateConnectionParam[] GetConnectionParams() {
            return base.Channel.GetConnectionParams();
        }
        
        /// <summary>
        /// установить параметры
        /// </summary>
        public void SetConnectionParams(Modes.DataAccess.GateConnectionParam[] modifed, int[] removed) {
            base.Channel.SetConnectionParams(modifed, removed);
        }
        
        public Modes.DataAccess.GateTaskVersion[] GetActualVersion() {
            return base.Channel.GetActualVersion();
        }
        
        /// <summary>
        /// Касса задач на день/старый код
        /// </summary>
        public Modes.DataAccess.GateTaskVersion[] GetBackVersionByDay(System.DateTime dt, string ClientId) {
            return base.Channel.GetBackVersionByDay(dt, ClientId);
        }
        
        /// <summary>
        /// Касса задач на день/новый код 53
        /// </summary>
        public Modes.DataAccess.GateTaskVersion[] GetCurrentGatePlanVersionByDay(System.DateTime dt, string ClientId) {
            return base.Channel.GetCurrentGatePlanVersionByDay(dt, ClientId);
        }
        
        /// <summary>
        /// Серверные сертификаты
        /// </summary>
        public Modes.BusinessLogic.CertificateDescriptor[] GetServerSertificates() {
            return base.Channel.GetServerSertificates();
        }
        
        /// <summary>
        /// Забрать маршрутные листы в ТУ по конкретному макету
        /// </summary>
        public void SetMaket53500(Modes.DataAccess.MaketListDataSet Maket53500) {
            base.Channel.SetMaket53500(Maket53500);
        }
        
        /// <summary>
        /// Подтвердить получение макета в ТУ
        /// </summary>
        public void AcceptMaket53500(System.Guid maketUid, int[] objInners, System.DateTime dt, int idLayer, bool partialAccept) {
            base.Channel.AcceptMaket53500(maketUid, objInners, dt, idLayer, partialAccept);
        }
        
        /// <summary>
        /// Отменить подтверждение макрута
        /// </summary>
        public void CancelAcceptMaket53500(System.Guid maketUid) {
            base.Channel.CancelAcceptMaket53500(maketUid);
        }
        
        /// <summary>
        /// Перевод макета в новое состояние отправки макета
        /// </summary>
        public void ChangeMaketStatePosted53500(System.Guid maketUid, Modes.StatePosted newStatePosted, string causeChangeState) {
            base.Channel.ChangeMaketStatePosted53500(maketUid, newStatePosted, causeChangeState);
        }
        
        /// <summary>
        /// Перевод макета в новое состояние обработки макета
        /// </summary>
        public void ChangeMaketStateProceed53500(System.Guid maketUid, Modes.StateProceed newStateProceed) {
            base.Channel.ChangeMaketStateProceed53500(maketUid, newStateProceed);
        }
        
        /// <summary>
        /// Получить указанные макеты 53500
        /// </summary>
        public Modes.DataAccess.MaketListDataSet GetMakets53500(System.Guid[] arrMrid, bool fillData) {
            return base.Channel.GetMakets53500(arrMrid, fillData);
        }
        
        /// <summary>
        /// Получить список макетов по guid
        /// </summary>
        public Modes.DataAccess.MaketListDataSet GetMaketHeadersByGuid53500(System.Guid[] mridMaket) {
            return base.Channel.GetMaketHeadersByGuid53500(mridMaket);
        }
        
        /// <summary>
        /// Получить список макетов на данные в указанном интервале
        /// </summary>
        /// <param name="dt1">Дата начала интервала</param><param name="dt2">Дата окончания интервала</param>
        public Modes.DataAccess.MaketListDataSet GetMaketHeadersByDate53500(System.DateTime dt1, System.DateTime dt2) {
            return base.Channel.GetMaketHeadersByDate53500(dt1, dt2);
        }
        
        /// <summary>
        /// Получить список макетов указанного слоя в указанный день
        /// </summary>
        public Modes.DataAccess.MaketListDataSet GetMaketHeadersByDateInLayer53500(System.DateTime dt, int layer) {
            return base.Channel.GetMaketHeadersByDateInLayer53500(dt, layer);
        }
        
        /// <summary>
        /// Получить макет, подтвержденный ТУ
        /// </summary>
        public Modes.DataAccess.MaketListDataSet GetAcceptMaket53500ByObjects(int[] lstIdInnerObjects, System.DateTime date, int idlayer) {
            return base.Channel.GetAcceptMaket53500ByObjects(lstIdInnerObjects, date, idlayer);
        }
        
        /// <summary>
        /// Получить объекты, в которых есть несранкционированные макеты
        /// </summary>
        public System.Data.DataTable GetMaketsInfragibleObjects(System.Guid[] mridMakets) {
            return base.Channel.GetMaketsInfragibleObjects(mridMakets);
        }
        
        /// <summary>
        /// Перевести бизнес процесс в результирующее состояние
        /// </summary>
        public void StopBP(int IdBP) {
            base.Channel.StopBP(IdBP);
        }
        
        /// <summary>
        /// Разблокировать объекты управления для подпадающих под параметры объектов
        /// </summary>
        /// <param name="inner">Внутренний номер объекта. Если не задан, то статус разблокировки устанавливается для всех объектов по указанным параметрам</param><param name="dt">Дата разблокировки</param><param name="Forced">Явно указывается снять блокировку или нет в любом случае</param>
        public void UnBlockBProcess(System.Nullable<int> inner, System.DateTime dt, bool Forced) {
            base.Channel.UnBlockBProcess(inner, dt, Forced);
        }
        
        /// <summary>
        /// Временно устанавливается флаг блокировки для указанного объекта управления
        /// </summary>
        public void BlockBProcess(int inner, System.DateTime dt, System.Nullable<int> idTask) {
            base.Channel.BlockBProcess(inner, dt, idTask);
        }
        
        /// <summary>
        /// Получить статическую модель процессов: этапы, задачи, связи
        /// </summary>
        public Modes.Common.BusinessProcess[] GetModel() {
            return base.Channel.GetModel();
        }
        
        /// <summary>
        /// Операция для сохранения модели бизнес процессов
        /// </summary>
        public void SetModel(Modes.Common.BusinessProcess[] BPs) {
            base.Channel.SetModel(BPs);
        }
        
        /// <summary>
        /// Операция для сохранения уточнения бизнес процесса объекта
        /// </summary>
        public void SetBPContent(Modes.Common.BPRefine[] RefineBPs) {
            base.Channel.SetBPContent(RefineBPs);
        }
        
        /// <summary>
        /// Получить список доступных бизнес процессов
        /// </summary>
        public Modes.Common.BusinessProcess[] GetModelByUser() {
            return base.Channel.GetModelByUser();
        }
        
        /// <summary>
        /// Получить все активные бизнес процессы в указанном интервале времени (без учета объектов)
        /// </summary>
        public Modes.Common.BPStationState[] GetActiveBusinessProcess(System.DateTime dtStart, System.DateTime dtEnd) {
            return base.Channel.GetActiveBusinessProcess(dtStart, dtEnd);
        }
        
        /// <summary>
        /// Получить текущую стадию объекта на указанную дату
        /// </summary>
        public Modes.Common.BPStationState GetBPStationStage(int inner, System.DateTime dt) {
            return base.Channel.GetBPStationStage(inner, dt);
        }
        
        /// <summary>
        /// Перевести объект управления в новое состояние
        /// </summary>
        public void SetBPStationStage(int inner, int idStage, System.DateTime dt, System.Nullable<System.Guid> Mrid, string Comment, int idPH) {
            base.Channel.SetBPStationStage(inner, idStage, dt, Mrid, Comment, idPH);
        }
        
        /// <summary>
        /// Удалить состояние бизнес процесса ОУ в указанный день
        /// </summary>
        public void DeleteBPByDay(int inner, System.DateTime dt) {
            base.Channel.DeleteBPByDay(inner, dt);
        }
        
        /// <summary>
        /// Пишет в БД указанные параметры.
        /// </summary>
        /// <param name="Options">Array of Option</param>
        public void SetSystemOptions(string[] Options) {
            base.Channel.SetSystemOptions(Options);
        }
        
        /// <summary>
        /// Получает из БД указанные параметры
        /// </summary>
        public string[] GetSystemOptions(string[] Options) {
            return base.Channel.GetSystemOptions(Options);
        }
        
        /// <summary>
        /// Добвляет параметер.
        /// </summary>
        public void AddParam(string paramName, int paramIdValueType, string paramXmlTag) {
            base.Channel.AddParam(paramName, paramIdValueType, paramXmlTag);
        }
        
        /// <summary>
        /// Удаляет параметр. Только для возможности удаления параметра созданного в справочнике клиента
        /// </summary>
        public void DelParam(int id) {
            base.Channel.DelParam(id);
        }
        
        public void AddVarParam(int idObjectType, int idParam, bool const_, System.DateTime dt1, System.Nullable<System.DateTime> dt2, bool input, bool required, System.Nullable<int> defSource, string defVal, int idSource, int order, string description, int[] idAreas, int step, int[] idTasks) {
            base.Channel.AddVarParam(idObjectType, idParam, const_, dt1, dt2, input, required, defSource, defVal, idSource, order, description, idAreas, step, idTasks);
        }
        
        public void DelVarParam(int idObjectTypeParam) {
            base.Channel.DelVarParam(idObjectTypeParam);
        }
        
        public void EditVarParam(Modes.Model53500.VarParamPropertyes[] VarReincornations) {
            base.Channel.EditVarParam(VarReincornations);
        }
        
        public void SetData53500(Modes.DataAccess.DataDataSet Data53500) {
            base.Channel.SetData53500(Data53500);
        }
        
        /// <summary>
        /// Выполнить обслуживание БД
        /// </summary>
        public Modes.Common.ResultOperation ExecuteMaintainDB() {
            return base.Channel.ExecuteMaintainDB();
        }
        
        /// <summary>
        /// Выдает стартовый набор данных на указанную дату. Если дата не задана, то данные выдаются на текущую дату
        /// </summary>
        public Modes.DataAccess.DataDataSet GetData53500ForDay(System.DateTime date) {
            return base.Channel.GetData53500ForDay(date);
        }
        
        /// <summary>
        /// Считывает из БД данные заявленные/фактические для указанных объектов
        /// </summary>
        public Modes.DataAccess.DataDataSet GetData53500ForGenObjects(int[] objInners, System.DateTime date, int sourceType, int idTask) {
            return base.Channel.GetData53500ForGenObjects(objInners, date, sourceType, idTask);
        }
        
        /// <summary>
        /// Считывает из БД данные заявленные/фактические для указанных объектов, на указанную дату для указанного окна данных с учетом актулаьных исходов по заявке
        /// </summary>
        public Modes.DataAccess.DataDataSet[] GetActualData53500ForGenObjectDataWnd(int objInner, System.DateTime date, int dataWnd, int sourceType, int idTask) {
            return base.Channel.GetActualData53500ForGenObjectDataWnd(objInner, date, dataWnd, sourceType, idTask);
        }
        
        /// <summary>
        /// Записать комментарий о значении параметра в БД
        /// </summary>
        /// <param name="objInner">Внутренний номер объекта управления</param><param name="idPar">Параметр по признаку которого устанавливается комментарий</param><param name="dt">Дата регистрации значения ПС</param><param name="idLayer">Слой пакетов</param><param name="comment">Текст комментария</param>
        public void SetComment53500(int objInner, int idPar, System.DateTime dt, int idLayer, string comment) {
            base.Channel.SetComment53500(objInner, idPar, dt, idLayer, comment);
        }
        
        /// <summary>
        /// Получить комментарий и кем установлен
        /// </summary>
        public Modes.CommentInfo GetComment53500(int objInner, int idPar, System.DateTime dt, int idLayer) {
            return base.Channel.GetComment53500(objInner, idPar, dt, idLayer);
        }
        
        /// <summary>
        /// Возвращает историю изменений указанного значения медиаописания
        /// Ист: ВП - вычисление показателем (из 53101.msg)
        /// </summary>
        public Modes.HistoryValue[] GetHistory53500(int ibjInner, int idPar, System.DateTime dt) {
            return base.Channel.GetHistory53500(ibjInner, idPar, dt);
        }
        
        /// <summary>
        /// Удаление данных
        /// Слой 1 - в том числе строки о интервалах цен, которые являются ценовыми зонами
        /// </summary>
        /// <param name="objInners">для указанных объектов</param><param name="idLayer">указанного слоя</param><param name="idSource">источника</param><param name="dt">за указанное число</param>
        public void DeleteData53500(int[] objInners, int idLayer, int idSource, System.DateTime dt) {
            base.Channel.DeleteData53500(objInners, idLayer, idSource, dt);
        }
        
        /// <summary>
        /// <para>блокировка объекта управления на передачу данных в диспетчерский центр</para>
        /// <para>Данные на блокировку</para>
        /// </summary>
        public Modes.InfoLock[] BlockStations(Modes.TaskToLock[] stationsToLock) {
            return base.Channel.BlockStations(stationsToLock);
        }
        
        /// <summary>
        /// блокировка объекта управления на передачу данных в диспетчерский центр
        /// </summary>
        /// <param name="stationsToLock">Данные о станциях для блокировки</param>
        public Modes.Common.ResultOperation ResetStation(Modes.TaskToLock[] stationsToLock) {
            return base.Channel.ResetStation(stationsToLock);
        }
        
        /// <summary>
        /// геренация события
        /// </summary>
        public void GenerateEvent(MEvent eventModes) {
            base.Channel.GenerateEvent(eventModes);
        }
        
        /// <summary>
        /// получить мета данные события
        /// </summary>
        public System.Data.DataSet GetMetaEvents() {
            return base.Channel.GetMetaEvents();
        }
        
        /// <summary>
        /// получить события с заданной фильтрацией
        /// </summary>
        /// <returns>набор событий</returns>
        public Modes.DataAccess.EventsDataSet GetEventsByFilter(int[] idsEvent, Renteza.Modes.Event.Filtration.EventRequestType reuestType, System.DateTime dtFrom, System.DateTime dtTo) {
            return base.Channel.GetEventsByFilter(idsEvent, reuestType, dtFrom, dtTo);
        }
        
        /// <summary>
        /// Возвращает накопленные коды импорта/экспорта по НСИ в соответствии с заданными центрами сбора.
        /// Коды с пометкой Delete равной true должны быть удалены сразу после получения, с соответствующим
        /// центром сбора
        /// </summary>
        public Modes.DataAccess.EventsDataSet GetHistoryEventsNSIExchange(string[] lstIdControlCenter) {
            return base.Channel.GetHistoryEventsNSIExchange(lstIdControlCenter);
        }
        
        /// <summary>
        /// Получение конфигурации для вызова syncService
        ///  key - зона обмена
        ///  value - строка подключения к централизованой БД
        /// В зависимости о реализации метода на стороне сервера может выдаваться по различным гейтам или только по одному указанному
        /// На КСАРЕ - 2010/03/02 - только по одному указанному гейту, т.е. возвращается одна строка данных
        /// </summary>
        public System.Collections.Generic.Dictionary<Modes.SyncZone, string> GetSyncZoneConfig() {
            return base.Channel.GetSyncZoneConfig();
        }
        
        /// <summary>
        /// Забрать маршрутные листы в ТУ по конкретному макету без подключения
        /// </summary>
        public void SetMaketOffLine(Modes.DataAccess.MaketListDataSet Maket53500) {
            base.Channel.SetMaketOffLine(Maket53500);
        }
        
        /// <summary>
        /// Подтвердить получение макета в ТУ без связи
        /// </summary>
        public void AcceptMaketOffLine(System.Guid maketUid, int[] objInners, System.DateTime dt, int idLayer, bool partialAccept) {
            base.Channel.AcceptMaketOffLine(maketUid, objInners, dt, idLayer, partialAccept);
        }
        
        /// <summary>
        /// Отменить подтверждение макета без связи
        /// </summary>
        public void CancelAcceptMaketOffLine(System.Guid maketUid) {
            base.Channel.CancelAcceptMaketOffLine(maketUid);
        }
        
        /// <summary>
        /// Перевод макета в новое состояние обработки макета без связи
        /// </summary>
        public void ChangeMaketStateProceedOffLine(System.Guid maketUid, Modes.StateProceed newStateProceed) {
            base.Channel.ChangeMaketStateProceedOffLine(maketUid, newStateProceed);
        }
        
        /// <summary>
        /// Получить указанные макеты 53500 без подключения
        /// </summary>
        public Modes.DataAccess.MaketListDataSet GetMaketsOffLine(System.Guid[] arrMrid, bool fillData) {
            return base.Channel.GetMaketsOffLine(arrMrid, fillData);
        }
        
        /// <summary>
        /// Получить список макетов по guid без связи
        /// </summary>
        public Modes.DataAccess.MaketListDataSet GetMaketHeadersByGuidOffLine(System.Guid[] mridMaket) {
            return base.Channel.GetMaketHeadersByGuidOffLine(mridMaket);
        }
        
        /// <summary>
        /// Получить список макетов на данные в указанном интервале без связи
        /// </summary>
        /// <param name="dt1">Дата начала интервала</param><param name="dt2">Дата окончания интервала</param>
        public Modes.DataAccess.MaketListDataSet GetMaketHeadersByDateOffLine(System.DateTime dt1, System.DateTime dt2) {
            return base.Channel.GetMaketHeadersByDateOffLine(dt1, dt2);
        }
        
        /// <summary>
        /// Получить список макетов указанного слоя в указанный день без связи
        /// </summary>
        public Modes.DataAccess.MaketListDataSet GetMaketHeadersByDateInLayerOffLine(System.DateTime dt, int layer) {
            return base.Channel.GetMaketHeadersByDateInLayerOffLine(dt, layer);
        }
        
        /// <summary>
        /// Получить макет, подтвержденный ТУ без связи
        /// </summary>
        public Modes.DataAccess.MaketListDataSet GetAcceptMaketOffLineByObjects(int[] lstIdInnerObjects, System.DateTime date, int idlayer) {
            return base.Channel.GetAcceptMaketOffLineByObjects(lstIdInnerObjects, date, idlayer);
        }
        
        /// <summary>
        /// Удалить макет без связи
        /// </summary>
        public void DeleteMaketOffLine(System.Guid[] Mrids, Modes.DataAccess.ModelType ModelType) {
            base.Channel.DeleteMaketOffLine(Mrids, ModelType);
        }
        
        /// <summary>
        /// Получить объекты, в которых есть несранкционированные макеты без связи
        /// </summary>
        public System.Data.DataTable GetMaketsOffLineInfragibleObjects(System.Guid[] Mrids) {
            return base.Channel.GetMaketsOffLineInfragibleObjects(Mrids);
        }
        
        /// <summary>
        /// Инициирует процесс обмена с ЦК
        /// </summary>
        /// <param name="date">Указанная дата</param><param name="exportType">Тип экспортируемых объектов</param><param name="ClientId">Указанный клиент, пустой или null - всех</param><param name="Types">Типы заданий для экспорта, пустой набор - всё</param>
        public void ExportDataToCK(System.DateTime date, Modes.ExportToCKDataType exportType, string ClientId, int[] Types) {
            base.Channel.ExportDataToCK(date, exportType, ClientId, Types);
        }
        
        /// <summary>
        /// Запрос, в котором берутся данные из ViewNSISystemAbonentByDate
        /// </summary>
        public Modes.DataAccess.OptionsDataSet GetAbonentByDay(System.DateTime date) {
            return base.Channel.GetAbonentByDay(date);
        }
        
        /// <param name="mridMakets"></param><param name="WhichHas">true - показывает, что есть пересечения, false - показывает, что есть непересвения</param>
        public System.Guid[] GetGuidRgt(System.Guid[] mridMakets, bool WhichHas) {
            return base.Channel.GetGuidRgt(mridMakets, WhichHas);
        }
        
        public System.Guid[] GetGuidRgtOffLine(System.Guid[] mridMakets, bool WhichHas) {
            return base.Channel.GetGuidRgtOffLine(mridMakets, WhichHas);
        }
        
        public Modes.BusinessLogic.MaketMaketOffLineCross[] GetMaketMaketOffLineCross(System.Guid[] MOffMakrets) {
            return base.Channel.GetMaketMaketOffLineCross(MOffMakrets);
        }
        
        public void SetLayersChange(Modes.ModesLayerChange[] Change) {
            base.Channel.SetLayersChange(Change);
        }
        
        public void SetLocalEnumTypes(Modes.Model53500.LocalEnums.EnumValueType[] eTypes) {
            base.Channel.SetLocalEnumTypes(eTypes);
        }
        
        public void SetGateMaketAnswers(System.Guid[] Guids, string[] Answers, string[] comments) {
            base.Channel.SetGateMaketAnswers(Guids, Answers, comments);
        }
        
        public void SetAccComplete(Modes.DataAccess.GateTaskVersion[] task) {
            base.Channel.SetAccComplete(task);
        }
        
        /// <param name="avalibleClientIdfiltre">Необходимо установить список гейтов, в которые грузятся программой в качестве свойства. Тоесть для функции необязательного, для сервиса необходимого.</param>
        public Modes.DataAccess.GateTaskVersion[] GetAccToSend(string avalibleClientIdfiltre) {
            return base.Channel.GetAccToSend(avalibleClientIdfiltre);
        }
        
        /// <returns>возвращает список текущих гейтов, с которыми идет работа</returns>
        public string[] CurrentCL() {
            return base.Channel.CurrentCL();
        }
        
        public Modes.Common.BPStationState[] GetSendAbleProcesses(System.DateTime dtFrom, System.DateTime dtTo, Modes.ModesTaskType TargetTask) {
            return base.Channel.GetSendAbleProcesses(dtFrom, dtTo, TargetTask);
        }
        
        public void DeleteMaket(System.DateTime DtTarget, int idInner) {
            base.Channel.DeleteMaket(DtTarget, idInner);
        }
        
        public string[] GetStationUnSendMaketByDate(System.DateTime DtTarget, int idTask, System.Nullable<int> idArea) {
            return base.Channel.GetStationUnSendMaketByDate(DtTarget, idTask, idArea);
        }
        
        public System.Nullable<System.Guid> GetLastMaketByParam(string ClientId, int Task, System.DateTime dtTarget, int MaketFolder) {
            return base.Channel.GetLastMaketByParam(ClientId, Task, dtTarget, MaketFolder);
        }
        
        public void SaveOriginal(System.DateTime DtTarget, int Type, int IdGate, System.DateTime dt, byte[] data, byte[] SoResponse, string sender) {
            base.Channel.SaveOriginal(DtTarget, Type, IdGate, dt, data, SoResponse, sender);
        }
        
        public void ImportOriginal(System.DateTime DtTarget, int Type, System.DateTime dt, byte[] data, byte[] SoResponse, System.Guid importer, System.Guid autor, int autorNumber) {
            base.Channel.ImportOriginal(DtTarget, Type, dt, data, SoResponse, importer, autor, autorNumber);
        }
        
        public byte[] GetMaketOriginal(System.DateTime DtTarget, int Type, System.DateTime dt) {
            return base.Channel.GetMaketOriginal(DtTarget, Type, dt);
        }
        
        public Modes.Common.DataModel[] GetModelData(Modes.Common.DataQuery query) {
            return base.Channel.GetModelData(query);
        }
        
        public System.DateTime GetServerUtcTime() {
            return base.Channel.GetServerUtcTime();
        }
        
        public void SetModelData(Modes.Common.DataModel[] Data) {
            base.Channel.SetModelData(Data);
        }

        public void ImportOriginalData(int id) {
            base.Channel.ImportOriginalData(id);
        }

        #region Sdc
        public Modes.Sdc.SdcListItem[] GetSdcList(System.DateTime dt1, System.DateTime dt2, string[] gouCodes) {
            return base.Channel.GetSdcList(dt1, dt2, gouCodes);
        }

        public Modes.Sdc.SdcPackAgrInfo[] GetSdcPackAgrInfo(System.DateTime day, int idGate) {
            return base.Channel.GetSdcPackAgrInfo(day, idGate);
        }

        public void SetSdcProceedState(Modes.Sdc.SdcListItem[] items) {
            base.Channel.SetSdcProceedState(items);
        }

        public void SetSdcPackProceedState(Modes.Sdc.SdcPackAgrInfo sdcPack) {
            base.Channel.SetSdcPackProceedState(sdcPack);
        }

        public Modes.Sdc.SdcListItem[] GetSdcByUid(System.Collections.Generic.IList<System.Guid> uids) {
            return base.Channel.GetSdcByUid(uids);
        }

        public Modes.Sdc.SdcPackAgrInfo GetSdcPackAgrInfoByUid(System.Guid uid) {
            return base.Channel.GetSdcPackAgrInfoByUid(uid);
        }

        public Modes.DataAccess.GateTaskVersion[] GetSdcVersionByDay(System.DateTime dt, Modes.Sdc.SdcPurpose purpose, string clientId) {
            return base.Channel.GetSdcVersionByDay(dt, purpose, clientId);
        }

        public void SetSdcPackDeliveryState(System.Guid packUid, Modes.Sdc.SdcPackDeliveredState state, System.DateTime dt, string message) {
            base.Channel.SetSdcPackDeliveryState(packUid, state, dt, message);
        }

        public Modes.Sdc.SdcPackAgreement GetAgreementPackSdc(System.Guid mridPack) {
            return base.Channel.GetAgreementPackSdc(mridPack);
        }

        public System.Collections.Generic.IList<string> GetGateInfrMembers(int idGate) {
            return base.Channel.GetGateInfrMembers(idGate);
        }

        public Modes.Sdc.SdcChangeInfo[] GetSdcHistoryByUid(System.Collections.Generic.IList<System.Guid> uids) {
            return base.Channel.GetSdcHistoryByUid(uids);
        }
        #endregion

    }
}
