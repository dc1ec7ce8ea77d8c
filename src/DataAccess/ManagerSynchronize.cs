/*
 * Coordinates a local SQL CE cache (ManagerLocalCash) with a sync agent (SyncAgentDb) that is
 * built from that cache's connection string, and most public methods simply forward to one of the
 * two. The constructor creates and initializes the cache first, then the agent. PrepareLocalCASH
 * then validates the schema, sets the current user, points the cache at the server, shrinks it and
 * stores user cards. When a download or health check fails, ReloadLocalCash deletes the cache file
 * and rebuilds both objects from the stored server name and database UID.
 */
using System;
using System.Collections.Generic;
using Microsoft.Synchronization;
using System.IO;
using Microsoft.Synchronization.Data;
using Microsoft.Synchronization.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using Modes.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.SqlCe;
using System.Collections;
using Modes;
using System.ServiceModel;

namespace Modes.DataAccess
{
    public class ManagerSynchronize : IManagerSynchronize
    {
        /// <summary>
        /// Bound to the current cache's connection string, so it is replaced whenever
        /// _managerLocalCash is replaced.
        /// </summary>
        private SyncAgentDb _syncAgent;
        private ManagerLocalCash _managerLocalCash;
        private String _syncServerName;
        /// <summary>
        /// Kept so that ReloadLocalCash can recreate a cache for the same database.
        /// </summary>
        private Guid _sqlDataBaseUID;

        public ManagerSynchronize(String syncServerName, Guid sqlDataBaseUID)
        {
            _managerLocalCash = new ManagerLocalCash(sqlDataBaseUID);
            _managerLocalCash.InitializeLocalCash(true);
            // The agent needs the connection string of an already initialized cache, which is why
            // it is created second.
            _syncAgent = new SyncAgentDb(syncServerName, _managerLocalCash.ConnectionString);
            _syncServerName = syncServerName;
            _sqlDataBaseUID = sqlDataBaseUID;
        }

        public ResultOperation GetNSI53500FromServer(bool clearOnError)
        {
            ResultOperation res = _syncAgent.GetNSI53500();
            // The cache is rebuilt only when clearOnError is set, and the download is not retried.
            // The failed result is returned and the outcome of ReloadLocalCash is ignored.
            if (!res.Completed && clearOnError){
                ReloadLocalCash();
            }
            return res;
        }

        public ResultOperation GetData53500FromServer( bool clearOnError)
        {
            // The cutoff handed to the agent is 30 days past the cache's expiry time, so an expiry
            // of T gives T + 30 days.
            return _syncAgent.GetData53500(clearOnError, _managerLocalCash.DBDeathTime().AddDays(30));
        }

        public ResultOperation GetMakets53500FromServer(bool clearOnError)
        {
            return _syncAgent.GetMaket53500(clearOnError);
        }

        public ResultOperation GetGatePGDataFromServer(bool clearOnError)
        {
            return _syncAgent.GetGatePGData(clearOnError);
        }

        public ResultOperation GetNSIzvkFromServer()
        {
            ResultOperation res = _syncAgent.GetNSIzvk();
            // A failed reference download is treated as a damaged cache: the cache is rebuilt and
            // the download is tried exactly once more, and that second result is returned as is.
            // When the rebuild fails, the first failed result is returned.
            if (!res.Completed){
                if (ReloadLocalCash())
                    res = _syncAgent.GetNSIzvk();
            }
            return res;
        }

        public ResultOperation UploadNSIzvkToServer()
        {
            return _syncAgent.UploadNSIzvk();
        }

        public string IsServerInDBCe(string syncServerName_)
        {
            return _managerLocalCash.IsServerInDBCe(syncServerName_);
        }

        public void SetConnectionEndPoin(String syncServerName_)
        {
            _managerLocalCash.SetConnectionEndPoin(syncServerName_);
        }

        public ResultOperation SetConnectionEndPoin(ICollection<string> syncServerNames)
        {
            _managerLocalCash.SetConnectionEndPoin(syncServerNames);
            // Success is reported unconditionally, so any failure in the cache surfaces only as an
            // exception.
            return new ResultOperation() { Completed = true };
        }

        public void CreateReserveCopy()
        {
            _managerLocalCash.CreateReserveCopy();
        }

        public void CheckDB()
        {
            _managerLocalCash.CheckDB();
        }

