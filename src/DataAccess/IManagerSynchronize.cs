/*
 * Defines what callers use on the local cache: downloads from the server of NSI, data, makets and
 * gate PG data, each with a clearOnError flag, and of NSIzvk without one. It also covers an NSIzvk
 * upload, the choice of server endpoint, the offline start time and the caching of users. Checks,
 * resets, reloads and backups of the local database complete it, and the database itself is
 * exposed as an Enterprise Library Database. Most steps report through ResultOperation, whose
 * Completed flag and message the caller reads.
 */
using System;
using System.Collections.Generic;
using Modes.Common;

namespace Modes.DataAccess
{
    /// <summary>
    /// The synchronisation of the local cache with the server, as ServiceClient.IApiSynchronize
    /// hands it to its callers.
    /// </summary>
    public interface IManagerSynchronize
    {
        ResultOperation GetNSI53500FromServer(bool clearOnError);
        ResultOperation GetData53500FromServer(bool clearOnError);
        ResultOperation GetMakets53500FromServer(bool clearOnError);
        ResultOperation GetGatePGDataFromServer(bool clearOnError);
        ResultOperation GetNSIzvkFromServer();
        ResultOperation UploadNSIzvkToServer();
        string IsServerInDBCe(string syncServerName_);
        /// <summary>
        /// The two SetConnectionEndPoin overloads differ. One takes a single server name and
        /// reports nothing; the other takes several names and returns a ResultOperation.
        /// </summary>
        void SetConnectionEndPoin(String syncServerName_);
        ResultOperation SetConnectionEndPoin(ICollection<string> syncServerNames);
        void CreateReserveCopy();
        void CheckDB();
        DateTime? GetStartOffline();
        void SetStartOfflineTime(DateTime? dt);
        ResultOperation PrepareLocalCASH(ICollection<CardUser> usersInfo, string CurrentUser);
        ResultOperation UpdateUserInfo(ICollection<CardUser> usersInfo);
        Dictionary<string, string> GetUsers();
        Microsoft.Practices.EnterpriseLibrary.Data.Database DatabaseStorageCe { get; }
        String ResetLocalCash();
        bool ReloadLocalCash();
        bool CheckDBLive();
        bool CheckDBOrReset();
        void Disconnect();
    }
}
