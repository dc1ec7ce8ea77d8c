/*
 * Keeps a local SQL Server Compact database in step with a server by driving the Sync Services
 * SyncAgent over a compressed WCF HTTP link. The constructor wires a ServerSyncProviderProxy as
 * the remote side and a SqlCeClientSyncProvider as the local side. Each public Get/Upload method
 * rebuilds Configuration.SyncTables only when the shared typeSync mode differs from its own, then
 * calls Synchronize and reports the outcome as a ResultOperation instead of throwing. The data
 * methods send CyrrentUser as @UserLogin, so it should be set before they run, and on failure they
 * can drop their local tables. ValidateDBShema compares local columns with the server schema and
 * drops local tables that no longer match.
 */
using System;
using System.Data;
using System.ServiceModel;
using Microsoft.Synchronization;
using Microsoft.Synchronization.Data;
using Microsoft.Synchronization.Data.SqlServerCe;
using Modes.Common;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.SqlCe;
using System.Data.SqlServerCe;
using System.Collections.ObjectModel;

namespace Modes.DataAccess
{
    /// <summary>
    /// Класс для синхронизации БД клиентского варианта (Windows Mobile или настольный ПК)
    /// </summary>
    public class SyncAgentDb : Microsoft.Synchronization.SyncAgent 
    {
        public string CyrrentUser = null;

        /// <summary>
        /// Сброс подключения
        /// </summary>
        public void ResetConnection()
        {
            // Clears both providers. Only the constructor in this class assigns them, so after
            // this call Synchronize has no providers to work with, and ValidateDBShema fails when
            // it calls GetSchema. The clearOnError branches get null from their "as" cast and skip
            // the drops. typeSync is not reset here.
            LocalProvider = null;
            RemoteProvider = null;
        }
        /// <summary>
        /// Текущий тип синчронизации, необходим для сброса конфигурации перед новой синхронизацией
        /// Синхронизация происходит двумя операциями - сначала меняется конфигурация, 
        /// потом выполняется собственно синхронизация
        /// </summary>
        TypeSynchronize typeSync = TypeSynchronize.SyncNone;

        /// <summary>
        /// syncServer is a host name or address that goes into the service URL; ceConnectionString
        /// opens the local .sdf file. A host that does not form a valid URI makes the Uri
        /// constructor throw, so no object is created.
        /// </summary>
        public SyncAgentDb(string syncServer, string ceConnectionString)
        {
            #region Создание класса прокси сервера

            System.ServiceModel.EndpointAddress syncDbServiceProxyEndpointAddress = new System.ServiceModel.EndpointAddress(new Uri(String.Format("http://{0}:8082/ServiceMODES/", syncServer)));

            System.ServiceModel.BasicHttpBinding syncDbServiceProxyBinding = new BasicHttpBinding();
            // WCF's default quotas are small (for example, MaxReceivedMessageSize is 65536 bytes).
            // Whole-table download batches would exceed them, so every reader quota and the
            // message size limit are raised to int.MaxValue.
            syncDbServiceProxyBinding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            syncDbServiceProxyBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            syncDbServiceProxyBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            syncDbServiceProxyBinding.ReaderQuotas.MaxDepth = int.MaxValue;
            syncDbServiceProxyBinding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            syncDbServiceProxyBinding.MaxReceivedMessageSize = int.MaxValue;
            // Connects straight to the server and ignores the system web proxy settings.
            syncDbServiceProxyBinding.UseDefaultWebProxy = false;
            // All four timeouts are set to ten minutes so a long download of a large batch is not
            // cut off partway through.
            syncDbServiceProxyBinding.ReceiveTimeout = new TimeSpan(0, 10, 0);
            syncDbServiceProxyBinding.CloseTimeout = new TimeSpan(0, 10, 0);
            syncDbServiceProxyBinding.OpenTimeout = new TimeSpan(0, 10, 0);
            syncDbServiceProxyBinding.SendTimeout = new TimeSpan(0, 10, 0);

            // The generated WCF client is built from the binding and address above and not from
            // configuration file settings.
            Modes.NetAccess.ServiceProxy.SyncServiceDbClient syncDbServiceProxy = new Modes.NetAccess.ServiceProxy.SyncServiceDbClient(syncDbServiceProxyBinding, syncDbServiceProxyEndpointAddress);
            // The compression behavior is attached before the client is wrapped and used, so it
            // applies to every sync message sent through this endpoint.
            syncDbServiceProxy.Endpoint.Behaviors.Add(new Modes.MessageCompressionAttribute());

            // Wraps the WCF client so the SyncAgent can call the remote service as if it were a
            // server sync provider.
            ServerSyncProviderProxy remoteProvider = new ServerSyncProviderProxy(syncDbServiceProxy);

            #endregion создание класса прокси сервера
            #region Создаем клиентский провайдер

            // The client provider reads and writes the local database and creates the local tables
            // when a sync table is missing.
            SqlCeClientSyncProvider localProvider = new SqlCeClientSyncProvider(ceConnectionString); // Подключение к локальной БД (SDF)
            // Any row the local provider cannot apply raises this event. The handler throws, which
            // ends the Synchronize call, and the public methods then turn that into a failed
            // ResultOperation.
            localProvider.ApplyChangeFailed += new EventHandler<ApplyChangeFailedEventArgs>(SyncAgentDb_ApplyChangeFailed);

            #endregion создаем клиентский провайдер
            #region связываем провайдер ...

            // From here on, every Synchronize call runs between these two providers until
            // ResetConnection clears them.
            this.RemoteProvider = remoteProvider;
            this.LocalProvider = localProvider;

            #endregion связываем провайдер

        }