        public DateTime? GetStartOffline()
        {
            return _managerLocalCash.GetStartOffline();
        }

        public void SetStartOfflineTime(DateTime? dt)
        {
            _managerLocalCash.SetStartOfflineTime(dt);
        }

        public ResultOperation PrepareLocalCASH(ICollection<CardUser> usersInfo, string CurrentUser)
        {
            ResultOperation res = new ResultOperation();
            Logger.LogWrite(ELevel.Debug, ETaskType.Service, "Проверка структуры локальной базы данных");
            if (_managerLocalCash != null)
            {
                _syncAgent.ValidateDBShema(_managerLocalCash.DatabaseStorage as SqlCeDatabase);
            }
            // The user is set on the agent before the endpoint and shrink steps, and
            // ReloadLocalCash later carries it over.
            _syncAgent.CyrrentUser = CurrentUser;
            // Errors from setting the endpoint or shrinking are swallowed so that the user update
            // still runs.
            try
            {
                _managerLocalCash.SetConnectionEndPoin(_syncServerName);
                _managerLocalCash.Shrink();
            }
            catch
            {
            }
            // The update's own result is discarded, and the method reports completion unless an
            // exception escapes.
            _managerLocalCash.UpdateUsersInfo(usersInfo, false);
            res.Completed = true;
            res.CompletedMessage = "Инициализация локального КЭШ выполнена";
            return res;
        }

        public ResultOperation UpdateUserInfo(ICollection<CardUser> usersInfo)
        {
            return _managerLocalCash.UpdateUsersInfo(usersInfo, false);
        }

        public Dictionary<string, string> GetUsers()
        {
            return _managerLocalCash.GetUsers();
        }

        /// <summary>
        /// Between ResetLocalCash and a successful rebuild the cache field is null, so this
        /// property cannot be read then.
        /// </summary>
        public Microsoft.Practices.EnterpriseLibrary.Data.Database DatabaseStorageCe { get { return _managerLocalCash.DatabaseStorage; } }

        public String ResetLocalCash()
        {
            // The path is captured before Dispose because the cache object is dropped right after.
            string sfile = _managerLocalCash.DatabasePath;     
            _managerLocalCash.Dispose();
            _syncAgent.ResetConnection();
            _syncAgent = null;
            _managerLocalCash = null;
            // A full collection and finalizer wait lets objects still tied to the database file be
            // finalized before the caller deletes it. Until a rebuild, this instance has neither
            // cache nor agent.
            GC.Collect();
            GC.WaitForPendingFinalizers();               

            return sfile;
        }

        public bool ReloadLocalCash()
        {
            // Order matters: the file can only be deleted after ResetLocalCash has released every
            // handle on it, and the cache and agent are rebuilt only after the delete. On any
            // failure the error is logged, false is returned, and the fields may stay null. The new
            // agent keeps the current user.
            String currentUser = _syncAgent.CyrrentUser;
            // This call sits outside the try, so an error while resetting propagates instead of
            // returning false.
            String sPathDB = ResetLocalCash();
            try
            {
                FileInfo f = new FileInfo(sPathDB);
                if (f.Exists)
                    f.Delete();
                _managerLocalCash = new ManagerLocalCash(_sqlDataBaseUID);
                _managerLocalCash.InitializeLocalCash(true);
                _syncAgent = new SyncAgentDb(_syncServerName, _managerLocalCash.ConnectionString);
                _syncAgent.CyrrentUser = currentUser;
            }
            catch(Exception e)
            {
                Logger.LogWrite(ELevel.Debug, ETaskType.Service, e.ToString());
                return false;
            }
            return true;
        }

        public bool CheckDBLive()
        {
            // The cache counts as live only strictly before its expiry in UTC. At or after expiry
            // it is rebuilt, and false is returned even when the rebuild succeeds.
            if (DateTime.UtcNow < _managerLocalCash.DBDeathTime())
                return true;
            ReloadLocalCash();
            return false;
        }

        public bool CheckDBOrReset()
        {
            // A failed structure check rebuilds the cache, and the method still returns false so
            // the caller knows the data was discarded.
            if (_managerLocalCash.CheckDB())
                return true;
            ReloadLocalCash();
            return false;
        }

        public void Disconnect()
        {
            // The cache is disposed before the agent. The fields are not cleared afterwards.
            _managerLocalCash.Dispose();
            _syncAgent.Dispose();
        }
    }
}
