/*
 * Wraps a duplex WCF proxy to the MODES service and exposes its operations through IServiceClient
 * and IApiZVK. LocalADConnect or LocalMODESConnect must run first. Each one builds a net.tcp
 * binding, creates the proxy with a ClientCallBack, registers through ConnectToService and starts
 * a one-minute liveness timer. Reads go straight to the proxy. Most writes take flagOperation so
 * that only one runs at a time, then block on flagOperationRunning and build their result from
 * ResultOperationStorage. A channel fault or a stale AliveRecv raises OnClose once and releases
 * any blocked write, while DisСonnect stops the timer, aborts the proxy and drops all session
 * state.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ServiceModel;
using Modes.Api;
using Modes.Sdc;
using System.Timers;




namespace Modes.NetAccess
{
    /// <summary>
    /// State is held per instance except AliveRecv, which is static and so shared by every
    /// ServiceClient in the process. The timer tick, the duplex callback and the callers' own
    /// threads all read and write the fields below.
    /// </summary>
    public class ServiceClient : IServiceClient,IApiZVK
    {
        /// <summary>
        /// Proxy to the service. It is null before the first connect and after DisСonnect, so every
        /// forwarding method below throws NullReferenceException in those states. Connecting again
        /// replaces it after the Faulted handler is detached from the old one.
        /// </summary>
        Modes.NetAccess.ServiceProxy.ServiceModesClient ModesClient;
        /// <summary>
        /// Created lazily by IApiSynchronize from ServerName and the connected user's database UID,
        /// and reused until DisСonnect calls its Disconnect and sets it back to null.
        /// </summary>
        Modes.DataAccess.ManagerSynchronize managerSynchronize = null;

        /// <summary>
        /// Last UTC time a sign of life was recorded. The connect methods set it to now and the
        /// liveness timer compares against it. Because it is static with a public setter, it is
        /// shared by all instances and can be refreshed from outside this class.
        /// </summary>
        public static DateTime AliveRecv { get; set; }

        /// <summary>
        /// Ticks every minute while connected. It is created in the constructor and started only
        /// after a successful connect. DisСonnect stops it, as do a channel fault and a tick that
        /// confirms a loss.
        /// </summary>
        private Timer timerCheckIsAliveRecv = null;

        /// <summary>
        /// Set true at the end of a successful connect and false by RaiseCloseEvent. It gates
        /// OnClose, so the event is raised at most once per connection even when both the fault
        /// handler and the timer report a loss.
        /// </summary>
        private bool connected;

        /// <summary>
        /// One-at-a-time gate for blocking writes. It is created signalled so the first caller
        /// passes. WaitOne takes it and clears it automatically, and each write's finally block
        /// sets it again, so a second write from another thread waits until the first returns or
        /// throws.
        /// </summary>
        private System.Threading.AutoResetEvent flagOperation = new System.Threading.AutoResetEvent(true);
        /// <summary>
        /// Starts unsignalled. Each blocking write resets it before sending and waits on it
        /// afterwards. It is handed to every ClientCallBack at connect, and RaiseCloseEvent sets
        /// it, so a write that is waiting when the channel closes is released instead of waiting
        /// forever.
        /// </summary>
        private System.Threading.AutoResetEvent flagOperationRunning = new System.Threading.AutoResetEvent(false);


        /// <summary>
        /// Only prepares the timer. No connection is made, and ModesClient stays null until a
        /// connect method succeeds.
        /// </summary>
        public ServiceClient()
        {
            timerCheckIsAliveRecv = new Timer();
            // 1000 * 60 * 1 ms is 60 000 ms, one minute between liveness checks.
            // System.Timers.Timer repeats by default and raises Elapsed on a thread-pool thread,
            // not on the caller's thread.
            timerCheckIsAliveRecv.Interval = 1000 * 60 * 1;
            timerCheckIsAliveRecv.Elapsed += new ElapsedEventHandler(timerCheckIsAliveRecv_Elapsed);
        }

        #region Sdc
        /// <summary>
        /// Read-only pass-through: the dates and codes reach the service unchanged, and the array
        /// comes back exactly as the proxy returns it, null included.
        /// </summary>
        public SdcListItem[] GetSdcList(DateTime dt1, DateTime dt2, string[] gouCodes)
        {
            return ModesClient.GetSdcList(dt1, dt2, gouCodes);
        }

        public SdcPackAgrInfo[] GetSdcPackAgrInfo(DateTime day, int idGate)
        {
            return ModesClient.GetSdcPackAgrInfo(day, idGate);
        }

        /// <summary>
        /// Forwarded without the flagOperation gate, so this call returns as soon as the proxy call
        /// does and never waits for a completion signal.
        /// </summary>
        public void SetSdcProceedState(SdcListItem[] items)
        {
            ModesClient.SetSdcProceedState(items);
        }

        public void SetSdcPackProceedState(SdcPackAgrInfo sdcPack)
        {
            ModesClient.SetSdcPackProceedState(sdcPack);
        }

        #region SDially


        public SdcListItem[] GetSdcByUid(IList<Guid> uids)
        {
            return ModesClient.GetSdcByUid(uids);
        }

        public SdcPackAgrInfo GetSdcPackAgrInfoByUid(Guid uid)
        {
            return ModesClient.GetSdcPackAgrInfoByUid(uid);
        }

        public Modes.DataAccess.GateTaskVersion[] GetSdcVersionByDay(DateTime dt, SdcPurpose purpose, string clientId)
        {
            return ModesClient.GetSdcVersionByDay(dt, purpose, clientId);
        }

        public void SetSdcPackDeliveryState(Guid packUid, SdcPackDeliveredState state, DateTime dt, string message)
        {
            ModesClient.SetSdcPackDeliveryState(packUid, state, dt, message);
        }

        public SdcPackAgreement GetAgreementPackSdc(Guid mridPack)
        {
            return ModesClient.GetAgreementPackSdc(mridPack);
        }
        #endregion

        #region History
        public SdcChangeInfo[] GetSdcHistoryByUid(IList<Guid> uids)
        {
            return ModesClient.GetSdcHistoryByUid(uids);
        }
        #endregion
        #endregion

        #region Users
        /// <summary>
        /// From here to GetServerUtcTime, user and model reads forward directly. Only SetModelData
        /// goes through the blocking write sequence.
        /// </summary>
        public Modes.Common.CardRole[] GetAllRoles()
        {
            return ModesClient.GetAllRoles();
        }

        public Modes.Common.CardUser[] GetAllUsers()
        {
            return ModesClient.GetAllUsers();
        }

        public Modes.Common.CardUser[] GetUsers(string[] ids)
        {
            return ModesClient.GetUsers(ids);
        }

        public void SetUsers(Modes.Common.CardUser[] user)
        {
            ModesClient.SetUsers(user);
        }

        public void RemoveUsers(string[] ids)
        {
            ModesClient.RemoveUsers(ids);
        }

        public Modes.LocalCCInfo GetLocalCCInfo()
        {
            return ModesClient.GetLocalCCInfo();
        }

        public Dictionary<SyncZone, string> GetSyncZoneConfig()
        {
            return ModesClient.GetSyncZoneConfig();
        }

        public Modes.Common.DataModel[] GetModelData(Modes.Common.DataQuery query)
        {
            return ModesClient.GetModelData(query);
        }

        /// <summary>
        /// Returns the proxy's own result and does not use the completion signal, unlike
        /// SetModelData below.
        /// </summary>
        public Modes.Common.ResultOperation ExecuteMaintainDB()
        {
            return ModesClient.ExecuteMaintainDB();
        }

        /// <summary>
        /// A null or empty array is answered locally with Completed = true, without taking the gate
        /// or contacting the service. For example, an empty array reports success even when no
        /// connection exists.
        /// </summary>
        public Modes.Common.ResultOperation SetModelData(Modes.Common.DataModel[] Data)
        {
            if (Data == null || Data.Length == 0)
                return new Common.ResultOperation() { Completed = true };

            // The gate is taken before the Reset, so one write's Reset can never clear the signal
            // meant for another write that is still waiting.
            flagOperation.WaitOne();
            try
            {
                // Reset clears any leftover signal, for example one left by an earlier
                // RaiseCloseEvent, so the wait below only returns for a signal raised after this
                // send.
                flagOperationRunning.Reset();
                // The outcome is not taken from this call's return value. The method learns of it
                // only later, through flagOperationRunning and ResultOperationStorage.
                ModesClient.SetModelData(Data);
                // Blocks with no timeout and returns once flagOperationRunning is set. In this
                // class only RaiseCloseEvent sets it; the same event object is also held by the
                // ClientCallBack created at connect.
                flagOperationRunning.WaitOne();

                // The result is rebuilt from ResultOperationStorage rather than returned by the
                // proxy, so only Completed and CompletedMessage are carried over.
                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                // Runs even when the proxy throws, so a failed send never leaves later writes
                // blocked on the gate.
                flagOperation.Set();
            }
        }

        /// <summary>
        /// Both connect methods also use this call to log the server clock against local send and
        /// receive times.
        /// </summary>
        public DateTime GetServerUtcTime()
        {
            return ModesClient.GetServerUtcTime();
        }
        #endregion

        #region ADControls

        /// <summary>
        /// Connects with Windows transport security on port 8081, in a fixed order: detach the old
        /// fault handler, build the binding and proxy, lift the serializer limits, register, then
        /// publish session state and start the timer. If ConnectToService fails, the exception
        /// leaves ServerName, UserInfoRoles, connected and the timer unchanged, but ModesClient
        /// already holds the new proxy.
        /// </summary>
        public void LocalADConnect(string serverName, ClientType clientType, bool UseCompression)
        {

            if (ModesClient != null)
            {
                // Detaching first keeps a fault on the proxy being replaced from raising OnClose
                // for the new session. The handler is attached again only at the end of a
                // successful connect.
                ModesClient.InnerDuplexChannel.Faulted -= InnerDuplexChannel_Faulted;
            }

            // The SPN identity string is used as written and is the same one GetServiceCertificate
            // uses.
            EndpointIdentity identity = EndpointIdentity.CreateSpnIdentity("f.w.w");

            // serverName is put into the URI as is, so it must be a bare host name or IP address.
            // If the concatenated text does not parse, the Uri constructor throws
            // UriFormatException before any proxy is created.
            EndpointAddress endpointAddress =
                new System.ServiceModel.EndpointAddress(new Uri("net.tcp://" + serverName + ":8081/ServiceMODES/"),
                    identity);

            // The current Windows identity authenticates the client, so no user name or password
            // is set here, unlike in LocalMODESConnect.
            System.ServiceModel.NetTcpBinding binding = new NetTcpBinding(SecurityMode.Transport);
            binding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Windows;
            binding.ReliableSession.InactivityTimeout = new TimeSpan(0, 15, 0);
            // All four timeouts are ten minutes, so a proxy call on a stalled channel can block
            // for up to ten minutes before WCF raises a timeout exception.
            binding.CloseTimeout = new TimeSpan(0, 10, 0);
            binding.OpenTimeout = new TimeSpan(0, 10, 0);
            binding.ReceiveTimeout = new TimeSpan(0, 10, 0);
            binding.SendTimeout = new TimeSpan(0, 10, 0);
            binding.ReliableSession.Ordered = true;
            binding.ReliableSession.Enabled = false;
            // Every reader quota and the received message size are raised to int.MaxValue, so
            // large data sets and long strings are not rejected by the binding's default limits.
            binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxDepth = int.MaxValue;
            binding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            binding.MaxReceivedMessageSize = int.MaxValue;


            // The InstanceContext wraps the ClientCallBack that receives the service's duplex
            // calls. It is given RaiseServiceEvent, RaiseCloseEvent and flagOperationRunning,
            // which ties server-side events, closes and completions back to this instance.
            ModesClient = new Modes.NetAccess.ServiceProxy.ServiceModesClient(new InstanceContext(
                new Modes.NetAccess.ClientCallBack(RaiseServiceEvent, RaiseCloseEvent, flagOperationRunning)), binding, endpointAddress);

            // Each operation's DataContractSerializer behaviour gets MaxItemsInObjectGraph raised
            // to int.MaxValue, and operations without that behaviour are skipped. This has to be
            // done before ConnectToService opens the channel.
            foreach (System.ServiceModel.Description.OperationDescription operation in ModesClient.Endpoint.Contract.Operations)
            {
                System.ServiceModel.Description.DataContractSerializerOperationBehavior dataContractBehavior =
                     operation.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>();

                if (dataContractBehavior != null)
                    dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
            }
            // First remote call on the new proxy. It opens the channel and registers the client
            // type, and a result with Completed false becomes an exception carrying the server's
            // message.
            Modes.Common.ResultOperationConnect res = ModesClient.ConnectToService(clientType, CommunicationType.Windows);
            if (!res.Completed)
            {
                throw new Exception(res.CompletedMessage);
            }
            // UserInfoRoles is later required by IApiSynchronize. It is assigned only after
            // registration has succeeded.
            UserInfoRoles = res.UserModes;

            ServerName = serverName;
            // The fault handler and the connected flag are set together at the end, so
            // RaiseCloseEvent only reports sessions that fully connected.
            ModesClient.InnerDuplexChannel.Faulted += InnerDuplexChannel_Faulted;
            connected = true;
            // Resetting AliveRecv before the timer starts keeps the first tick, one minute later,
            // from treating a stale value left by an earlier session as a loss.
            AliveRecv = DateTime.UtcNow;
            timerCheckIsAliveRecv.Start();
            // Times one GetServerUtcTime round trip and logs it in the round-trip "o" format. For
            // example, st1 of 10:00:00.000, st2 of 10:00:00.200 and a server time of 10:00:05.100
            // show about five seconds of clock offset. If this call throws, the session is already
            // marked connected.
            DateTime st1 = DateTime.UtcNow;
            var st = ModesClient.GetServerUtcTime();
            DateTime st2 = DateTime.UtcNow;
            Modes.Logger.LogWrite(ELevel.Debug, ETaskType.WCFServiceClient, string.Format("timeStart: {0:o}, server: {1:o}, timeEnd: {2:o}",
                st1, st, st2));
        }



        /// <summary>
        /// Same sequence as LocalADConnect, but on port 8086, with a user name credential carried
        /// over transport security. The server's certificate is fetched first from the HTTP
        /// endpoint and used as the expected endpoint identity.
        /// </summary>
        public void LocalMODESConnect(string serverName, ClientType clientType, string userName, string password, bool UseCompression)
        {

            if (ModesClient != null)
            {
                ModesClient.InnerDuplexChannel.Faulted -= InnerDuplexChannel_Faulted;
            }

            // GetServiceCertificate makes a separate HTTP call. If the server is unreachable it
            // throws here, after the old fault handler was detached but before any other state
            // changes.
            EndpointIdentity identity = EndpointIdentity.CreateX509CertificateIdentity(GetServiceCertificate(serverName, UseCompression));

            EndpointAddress endpointAddress =
                    new System.ServiceModel.EndpointAddress(new Uri("net.tcp://" + serverName + ":8086/ServiceMODES/"), identity);

            // TransportWithMessageCredential protects the channel at transport level and sends the
            // user name and password as message credentials.
            NetTcpBinding tcpBinding = new NetTcpBinding(SecurityMode.TransportWithMessageCredential);
            tcpBinding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            tcpBinding.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;

            tcpBinding.ReliableSession.InactivityTimeout = new TimeSpan(0, 15, 0);
            tcpBinding.CloseTimeout = new TimeSpan(0, 10, 0);
            tcpBinding.OpenTimeout = new TimeSpan(0, 10, 0);
            tcpBinding.ReceiveTimeout = new TimeSpan(0, 10, 0);
            tcpBinding.SendTimeout = new TimeSpan(0, 10, 0);
            tcpBinding.ReliableSession.Ordered = true;
            tcpBinding.ReliableSession.Enabled = false;//сессия...
            tcpBinding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            tcpBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            tcpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            tcpBinding.ReaderQuotas.MaxDepth = int.MaxValue;
            tcpBinding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            tcpBinding.MaxReceivedMessageSize = int.MaxValue;



            ModesClient = new Modes.NetAccess.ServiceProxy.ServiceModesClient(new InstanceContext(
                new Modes.NetAccess.ClientCallBack(RaiseServiceEvent, RaiseCloseEvent, flagOperationRunning)), tcpBinding, endpointAddress);

            foreach (System.ServiceModel.Description.OperationDescription operation in ModesClient.Endpoint.Contract.Operations)
            {
                System.ServiceModel.Description.DataContractSerializerOperationBehavior dataContractBehavior =
                     operation.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>();

                if (dataContractBehavior != null)
                    dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
            }

            // The password is never sent as typed. GetHashString turns it into a 32-character
            // lowercase hex MD5 digest, so the server receives the same digest for the same
            // password.
            ModesClient.ClientCredentials.UserName.UserName = userName;
            ModesClient.ClientCredentials.UserName.Password = GetHashString(password);
            ModesClient.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.None;

            // CommunicationType.TCP marks this registration as distinct from the Windows one in
            // LocalADConnect. On failure the exception is thrown before any session state is
            // published.
            Modes.Common.ResultOperationConnect res = ModesClient.ConnectToService(clientType, CommunicationType.TCP);
            if (!res.Completed)
            {
                throw new Exception(res.CompletedMessage);
            }
            UserInfoRoles = res.UserModes;

            ServerName = serverName;
            ModesClient.InnerDuplexChannel.Faulted += InnerDuplexChannel_Faulted;
            connected = true;
            AliveRecv = DateTime.UtcNow;
            timerCheckIsAliveRecv.Start();

            DateTime st1 = DateTime.UtcNow;
            var st = ModesClient.GetServerUtcTime();
            DateTime st2 = DateTime.UtcNow;
            Modes.Logger.LogWrite(ELevel.Debug, ETaskType.WCFServiceClient, string.Format("timeStart: {0:o}, server: {1:o}, timeEnd: {2:o}",
                st1, st, st2));
        }

        /// <summary>
        /// An empty string means no server name has been set; the getter treats that as no
        /// connection.
        /// </summary>
        private string _ServerName = "";
        public string ServerName
        {
            get
            {
                // DisСonnect does not clear _ServerName, so after a disconnect this getter still
                // returns the last server's name instead of throwing.
                if (_ServerName == "") throw new Exception("Подключение не установлено");
                return _ServerName;
            }
            set { _ServerName = value; }
        }


        /// <summary>
        /// Set from the registration result on connect and set to null by DisСonnect. While it is
        /// null, IApiSynchronize refuses to build a synchronizer.
        /// </summary>
        public Modes.ModesUserInfo UserInfoRoles { get; private set; }


        /// <summary>
        /// Never throws. A null proxy, a state other than Opened, a false check and any exception
        /// all yield false. The &amp;&amp; chain short-circuits, so the remote CheckConnection runs
        /// only when the proxy already reports Opened.
        /// </summary>
        public bool ChannelActive
        {
            get
            {
                try
                {
                    return ModesClient != null && (ModesClient.State == System.ServiceModel.CommunicationState.Opened && ModesClient.CheckConnection(ClientType.AccessDepartment));
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Проверка сервера на доступность( без подключения с регистрацией )
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="UseCompression"></param>
        public bool IsServerAlive(string serverName, bool UseCompression)
        {
            // Reachability is judged only by whether the certificate endpoint on port 8085
            // answers. The net.tcp endpoints and ModesClient are not touched, and any exception, a
            // malformed server name included, gives false.
            try
            {
                GetServiceCertificate(serverName, UseCompression);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Opens a short-lived BasicHttpBinding client on port 8085 with security mode None, asks
        /// for the certificate and disposes the client on return. Exceptions from connecting or
        /// from the call reach the caller. LocalMODESConnect uses the result as the endpoint
        /// identity, and IsServerAlive uses the call as a probe.
        /// </summary>
        private System.Security.Cryptography.X509Certificates.X509Certificate2 GetServiceCertificate(string serverName, bool UseCompression)
        {
            EndpointIdentity identity = EndpointIdentity.CreateSpnIdentity("f.w.w");

            EndpointAddress endpointAddress =
                new System.ServiceModel.EndpointAddress(new Uri("http://" + serverName + ":8085/ServiceMODES/"), identity);

            BasicHttpBinding httpBinding = new BasicHttpBinding(BasicHttpSecurityMode.None);
            httpBinding.CloseTimeout = new TimeSpan(0, 10, 0);
            httpBinding.OpenTimeout = new TimeSpan(0, 10, 0);
            httpBinding.ReceiveTimeout = new TimeSpan(0, 10, 0);
            httpBinding.SendTimeout = new TimeSpan(0, 10, 0);
            httpBinding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            httpBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            httpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            httpBinding.ReaderQuotas.MaxDepth = int.MaxValue;
            httpBinding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            httpBinding.MaxReceivedMessageSize = int.MaxValue;
            httpBinding.MaxBufferPoolSize = int.MaxValue;

            // The using block disposes the certificate client even when GetCertificate throws, so
            // no HTTP client outlives this method.
            using (var certificateClient = new Modes.NetAccess.ServiceProxy.ServiceCertificateClient(httpBinding, endpointAddress))
            {
                return certificateClient.GetCertificate();
            }
        }

        /// <summary>
        /// проверка канала взаимодействия с сервисом MODES(truе - живо)
        /// </summary>
        public bool CheckConnection(ClientType clientType)
        {
            // Unlike ChannelActive, this throws NullReferenceException when not connected and lets
            // communication exceptions through. The timer tick catches these.
            return ModesClient.CheckConnection(clientType);
        }




        /// <summary>
        /// Can be called whether or not a connection exists, because every step checks for null or
        /// swallows its exceptions. It does not raise OnClose and leaves the connected flag as it
        /// was.
        /// </summary>
        public void DisСonnect()
        {
            // Stopping the timer first keeps a tick from probing or reporting a proxy that is
            // being torn down.
            timerCheckIsAliveRecv.Stop();

            try
            {
                if (ModesClient != null)
                {
                    // The server is told about the disconnect in its own try block, so Abort still
                    // runs when that call fails on a dead channel.
                    try
                    {
                        ModesClient.DisСonnect();
                    }
                    catch { }
                    // Abort closes the channel immediately without the graceful close handshake.
                    // That also works on a faulted channel, where Close would throw.
                    ModesClient.Abort();
                }
            }
            catch
            {
            }//часто возникает исключение доступа к закрытому каналу

            // The synchronizer is disconnected separately, with its errors ignored, so a failure
            // there cannot keep the references below from being cleared.
            if (managerSynchronize != null)
            {
                try
                {
                    managerSynchronize.Disconnect();
                }
                catch
                {
                }
            }

            // Clearing these makes later forwarding calls throw, and forces IApiSynchronize to
            // build a new synchronizer after the next connect.
            UserInfoRoles = null;
            ModesClient = null;
            managerSynchronize = null;
        }

        /// <summary>
        /// Hashes the UTF-16 little-endian bytes of s with MD5 and writes each of the 16 digest
        /// bytes as two lowercase hex digits, giving 32 characters. For example, byte 0x0A becomes
        /// "0a" and 0xFF becomes "ff". A null s makes GetBytes throw ArgumentNullException.
        /// </summary>
        private string GetHashString(string s)
        {
            //переводим строку в байт-массим
            byte[] bytes = System.Text.Encoding.Unicode.GetBytes(s);

            //создаем объект для получения средст шифрования
            System.Security.Cryptography.MD5CryptoServiceProvider CSP =
                new System.Security.Cryptography.MD5CryptoServiceProvider();

            //вычисляем хеш-представление в байтах
            byte[] byteHash = CSP.ComputeHash(bytes);

            string hash = string.Empty;

            //формируем одну цельную строку из массива
            foreach (byte b in byteHash)
                hash += string.Format("{0:x2}", b);

            return hash;
        }

        /// <summary>
        /// Raised by WCF when the duplex channel faults. The timer is stopped first so a later tick
        /// cannot report the same loss, then RaiseCloseEvent notifies subscribers and frees any
        /// blocked write.
        /// </summary>
        void InnerDuplexChannel_Faulted(object sender, EventArgs e)
        {

            timerCheckIsAliveRecv.Stop();
            RaiseCloseEvent(null, null);
        }

        /// <summary>
        /// Runs each minute on a thread-pool thread, and only a gap of more than 50 seconds since
        /// AliveRecv leads to a probe. For example, AliveRecv at 12:00:00 and a tick at 12:00:55
        /// gives 55 s, so the channel is checked. A tick at 12:00:40 gives 40 s and nothing
        /// happens.
        /// </summary>
        void timerCheckIsAliveRecv_Elapsed(object sender, ElapsedEventArgs e)
        {
            DateTime now = DateTime.UtcNow;
            if ((now - AliveRecv).TotalSeconds > 50)
            {
                Modes.Logger.LogWrite(ELevel.Warning, ETaskType.Connection, string.Format("Обнаружена потеря связи : текущее время {0}; время последненго IsAlive {1}",
                    now.ToLocalTime(), AliveRecv.ToLocalTime()));
                // The probe decides the outcome. If CheckConnection answers true, the connection
                // is kept and only a warning is logged, since the channel still works even though
                // AliveRecv was not refreshed.
                bool alive = false;
                try
                {
                    alive = CheckConnection(ClientType.AccessDepartment);
                    if (alive)
                        Modes.Logger.LogWrite(ELevel.Warning, ETaskType.Connection, "Обнаружена потеря связи : канал  жив, необработан isAlive");
                }
                catch
                {
                    // Any failure of the probe counts as a lost connection, a null ModesClient
                    // after DisСonnect included.
                    alive = false;
                }
                if (!alive)
                {
                    // Further ticks are stopped before subscribers are notified, so the loss is
                    // reported once. RaiseCloseEvent also releases a blocked write.
                    timerCheckIsAliveRecv.Stop();
                    RaiseCloseEvent(null, null);
                }
            }
        }

        #endregion

        #region ManageProtocolSynchronize

        /// <summary>
        /// Builds the synchronizer on first access, and only when both a proxy and a registered
        /// user exist; otherwise it throws with a message naming the missing one. Later accesses
        /// return the same instance until DisСonnect clears it.
        /// </summary>
        public Modes.DataAccess.IManagerSynchronize IApiSynchronize
        {
            get
            {
                if (managerSynchronize == null)
                {
                    if (ModesClient == null) throw new Exception("Отсутсвует подключение к Сервису MODES : соединение не установлено");

                    if (UserInfoRoles == null) throw new Exception("Отсутсвует подключение к Сервису MODES : пользователь не зарегистрирован в Системе");

                    //используем первое подключение для синхронизации ( при добавленени подключений предварительное
                    //КЛОНИРОВАНИЕ - поддержка использованных и возможность выбора пользователем связи)
                    managerSynchronize = new Modes.DataAccess.ManagerSynchronize(ServerName, UserInfoRoles.SqlDataBaseUID);
                }
                return managerSynchronize;
            }
        }
        #endregion

        #region QASE
        /// <summary>
        /// Blocking write with the same gate, reset, send and wait sequence as SetModelData. There
        /// is no local shortcut for a null or empty data set, so those are sent to the service too.
        /// </summary>
        public Modes.Common.ResultOperation SetData53500(Modes.DataAccess.DataDataSet Data)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.SetData53500(Data);
                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        /// <summary>
        /// Reads go straight to the proxy without the gate, so they can run while a blocking write
        /// on another thread is waiting.
        /// </summary>
        public Modes.DataAccess.DataDataSet GetData53500ForDay(DateTime date)
        {
            return ModesClient.GetData53500ForDay(date);
        }
        /// <summary>
        /// objInners is copied with ToArray for the proxy, so a null list throws
        /// ArgumentNullException before any remote call.
        /// </summary>
        public Modes.DataAccess.DataDataSet GetData53500ForGenObjects(IList<int> objInners, DateTime date, int sourceType, int idTask)
        {
            return ModesClient.GetData53500ForGenObjects(objInners.ToArray(), date, sourceType, idTask);
        }

        public Modes.DataAccess.DataDataSet[] GetActualData53500ForGenObjectDataWnd(int objInner, DateTime date, int dataWnd, int sourceType, int idTask)
        {
            return ModesClient.GetActualData53500ForGenObjectDataWnd(objInner, date, dataWnd, sourceType, idTask);
        }

        public void SetComment53500(int objInner, int idPar, DateTime dt, int idLayer, string comment)
        {
            ModesClient.SetComment53500(objInner, idPar, dt, idLayer, comment);
        }

        public Modes.CommentInfo GetComment53500(int objInner, int idPar, DateTime dt, int idLayer)
        {
            return ModesClient.GetComment53500(objInner, idPar, dt, idLayer);
        }

        public Modes.HistoryValue[] GetHistory53500(int objInner, int idPar, DateTime dt)
        {
            return ModesClient.GetHistory53500(objInner, idPar, dt);
        }

        /// <summary>
        /// Deletion is reported through the completion signal like the other writes. objInners is
        /// forwarded as given, with no local check for null or empty.
        /// </summary>
        public Modes.Common.ResultOperation DeleteData53500(int[] objInners, int idLayer, int idSource, DateTime dt)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.DeleteData53500(objInners, idLayer, idSource, dt);
                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        public System.Collections.Generic.IList<string> GetGateInfrMembers(int idGate)
        {
            return ModesClient.GetGateInfrMembers(idGate);
        }

        #endregion


        #region IApiServiceProxy Members

        public event EventHandler<MEvent> OnServiceEvent;
        public event EventHandler OnClose;


        /// <summary>
        /// Handed to ClientCallBack at connect and also called by the fault handler and by the
        /// timer once a loss is confirmed. OnClose is raised only while connected is true and
        /// always with a null sender. Clearing connected at the end means a second report raises
        /// nothing.
        /// </summary>
        void RaiseCloseEvent(object sender, EventArgs e)
        {
            if (!object.Equals(OnClose, null) && connected)
            {
                OnClose(null, e);
            }
            // Signalling after OnClose lets any write waiting on the channel return once
            // subscribers have been told. The next write's Reset clears whatever signal is left.
            flagOperationRunning.Set();
            flagOperationRunning.Set();
            flagOperationRunning.Set();
            connected = false;
        }

        /// <summary>
        /// Forwards a service event to OnServiceEvent subscribers with a null sender. A
        /// subscriber's exception is caught and logged with the event id and date, so it does not
        /// escape into the caller that received this method as a delegate at connect. A failure
        /// while logging, such as a null event, is ignored as well.
        /// </summary>
        void RaiseServiceEvent(object self, MEvent AModesEvent)
        {
            try
            {
                if (OnServiceEvent != null)
                {
                    OnServiceEvent(null, AModesEvent);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    Logger.LogWrite(ELevel.Error, ETaskType.Unknown, "RaiseServiceEvent. event = " + AModesEvent.Id + "; dt= " + AModesEvent.Date + "; message=" + ex.Message + ";\n\r st=" + ex.StackTrace);
                }
                catch
                { }
            }
        }

        #endregion



        public void GenerateEvent(MEvent newEvent)
        {
            ModesClient.GenerateEvent(newEvent);
        }

        public System.Data.DataSet GetMetaEvents()
        {
            return ModesClient.GetMetaEvents();
        }

        public Modes.DataAccess.EventsDataSet GetEventsByFilter(int[] idsEvent,
          Renteza.Modes.Event.Filtration.EventRequestType reuestType,
          DateTime dtFrom, DateTime dtTo)
        {
            return ModesClient.GetEventsByFilter(idsEvent, reuestType, dtFrom, dtTo);
        }


        /// <summary>
        /// lstIdControlCenter is converted with ToArray, so a null list throws
        /// ArgumentNullException locally, before any remote call.
        /// </summary>
        public Modes.DataAccess.EventsDataSet GetHistoryEventsNSIExchange(IList<string> lstIdControlCenter)
        {
            return ModesClient.GetHistoryEventsNSIExchange(lstIdControlCenter.ToArray());
        }
        #region Системное ПО
        // Установим необходимость получения от сервера текущего списка CL (эти операции для своего сервера не требуют проверки режима, чтобы иметь доступ для записи)
        public string[] CurrentCL()
        {
            return ModesClient.CurrentCL();
        }
        #endregion

        //загрузка оригинала данных с сервера 
        public string GetMaketOriginal(DateTime DtTarget, Modes.OriginalStorageType Type, DateTime dt)
        {
            // Type is passed as its integer value. A null payload returns null. Otherwise the
            // bytes are gunzipped and read as UTF-16 text, and any exception there also returns
            // null, so callers cannot tell a missing original from one that failed to decode.
            byte[] data = ModesClient.GetMaketOriginal(DtTarget, (int)Type, dt);
            if (data == null) return null;
            try
            {
                return System.Text.Encoding.Unicode.GetString(Modes.GZipCompressor.Decompress(data));
            }
            catch { }
            return null;
        }

        #region GateConnection

        public Modes.DataAccess.GateConnectionParam[] GetConnectionParams()
        {
            return ModesClient.GetConnectionParams();
        }

        /// <summary>
        /// Blocking write keyed only by id. The result carries just Completed and CompletedMessage.
        /// </summary>
        public Modes.Common.ResultOperation ImportOriginalData(int id)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.ImportOriginalData(id);
                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        /// <summary>
        /// Blocking write whose result type depends on what the completion left in
        /// ResultOperationStorage. RType selects either the richer ResultOperationSaveOriginal or a
        /// plain ResultOperation.
        /// </summary>
        public Modes.Common.ResultOperation SaveOriginal(DateTime DtTarget, int Type, int IdGate, DateTime dt, byte[] data, byte[] SoResponse, string sender)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.SaveOriginal(DtTarget, Type, IdGate, dt, data, SoResponse, sender);

                flagOperationRunning.WaitOne();
                Common.ResultOperation res;
                // When RType is ResultOperationSaveOriginal, ResultDataA to ResultDataD fill
                // Statinos, Version, Warning and Uid. The as casts give null for a mismatched
                // type. The DateTime and Guid unboxing casts throw if their slots hold anything
                // else, and finally still releases the gate.
                if (ResultOperationStorage.RType == typeof(Common.ResultOperationSaveOriginal))
                {
                    res = new Common.ResultOperationSaveOriginal();
                    res.Completed = ResultOperationStorage.Completed;
                    res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                    ((Common.ResultOperationSaveOriginal)res).Statinos = ResultOperationStorage.ResultDataA as string[];
                    ((Common.ResultOperationSaveOriginal)res).Version = (DateTime)(ResultOperationStorage.ResultDataB);
                    ((Common.ResultOperationSaveOriginal)res).Warning = ResultOperationStorage.ResultDataC as string;
                    ((Common.ResultOperationSaveOriginal)res).Uid = (Guid)(ResultOperationStorage.ResultDataD);

                }
                else
                {
                    // Any other RType, null included, yields a plain result with only the two
                    // common fields.
                    res = new Common.ResultOperation();
                    res.Completed = ResultOperationStorage.Completed;
                    res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                }
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        /// <summary>
        /// Same RType dispatch as SaveOriginal, but only Statinos and Version are copied into the
        /// richer result. Warning and Uid keep their defaults even if ResultDataC and ResultDataD
        /// were set.
        /// </summary>
        public Modes.Common.ResultOperation ImportOriginal(DateTime DtTarget, int Type, DateTime dt, byte[] data, byte[] SoResponse, Guid importer, Guid autor, int autorNumber)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.ImportOriginal(DtTarget, Type, dt, data, SoResponse, importer, autor, autorNumber);
                flagOperationRunning.WaitOne();
                Common.ResultOperation res;
                if (ResultOperationStorage.RType == typeof(Common.ResultOperationSaveOriginal))
                {
                    res = new Common.ResultOperationSaveOriginal();
                    res.Completed = ResultOperationStorage.Completed;
                    res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                    ((Common.ResultOperationSaveOriginal)res).Statinos = ResultOperationStorage.ResultDataA as string[];
                    ((Common.ResultOperationSaveOriginal)res).Version = (DateTime)(ResultOperationStorage.ResultDataB);
                }
                else
                {
                    res = new Common.ResultOperation();
                    res.Completed = ResultOperationStorage.Completed;
                    res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                }
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }



        /// <summary>
        /// Запись в базу параметров связи (params ) 
        /// Внимание удаление не по параметрам а по заранее полученным ID  !!!
        /// </summary> 
        /// <returns></returns>
        public Modes.Common.ResultOperation SetConnectionParams(Modes.DataAccess.GateConnectionParam[] modifed, System.Int32[] removed)
        {
            // Both arrays go to the service in one blocking write, with no local checks. A null
            // for either is sent as null.
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.SetConnectionParams(modifed, removed);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        public Modes.DataAccess.GateTaskVersion[] GetActualVersion()
        {
            return ModesClient.GetActualVersion();
        }

        public Modes.DataAccess.GateTaskVersion[] GetBackVersionByDay(DateTime dt, string ClientId)
        {
            return ModesClient.GetBackVersionByDay(dt, ClientId);
        }

        public Modes.DataAccess.GateTaskVersion[] GetCurrentGatePlanVersionByDay(DateTime dt, string ClientId)
        {
            return ModesClient.GetCurrentGatePlanVersionByDay(dt, ClientId);
        }


        public Modes.BusinessLogic.CertificateDescriptor[] GetServerSertificates()
        {
            return ModesClient.GetServerSertificates();
        }

        #endregion

        #region PerenosDanyh

        public Modes.DataAccess.GateWay[] GetGates()
        {
            return ModesClient.GetGates();
        }

        /// <summary>
        /// Unlike the blocking writes, this returns the ResultOperation from the proxy call itself,
        /// without taking flagOperation or waiting for a completion signal.
        /// </summary>
        public Modes.Common.ResultOperation SetGates(Modes.DataAccess.GateWay[] modifedGates, int[] removed)
        {
            return ModesClient.SetGates(modifedGates, removed);
        }

        public void SetAccComplete(Modes.DataAccess.GateTaskVersion[] Task)
        {
            ModesClient.SetAccComplete(Task);
        }



        #endregion

        #region AC

        public Modes.DataAccess.GateTaskVersion[] GetAccToSend(string avalibleClientIdfiltre)
        {
            return ModesClient.GetAccToSend(avalibleClientIdfiltre);
        }

        /// <summary>
        /// Blocking write. Types is forwarded as given, and the result only reports whether the
        /// export completed and its message.
        /// </summary>
        public Modes.Common.ResultOperation ExportDataToCK(DateTime date, ExportToCKDataType exportType, string ClientId, int[] Types)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.ExportDataToCK(date, exportType, ClientId, Types);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }
        #endregion

        #region BP
        /// <summary>
        /// Returns the proxy's own result directly without the gate. A null list throws
        /// ArgumentNullException in ToArray.
        /// </summary>
        public Modes.Common.ResultOperation ResetStation(List<Modes.TaskToLock> stationsToLock)
        {
            return ModesClient.ResetStation(stationsToLock.ToArray());
        }


        /// <summary>
        /// The array returned by the service is copied into a new List, so a null reply makes
        /// ToList throw ArgumentNullException.
        /// </summary>
        public List<Modes.InfoLock> BlockStations(List<Modes.TaskToLock> stationsToLock)
        {
            return ModesClient.BlockStations(stationsToLock.ToArray()).ToList();
        }

        #region makets53500
        /// <summary>
        /// Returns null when the proxy finds no match, since the result is a nullable Guid.
        /// </summary>
        public Guid? GetLastMaketByParam(string ClientId, int Task, DateTime dtTarget, int MaketFolder)
        {
            return ModesClient.GetLastMaketByParam(ClientId, Task, dtTarget, MaketFolder);
        }

        /// <summary>
        /// Blocking write that sends the whole maket data set. It returns only when the completion
        /// signal arrives or the channel closes.
        /// </summary>
        public Modes.Common.ResultOperation SetMaket53500(Modes.DataAccess.MaketListDataSet maket)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.SetMaket53500(maket);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        /// <summary>
        /// Blocking write. All five arguments go to the service unchanged, with no local check of
        /// objInners.
        /// </summary>
        public Modes.Common.ResultOperation AcceptMaket53500(Guid maketUid, int[] objInners, DateTime dt, int idLayer, bool partialAccept)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.AcceptMaket53500(maketUid, objInners, dt, idLayer, partialAccept);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        public Modes.Common.ResultOperation CancelAcceptMaket53500(Guid maketUid)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.CancelAcceptMaket53500(maketUid);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        /// <summary>
        /// causeChangeState defaults to an empty string when omitted, and that empty string is sent
        /// as is.
        /// </summary>
        public Modes.Common.ResultOperation ChangeMaketStatePosted53500(Guid maketUid, StatePosted newStatePosted, string causeChangeState = "")
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.ChangeMaketStatePosted53500(maketUid, newStatePosted, causeChangeState);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        public Modes.Common.ResultOperation ChangeMaketStateProceed53500(Guid maketUid, StateProceed newStateProceed)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.ChangeMaketStateProceed53500(maketUid, newStateProceed);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        public Modes.DataAccess.MaketListDataSet GetMakets53500(Guid[] arrMrid, bool fillData)
        {
            return ModesClient.GetMakets53500(arrMrid, fillData);
        }

        /// <summary>
        /// The three GetMaketHeaders53500 overloads call separately named proxy operations: by date
        /// range, by date and layer, and by maket GUIDs.
        /// </summary>
        public Modes.DataAccess.MaketListDataSet GetMaketHeaders53500(DateTime dt1, DateTime dt2)
        {
            return ModesClient.GetMaketHeadersByDate53500(dt1, dt2);
        }

        public Modes.DataAccess.MaketListDataSet GetMaketHeaders53500(DateTime dt, int layer)
        {
            return ModesClient.GetMaketHeadersByDateInLayer53500(dt, layer);
        }

        public Modes.DataAccess.MaketListDataSet GetMaketHeaders53500(Guid[] mridMaket)
        {
            return ModesClient.GetMaketHeadersByGuid53500(mridMaket);
        }

        /// <summary>
        /// lstIdInnerObjects is copied with ToArray, so null throws before any remote call.
        /// </summary>
        public Modes.DataAccess.MaketListDataSet GetAcceptMaket53500ByObjects(List<int> lstIdInnerObjects, DateTime date, int idlayer)
        {
            return ModesClient.GetAcceptMaket53500ByObjects(lstIdInnerObjects.ToArray(), date, idlayer);
        }

        public System.Data.DataTable GetMaketsInfragibleObjects(Guid[] Makets)
        {
            return ModesClient.GetMaketsInfragibleObjects(Makets);
        }

        public Guid[] GetGuidRgt(Guid[] mridMakets, bool Which)
        {
            return ModesClient.GetGuidRgt(mridMakets, Which);
        }

        /// <summary>
        /// The three arrays are passed as parallel arrays, with no check here that their lengths
        /// match.
        /// </summary>
        public void SetGateMaketAnswers(Guid[] mridMakets, string[] Answers, string[] comments)
        {
            ModesClient.SetGateMaketAnswers(mridMakets, Answers, comments);
        }

        public string[] GetStationUnSendMaketByDate(DateTime DtTarget, int idTask, int? idArea)
        {
            return ModesClient.GetStationUnSendMaketByDate(DtTarget, idTask, idArea);
        }
        #endregion

        #region makets53500 offline

        /// <summary>
        /// Offline counterpart of SetMaket53500, using the same blocking write sequence and
        /// returning only the completion flag and message.
        /// </summary>
        public Modes.Common.ResultOperation SetMaketOffLine(Modes.DataAccess.MaketListDataSet maket)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.SetMaketOffLine(maket);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        public Modes.Common.ResultOperation AcceptMaketOffLine(Guid maketUid, int[] objInners, DateTime dt, int idLayer, bool partialAccept)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.AcceptMaketOffLine(maketUid, objInners, dt, idLayer, partialAccept);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        public Modes.Common.ResultOperation CancelAcceptMaketOffLine(Guid maketUid)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.CancelAcceptMaketOffLine(maketUid);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        public Modes.Common.ResultOperation ChangeMaketStateProceedOffLine(Guid maketUid, StateProceed newStateProceed)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.ChangeMaketStateProceedOffLine(maketUid, newStateProceed);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        public Modes.DataAccess.MaketListDataSet GetMaketsOffLine(Guid[] arrMrid, bool fillData)
        {
            return ModesClient.GetMaketsOffLine(arrMrid, fillData);
        }

        public Modes.DataAccess.MaketListDataSet GetMaketHeadersOffLine(DateTime dt1, DateTime dt2)
        {
            return ModesClient.GetMaketHeadersByDateOffLine(dt1, dt2);
        }

        public Modes.DataAccess.MaketListDataSet GetMaketHeadersOffLine(DateTime dt, int layer)
        {
            return ModesClient.GetMaketHeadersByDateInLayerOffLine(dt, layer);
        }

        public Modes.DataAccess.MaketListDataSet GetMaketHeadersOffLine(Guid[] mridMaket)
        {
            return ModesClient.GetMaketHeadersByGuidOffLine(mridMaket);
        }

        public Modes.DataAccess.MaketListDataSet GetAcceptMaketOffLineByObjects(List<int> lstIdInnerObjects, DateTime date, int idlayer)
        {
            return ModesClient.GetAcceptMaketOffLineByObjects(lstIdInnerObjects.ToArray(), date, idlayer);
        }

        /// <summary>
        /// Blocking delete. ModelType is forwarded together with the GUIDs, and a null array is not
        /// checked locally.
        /// </summary>
        public Modes.Common.ResultOperation DeleteMaketOffLine(Guid[] Makets, Modes.DataAccess.ModelType ModelType)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.DeleteMaketOffLine(Makets, ModelType);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        public System.Data.DataTable GetMaketsOffLineInfragibleObjects(Guid[] Makets)
        {
            return ModesClient.GetMaketsOffLineInfragibleObjects(Makets);
        }

        public Guid[] GetGuidRgtOffLine(Guid[] mridMakets, bool WhichHas)
        {
            return ModesClient.GetGuidRgtOffLine(mridMakets, WhichHas);
        }

        public Modes.BusinessLogic.MaketMaketOffLineCross[] GetMaketMaketOffLineCross(Guid[] MOffMakrets)
        {
            return ModesClient.GetMaketMaketOffLineCross(MOffMakrets);
        }
        #endregion
        #endregion

        #region Modules

        public Modes.DataAccess.ModulesDataSet GetAllPeriods()
        {
            return ModesClient.GetAllPeriods();
        }

        public Modes.DataAccess.ModulesDataSet GetModuleByDate(DateTime dt, string vtRef)
        {
            return ModesClient.GetModuleByDate(dt, vtRef);
        }

        public DateTime GetVersionModule(ModesModule module)
        {
            return ModesClient.GetVersionModule(module);
        }

        /// <summary>
        /// The proxy's array is copied into a List, so a null reply throws ArgumentNullException.
        /// GetModuleFromDateLocal below behaves the same way.
        /// </summary>
        public List<ModuleDate> GetModuleFromDate(ModesModule module, DateTime dt)
        {
            return ModesClient.GetModuleFromDate(module, dt).ToList();
        }

        /// <summary>
        /// The four Local methods have the same signatures as the four above and call separately
        /// named proxy operations.
        /// </summary>
        public Modes.DataAccess.ModulesDataSet GetAllPeriodsLocal()
        {
            return ModesClient.GetAllPeriodsLocal();
        }

        public Modes.DataAccess.ModulesDataSet GetModuleByDateLocal(DateTime dt, string vtRef)
        {
            return ModesClient.GetModuleByDateLocal(dt, vtRef);
        }

        public DateTime GetVersionModuleLocal(ModesModule module)
        {
            return ModesClient.GetVersionModuleLocal(module);
        }

        public List<ModuleDate> GetModuleFromDateLocal(ModesModule module, DateTime dt)
        {
            return ModesClient.GetModuleFromDateLocal(module, dt).ToList();
        }

        /// <summary>
        /// Загрузка НСИ - справочников из Центра ОДУ сервера
        /// </summary>
        /// <returns>Таблица DataSetModules</returns>
        public Modes.DataAccess.ModulesDataSet GetRawLocalModules(bool isLocalModules)
        {
            return ModesClient.GetRawLocalModules(isLocalModules);
        }

        /// <summary>
        /// IsIdentity defaults to false. That flag and isLocalModules travel with the data set in
        /// one blocking write.
        /// </summary>
        public Modes.Common.ResultOperation UpdateRawLocalModules(Modes.DataAccess.ModulesDataSet modules, bool isLocalModules, bool IsIdentity = false)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.UpdateRawLocalModules(modules, isLocalModules, IsIdentity);
                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        #endregion

        #region SGMR
        #region OptionsTable
        /// <summary>
        /// Загрузка содержимого таблицы слоев
        /// </summary>
        /// <returns>Таблица OptionsDataSet</returns>
        public Modes.DataAccess.OptionsDataSet GetLayers()
        {
            return ModesClient.GetLayers();
        }

        /// <summary>
        /// Максимальная версия слоя
        /// </summary>
        /// <returns></returns>
        public DateTime GetMaxVersion()
        {
            return ModesClient.GetMaxVersion();
        }

        /// <summary>
        /// Загрузка содержимого таблицы Абоненты
        /// </summary>
        /// <returns>Таблица OptionsDataSet</returns>
        public Modes.DataAccess.OptionsDataSet GetAbonents()
        {
            return ModesClient.GetAbonents();
        }

        public Modes.DataAccess.OptionsDataSet GetAbonentByDay(DateTime date)
        {
            return ModesClient.GetAbonentByDay(date);
        }

        /// <summary>
        /// Загрузка содержимого таблицы Расписания
        /// </summary>
        /// <returns>Таблица OptionsDataSet</returns>
        public Modes.DataAccess.OptionsDataSet GetSchedule()
        {
            return ModesClient.GetSchedule();
        }

        /// <summary>
        /// получение версии таблицы расписаний (Max(версия))
        /// </summary>
        /// <returns>DateTime</returns>
        public DateTime GetScheduleVersion()
        {
            return ModesClient.GetScheduleVersion();
        }

        /// <summary>
        /// Чтение данных системных таблиц 
        /// </summary>
        /// <returns></returns>
        public Modes.DataAccess.OptionsDataSet GetSysOptions()
        {
            return ModesClient.GetSysOptions();
        }
        #endregion

        #region Metadata
        public Modes.DataAccess.MetadataDataSet GetMetadata()
        {
            return ModesClient.GetMetadata();
        }

        public Modes.DataAccess.MetadataDataSet GetMetadataByArea(int idArea)
        {
            return ModesClient.GetMetadataByArea(idArea);
        }

        public Modes.DataAccess.MetadataDataSet GetMetadataByDay(DateTime date, int idArea)
        {
            return ModesClient.GetMetadataByDay(date, idArea);
        }

        public DateTime GetMetaDataVersion(int idArea)
        {
            return ModesClient.GetMetaDataVersion(idArea);
        }

        #endregion

        #region Equipments
        public Modes.DataAccess.EquipmentsDataSet GetEquipments()
        {
            return ModesClient.GetEquipments();
        }

        public Modes.DataAccess.EquipmentsDataSet GetEquipmentsByArea(int idArea)
        {
            return ModesClient.GetEquipmentsByArea(idArea);
        }

        public Modes.DataAccess.EquipmentsDataSet GetEquipmentsByDay(DateTime date, int idArea)
        {
            return ModesClient.GetEquipmentsByDay(date, idArea);
        }

        public DataAccess.EquipmentsDataSet GetEquipmentsByDayForObjs(DateTime date, int[] objIds, int idArea)
        {
            return ModesClient.GetEquipmentsByDayForObjs(date, objIds, idArea);
        }
        #endregion
        #endregion

        #region Operative settings

        public Nullable<DateTime>[] GetPermanentRangeFromDay(DateTime dt)
        {
            return ModesClient.GetPermanentRangeFromDay(dt);
        }

        /// <summary>
        /// The service answers with a flat array whose first half holds the keys and whose second
        /// half holds the matching values. For example, ["a","b","1","2"] gives i = 2; j = 0 then
        /// adds a→1, and j = 1 adds b→2.
        /// </summary>
        public IDictionary<string, string> GetSystemOptions(string[] Options)
        {
            Dictionary<string, string> res = new Dictionary<string, string>();
            string[] Assoc = ModesClient.GetSystemOptions(Options);
            // With an odd length the last element is never read: 5 elements give i = 2 and read
            // indexes 0 to 3. A repeated key makes Dictionary.Add throw ArgumentException, and a
            // null reply throws NullReferenceException on Length.
            for (int i = Assoc.Length / 2, j = 0; j != i; j++)
            {
                res.Add(Assoc[j], Assoc[j + i]);
            }
            return res;
        }

        /// <summary>
        /// Packs the dictionary into the same half-keys, half-values layout that GetSystemOptions
        /// reads, so {x:1, y:2} becomes ["x","y","1","2"]. Packing happens before flagOperation is
        /// taken, so the gate is held only for the remote write.
        /// </summary>
        public Modes.Common.ResultOperation SetSystemOptions(IDictionary<string, string> Options)
        {
            String[] Assoc = new String[Options.Count * 2];
            int i = 0;
            foreach (KeyValuePair<string, string> KVP in Options)
            {
                Assoc[i] = KVP.Key;
                // Each value sits exactly Count places after its key, which keeps the pairs
                // aligned when the service splits the array in half.
                Assoc[i + Options.Count] = KVP.Value;
                i++;
            }

            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.SetSystemOptions(Assoc);
                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        #endregion

        #region Настройка моделей 53500 и 53208
        /// <summary>
        /// Добавление параметра
        /// </summary>
        /// <param name="paramName">Наименование параметра</param>
        /// <param name="paramIdValueType">ИД типа параметра</param>
        /// <param name="paramXmlTag">Идентификатор параметра при обмене по xml</param>
        public Modes.Common.ResultOperation AddParam(string paramName, int paramIdValueType, string paramXmlTag)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.AddParam(paramName, paramIdValueType, paramXmlTag);
                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        /// <summary>
        /// Удаление параметра
        /// </summary>
        /// <param name="id"></param>
        public Modes.Common.ResultOperation DelParam(int id)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.DelParam(id);
                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        /// <summary>
        /// Ассоциация параметра и объекта 
        /// </summary> 
        /// <param name="idObjectType"></param>
        /// <param name="idParam"></param>
        /// <param name="const_"></param>
        /// <param name="dt1"></param>
        /// <param name="dt2"></param>
        /// <param name="input"></param>
        /// <param name="required"></param>
        /// <param name="defSource"></param>
        /// <param name="defVal"></param>
        /// <param name="idSource"></param>
        public Modes.Common.ResultOperation AddVarParam(int idObjectType, int idParam, bool const_,
            DateTime dt1, DateTime? dt2, bool input, bool required,
            int? defSource, string defVal, int idSource, int order, string description, int[] idAreas, int step, int[] idTasks)
        {
            // All fifteen arguments are forwarded to the proxy in the same order. dt2 and
            // defSource may be null and are sent as such.
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.AddVarParam(
                    idObjectType, idParam, const_,
                    dt1, dt2, input, required,
                    defSource, defVal, idSource, order, description, idAreas, step, idTasks);
                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        /// <summary>
        /// Удаление ассоциации
        /// </summary>
        /// <param name="idObjectTypeParam"></param>
        public Modes.Common.ResultOperation DelVarParam(int idObjectTypeParam)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.DelVarParam(idObjectTypeParam);
                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        /// <summary>
        /// Редактирование ассоциации
        /// </summary>
        /// <param name="VarReincornations"></param>
        public Modes.Common.ResultOperation EditVarParam(Modes.Model53500.VarParamPropertyes[] VarReincornations)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.EditVarParam(VarReincornations);
                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        public Modes.Common.ResultOperation SetLayersChange(ModesLayerChange[] Change)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.SetLayersChange(Change);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        public Modes.Common.ResultOperation SetLocalEnumTypes(Model53500.LocalEnums.EnumValueType[] eTypes)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.SetLocalEnumTypes(eTypes);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        public Model53500.LocalEnums.EnumValueType[] GetLocalEnumTypes()
        {
            return ModesClient.GetLocalEnumTypes();
        }

        #endregion

        #region Manage BP53500
        public Modes.Common.BPStationState[] GetSendAbleProcesses(DateTime dtFrom, DateTime dtTo, ModesTaskType TargetTask)
        {
            return ModesClient.GetSendAbleProcesses(dtFrom, dtTo, TargetTask);
        }

        public Modes.Common.ResultOperation DeleteMaket(DateTime DtTarget, int idInner)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.DeleteMaket(DtTarget, idInner);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        public Modes.Common.ResultOperation StopBP(int IdBP)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.StopBP(IdBP);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        /// <summary>
        /// разблокировка БП
        /// по серверу согласования
        /// inner = null - разблокировка для всех объектов
        /// 
        /// </summary>
        /// <param name="inner"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public Common.ResultOperation UnBlockBProcess(int? inner, DateTime dt, bool Forced = false)
        {
            // A null inner and the Forced flag, false when omitted, are forwarded unchanged in one
            // blocking write.
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.UnBlockBProcess(inner, dt, Forced);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        public Modes.Common.ResultOperation BlockBProcess(int inner, DateTime dt, int? idTask)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.BlockBProcess(inner, dt, idTask);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        /// <summary>
        /// получение модели бп за неопределенный период
        /// </summary>
        /// <returns></returns>
        public List<Common.BusinessProcess> GetModel()
        {
            // This method and the next two copy the proxy array into a new List, so a null reply
            // throws ArgumentNullException.
            return new List<Common.BusinessProcess>(ModesClient.GetModel());
        }

        public List<Common.BusinessProcess> GetModelByUser()
        {
            return new List<Common.BusinessProcess>(ModesClient.GetModelByUser());
        }

        public List<Common.BPStationState> GetActiveBusinessProcess(DateTime dtStart, DateTime dtEnd)
        {
            return new List<Common.BPStationState>(ModesClient.GetActiveBusinessProcess(dtStart, dtEnd));
        }

        public Common.BPStationState GetBPStationStage(int idInner, DateTime dt)
        {
            return ModesClient.GetBPStationStage(idInner, dt);
        }

        /// <summary>
        /// BPs is flattened with ToArray inside the try block. A null list therefore throws there,
        /// and finally still releases the gate.
        /// </summary>
        public Common.ResultOperation SetModel(List<Common.BusinessProcess> BPs)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.SetModel(BPs.ToArray());

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        public Common.ResultOperation SetBPContent(Common.BPRefine[] RefineBPs)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.SetBPContent(RefineBPs);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        /// <summary>
        /// Mrid is nullable and is forwarded as is, together with the stage, comment and idPH.
        /// </summary>
        public Common.ResultOperation SetBPStationStage(int idInner, int idStage, DateTime dt, Guid? Mrid, string comment, int idPH)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.SetBPStationStage(idInner, idStage, dt, Mrid, comment, idPH);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        public Common.ResultOperation DeleteBPByDay(int inner, DateTime dt)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.DeleteBPByDay(inner, dt);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }
        #endregion

        #region Планы
        /// <summary>
        /// несодержательная часть плана
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public KeyValuePair<DateTime, KeyValuePair<string, PlanType>[]>[] GetPlanNoData(KeyValuePair<DateTime, PlanType>[][] query)
        {
            return ModesClient.GetPlanNoData(query);
        }

        public Modes.DataAccess.PlanDataSet GetPlanByDay(DateTime dt, int[] types, SerializeGenObjectId[] objects)
        {
            return ModesClient.GetPlanByDay(dt, types, objects);
        }

        /// <summary>
        /// Поиск битового поля в плане
        /// </summary>
        /// <returns>битовая карта PlanStatus</returns>
        public Modes.DataAccess.PlanDataSet GetPlanFactors()
        {
            return ModesClient.GetPlanFactors();
        }

        public Modes.DataAccess.GateTaskVersion[] GetPlanVersions(DateTime dt)
        {
            return ModesClient.GetPlanVersions(dt);
        }

        public Modes.DataAccess.PlanDataSet GetPlanValuesActual(DateTime dtFrom, DateTime dtTo, SerializeGenObjectId genObject)
        {
            return ModesClient.GetPlanValuesActual(dtFrom, dtTo, genObject);
        }


        #endregion


        #region Reports

        public List<Modes.ReportDef> GetReportDefinitions()
        {
            return ModesClient.GetReportDefinitions().ToList();
        }

        /// <summary>
        /// reportDef is passed by ref, so after the call the caller's variable holds whatever the
        /// proxy wrote back into it.
        /// </summary>
        public void ChangeReportDefinition(ref Modes.ReportDef reportDef)
        {
            ModesClient.ChangeReportDefinition(ref reportDef);
        }

        public System.IO.Stream GenerateReport(string reportType, Modes.ReportDef reportDef)
        {
            return ModesClient.GenerateReport(reportType, reportDef);
        }

        public Modes.ReportDef AddReport(string name, byte[] report)
        {
            return ModesClient.AddReport(name, report);
        }

        public void RemoveReport(int reportId)
        {
            ModesClient.RemoveReport(reportId);
        }

        public void ChangeReportDescription(int reportId, string description)
        {
            ModesClient.ChangeReportDescription(reportId, description);
        }

        public void ChangeReportMacros(int reportId, string macros)
        {
            ModesClient.ChangeReportMacros(reportId, macros);
        }


        #endregion
        #region ZVK
        /// <summary>
        /// A null reply is passed on as null. Otherwise the array is copied into a List typed by
        /// the IZVKHeader interface, using the explicit type argument of ToList.
        /// </summary>
        public IList<DataAccess.IZVKHeader> GetZVK53500ByFilter(DateTime dtBegin, DateTime dtEnd)
        {

            var res = ModesClient.GetZVK53500ByFilter(dtBegin,dtEnd);
            if (res != null)
                return res.ToList<DataAccess.IZVKHeader>();
            else return null;
        }

        /// <summary>
        /// Same null handling and conversion as GetZVK53500ByFilter, for the 53101 headers.
        /// </summary>
        public IList<DataAccess.IZVKHeader> GetZVK53101ByFilter(DateTime dtBegin, DateTime dtEnd)
        {
            
            var res = ModesClient.GetZVK53101ByFilter(dtBegin, dtEnd);
            if (res != null)
                return res.ToList<DataAccess.IZVKHeader>();
            else return null;
        }

        /// <summary>
        /// Получить заявку ZVK по ключевому реквизиту
        /// </summary>
        /// <param name="idZVK">уникальный ключ записи ZVK</param>
        /// <returns>заявка ZVK</returns>
        public DataAccess.IZVK GetZVK( long idZVK)
        {
            return ModesClient.GetZVK(idZVK);
        }

        /// <summary>
        /// Получить заявку ZVK с фильтрацией
        /// </summary>
        /// <param name="dtBegin"></param>
        /// <param name="dtEnd"></param>
        /// <param name="objectType"></param>
        /// <param name="objectInner"></param>
        /// <param name="zvkWorkState"></param>
        /// <param name="zvkUserState"></param>
        /// <param name="zvkCat"></param>
        /// <param name="repairType"></param>
        /// <returns></returns>
        public IList<DataAccess.IZVK> GetZVKByFilter(
                                DateTime dtBegin,
                                DateTime dtEnd,
                                DataAccess.ModelType? objectType,
                                List<int> objectInner,
                                List<int> zvkWorkState,
                                List<int> zvkUserState,
                                List<int> zvkCat,
                                List<int> repairType)
        {
            // Each optional List filter becomes an array or stays null. An omitted filter
            // therefore reaches the service as null, while an empty list arrives as an empty
            // array.
            var res =   ModesClient.GetZVKByFilter(dtBegin,dtEnd, objectType,
                    objectInner == null ? null : objectInner.ToArray(),
                    zvkWorkState == null ? null : zvkWorkState.ToArray(),   
                    zvkUserState ==null ? null :zvkUserState.ToArray(),
                    zvkCat == null ? null : zvkCat.ToArray(),
                    repairType == null ? null : repairType.ToArray());
            if (res != null)
                return res.ToList<DataAccess.IZVK>();
            else return null;
        }

        /// <summary>
        /// Добавить заявку ZVK
        /// </summary>
        public Modes.Common.ResultOperation AddZVK(
           int id,                              //id записи
           int idZVKEquipment,                  //id заявки		
           int repairType,                      // INTEGER
           DateTime dtCreate,                               //dateTime DEFAULT '1901-01-01 00:00:00.0' NOT NULL,	--дата создания заявки
           int selfNumber,                                  //INTEGER DEFAULT 0 NOT NULL	--номер заявки по КТ --//наш уникальный в своем рамках
           int alienNumber,                                 //INTEGER DEFAULT 0 NOT NULL	--номер заявки по ЦУС --//оригинальный номер (если он есть)
           string userState,                                //STRING(20) DEFAULT '' NOT NULL,	--согласующее подразделение
           string workState,                                //STRING(20) DEFAULT '' NOT NULL,	--статус заявки ZVKWorkState
           string deviceState,                              //STRING(20) DEFAULT '' NOT NULL,	--состояние объекта (Отключен, включен, на переводе)
           DateTime createDate,                             //dateTime DEFAULT '1901-01-01 00:00:00.0' NOT NULL,	--дата создания первоначальной заявки
           DateTime? planDateBegin,              //DateTime NULL	--планируемая дата начала работ
           DateTime? planDateEnd,                //DateTime NULL	--планируемая дата окончания работ
           DateTime? NeedRepairDateBegin,        //DateTime NULL	---- Поля согласно сквозному ТЗ
           DateTime? NeedRepairDateEnd,          //DateTime NULL	--необходимая дата окончания
           DateTime? permitRepairDateBegin,      //DateTime NULL
           DateTime? permitRepairDateEnd,        //DateTime NULL
           DateTime? factRepairDateBegin,        //DateTime NULL	--фактическая дата начала работ
           DateTime? factRepairDateEnd,          //DateTime NULL	--фактическая дата окончания работ
           string enterpriseName,                           //STRING(100) DEFAULT '-' NOT NULL, --предприятие
           int category,                                    //INTEGER DEFAULT 0 NOT NULL,	--категория заявки
           string condConstruction,                         //STRING(100) DEFAULT '' NOT NULL,	--адрес услонный строительный
           int deviceTypeId,                                //INTEGER DEFAULT 0 NOT NULL,	--тип объекта (ВЛ 110кВ, фидер и т.д.)
           string contentWorks,                             //STRING(200) DEFAULT '' NOT NULL,	--состав работ
           string secureInstructions,                       //STRING(50) DEFAULT '' NOT NULL,	--выполняется под руководством
           string relayInstructions,                        //STRING(50) DEFAULT '' NOT NULL,	--выполняется переключения на
           string operationalInstructions,                  //STRING(50) DEFAULT '' NOT NULL,	--выполнение согласовано
           string remainInWork,                             //STRING(50) DEFAULT '' NOT NULL,	--Оставить в работе (комментарии к отклонениям согласования)
           string derivedFromWork,                          //STRING(50) DEFAULT '' NOT NULL	--Вывести из работы (комментарии к отклонениям согласования)
           double power,                        // DOUBLE DEFAULT 0
           double powerDown,                    // DOUBLE DEFAULT 0
           string gtpgValues,       // STRING(12) DEFAULT '' NOT NULL,        //--№ ГТПГ
           int childDeviceId,                   // INTEGER DEFAULT 0
           int idZvkHost)    
        {
            // The 33 arguments are forwarded positionally in their declared order. As a blocking
            // write it returns only the completion flag and message, not any value for the new
            // record.
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.AddZVK(id,idZVKEquipment,repairType, dtCreate,selfNumber,  alienNumber,
                userState,workState, deviceState,createDate, planDateBegin,planDateEnd, NeedRepairDateBegin, NeedRepairDateEnd,
                permitRepairDateBegin, permitRepairDateEnd,factRepairDateBegin,factRepairDateEnd,enterpriseName,category, condConstruction,
                deviceTypeId, contentWorks, secureInstructions, relayInstructions, operationalInstructions,remainInWork, derivedFromWork, 
                power, powerDown,gtpgValues,childDeviceId, idZvkHost);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }


        /// <summary>
        /// Удалить заявку ZVK
        /// </summary>
        /// <param name="idZVK"></param>
        public Modes.Common.ResultOperation DeleteZVK(long idZVK)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.DeleteZVK(idZVK);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }


        /// <summary>
        /// Получить карту параметров для ZVK
        /// </summary>
        /// <returns>список карты параметров</returns>
        public  IList<DataAccess.IZVKParamsMapItem> GetZVKParamsMap()
        {
            // Returns the proxy's result directly, with none of the null handling the other ZVK
            // readers apply.
            return ModesClient.GetZVKParamsMap();

        }

        /// <summary>
        /// Получить карту объектов для ZVK
        /// </summary>
        /// <returns>список карты объектов</returns>
        public IList<DataAccess.IZVKObjectMap> GetZVKObjectsMap()
        {
             // Unlike the other ZVK readers, a null reply becomes an empty list, so callers never
             // get null here.
             var res = ModesClient.GetZVKObjectsMap();
             if (res != null)
                 return res.ToList<DataAccess.IZVKObjectMap>();
             else return new List<DataAccess.IZVKObjectMap>();
        }

        /// <summary>
        /// Сохранить информацию о карте связей
        /// </summary>
        public Modes.Common.ResultOperation SetZVKObjectsMap(IList<DataAccess.IZVKObjectMap> zvkObjectsMap)
        {

            // A null map is rejected locally with Completed false and a message, without taking
            // the gate or calling the service. Otherwise the usual blocking write fills res.
            var res = new Common.ResultOperation();
            if (zvkObjectsMap != null)
            {
                flagOperation.WaitOne();
                try
                {
                    flagOperationRunning.Reset();
                    // Each interface item is cast to the concrete ZVKObjectMap the proxy needs. An
                    // item of any other implementation throws InvalidCastException inside the try,
                    // so the gate is still released.
                    ModesClient.SetZVKObjectsMap(
                        zvkObjectsMap.Select(n => (Modes.ZVKObjectMap)n).ToArray());

                    flagOperationRunning.WaitOne();


                    res.Completed = ResultOperationStorage.Completed;
                    res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                }
                finally
                {
                    flagOperation.Set();
                }
            }
            else
            {
                res.Completed = false;
                res.CompletedMessage = "Ссылка на карта связей не указывает на объект.";
            }
            return res;
        }

        /// <summary>
        /// Синхронизация словарей СУС с  МОДЕС 53500
        /// </summary>
        public Modes.Common.ResultOperation ZVKSyncDictionary()
        {
            // Blocking write with no arguments. It waits for the completion signal like any other
            // write.
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.ZVKSyncDictionary();

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        /// <summary>
        /// Получить список объектов ZVK доступных для отбора на события
        /// </summary>
        /// <returns>список</returns>
        public IList<DataAccess.IZVKEquipment > ZVKGetEquipments()
        {
            // A null reply stays null; otherwise the array becomes a list typed by IZVKEquipment.
            // ZVKGetHistoryTransfer below does the same for IZVKTransferItem.
            var res =  ModesClient.ZVKGetEquipments();
            if (res != null)
                return res.ToList<DataAccess.IZVKEquipment>();
            else return null;
        }

        /// <summary>
        /// Получить историю выгрузок в СУС
        /// </summary>
        /// <returns></returns>
        public IList<DataAccess.IZVKTransferItem> ZVKGetHistoryTransfer()
        {
            var res = ModesClient.ZVKGetHistoryTransfer();
            if (res != null)
                return res.ToList<DataAccess.IZVKTransferItem>();
            else return null;
        }

        /// <summary>
        /// Получить выбранную выгрузку в СУС
        /// </summary>
        /// <param name="id">id выгрузки</param>
        /// <param name="idZvkHost"></param>
        public string  ZVKGetTransferItem(int id, int idZvkHost)
        {
            return ModesClient.ZVKGetTransferItem(id, idZvkHost);
        }

        /// <summary>
        /// Разблокировать выгрузку записей в СУС,
        /// если при выгрузке произошла ошибка в одном из наборов записей,
        /// необходимо обеспечить возможность повторной выгрузки.
        /// Для этого будет выполняться сброс статуса выгрузки
        /// </summary>
        /// <param name="id">id выгрузки</param>
        public Modes.Common.ResultOperation ZVKResetStatusTransferItem(int id, int idZvkHost)
        {
            // Resetting and deleting a transfer item are both blocking writes keyed by id and
            // idZvkHost, each returning only the completion flag and message.
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.ZVKResetStatusTransferItem(id, idZvkHost);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        /// <summary>
        /// Удалить выбранную выгрузку в СУС
        /// </summary>
        /// <param name="id">id выгрузки</param>
        public Modes.Common.ResultOperation ZVKDeleteTransferItem(int id, int idZvkHost)
        {
            flagOperation.WaitOne();
            try
            {
                flagOperationRunning.Reset();
                ModesClient.ZVKDeleteTransferItem(id, idZvkHost);

                flagOperationRunning.WaitOne();

                Common.ResultOperation res = new Common.ResultOperation();
                res.Completed = ResultOperationStorage.Completed;
                res.CompletedMessage = ResultOperationStorage.CompletedMessage;
                return res;
            }
            finally
            {
                flagOperation.Set();
            }
        }

        #endregion
    }
}