        /// <summary>
        /// Runs for each failed row apply. It does not try to resolve the conflict or skip the row;
        /// it stops the whole sync run instead.
        /// </summary>
        void SyncAgentDb_ApplyChangeFailed(object sender, ApplyChangeFailedEventArgs e)
        {
            // The original error is kept as InnerException. Callers report only the Message of
            // whatever exception reaches their catch block.
            throw new Exception("Ошибка записи данных", e.Error);
        }

        /// <summary>
        /// Получает НСИ 53500 с Сервера
        /// </summary>
        /// <returns></returns>
        public ResultOperation GetNSI53500()
        {
            // Filled by exactly one of the two exits below; the method reports failure through
            // Completed and never throws to its caller.
            ResultOperation op = new ResultOperation();
            #region Удаление конфигурации

            // The table list is rebuilt only when the previous configured mode was different. When
            // this method is called twice in a row, the second call reuses the 29 tables built the
            // first time and just runs Synchronize again.
            if (typeSync != TypeSynchronize.SyncGetNSI53500)
            {
                Configuration.SyncTables.Clear(); // удаляем предыдущую конфигурацию
            }

            #endregion удаление конфигурации
            #region конфигурируем провайдер группы таблиц
            // Tested again because the clear above and the build below must happen together;
            // typeSync changes only at the end of this block.
            if (typeSync != TypeSynchronize.SyncGetNSI53500)
            {
                // All 29 tables go into one SyncGroup. Sync Services applies the changes of a
                // group together, so related reference tables arrive as one unit.
                SyncGroup nsiGroup = new SyncGroup("MetaData");

                #region *** Загружаем данные НСИ с Сервера ***

                // Every table in this block repeats the same three settings: create the local
                // table if it is missing or keep the existing one, download only, and the shared
                // group.
                SyncTable tbSyncObjectType = new SyncTable("dbo.MODES_ObjectTypes");
                // With UploadExistingOrCreateNewTable, a table dropped locally (for example by
                // ValidateDBShema) is created again from the server schema on the next run.
                tbSyncObjectType.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                // Download only, so any local edits to these reference tables are never sent to
                // the server.
                tbSyncObjectType.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncObjectType.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncObjectType); // Типы объектов

                SyncTable tbSyncParam = new SyncTable("dbo.MODES_Params");
                tbSyncParam.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncParam.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncParam.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncParam); //  Параметры объектов

                SyncTable tbSyncValueType = new SyncTable("dbo.MODES_ValueTypes");
                tbSyncValueType.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncValueType.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncValueType.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncValueType); // Типы значений параметров

                SyncTable tbSyncEnumValues = new SyncTable("dbo.MODES_EnumValues");
                tbSyncEnumValues.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncEnumValues.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncEnumValues.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncEnumValues); // Значения перечислений для параметров объектов

                SyncTable tbSyncSources = new SyncTable("dbo.MODES_Sources");
                tbSyncSources.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncSources.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncSources.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncSources); // Источники данных

                SyncTable tbSyncArea = new SyncTable("dbo.MODES_Areas");
                tbSyncArea.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncArea.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncArea.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncArea); // Области для задач

                SyncTable tbSyncTask = new SyncTable("dbo.MODES_Tasks");
                tbSyncTask.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncTask.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncTask.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncTask); // Задачи

                SyncTable tbSyncLayers = new SyncTable("dbo.MODES_Layers");
                tbSyncLayers.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncLayers.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncLayers.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncLayers); // Слои ЦСО

                SyncTable tbSyncGateWayLayers = new SyncTable("dbo.MODES_GateWayLayer");
                tbSyncGateWayLayers.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncGateWayLayers.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncGateWayLayers.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncGateWayLayers); // Слои ЦСО

                SyncTable tbSyncObjecTypeToParamsArea = new SyncTable("dbo.MODES_ObjectTypesParams_Area");
                tbSyncObjecTypeToParamsArea.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncObjecTypeToParamsArea.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncObjecTypeToParamsArea.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncObjecTypeToParamsArea); // Сведения для представления в формате 53500

                SyncTable tbSyncObjecTypeToParamsTask = new SyncTable("dbo.MODES_ObjectTypesParams_Task");
                tbSyncObjecTypeToParamsTask.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncObjecTypeToParamsTask.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncObjecTypeToParamsTask.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncObjecTypeToParamsTask); // Отображение параметров объектов для задач

                SyncTable tbSyncObjecTypeToParams = new SyncTable("dbo.MODES_ObjectTypes_Params");
                tbSyncObjecTypeToParams.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncObjecTypeToParams.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncObjecTypeToParams.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncObjecTypeToParams); // Параметры типов объекта

                SyncTable tbSyncObjects = new SyncTable("dbo.MODES_Objects");
                tbSyncObjects.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncObjects.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncObjects.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncObjects); // Объекты ЭЭ

                SyncTable tbSyncConstVal = new SyncTable("dbo.MODES_ConstVal");
                tbSyncConstVal.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncConstVal.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncConstVal.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncConstVal); // Константные характеристики оборудования

                SyncTable tbSyncSchedule = new SyncTable("dbo.MODES_Schedule");
                tbSyncSchedule.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncSchedule.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncSchedule.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncSchedule); // Регламентное расписание

                SyncTable tbSyncPlanFactors = new SyncTable("dbo.MODES_PlanFactors");
                tbSyncPlanFactors.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncPlanFactors.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncPlanFactors.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncPlanFactors); // Факторы миспользуемые для корректировки плановых почасовых значений

                SyncTable tbSyncOptions = new SyncTable("dbo.MODES_Options");
                tbSyncOptions.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncOptions.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncOptions.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncOptions); // Общие установки для клиентских программ

                SyncTable tbSyncMaketAbonents = new SyncTable("dbo.MODES_MaketAbonents");
                tbSyncMaketAbonents.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncMaketAbonents.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncMaketAbonents.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncMaketAbonents); // Связь Макетов с Абонентами GSM 53500

                SyncTable tbSyncCertificates = new SyncTable("dbo.MODES_Certificates");
                tbSyncCertificates.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncCertificates.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncCertificates.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncCertificates); // Сертификаты ключей ЭП

                SyncTable tbSyncModules = new SyncTable("dbo.MODES_Modules");
                tbSyncModules.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncModules.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncModules.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncModules); // Модули (компоненты) ПО Мобильное АРМ для загрузки с Сервера

                SyncTable tbSyncModulesLocal = new SyncTable("dbo.MODES_ModulesLocal53500");
                tbSyncModulesLocal.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncModulesLocal.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncModulesLocal.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncModulesLocal); // Модули (компоненты) ПО Мобильное АРМ используемые в 53500

                SyncTable tbSyncGateWay = new SyncTable("dbo.MODES_GateWay");
                tbSyncGateWay.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncGateWay.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncGateWay.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncGateWay); // ЦСО

                SyncTable tbSyncGateInfrMember = new SyncTable("dbo.MODES_GateInfrMember");
                tbSyncGateInfrMember.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncGateInfrMember.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncGateInfrMember.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncGateInfrMember); // Инфрастуктура ЦСО

                SyncTable tbSyncGateConnect = new SyncTable("dbo.MODES_GateWayConnect");
                tbSyncGateConnect.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncGateConnect.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncGateConnect.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncGateConnect); // Взаимодействие ЦСО

                SyncTable tbSyncVersion = new SyncTable("dbo.MODES_Version");
                tbSyncVersion.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncVersion.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncVersion.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncVersion); // Версии НСИ 53500

                SyncTable tbSyncNews = new SyncTable("dbo.MODES_News");
                tbSyncNews.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncNews.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncNews.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncNews); // Новости

                SyncTable tbSyncPowerSettingPlans = new SyncTable("dbo.MODES_PowerSettingPlans");
                tbSyncPowerSettingPlans.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncPowerSettingPlans.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncPowerSettingPlans.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncPowerSettingPlans); // Объектная модель МЭС - Факт РДУ

                SyncTable tbSyncPowerSettingPlanMap = new SyncTable("dbo.MODES_PowerSettingPlanMap");
                tbSyncPowerSettingPlanMap.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncPowerSettingPlanMap.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncPowerSettingPlanMap.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncPowerSettingPlanMap); // Объектная модель МЭС - Факт РДУ

                SyncTable tbSyncPowerSettingPlanValues = new SyncTable("dbo.MODES_PowerSettingPlanValues");
                tbSyncPowerSettingPlanValues.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncPowerSettingPlanValues.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncPowerSettingPlanValues.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncPowerSettingPlanValues); // Объектная модель МЭС - Факт РДУ

                #endregion Загружаем данные НСИ с Сервера

                // Set before Synchronize runs, so a failed sync still marks this configuration as
                // built; a retry skips the rebuild and synchronizes the same table list.
                typeSync = TypeSynchronize.SyncGetNSI53500;
            }
            #endregion конфигурируем провайдер группы таблиц
            // Формирование Конфигурации синхронизации оборудование РДУ
            try
            {
                // The returned statistics are not used; success means only that no exception
                // escaped.
                this.Synchronize();
                op.Completed = true;
                op.CompletedMessage = "Загрузка в локальный CACH НСИ 53500 с Сервера выполнена";
                return op;
            }
            catch (Exception e)
            {
                op.Completed = false;
                op.CompletedMessage = e.Message;
                return op;
            }
        }

        /// <summary>
        /// Заружает с Сервера НСИ ЗВК в локальный CACH
        /// </summary>
        /// <returns></returns>
        public ResultOperation GetNSIzvk()
        {
            // Same pattern as GetNSI53500, but with its own mode value and a smaller set of seven
            // download-only tables.
            ResultOperation op = new ResultOperation();

            #region Удаление конфигурации

            // Moving from another mode (such as GetNSI53500, which also includes MODES_Options)
            // clears that mode's tables, so only this method's seven tables are synchronized.
            if (typeSync != TypeSynchronize.SyncGetNSIzvk)
            {
                Configuration.SyncTables.Clear(); // удаляем предыдущую конфигурацию
            }

            #endregion удаление конфигурации
            #region конфигурируем провайдер группы таблиц

            if (typeSync != TypeSynchronize.SyncGetNSIzvk)
            {
                // Uses the same group name "MetaData" as GetNSI53500. The two never share a
                // configuration, because switching mode clears SyncTables first.
                SyncGroup nsiGroup = new SyncGroup("MetaData");

                #region *** Загружаем данные НСИ с Сервера ***

                // Options is downloaded here as well as in GetNSI53500, so either call refreshes
                // it.
                SyncTable tbSyncOptions = new SyncTable("dbo.MODES_Options");
                tbSyncOptions.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncOptions.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncOptions.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncOptions); // Общие установки для клиентских программ

                SyncTable tbSyncZvkCategory = new SyncTable("dbo.MODES_zvkCategory");
                tbSyncZvkCategory.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncZvkCategory.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncZvkCategory.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncZvkCategory); // Категории заявок на изменение режимов

                SyncTable tbSyncZvkDeviceType = new SyncTable("dbo.MODES_zvkDeviceType"); 
                tbSyncZvkDeviceType.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncZvkDeviceType.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncZvkDeviceType.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncZvkDeviceType); // Типы устройств в заявках на изменение режимов

                SyncTable tbSyncZvkRepairType = new SyncTable("dbo.MODES_zvkRepairType"); 
                tbSyncZvkRepairType.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncZvkRepairType.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncZvkRepairType.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncZvkRepairType); // Типы заявок на изменение режимов

                SyncTable tbSyncZvkUserState = new SyncTable("dbo.MODES_zvkUserState");
                tbSyncZvkUserState.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncZvkUserState.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncZvkUserState.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncZvkUserState); // Статус заявки по участкам согласования

                SyncTable tbSyncZvkWorkState = new SyncTable("dbo.MODES_zvkWorkState"); 
                tbSyncZvkWorkState.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncZvkWorkState.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncZvkWorkState.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncZvkWorkState); // Состояние заявки (обработка обязательств или нет)

                SyncTable tbSyncZvkParamsMap = new SyncTable("dbo.MODES_zvkParamsMap"); 
                tbSyncZvkParamsMap.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncZvkParamsMap.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncZvkParamsMap.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncZvkParamsMap); // Состояние заявки (обработка обязательств или нет)

                #endregion Загружаем данные НСИ с Сервера

                // Marks the zvk download configuration as built, even if the Synchronize call
                // below fails.
                typeSync = TypeSynchronize.SyncGetNSIzvk;
            }
            #endregion конфигурируем провайдер группы таблиц
            // Формирование Конфигурации синхронизации оборудование РДУ
            try
            {
                // No sync parameters are set here, so any left by an earlier data call are sent
                // along.
                this.Synchronize();
                op.Completed = true;
                op.CompletedMessage = "Загрузка в локальный CACH НСИ Заявок с Сервера выполнена";
                return op;
            }
            catch (Exception e)
            {
                // Failures become Completed = false with the exception's message; no local tables
                // are dropped.
                op.Completed = false;
                op.CompletedMessage = e.Message;
                return op;
            }
        }

        /// <summary>
        /// Публикует НСИ ЗВК из локального CACH на Сервер
        /// </summary>
        /// <returns></returns>
        public ResultOperation UploadNSIzvk()
        {
            // The only method shown that sends data to the server; it pushes local changes to two
            // tables.
            ResultOperation op = new ResultOperation();

            #region Удаление конфигурации

            // Because the mode differs from GetNSIzvk's, alternating download and upload of the
            // same tables rebuilds the configuration each time with the opposite direction.
            if (typeSync != TypeSynchronize.SyncSetNSIzvk)
            {
                Configuration.SyncTables.Clear(); // удаляем предыдущую конфигурацию
            }

            #endregion удаление конфигурации
            #region конфигурируем провайдер группы таблиц

            if (typeSync != TypeSynchronize.SyncSetNSIzvk)
            {
                // A separate group name, "NSIzvk", holds the two upload tables.
                SyncGroup nsiGroup = new SyncGroup("NSIzvk");

                #region *** Публикуем данные НСИ на Сервер ***

                SyncTable tbSyncOptions = new SyncTable("dbo.MODES_Options");
                tbSyncOptions.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                // Upload only: local changes to Options are sent, and server-side changes are not
                // brought down in this run.
                tbSyncOptions.SyncDirection = SyncDirection.UploadOnly;
                tbSyncOptions.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncOptions); // Общие установки для клиентских программ

                SyncTable tbSyncZvkParamsMap = new SyncTable("dbo.MODES_zvkParamsMap"); 
                tbSyncZvkParamsMap.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                // zvkParamsMap is the one zvk table both downloaded by GetNSIzvk and uploaded
                // here.
                tbSyncZvkParamsMap.SyncDirection = SyncDirection.UploadOnly;
                tbSyncZvkParamsMap.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncZvkParamsMap); // Состояние заявки (обработка обязательств или нет)

                #endregion Публикуем данные НСИ на Сервер

                // Recorded so repeated uploads reuse the same two-table configuration.
                typeSync = TypeSynchronize.SyncSetNSIzvk;
            }
            #endregion конфигурируем провайдер группы таблиц
            // Формирование Конфигурации синхронизации оборудование РДУ
            try
            {
                // The upload runs in the same Synchronize call used for downloads; the direction
                // comes only from each table's SyncDirection.
                this.Synchronize();
                op.Completed = true;
                op.CompletedMessage = "Публикация НСИ заявок выполнена";
                return op;
            }
            catch (Exception e)
            {
                // A failed upload is reported in the same way as the downloads.
                op.Completed = false;
                op.CompletedMessage = e.Message;
                return op;
            }
        }


        /// <summary>
        /// Получает значения условно-переменных характеристик генерирующего оборудования с Сервера
        /// </summary>
        /// <returns></returns>
        public ResultOperation GetData53500(bool clearOnError, DateTime RigthMargin)
        {
            // clearOnError controls whether a failed run drops the local VarVal tables.
            // RigthMargin is passed to the server as the @RigthMargin sync parameter.
            ResultOperation op = new ResultOperation();

            #region Удаление конфигурации

            // The two-table configuration is kept between consecutive calls, but the parameters
            // below are rebuilt on every call.
            if (typeSync != TypeSynchronize.SyncGetData53500)
            {
                Configuration.SyncTables.Clear(); // удаляем предыдущую конфигурацию
            }

            #endregion удаление конфигурации
            #region конфигурируем провайдер группы таблиц
            if (typeSync != TypeSynchronize.SyncGetData53500)
            {
                // Both tables go into group "Data53500" and are downloaded together.
                SyncGroup nsiGroup = new SyncGroup("Data53500");


                // Current values come down into MODES_VarVal.
                SyncTable tbSyncVarVal = new SyncTable("dbo.MODES_VarVal");
                tbSyncVarVal.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncVarVal.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncVarVal.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncVarVal); // Условно-переменные характеристики генерирующего оборудования

                // The history table is downloaded in the same group as the current values.
                SyncTable tbSyncVarValHistory = new SyncTable("dbo.MODES_VarValHistory");
                tbSyncVarValHistory.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncVarValHistory.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncVarValHistory.SyncGroup = nsiGroup;
                this.Configuration.SyncTables.Add(tbSyncVarValHistory); // Условно-переменные характеристики генерирующего оборудования Историческая информация

                // Marked as built before syncing; later calls with new parameters reuse these
                // table definitions.
                typeSync = TypeSynchronize.SyncGetData53500;
            }

            #endregion конфигурируем провайдер группы таблиц
            // Формирование Конфигурации синхронизации оборудование РДУ
            try
            {
                // Cleared on every call, unlike SyncTables, so a new login or margin always
                // replaces the previous one and no parameter is added twice.
                this.Configuration.SyncParameters.Clear();
                this.Configuration.SyncParameters.Add(new SyncParameter("@UserLogin", CyrrentUser));
                // The DateTime goes to the server provider unchanged, with no conversion or
                // rounding here.
                this.Configuration.SyncParameters.Add(new SyncParameter("@RigthMargin", RigthMargin));

                // Runs the download with the two parameters above attached to the session.
                this.Synchronize();

                
                op.Completed = true;
                op.CompletedMessage = "Загрузка в локальный CACH значений условно-переменных характеристик генерирующего оборудования с Сервера выполнена";
                return op;
            }
            catch (Exception e)
            {
                // Dropping the tables means the next run finds them missing and creates them fresh
                // through UploadExistingOrCreateNewTable, rather than syncing into possibly
                // half-applied data.
                if (clearOnError)
                {
                    // If LocalProvider is null (after ResetConnection) or is not a SQL CE
                    // provider, the cast yields null and nothing is dropped.
                    SqlCeClientSyncProvider sqlprov = LocalProvider as SqlCeClientSyncProvider;
                    try
                    {
                        if (sqlprov != null)
                        {
                            // Any error from Open or from either drop lands in the empty catch
                            // below, so the reported message is always the original sync error.
                            sqlprov.Connection.Open();
                            IDbCommand cmd = sqlprov.Connection.CreateCommand();
                            // SQL Server Compact has no schemas, so the local table is literally
                            // named "dbo.MODES_VarVal". The brackets keep the dot as part of one
                            // identifier.
                            cmd.CommandText = "drop table [dbo.MODES_VarVal]";
                            cmd.ExecuteNonQuery();
                            // If the first drop throws (for example, because the table does not
                            // exist), control jumps to the catch and this second drop is skipped.
                            cmd.CommandText = "drop table [dbo.MODES_VarValHistory]";
                            cmd.ExecuteNonQuery();
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // Closes the connection whether or not the drops succeeded, so the
                        // provider's connection is left closed for the next Synchronize call.
                        if (sqlprov != null)
                        {
                            sqlprov.Connection.Close();
                        }
                    }
                }
                // Reported as a failure with the sync exception's message, whether or not
                // clearOnError dropped anything.
                op.Completed = false;
                op.CompletedMessage = e.Message;
                return op;
            }
        }


        /// <summary>
        /// Получает макеты   с Сервера
        /// </summary>
        /// <returns></returns>
        public ResultOperation GetMaket53500(bool clearOnError)
        {
            // Downloads the five layout tables for the current user; clearOnError works as in
            // GetData53500.
            ResultOperation op = new ResultOperation();

            #region Удаление конфигурации

            // Switching into this mode discards any other method's table list before building the
            // layout tables.
            if (typeSync != TypeSynchronize.SyncGetMaket)
            {
                Configuration.SyncTables.Clear(); // удаляем предыдущую конфигурацию
            }

            #endregion удаление конфигурации
            #region конфигурируем провайдер группы таблиц

            if (typeSync != TypeSynchronize.SyncGetMaket)
            {
                // Uses group name "MetaData" again; the five layout tables are downloaded together
                // as one group.
                SyncGroup maketGroup = new SyncGroup("MetaData");

                #region *** Загружаем данные НСИ с Сервера ***

                SyncTable tbSyncMaket = new SyncTable("dbo.MODES_Makets");
                tbSyncMaket.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncMaket.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncMaket.SyncGroup = maketGroup;
                this.Configuration.SyncTables.Add(tbSyncMaket); // Макеты

                SyncTable tbSyncMaketValues = new SyncTable("dbo.MODES_MaketValues");
                tbSyncMaketValues.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncMaketValues.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncMaketValues.SyncGroup = maketGroup;
                this.Configuration.SyncTables.Add(tbSyncMaketValues); // Значения часовых интервалов в макета

                SyncTable tbSyncMaketsAccept = new SyncTable("dbo.MODES_MaketsAccept");
                tbSyncMaketsAccept.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncMaketsAccept.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncMaketsAccept.SyncGroup = maketGroup;
                this.Configuration.SyncTables.Add(tbSyncMaketsAccept); // Подтверждения макетов

                SyncTable tbSyncChildMaket = new SyncTable("dbo.MODES_ChildMakets");
                tbSyncChildMaket.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncChildMaket.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncChildMaket.SyncGroup = maketGroup;
                this.Configuration.SyncTables.Add(tbSyncChildMaket); // Дочерние макеты

                SyncTable tbSyncMaketObjects = new SyncTable("dbo.MODES_MaketObjects");
                tbSyncMaketObjects.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncMaketObjects.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncMaketObjects.SyncGroup = maketGroup;
                this.Configuration.SyncTables.Add(tbSyncMaketObjects); // Сведения по объекту для которого существует макет

                #endregion Загружаем данные НСИ с Сервера
                // Recorded before syncing, so a retry after a failure reuses this table list.
                typeSync = TypeSynchronize.SyncGetMaket;
            }

            #endregion конфигурируем провайдер группы таблиц
            // Формирование Конфигурации синхронизации оборудование РДУ
            try
            {
                // Only @UserLogin is sent. Clearing first removes any @RigthMargin left by
                // GetData53500.
                this.Configuration.SyncParameters.Clear();
                this.Configuration.SyncParameters.Add(new SyncParameter("@UserLogin", CyrrentUser));

                this.Synchronize();

                op.Completed = true;
                op.CompletedMessage = "Загрузка в локальный CACH информации по макетам 53500 выполнена";
                return op;
            }
            catch (Exception e)
            {
                // On failure with clearOnError, all five layout tables are dropped so the next run
                // recreates them.
                if (clearOnError)
                {
                    // A null or non-SQL CE provider skips the drops, just as in GetData53500.
                    SqlCeClientSyncProvider sqlprov = LocalProvider as SqlCeClientSyncProvider;
                    try
                    {
                        if (sqlprov != null)
                        {
                            sqlprov.Connection.Open();
                            IDbCommand cmd = sqlprov.Connection.CreateCommand();
                            // Drops run in the reverse of the order the tables were added, ending
                            // with MODES_Makets. The first drop that throws stops the rest, and
                            // the error is swallowed.
                            cmd.CommandText = "drop table [dbo.MODES_MaketObjects]";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "drop table [dbo.MODES_ChildMakets]";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "drop table [dbo.MODES_MaketsAccept]";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "drop table [dbo.MODES_MaketValues]";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "drop table [dbo.MODES_Makets]";
                            cmd.ExecuteNonQuery();
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // The connection is closed in every case before the failure result is
                        // returned.
                        if (sqlprov != null)
                        {
                            sqlprov.Connection.Close();
                        }
                    }
                }
                // The caller sees the sync exception's message, not any error from the drops.
                op.Completed = false;
                op.CompletedMessage = e.Message;
                return op;
            }
        }


 

        /// <summary>
        /// Получает данные 53500 для шлюзового сервиса с Сервера
        /// </summary>
        /// <returns></returns>
        public ResultOperation GetGatePGData(bool clearOnError)
        {
            // Downloads gateway plan data for the current user and, after a successful run, makes
            // sure a lookup index exists on the local plan values table.
            ResultOperation op = new ResultOperation();

            #region Удаление конфигурации

            // Switching into GateDataPG clears the previous mode's tables.
            if (typeSync != TypeSynchronize.GateDataPG)
            {
                Configuration.SyncTables.Clear(); // удаляем предыдущую конфигурацию
            }

            #endregion удаление конфигурации
            #region конфигурируем провайдер группы таблиц
            if (typeSync != TypeSynchronize.GateDataPG)
            {
                // All three tables go into group "GateData".
                SyncGroup gateDataGroup = new SyncGroup("GateData");

                // The variable is named after plan values but first holds the
                // MODES_GatePlanVersion table; it is then reused for MODES_PlanValues. Each
                // SyncTable is added before the variable is reassigned.
                SyncTable tbSyncPlanValues = new SyncTable("dbo.MODES_GatePlanVersion");
                tbSyncPlanValues.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncPlanValues.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncPlanValues.SyncGroup = gateDataGroup;
                this.Configuration.SyncTables.Add(tbSyncPlanValues); // РСВ ШЛЮЗ плановые значения 

                tbSyncPlanValues = new SyncTable("dbo.MODES_PlanValues");
                tbSyncPlanValues.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSyncPlanValues.SyncDirection = SyncDirection.DownloadOnly;
                tbSyncPlanValues.SyncGroup = gateDataGroup;
                this.Configuration.SyncTables.Add(tbSyncPlanValues); // РСВ ШЛЮЗ плановые значения 

                SyncTable tbSync53500Versions = new SyncTable("dbo.MODES_Back53500Versions");
                tbSync53500Versions.CreationOption = TableCreationOption.UploadExistingOrCreateNewTable;
                tbSync53500Versions.SyncDirection = SyncDirection.DownloadOnly;
                tbSync53500Versions.SyncGroup = gateDataGroup;
                this.Configuration.SyncTables.Add(tbSync53500Versions); // РСВ ШЛЮЗ моменты восстановления 53500

                // Recorded as built before syncing, as in the other methods.
                typeSync = TypeSynchronize.GateDataPG;
            }
            #endregion конфигурируем провайдер группы таблиц
            // Формирование Конфигурации синхронизации оборудование РДУ
            try
            {
                // Sends only @UserLogin, replacing any parameters left by earlier calls.
                this.Configuration.SyncParameters.Clear();
                this.Configuration.SyncParameters.Add(new SyncParameter("@UserLogin", CyrrentUser));
                // If this throws, the index step below is skipped and control goes to the catch
                // block.
                this.Synchronize();

                op.Completed = true;
                op.CompletedMessage = "Загрузка в локальный CACH GetGatePGData с Сервера выполнена";

                // The index step runs only after a successful sync, because MODES_PlanValues may
                // have just been created by the client provider without it.
                SqlCeClientSyncProvider sqlprov = LocalProvider as SqlCeClientSyncProvider;
                try
                {
                    if (sqlprov != null)
                    {
                        sqlprov.Connection.Open();
                        IDbCommand cmd = sqlprov.Connection.CreateCommand();
                        // Checks INFORMATION_SCHEMA.INDEXES so the CREATE INDEX runs only once; a
                        // second successful call finds a count of 1 and does nothing.
                        cmd.CommandText = "SELECT count(*) FROM INFORMATION_SCHEMA.Indexes where [table_name] = 'dbo.MODES_PlanValues' and INDEX_Name = 'PG_Index'";
                        // Cast to int because the SQL CE COUNT(*) result comes back boxed as an
                        // int.
                        if ((int)cmd.ExecuteScalar() == 0)
                        {
                            // The index covers objName, objType and dt, in that column order.
                            cmd.CommandText = "CREATE NONCLUSTERED INDEX [PG_Index] ON [dbo.MODES_PlanValues] ([objName],[objType],[dt])";
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    // Closes the connection the index check opened, including after a swallowed
                    // error.
                    if (sqlprov != null)
                    {
                        sqlprov.Connection.Close();
                    }
                }

                // Returns the success result, whether or not the index step worked.
                return op;
            }
            catch (Exception e)
            {
                // On failure with clearOnError, the three gateway tables are dropped so the next
                // run creates them again.
                if (clearOnError)
                {
                    SqlCeClientSyncProvider sqlprov = LocalProvider as SqlCeClientSyncProvider;
                    try
                    {
                        if (sqlprov != null)
                        {
                            sqlprov.Connection.Open();
                            IDbCommand cmd = sqlprov.Connection.CreateCommand();
                            // Dropped in the order they were added. An exception on any drop skips
                            // the ones after it.
                            cmd.CommandText = "drop table [dbo.MODES_GatePlanVersion]";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "drop table [dbo.MODES_PlanValues]";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "drop table [dbo.MODES_Back53500Versions]";
                            cmd.ExecuteNonQuery();
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        if (sqlprov != null)
                        {
                            sqlprov.Connection.Close();
                        }
                    }
                }
                // Failure is reported with the sync exception's message.
                op.Completed = false;
                op.CompletedMessage = e.Message;
                return op;
            }
        }

        /// <summary>
        /// Ce is the Enterprise Library wrapper over the local database; a null Ce makes the method
        /// do nothing. It needs a live RemoteProvider to read the server schema.
        /// </summary>
        public void ValidateDBShema(SqlCeDatabase Ce)
        {
            if (Ce != null)
            {
                // Maps each local table name to its list of non-system columns; it is filled in
                // two passes below.
                Dictionary<string, List<CECollumn>> currentSchema = new Dictionary<string, List<CECollumn>>();
                // First pass: one entry per local table, each starting with an empty column list.
                foreach (DataRow rw in Ce.ExecuteDataSet(Ce.GetSqlStringCommand("SELECT [TABLE_NAME] FROM INFORMATION_SCHEMA.TABLES")).Tables[0].Rows)
                {
                    // The ContainsKey guard keeps a repeated name in the result from throwing on
                    // Add.
                    if (!currentSchema.ContainsKey(rw[0] as string))
                        currentSchema.Add(rw[0] as string, new List<CECollumn>());
                }

                // Reused as the out target of both TryGetValue calls below.
                List<CECollumn> listcol = null; 
                // Second pass: reads every column of every table and attaches it to its table's
                // list.
                foreach (DataRow rw in Ce.ExecuteDataSet(Ce.GetSqlStringCommand("SELECT * FROM INFORMATION_SCHEMA.COLUMNS")).Tables[0].Rows)
                {
                    // Columns whose names start with "__sys" are left out, so the local count can
                    // be compared with the server's columns alone.
                    if (currentSchema.TryGetValue(rw["TABLE_NAME"] as string,out listcol)
                        && !((rw["COLUMN_NAME"] as string).StartsWith("__sys")))
                    {
                        listcol.Add(new CECollumn(rw));
                    }
                }
                // An empty session is enough here, because it is only needed as an argument to
                // GetSchema.
                SyncSession sess = new SyncSession();
                // The cast assumes the remote provider is a ServerSyncProvider, as the
                // ServerSyncProviderProxy set in the constructor is. The 39 names cover the NSI,
                // layout, gateway and VarVal tables, but no zvk table, so zvk tables are never
                // checked or dropped here.
                SyncSchema proxyschema = ((Microsoft.Synchronization.Data.ServerSyncProvider)RemoteProvider).GetSchema(new Collection<string>(new[] 
                        {"dbo.MODES_PowerSettingPlans"
                           ,"dbo.MODES_PowerSettingPlanMap"
                           ,"dbo.MODES_PowerSettingPlanValues"
                           ,"dbo.MODES_News"
                           ,"dbo.MODES_Areas"
                           ,"dbo.MODES_Back53500Versions"
                           ,"dbo.MODES_Certificates"
                           ,"dbo.MODES_ChildMakets"
                           ,"dbo.MODES_ConstVal"
                           ,"dbo.MODES_EnumValues"
                           ,"dbo.MODES_GateInfrMember"
                           ,"dbo.MODES_GatePlanVersion"
                           ,"dbo.MODES_GateWay"
                           ,"dbo.MODES_GateWayConnect"
                           ,"dbo.MODES_GateWayLayer"
                           ,"dbo.MODES_Layers"
                           ,"dbo.MODES_MaketAbonents"
                           ,"dbo.MODES_MaketObjects"
                           ,"dbo.MODES_Makets"
                           ,"dbo.MODES_MaketsAccept"
                           ,"dbo.MODES_MaketValues"
                           ,"dbo.MODES_Modules"
                           ,"dbo.MODES_ModulesLocal53500"
                           ,"dbo.MODES_Objects"
                           ,"dbo.MODES_ObjectTypes"
                           ,"dbo.MODES_ObjectTypes_Params"
                           ,"dbo.MODES_ObjectTypesParams_Area"
                           ,"dbo.MODES_ObjectTypesParams_Task"
                           ,"dbo.MODES_Options"
                           ,"dbo.MODES_Params"
                           ,"dbo.MODES_PlanFactors"
                           ,"dbo.MODES_PlanValues"
                           ,"dbo.MODES_Schedule"
                           ,"dbo.MODES_Sources"
                           ,"dbo.MODES_Tasks"
                           ,"dbo.MODES_ValueTypes"
                           ,"dbo.MODES_VarVal"
                           ,"dbo.MODES_VarValHistory"
                           ,"dbo.MODES_Version"})
                           ,sess);
                // Only server tables that also exist locally are checked. Tables missing locally
                // are skipped, because the next sync creates them anyway.
                foreach (DataTable tbl in proxyschema.SchemaDataSet.Tables)
                {
                    if (currentSchema.TryGetValue(tbl.TableName, out listcol))
                    {
                        // Starts as true, so a table whose column count differs from the server's
                        // is dropped without comparing columns. For example, 5 local columns
                        // against 6 on the server means a drop.
                        bool dropTable = true;
                        // The per-column check runs only when the counts match.
                        if (tbl.Columns.Count == listcol.Count)
                        {
                            foreach (CECollumn cl in listcol)
                            {
                                // Reset for each local column. If no server column has the same
                                // name, it stays true and the table is dropped.
                                dropTable = true;
                                foreach (DataColumn dc in tbl.Columns)
                                {
                                    // The name match uses string.Equals, which is ordinal and
                                    // case-sensitive, so "DT" locally and "dt" on the server count
                                    // as different columns.
                                    if (cl.Name.Equals(dc.ColumnName))
                                    {
                                        // The table is kept only when nullability and
                                        // auto-increment both agree; data types are not compared.
                                        // Example: a local "dt" that allows NULL while the
                                        // server's does not sets dropTable to true.
                                        dropTable =  !(cl.AllowDBNull == dc.AllowDBNull && cl.AutoIncrement == dc.AutoIncrement);
                                        break;
                                    }
                                }
                                // Stops at the first mismatching column, since one mismatch is
                                // enough to drop the table.
                                if (dropTable)
                                    break;
                            }
                        }
                        // Any "]" in the name is doubled so it stays inside the bracketed
                        // identifier. The dropped table is recreated by the next sync through
                        // UploadExistingOrCreateNewTable.
                        if (dropTable)
                            Ce.ExecuteNonQuery(Ce.GetSqlStringCommand(String.Format("drop table [{0}]", tbl.TableName.Replace("]", "]]"))));
                    }
                }
            }
        }

        /// <summary>
        /// A snapshot of one INFORMATION_SCHEMA.COLUMNS row, holding just the three facts
        /// ValidateDBShema compares with the server's DataColumn.
        /// </summary>
        private class CECollumn
        {
            public CECollumn(DataRow rw)
            {
                // The column name is matched by exact, case-sensitive string comparison in
                // ValidateDBShema.
                Name = rw["COLUMN_NAME"] as string;
                // Only the exact string "YES" counts as nullable; any other value, or a null,
                // gives false.
                AllowDBNull = "YES".Equals(rw["IS_NULLABLE"] as string);
                // AUTOINC_INCREMENT is DBNull for columns that are not identity columns.
                var increment = rw["AUTOINC_INCREMENT"];
                // Counts as auto-increment only when the increment is a boxed Int64 equal to 1. An
                // identity column with step 2, or a value of another numeric type, gives false.
                AutoIncrement = !(increment is DBNull) && ((Int64)1).Equals(increment);
            }
            /// <summary>
            /// Matched against DataColumn.ColumnName of the server schema table.
            /// </summary>
            public string Name;
            /// <summary>
            /// Compared with DataColumn.AllowDBNull of the server column with the same name.
            /// </summary>
            public bool AllowDBNull;
            /// <summary>
            /// Compared with DataColumn.AutoIncrement of the server column with the same name.
            /// </summary>
            public bool AutoIncrement;
        }
    }
}
