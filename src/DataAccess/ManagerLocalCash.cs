/*
 * Manages a SQL Server Compact cache file kept under the user's roaming application-data folder,
 * in a subfolder named after the current process. All database work goes through one lazily
 * created Enterprise Library Database. InitializeLocalCash either creates the file with five user
 * tables, or opens the existing file and recreates it when its stored dbID differs from the
 * expected identifier. Other methods then read and write user rights, endpoint server names and
 * the offline start time in MODES_Options, version stamps, areas and zones. Maintenance methods
 * validate the schema, keep and restore a reserve copy, reseed identity columns and purge rows
 * older than fourteen days; Dispose closes the shared connection.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.IO;
using System.Diagnostics;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Synchronization;
using Microsoft.Synchronization.Data;
using Microsoft.Synchronization.Data.SqlServerCe;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.SqlCe;
using Infrastructure;
using Modes.BusinessLogic;
using Modes.CacheStore;
using System.Data.SqlServerCe;
using Modes.Common;
using System.Linq;

namespace Modes.DataAccess
{
    /// <summary>
    /// Each instance owns at most one Database object for the cache file. The path fields are fixed
    /// in the constructors, so every later call works on the same file. Dispose only closes the
    /// shared SQL CE connection; the Database object itself is kept.
    /// </summary>
    public class ManagerLocalCash: IDisposable
    {
        /// <summary>
        /// Filled on first read of DatabaseStorage. InitializeLocalCash and _InitializeLocalCash
        /// also replace it directly after they create a new file.
        /// </summary>
        private Database _DatabaseStorage = null;
        /// <summary>
        /// Both file names are appended to _folderPath, which ends in a backslash, so plain
        /// concatenation forms a full path.
        /// </summary>
        private const string _dbName = "ModesLocalCash.sdf";
        private const string _reservDBName = "ModesLocalCash.ReservCopy";
        /// <summary>
        /// Roaming AppData, then "Modes", then the process name. For a process named Client this
        /// gives ...\Modes\Client\, so each executable has its own cache.
        /// </summary>
        private string _folderPath = String.Format(@"{0}\Modes\{1}\", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Process.GetCurrentProcess().ProcessName);
        /// <summary>
        /// Expected identity of the cache. Guid.Empty turns off the identity comparison in
        /// InitializeLocalCash.
        /// </summary>
        Guid sqlUID = Guid.Empty;

        /// <summary>
        /// Recomputes the same folder path as the field initializer; sqlUID stays Guid.Empty, so no
        /// identity check runs.
        /// </summary>
        public ManagerLocalCash()
        {
            _folderPath = String.Format(@"{0}\Modes\{1}\", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Process.GetCurrentProcess().ProcessName);
        }
        /// <summary>
        /// Stores the expected identifier that _InitializeLocalCash compares with the dbID option
        /// read from the file.
        /// </summary>
        public ManagerLocalCash(Guid sqlDataBaseUID)
        {
            _folderPath = String.Format(@"{0}\Modes\{1}\", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Process.GetCurrentProcess().ProcessName);
            sqlUID = sqlDataBaseUID;
        }
        public Database DatabaseStorage
        {
            // Creates the Database from ConnectionString on first access. Reading this property
            // from any method, including DisconnectLocalCash, therefore creates it if none exists
            // yet.
            get 
            {
                if (_DatabaseStorage == null)
                {
                    _DatabaseStorage = DatabaseFactoryExtention.CreateDatabase(ConnectionString, SqlStorageType.SqlCE);
                }
                return _DatabaseStorage;
            }
        }
        /// <summary>
        /// Expiry is the file's UTC creation time plus 30 days. CreateLocalCash stamps that time
        /// when it makes the file, so a file created at hour 0 of day 0 expires at hour 0 of day
        /// 30.
        /// </summary>
        public DateTime DBDeathTime()
        {
            DateTime ret;

            try
            {
                
                ret = File.GetCreationTimeUtc(DatabasePath).AddDays(30);
                
            }
            catch
            {

                // Any exception while reading the creation time yields DateTime.MinValue instead
                // of an expiry.
                ret = DateTime.MinValue;
            }

            return ret;
        }
        public string DatabasePath
        {
            get
            {
                // Same file as ConnectionString, so File operations and SQL CE refer to one path.
                return _folderPath + _dbName;
            }
        }
        public string ConnectionString
        {
            get
            {
                // The path is wrapped in single quotes inside Data Source.
                return String.Format("Data Source='{0}'", _folderPath + _dbName); 
            }
        }
        /// <summary>
        /// Closes the shared connection kept by SqlCeDatabase, so the file can be deleted or
        /// overwritten afterwards. Database types other than SqlCeDatabase are left alone.
        /// </summary>
        private void DisconnectLocalCash()
        {
            if (DatabaseStorage != null)
            {
                SqlCeDatabase sqlCeDb = DatabaseStorage as SqlCeDatabase;
                if (sqlCeDb != null)
                {
                    sqlCeDb.CloseSharedConnection();
                }
            }
        }
        /// <summary>
        /// Compares the dbID stored in the file with sqlUID. If they differ and the file exists, it
        /// closes the connection, deletes the file, creates an empty one, binds a new Database to
        /// it and creates the user tables. The recreated file holds only those five tables.
        /// </summary>
        private void _InitializeLocalCash()
        {
            Guid fileUid;
            try
            {
                // Throws when MODES_Options or its dbID row is missing or the text is not a GUID.
                fileUid = GetCompactDataBaseUID();
            }
            catch
            {
                // On any read failure the file is kept as it is and no comparison is made.
                return;
            }
            
            // For example, an expected identifier A and a stored identifier B lead to recreation;
            // equal values leave the file untouched.
            if (fileUid != sqlUID)
            {
                try
                {
                    string path = this.DatabasePath;
                    FileInfo info = new FileInfo(path);
                    if (info.Exists)
                    {
                        // The connection must be closed before Delete; an open shared connection
                        // keeps the file in use.
                        DisconnectLocalCash();
                        info.Delete();
                        CreateLocalCash();
                        // Binds a fresh Database to the new file in place of the one whose
                        // connection was just closed.
                        _DatabaseStorage = DatabaseFactoryExtention.CreateDatabase(ConnectionString, SqlStorageType.SqlCE);
                        PrepareCACH();
                    }
                }
                catch
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// With reCreate and no file, it creates the file and the user tables. Otherwise it binds
        /// to the existing path and runs the identity check only when reCreate is set and sqlUID is
        /// not empty. With reCreate false no file is ever created, even if none exists.
        /// </summary>
        public void InitializeLocalCash(bool reCreate = true)
        {
            if (reCreate && !DoesLocalCashExist())
            {
                CreateLocalCash();
                _DatabaseStorage = DatabaseFactoryExtention.CreateDatabase(ConnectionString, SqlStorageType.SqlCE);
                PrepareCACH();
            }
            else
            {
                _DatabaseStorage = DatabaseFactoryExtention.CreateDatabase(ConnectionString, SqlStorageType.SqlCE);
                
                if (reCreate && !sqlUID.Equals(Guid.Empty))
                {
                    _InitializeLocalCash();
                }
            }
        }
        /// <summary>
        /// Casts the scalar to string and parses it. A missing row gives a null string, so the Guid
        /// constructor throws; text that is not a GUID throws a format error. Both reach the
        /// caller.
        /// </summary>
        private Guid GetCompactDataBaseUID()
        {
            try
            {
                DbCommand dbc = DatabaseStorage.GetSqlStringCommand("Select [value] from [dbo.MODES_Options] where [name] = 'dbID' ");
                return new Guid((string)DatabaseStorage.ExecuteScalar(dbc));
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Existence is judged by the file alone, not by its tables.
        /// </summary>
        private bool DoesLocalCashExist()
        {
            return File.Exists(DatabasePath);
        }
        /// <summary>
        /// Creates the folder if needed, then an empty SQL CE database at DatabasePath. It then
        /// sets the creation time to the current UTC time, so DBDeathTime counts from this call.
        /// </summary>
        private void CreateLocalCash()
        {
            if (!Directory.Exists(_folderPath))
            {
                Directory.CreateDirectory( _folderPath );
            }
            using (SqlCeEngine eng = new SqlCeEngine(){LocalConnectionString = ConnectionString})
            {
                eng.CreateDatabase();
            }
            File.SetCreationTimeUtc(DatabasePath, DateTime.UtcNow);
        }
        /// <summary>
        /// Creates the five user tables, with no keys or indexes. Users.Uid receives
        /// CardUser.Password in UpdateUsersInfo. Creating a table that already exists throws, and
        /// the exception is rethrown to the caller.
        /// </summary>
        private void PrepareCACH()
        {
            try
            {
                
                DbCommand _dbc = DatabaseStorage.GetSqlStringCommand("create Table [dbo.Users] ([id] [int], [Login] [nvarchar](256), [Uid] [nvarchar](256));");
                DatabaseStorage.ExecuteNonQuery(_dbc);

                _dbc = DatabaseStorage.GetSqlStringCommand("create Table [dbo.User_Roles] ([user] [int], [role] [int]);");
                DatabaseStorage.ExecuteNonQuery(_dbc);

                _dbc = DatabaseStorage.GetSqlStringCommand("create Table [dbo.User_Map] ([user] [int], [equipment] [int]);");
                DatabaseStorage.ExecuteNonQuery(_dbc);

                _dbc = DatabaseStorage.GetSqlStringCommand("create Table [dbo.User_ExcludeRole] ([user] [int], [equipment] [int], [role] [int]);");
                DatabaseStorage.ExecuteNonQuery(_dbc);

                _dbc = DatabaseStorage.GetSqlStringCommand("create Table [dbo.User_Info] ([user] [int], [name] [nvarchar](256), [value] [nvarchar](256));");
                DatabaseStorage.ExecuteNonQuery(_dbc);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the dbID option in lower case. It returns null when MODES_Options is absent, the
        /// row is missing, or anything throws, including a failed cast to SqlCeDatabase.
        /// </summary>
        public string GetSqlUid()
        {
            try
            {
                SqlCeDatabase db = (SqlCeDatabase)DatabaseStorage;
                if (db.TableExists("dbo.MODES_Options"))
                {
                    
                    DbCommand _dbc = DatabaseStorage.GetSqlStringCommand("Select [value] from [dbo.MODES_Options] where [name] = 'dbID'");
                    object uid = DatabaseStorage.ExecuteScalar(_dbc);
                    // ToLower makes the text comparable with GUID strings formatted in lower case.
                    return uid == null ? null : uid.ToString().ToLower();
                }
                return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Returns null when the given server name is stored among the EndPoinServerNames rows;
        /// otherwise it returns a message text. There are three distinct messages: no options
        /// table, an exception (including a null argument), and no matching row.
        /// </summary>
        public string IsServerInDBCe(string syncServerName_)
        {

            try
            {
                SqlCeDatabase db = (SqlCeDatabase)DatabaseStorage;
                if (db.TableExists("dbo.MODES_Options"))
                {
                    DbCommand _dbc = DatabaseStorage.GetSqlStringCommand("select [value] from [dbo.MODES_Options] where [name] like 'EndPoinServerNames%'");
                    using (IDataReader result = DatabaseStorage.ExecuteReader(_dbc))
                    {
                        while (result.Read())
                        {
                            // The stored value is compared ordinally with the lower-cased
                            // argument; SetConnectionEndPoin stores names lower-cased, so names
                            // written there match here.
                            if (!result.IsDBNull(0) && string.Equals(result.GetString(0), syncServerName_.ToLower()))
                            {
                                return null;
                            }
                        }
                    }
                }
                else
                {
                    return "Кэш не инициализирован";
                }
            }
            catch
            {
                return "Кэш не найден";
            }

            return "Кэш инициализирован другим сервером.";
        }
        /// <summary>
        /// Maps each login to its Uid text, or to null when Uid is NULL. Rows with a NULL login are
        /// skipped, and the first row read for a login wins. Any failure returns whatever was
        /// collected before it, possibly an empty dictionary.
        /// </summary>
        public Dictionary<string, string> GetUsers()
        {
            var ret = new Dictionary<string, string>();
            try
            {
                SqlCeDatabase db = (SqlCeDatabase)DatabaseStorage;
                if (db.TableExists("dbo.Users"))
                {
                    DbCommand _dbc = DatabaseStorage.GetSqlStringCommand("select [Login], [Uid] from [dbo.Users]");
                    using (IDataReader result = DatabaseStorage.ExecuteReader(_dbc))
                    {
                        while (result.Read())
                        {
                            if (!result.IsDBNull(0))
                            {
                                string pass = result.IsDBNull(1)? null : result.GetString(1);
                                string login = result.GetString(0);
                                if (!ret.ContainsKey(login))
                                {
                                    ret.Add(login, pass);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return ret;
        }
        /// <summary>
        /// Adds one lower-cased server name unless it is already stored. All errors, including a
        /// missing or non-SqlCe database, are swallowed.
        /// </summary>
        public void SetConnectionEndPoin(string syncServerName_)
        {
            try
            {
                SqlCeDatabase db = (SqlCeDatabase)DatabaseStorage;
                if (db.TableExists("dbo.MODES_Options"))
                {
                    // Counts every endpoint row read; the count becomes the suffix of the new
                    // option name.
                    int cnt = 0;
                    DbCommand _dbc = DatabaseStorage.GetSqlStringCommand("select [value] from [dbo.MODES_Options] where [name] like 'EndPoinServerNames%'");
                    using (IDataReader result = DatabaseStorage.ExecuteReader(_dbc))
                    {
                        while (result.Read())
                        {
                            cnt++;
                            if (!result.IsDBNull(0) && string.Equals(result.GetString(0), syncServerName_.ToLower()))
                            {
                                // Already present: nothing is inserted.
                                return;
                            }
                        }
                    }

                    // With two existing endpoint rows, the new row is named EndPoinServerNames_2.
                    // Only the value is passed as a parameter; the suffix is an integer formatted
                    // into the text.
                    _dbc = DatabaseStorage.GetSqlStringCommand(string.Format("insert into [dbo.MODES_Options] ([name], [value]) values ('EndPoinServerNames_{0}', @value)",
                                                                                                                            cnt.ToString()));
                    DatabaseStorage.AddInParameter(_dbc, "@value", DbType.String, syncServerName_.ToLower());
                    DatabaseStorage.ExecuteNonQuery(_dbc);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Adds every lower-cased name from the collection that is not yet stored, giving each a
        /// new numbered option name. Errors are swallowed, so rows inserted before a failure
        /// remain.
        /// </summary>
        public void SetConnectionEndPoin(ICollection<string> syncServerNames)
        {
            try
            {
                // A lower-cased working copy, so stored names can be matched case-insensitively
                // and removed from the copy.
                List<string> _syncServerNames = new List<string>();
                foreach(string s in syncServerNames)
                {
                    _syncServerNames.Add(s.ToLower());
                }

                SqlCeDatabase db = (SqlCeDatabase)DatabaseStorage;
                if (db.TableExists("dbo.MODES_Options"))
                {
                    int cnt = 0;
                    DbCommand _dbc = DatabaseStorage.GetSqlStringCommand("select [value] from [dbo.MODES_Options] where [name] like 'EndPoinServerNames%'");
                    using (IDataReader result = DatabaseStorage.ExecuteReader(_dbc))
                    {
                        while (result.Read())
                        {
                            cnt++;
                            if (!result.IsDBNull(0))
                            {
                                string endPoint = result.GetString(0);
                                // List.Remove drops one occurrence. A name given twice in the
                                // input and not yet stored is therefore inserted twice.
                                if (_syncServerNames.Contains(endPoint))
                                {
                                    _syncServerNames.Remove(endPoint);
                                }
                            }
                        }
                    }
                    // Suffixes continue from the number of existing rows: three stored rows plus
                    // two new names give EndPoinServerNames_3 and EndPoinServerNames_4.
                    foreach (var endPoin in _syncServerNames)
                    {
                        _dbc = DatabaseStorage.GetSqlStringCommand(string.Format("insert into [dbo.MODES_Options] ([name], [value]) values ('EndPoinServerNames_{0}', @value)",
                                                                                                                                            cnt.ToString()));
                        DatabaseStorage.AddInParameter(_dbc, "@value", DbType.String, endPoin);
                        DatabaseStorage.ExecuteNonQuery(_dbc);
                        cnt += 1;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Returns the distinct stored endpoint names in read order. Any failure returns an empty
        /// list, not a partial one.
        /// </summary>
        public ICollection<string> GetConnectionEndPoins()
        {
            var ret = new List<string>();
            try
            {
                SqlCeDatabase db = (SqlCeDatabase)DatabaseStorage;
                if (db.TableExists("dbo.MODES_Options"))
                {
                    DbCommand _dbc = DatabaseStorage.GetSqlStringCommand("select [value] from [dbo.MODES_Options] where [name] like 'EndPoinServerNames%'");
                    using (IDataReader result = DatabaseStorage.ExecuteReader(_dbc))
                    {
                        while (result.Read())
                        {
                            if (!result.IsDBNull(0))
                            {
                                string endPoint = result.GetString(0);
                                if (!ret.Contains(endPoint))
                                {
                                    ret.Add(endPoint);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                ret.Clear();
            }
            return ret;
        }
        /// <summary>
        /// Returns each version name with its latest version time. The result includes the five
        /// fixed module and model names, plus every object name mapped to the login's equipment
        /// when that equipment is listed in the CurentStation option. Any failure returns an empty
        /// dictionary.
        /// </summary>
        public Dictionary<string, DateTime> GetVersionNSI(string Login)
        {
            var ret = new Dictionary<string, DateTime>();
            try
            {
                SqlCeDatabase db = (SqlCeDatabase)DatabaseStorage;
                if (db.TableExists("dbo.MODES_Version"))
                {
                    // The LIKE test needs the equipment id with a semicolon on each side. For
                    // example, a CurentStation value ";12;40;" matches equipment 12 and 40, while
                    // "12;40" matches neither.
                    DbCommand _dbc = DatabaseStorage
                                        .GetSqlStringCommand(@"
                                            select A.[name], A.[version] from [dbo.MODES_Version] as A
	                                            where (A.[name] in ('module.autofill', 'module.check', 'module.calc', 'db.model_sz0', 'db.model_sz1')) 
		                                            OR exists (select B.[equipment]  from [dbo.User_Map] as B inner join 
			                                                                                        [dbo.Users] as T on B.[user] = T.[id] inner join 
                                                                                                    [dbo.MODES_Objects] as O on B.[equipment] = O.[inner]  inner join 
                                                                                                    [dbo.MODES_Options] as MOp on MOp.[name] = 'CurentStation' 
                                                                                                                             AND (MOp.[value] like ('%;' + cast(B.[equipment] as nvarchar(16)) + ';%'))

	                                                                            where A.[name] = O.[name] AND T.[Login] = @login)");
                    DatabaseStorage.AddInParameter(_dbc, "@login", DbType.String, Login);
                    foreach (DataRow row in DatabaseStorage.ExecuteDataSet(_dbc).Tables[0].Select())
                    {
                        // Rows with a null, empty or blank name are skipped.
                        if (!string.IsNullOrWhiteSpace(row["name"] as string))
                        {
                            string name = row["name"] as string;
                            
                            DateTime dtmp;
                            // A NULL or non-date version becomes DateTime.MinValue, so such a name
                            // still appears in the result.
                            if (row["version"] is DateTime)
                            {
                                dtmp = (DateTime)row["version"];
                            }
                            else
                            {
                                dtmp = DateTime.MinValue;
                            }

                            // When one name has several rows, the greatest time is kept; rows with
                            // times 1 and 5 for the same name yield 5.
                            if (ret.ContainsKey(name))
                            {
                                if (ret[name] < dtmp)
                                {
                                    ret[name] = dtmp;
                                }
                            }
                            else
                            {
                                ret.Add(name, dtmp);
                            }
                        }
                    }
                }
            }
            catch
            {
                ret.Clear();
            }
            return ret;
        }
        /// <summary>
        /// Reads the StartOfflineTime option as text and parses it with DateTime.TryParse in the
        /// current culture. The kind is set to Utc without converting the value. It returns null
        /// when the row is missing, the text does not parse, or anything throws.
        /// </summary>
        public DateTime? GetStartOffline()
        {
            try
            {
                object dtt = DatabaseStorage.ExecuteScalar(DatabaseStorage.GetSqlStringCommand("select [value] from  [dbo.MODES_Options] where [name] = 'StartOfflineTime'"));

                DateTime dtmp = DateTime.MinValue;
                if (dtt is string && DateTime.TryParse((string)dtt, out dtmp))
                {
                    return DateTime.SpecifyKind(dtmp, DateTimeKind.Utc);
                }
            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// A non-null time is written only when no non-blank StartOfflineTime exists, so the first
        /// start time is kept until a null call deletes it. Unlike the readers, this method lets
        /// exceptions reach the caller.
        /// </summary>
        public void SetStartOfflineTime(DateTime? dt)
        {
            if (dt != null)
            {
                object dtt = DatabaseStorage.ExecuteScalar(DatabaseStorage.GetSqlStringCommand("select [value] from  [dbo.MODES_Options] where [name] = 'StartOfflineTime'"));
                if (!(dtt is string) || string.IsNullOrWhiteSpace(dtt as string))
                {
                    DbCommand _dbc = DatabaseStorage.GetSqlStringCommand("insert [dbo.MODES_Options] ([name],[value]) values('StartOfflineTime', @dtStart)");
                    // The time is stored as text via ToString in the current culture;
                    // GetStartOffline reads it back with TryParse, which expects the same culture,
                    // and marks it Utc.
                    DatabaseStorage.AddInParameter(_dbc, "dtStart", System.Data.DbType.String, dt.Value.ToString());
                    DatabaseStorage.ExecuteNonQuery(_dbc);
                }
            }
            else
            {
                // A null argument clears the option, so the next non-null call writes a new start
                // time.
                DatabaseStorage.ExecuteNonQuery(DatabaseStorage.GetSqlStringCommand("delete  [dbo.MODES_Options] where [name] = 'StartOfflineTime'"));
            }
        }



        /// <summary>
        /// Returns true only when every listed table exists and Users has at least one row. Any
        /// exception also yields false. A file holding just the five tables from PrepareCACH fails
        /// this check, because the MODES tables are missing.
        /// </summary>
        public bool CheckDB()
        {
            try
            {
                // Counts the listed names absent from INFORMATION_SCHEMA.TABLES; zero means the
                // full schema is present.
                DbCommand command = DatabaseStorage.GetSqlStringCommand(@"select Count(*) from 
(
select 'dbo.MODES_Areas' as [Name]
union select 'dbo.MODES_Back53500Versions' as [Name]
union select 'dbo.MODES_Certificates' as [Name]
union select 'dbo.MODES_ChildMakets' as [Name]
union select 'dbo.MODES_ConstVal' as [Name]
union select 'dbo.MODES_EnumValues' as [Name]
union select 'dbo.MODES_GateInfrMember' as [Name]
union select 'dbo.MODES_GatePlanVersion' as [Name]
union select 'dbo.MODES_GateWay' as [Name]
union select 'dbo.MODES_GateWayConnect' as [Name]
union select 'dbo.MODES_GateWayLayer' as [Name]
union select 'dbo.MODES_Layers' as [Name]
union select 'dbo.MODES_MaketAbonents' as [Name]
union select 'dbo.MODES_MaketObjects' as [Name]
union select 'dbo.MODES_Makets' as [Name]
union select 'dbo.MODES_MaketsAccept' as [Name]
union select 'dbo.MODES_MaketValues' as [Name]
union select 'dbo.MODES_Modules' as [Name]
union select 'dbo.MODES_ModulesLocal53500' as [Name]
union select 'dbo.MODES_News' as [Name]
union select 'dbo.MODES_ObjectTypes' as [Name]
union select 'dbo.MODES_ObjectTypes_Params' as [Name]
union select 'dbo.MODES_ObjectTypesParams_Area' as [Name]
union select 'dbo.MODES_ObjectTypesParams_Task' as [Name]
union select 'dbo.MODES_Options' as [Name]
union select 'dbo.MODES_Params' as [Name]
union select 'dbo.MODES_PlanFactors' as [Name]
union select 'dbo.MODES_PlanValues' as [Name]
union select 'dbo.MODES_PowerSettingPlanMap' as [Name]
union select 'dbo.MODES_PowerSettingPlans' as [Name]
union select 'dbo.MODES_PowerSettingPlanValues' as [Name]
union select 'dbo.MODES_Schedule' as [Name]
union select 'dbo.MODES_Sources' as [Name]
union select 'dbo.MODES_Tasks' as [Name]
union select 'dbo.MODES_ValueTypes' as [Name]
union select 'dbo.MODES_VarVal' as [Name]
union select 'dbo.MODES_VarValHistory' as [Name]
union select 'dbo.MODES_Version' as [Name]
union select 'dbo.User_ExcludeRole' as [Name]
union select 'dbo.User_Info' as [Name]
union select 'dbo.User_Map' as [Name]
union select 'dbo.User_Roles' as [Name]
union select 'dbo.Users' as [Name]
) as A 
where [name] not in 
					(
					select Table_Name from INFORMATION_SCHEMA.TABLES where table_type = 'TABLE' 
					)");

                // The count comes back as an int, so it is cast directly.
                if ((int)DatabaseStorage.ExecuteScalar(command) != 0)
                {
                    return false;
                }

                // An empty Users table counts as invalid, even though every table exists.
                command = DatabaseStorage.GetSqlStringCommand("select count(*) as cnt from [dbo.Users]");
                if ((int)DatabaseStorage.ExecuteScalar(command) == 0)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Overwrites the reserve copy only with a main file that passes CheckDB; otherwise it
        /// throws, and the previous reserve copy stays as it was.
        /// </summary>
        public void CreateReserveCopy()
        {
            if (CheckDB())
            {
                File.Copy(DatabasePath, _folderPath + _reservDBName, true);
            }
            else
            {
                throw new Exception("Исходная БД не корректна.");
            }
        }

        /// <summary>
        /// Acts only when a reserve copy exists and the main file fails CheckDB. It logs a warning,
        /// closes the connection and copies the reserve over the main file. A failed copy is
        /// swallowed and the success message is not logged. The reserve copy is not checked again
        /// here.
        /// </summary>
        public void TryCheckWithRevers()
        {
            if (File.Exists(_folderPath + _reservDBName))
            {
                if (!CheckDB())
                {
                    Logger.LogWrite(ELevel.Warning, ETaskType.CheckConsole, "Основная локальная бд не корректна.");
                    // The connection is closed first so the main file can be overwritten.
                    DisconnectLocalCash();
                    try
                    {
                        File.Copy(_folderPath + _reservDBName, DatabasePath, true);
                        Logger.LogWrite(ELevel.Warning, ETaskType.CheckConsole, "Использована резервная копия локальной бд.");
                    }
                    catch
                    {
                    }
                }
            }
        }

        private void AddLoginParameters(DbCommand command, List<string> loginValues)
        {
            for (int i = 0; i < loginValues.Count; i++)
            {
                DatabaseStorage.AddInParameter(command, "@login" + i.ToString(), DbType.String, loginValues[i]);
            }
        }

        /// <summary>
        /// Writes user rights into the five user tables and reports the outcome in ResultOperation.
        /// Statements run one by one, so on failure the ones already executed stay applied, and the
        /// message carries the failing command text.
        /// </summary>
        public ResultOperation UpdateUsersInfo(ICollection<CardUser> usersInfo, bool replace = true)
        {
            var ret = new ResultOperation();
            ret.Completed = true;
            ret.CompletedMessage = "Обновление информации по правам доступа пользователя выполнено";

            DbCommand _dbc = null;

            try
            {
                // Without a Users table it creates the tables and skips every delete, since there
                // is nothing to remove.
                if (!((SqlCeDatabase)DatabaseStorage).TableExists("dbo.Users"))
                {
                    PrepareCACH();
                }
                else
                {
                    // replace clears all five tables; otherwise only rows for the logins in
                    // usersInfo are removed below.
                    if (replace)
                    {
                        _dbc = DatabaseStorage.GetSqlStringCommand("delete [dbo.Users];");
                        DatabaseStorage.ExecuteNonQuery(_dbc);
                        _dbc = DatabaseStorage.GetSqlStringCommand("delete [dbo.User_Roles];");
                        DatabaseStorage.ExecuteNonQuery(_dbc);
                        _dbc = DatabaseStorage.GetSqlStringCommand("delete [dbo.User_Map];");
                        DatabaseStorage.ExecuteNonQuery(_dbc);
                        _dbc = DatabaseStorage.GetSqlStringCommand("delete [dbo.User_ExcludeRole];");
                        DatabaseStorage.ExecuteNonQuery(_dbc);
                        _dbc = DatabaseStorage.GetSqlStringCommand("delete [dbo.User_Info];");
                        DatabaseStorage.ExecuteNonQuery(_dbc);
                    }
                    else
                    {
                        // With an empty collection and replace false, nothing is deleted or
                        // inserted.
                        if (usersInfo.Count > 0)
                        {
                            string logins = null;
                            var loginValues = new List<string>();
                            foreach (var user in usersInfo)
                            {
                                // Builds the placeholder list: three users give "@login0, @login1,
                                // @login2". The null start means no comma precedes the first
                                // placeholder.
                                logins = string.Format("{0}{1}@login{2}", logins, logins == null ? null : ", ", loginValues.Count);
                                loginValues.Add(user.UserLogin);
                            }
                            // Child tables are cleared before Users because they find their rows
                            // through Users.id; deleting Users first would leave those rows
                            // unmatched.
                            _dbc = DatabaseStorage.GetSqlStringCommand(string.Format("delete FROM [dbo.User_Info] where exists(select R.[id] FROM [dbo.Users] as R where R.[id] = [user] AND R.[Login] in ({0}) );", logins));
                            AddLoginParameters(_dbc, loginValues);
                            DatabaseStorage.ExecuteNonQuery(_dbc);
                            _dbc = DatabaseStorage.GetSqlStringCommand(string.Format("delete FROM [dbo.User_ExcludeRole] where exists(select R.[id] FROM [dbo.Users] as R where R.[id] = [user] AND R.[Login] in ({0}) );", logins));
                            AddLoginParameters(_dbc, loginValues);
                            DatabaseStorage.ExecuteNonQuery(_dbc);
                            _dbc = DatabaseStorage.GetSqlStringCommand(string.Format("delete FROM [dbo.User_Map]  where exists(select R.[id] FROM [dbo.Users] as R where R.[id] = [user] AND R.[Login] in ({0}) );", logins));
                            AddLoginParameters(_dbc, loginValues);
                            DatabaseStorage.ExecuteNonQuery(_dbc);
                            _dbc = DatabaseStorage.GetSqlStringCommand(string.Format("delete FROM [dbo.User_Roles]  where exists(select R.[id] FROM [dbo.Users] as R where R.[id] = [user] AND R.[Login] in ({0}) );", logins));
                            AddLoginParameters(_dbc, loginValues);
                            DatabaseStorage.ExecuteNonQuery(_dbc);
                            _dbc = DatabaseStorage.GetSqlStringCommand(string.Format("delete FROM [dbo.Users] where [Login] in ({0});", logins));
                            AddLoginParameters(_dbc, loginValues);
                            DatabaseStorage.ExecuteNonQuery(_dbc);
                        }
                    }
                }

                // Only the first entry for each login is written; later duplicates are skipped
                // along with their roles, stations and exclusions.
                var writtenLogins = new HashSet<string>();
                foreach (var user in usersInfo)
                {
                    if (!writtenLogins.Contains(user.UserLogin))
                    {

                        writtenLogins.Add(user.UserLogin);


                        // The numeric id is formatted into the SQL, while login and Uid go in as
                        // parameters.
                        _dbc = DatabaseStorage.GetSqlStringCommand(String.Format("insert into [dbo.Users] ([id], [Login], [Uid]) values ({0}, @login, @uid);", user.UserId));
                        DatabaseStorage.AddInParameter(_dbc, "@login", DbType.String, user.UserLogin);
                        DatabaseStorage.AddInParameter(_dbc, "@uid", DbType.String, user.Password);
                        DatabaseStorage.ExecuteNonQuery(_dbc);

                        foreach (var role in user.Roles)
                        {
                            // Each role name is lower-cased and mapped to its AuthRoles value, and
                            // the integer is stored.
                            _dbc = DatabaseStorage.GetSqlStringCommand(String.Format("insert into [dbo.User_Roles] ([user], [role]) values ({0}, {1});", user.UserId, (int)ModesUtils.AuthRolesStrintToEnum(role.ToLower())));
                            DatabaseStorage.ExecuteNonQuery(_dbc);

                        }

                        // A null station list is skipped; each station becomes one User_Map row.
                        if (user.ControlledStations != null)
                        {
                            foreach (var station in user.ControlledStations)
                            {
                                _dbc = DatabaseStorage.GetSqlStringCommand(String.Format("insert into [dbo.User_Map] ([user], [equipment]) values ({0}, {1});", user.UserId, station));
                                DatabaseStorage.ExecuteNonQuery(_dbc);
                            }
                        }

                        if (user.ExcludeRoles != null)
                        {
                            // Each key is an equipment id and each value a set of role names; one
                            // row is written per equipment and role pair.
                            foreach (var item in user.ExcludeRoles)
                            {
                                foreach (var role in item.Value)
                                {
                                    _dbc = DatabaseStorage.GetSqlStringCommand(String.Format("insert into [dbo.User_ExcludeRole] ([user], [equipment], [role]) values ({0}, {1}, {2});", user.UserId, item.Key, (int)ModesUtils.AuthRolesStrintToEnum(role)));
                                    DatabaseStorage.ExecuteNonQuery(_dbc);
                                }
                            }
                        }

                        // Description and Name are stored as name/value rows; GetUserInfo reads
                        // them back through its switch on the name.
                        _dbc = DatabaseStorage.GetSqlStringCommand(String.Format("insert into [dbo.User_Info] ([user], [name], [value]) values ({0}, '{1}', @value);", user.UserId, "Description"));
                        DatabaseStorage.AddInParameter(_dbc, "@value", DbType.String, user.Description);
                        DatabaseStorage.ExecuteNonQuery(_dbc);
                        _dbc = DatabaseStorage.GetSqlStringCommand(String.Format("insert into [dbo.User_Info] ([user], [name], [value]) values ({0}, '{1}', @value);", user.UserId, "Name"));
                        DatabaseStorage.AddInParameter(_dbc, "@value", DbType.String, user.Name);
                        DatabaseStorage.ExecuteNonQuery(_dbc);
                    }
                }
            }
            catch (Exception ex)
            {
                ret.Completed = false;
                // _dbc is null if the failure happens before the first command is built; the
                // script is then left empty.
                ret.CompletedMessage = String.Format("Скрипт : {0}; Ошибка : {1}", _dbc == null ? null : _dbc.CommandText, ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// Rebuilds a user's rights from the cache. It takes the first id for the login, then adds
        /// roles (Guest if missing), controlled stations, exclusions for current stations only, and
        /// Description and Name. If dbID parses as a GUID, it is attached as SqlDataBaseUID. It
        /// returns null, after logging, when the login is unknown or anything throws.
        /// </summary>
        public ModesUserInfo GetUserInfo(string Login)
        {
            int? user = null;

            try
            {
                if (!((SqlCeDatabase)DatabaseStorage).TableExists("dbo.Users"))
                {
                    throw new Exception("Кэш не инициализирован");
                }

                DbCommand _dbc = DatabaseStorage
                                    .GetSqlStringCommand(@"select [id] from [dbo.Users] where [Login] = @login");
                DatabaseStorage.AddInParameter(_dbc, "@login", DbType.String, Login);
                using (IDataReader result = DatabaseStorage.ExecuteReader(_dbc))
                {
                    while (result.Read())
                    {
                        // Only the first matching row is read; a NULL id leaves user null.
                        user = result.IsDBNull(0) ? null as int? : result.GetInt32(0);
                        break;
                    }
                }

                if (user == null)
                {
                    Logger.LogWrite(ELevel.Error, ETaskType.AuthCacheProxy, "Не удалось получить описание прав доступа пользователя из SQLCe : нет полной информации о пользователе");
                    return null;
                }

                // The remaining fields start as empty strings and are filled from the queries
                // below.
                var info = new CardUser(Login, user.Value, "", "", "", "", "", null, false);

                _dbc = DatabaseStorage.GetSqlStringCommand(@"select A.[role] from [dbo.User_Roles] as A
                                                                                         join [dbo.Users] as B on A.[user] = B.[id]
                                                                                     where B.[Login] = @login ");
                DatabaseStorage.AddInParameter(_dbc, "@login", DbType.String, Login);
                using (IDataReader result = DatabaseStorage.ExecuteReader(_dbc))
                {
                    // Guest is added when no stored role is Guest, so every returned user has the
                    // Guest role.
                    bool addGuest = true;
                    while (result.Read())
                    {
                        int role = Convert.ToInt32(result["role"]);
                        info.AddRole(ModesUtils.AuthRolesEnumToString((AuthRoles)role));
                        if (role == (int)AuthRoles.Guest)
                        {
                            addGuest = false;
                        }
                    }

                    if (addGuest)
                    {
                        info.AddRole(ModesUtils.AuthRolesEnumToString(AuthRoles.Guest));
                    }
                }


                _dbc = DatabaseStorage.GetSqlStringCommand(@"select A.[equipment] from [dbo.User_Map] as A join
                                                                                                     [dbo.Users] as B on A.[user] = B.[id]
                                                                                     where B.[Login] = @login ");
                DatabaseStorage.AddInParameter(_dbc, "@login", DbType.String, Login);
                using (IDataReader result = DatabaseStorage.ExecuteReader(_dbc))
                {
                    while (result.Read())
                    {
                        int station = Convert.ToInt32(result["equipment"]);
                        info.AddControlledStation(station);
                    }
                }

                // Uses the same ";id;" test against CurentStation as GetVersionNSI, so exclusions
                // for equipment outside the current station list are not returned. Without a
                // CurentStation row, no exclusions are returned.
                _dbc = DatabaseStorage.GetSqlStringCommand(@"select A.[equipment], A.[role] from [dbo.User_ExcludeRole] as A join
                                                                                              [dbo.Users] as B on A.[user] = B.[id] join
                                                                                              [dbo.MODES_Options] as MOp on MOp.[name] = 'CurentStation' 
                                                                                                                       AND (MOp.[value] like ('%;' + cast(A.[equipment] as nvarchar(16)) + ';%'))
                                                                                     where B.[Login] = @login ");
                DatabaseStorage.AddInParameter(_dbc, "@login", DbType.String, Login);
                using (IDataReader result = DatabaseStorage.ExecuteReader(_dbc))
                {
                    while (result.Read())
                    {
                        int equipment = Convert.ToInt32(result["equipment"]);
                        int role = Convert.ToInt32(result["role"]);
                        info.AddExcludeRole(equipment, ModesUtils.AuthRolesEnumToString((AuthRoles)role));
                    }
                }

                _dbc = DatabaseStorage.GetSqlStringCommand(@"select A.[name], A.[value] from [dbo.User_Info] as A
                                                                                         join [dbo.Users] as B on A.[user] = B.[id]
                                                                                     where B.[Login] = @login ");
                DatabaseStorage.AddInParameter(_dbc, "@login", DbType.String, Login);
                using (IDataReader result = DatabaseStorage.ExecuteReader(_dbc))
                {
                    while (result.Read())
                    {
                        // A NULL name or value makes GetString throw, which ends in the catch and
                        // a null result.
                        string pname = result.GetString(0);
                        string pvalue = result.GetString(1);

                        // Names other than Description and Name are ignored.
                        switch (pname)
                        {
                            case "Description":
                                info.Description = pvalue; break;
                            case "Name":
                                info.Name = pvalue; break;
                            default: break;
                        }
                    }
                }

                var retVal = new ModesUserInfo(info);
                object uid = DatabaseStorage.ExecuteScalar(DatabaseStorage.GetSqlStringCommand("select [value] from  [dbo.MODES_Options] where [name] = 'dbID'"));
                Guid _uid;
                // A missing or non-GUID dbID leaves SqlDataBaseUID unset instead of failing.
                if (Guid.TryParse(uid as string, out _uid))
                {
                    retVal.SqlDataBaseUID = _uid;
                }
                return retVal;
            }
            catch (Exception ex)
            {
                Logger.LogWrite(ELevel.Error, ETaskType.AuthCacheProxy, String.Format("Не удалось получить описание прав доступа пользователя из SQLCe : {0}", ex.ToString()));
                return null;
            }
        }

        /// <summary>
        /// Returns each area that has at least one object pointing to it, once each. Exceptions
        /// reach the caller, and a NULL name or description becomes an empty string through
        /// ToString.
        /// </summary>
        public List<ModesArea> GetModesAreas()
        {
            var zones = new List<ModesArea>();

            DbCommand command = DatabaseStorage.GetSqlStringCommand(@"SELECT distinct a.[id] ,a.[name],a.[description] 
                                                                        FROM [dbo.MODES_Areas] a 
                                                                        join [dbo.MODES_Objects] o on a.id = o.IdArea
                                                                        where o.idArea is not null");

            using (IDataReader result = DatabaseStorage.ExecuteReader(command))
            {
                while (result.Read())
                {
                    zones.Add(new ModesArea(Convert.ToInt32(result["id"]), result["name"].ToString(), result["description"].ToString()));
                }
            }

            return zones;
        }

        /// <summary>
        /// Acts only when all ten tables exist; the non-short-circuit &amp; runs every TableExists
        /// call. Each identity column is reseeded to max(id)+1, or 1 for an empty table, so new
        /// rows do not collide with existing ids. Then the maketMrid index is created if missing.
        /// </summary>
        public void FixIdentityBug()
        {
            SqlCeDatabase db = DatabaseStorage as SqlCeDatabase;
            if (db.TableExists("dbo.MODES_News") &
                    db.TableExists("dbo.MODES_VarVal") &
                    db.TableExists("dbo.MODES_VarValHistory") &
                    db.TableExists("dbo.MODES_MaketValues") &
                    db.TableExists("dbo.MODES_MaketsAccept") &
                    db.TableExists("dbo.MODES_MaketObjects") &
                    db.TableExists("dbo.MODES_ChildMakets") &
                    db.TableExists("dbo.MODES_PlanValues") &
                    db.TableExists("dbo.MODES_GatePlanVersion") &
                    db.TableExists("dbo.MODES_Back53500Versions"))
            {
                // Row example: max id 41 in MODES_News gives the row (42, 'dbo.MODES_News').
                DbCommand _dbc = db.GetSqlStringCommand(@"
	                            select coalesce(max(id),0) + 1 as [Inent] ,'dbo.MODES_News' as [Table] from [dbo.MODES_News]
	                            union
	                            select coalesce(max(id),0) + 1 as [Inent] ,'dbo.MODES_VarVal' as [Table] from [dbo.MODES_VarVal]
	                            union
	                            select coalesce(max(id),0) + 1 as [Inent],'dbo.MODES_VarValHistory' as [Table] from [dbo.MODES_VarValHistory]
	                            union
	                            select coalesce(max(id),0) + 1 as [Inent],'dbo.MODES_MaketValues' as [Table] from [dbo.MODES_MaketValues]
	                            union
	                            select coalesce(max(id),0) + 1 as [Inent],'dbo.MODES_MaketsAccept' as [Table] from [dbo.MODES_MaketsAccept]
	                            union
	                            select coalesce(max(id),0) + 1 as [Inent],'dbo.MODES_MaketObjects' as [Table] from [dbo.MODES_MaketObjects]
	                            union
	                            select coalesce(max(id),0) + 1 as [Inent],'dbo.MODES_GatePlanVersion' as [Table] from [dbo.MODES_GatePlanVersion]
	                            union
	                            select coalesce(max(id),0) + 1 as [Inent],'dbo.MODES_Back53500Versions' as [Table] from [dbo.MODES_Back53500Versions]
	                            union
	                            select coalesce(max(id),0) + 1 as [Inent],'dbo.MODES_ChildMakets' as [Table] from [dbo.MODES_ChildMakets]
	                            union
	                            select coalesce(max(id),0) + 1 as [Inent],'dbo.MODES_PlanValues' as [Table] from [dbo.MODES_PlanValues]");

                foreach (DataRow _dr in db.ExecuteDataSet(_dbc).Tables[0].Rows)
                {
                    // Column 0 is the seed and column 1 the table name, giving for example ALTER
                    // COLUMN [id] IDENTITY (42, 1).
                    db.ExecuteNonQuery(db.GetSqlStringCommand(string.Format("ALTER TABLE [{0}] ALTER COLUMN [id] IDENTITY ({1}, 1)", _dr[1], _dr[0])));
                }
                try
                {
                    // A failure while checking or creating the index is swallowed, after the
                    // reseeding has already run.
                    if ((int)db.ExecuteScalar(CommandType.Text, "SELECT count(*) FROM INFORMATION_SCHEMA.Indexes where [table_name] = 'dbo.MODES_MaketValues' and INDEX_Name = 'MMV_Index'") == 0)
                    {
                        db.ExecuteNonQuery(CommandType.Text, "CREATE NONCLUSTERED INDEX [MMV_Index] ON [dbo.MODES_MaketValues] ([maketMrid])");
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Maps each area id, cast to SyncZone, to its transit text; the first row for an id wins.
        /// A NULL transit makes GetString throw, and exceptions reach the caller.
        /// </summary>
        public Dictionary<SyncZone, string> GetSyncZoneConfig()
        {
            var ret = new Dictionary<SyncZone, string>();
            
            using (IDataReader result = DatabaseStorage.ExecuteReader(DatabaseStorage.GetSqlStringCommand("select id, transit from [dbo.MODES_Areas]")))
            {
                while (result.Read())
                {
                    var key = (SyncZone)result.GetInt32(0);
                    if (!ret.ContainsKey(key))
                    {
                        ret.Add(key, result.GetString(1));
                    }
                }
            }
            
            return ret;
        }

        /// <summary>
        /// Purges cache rows older than fourteen days, measured in UTC, and then rows left without
        /// a parent. Each parent delete runs before the matching orphan delete, so the "not in"
        /// subqueries see the reduced parent table. The outer catch swallows everything, so the
        /// first failing step stops all later steps.
        /// </summary>
        public void Shrink()
        {
            DbCommand _dbc = null;
            try
            {

                // Objects whose dtLive2 is before the cutoff are removed first; ConstVal rows for
                // removed objects follow.
                _dbc = DatabaseStorage.GetSqlStringCommand("delete [dbo.MODES_Objects] where dtLive2 < @dt;");
                DatabaseStorage.AddInParameter(_dbc, "@dt", DbType.DateTime, DateTime.UtcNow.AddDays(-14));
                DatabaseStorage.ExecuteNonQuery(_dbc);

                _dbc = DatabaseStorage.GetSqlStringCommand("delete [dbo.MODES_ConstVal] where idObject not in (select id from [dbo.MODES_Objects]);");
                DatabaseStorage.ExecuteNonQuery(_dbc);

                // Makets with a target time at or before the cutoff go; the four child tables
                // keyed by maket mrid are then cleared of orphans.
                _dbc = DatabaseStorage.GetSqlStringCommand("delete [dbo.MODES_Makets] where dtTarget <= @dt;");
                DatabaseStorage.AddInParameter(_dbc, "@dt", DbType.DateTime, DateTime.UtcNow.AddDays(-14));
                DatabaseStorage.ExecuteNonQuery(_dbc);

                _dbc = DatabaseStorage.GetSqlStringCommand("delete [dbo.MODES_ChildMAkets] where maketMrid not in (select mrid from [dbo.MODES_Makets]);");
                DatabaseStorage.ExecuteNonQuery(_dbc);

                _dbc = DatabaseStorage.GetSqlStringCommand("delete [dbo.MODES_MaketObjects] where maketMrid not in (select mrid from [dbo.MODES_Makets]);");
                DatabaseStorage.ExecuteNonQuery(_dbc);

                _dbc = DatabaseStorage.GetSqlStringCommand("delete [dbo.MODES_MaketsAccept] where mridMaket not in (select mrid from [dbo.MODES_Makets]);");
                DatabaseStorage.ExecuteNonQuery(_dbc);

                _dbc = DatabaseStorage.GetSqlStringCommand("delete [dbo.MODES_MaketValues] where maketMrid not in (select mrid from [dbo.MODES_Makets]);");
                DatabaseStorage.ExecuteNonQuery(_dbc);
                
                DateTime? dt = null;
                try
                {
                    // dt is assigned before the inner try, so the later steps always receive the
                    // cutoff.
                    dt = DateTime.UtcNow.AddDays(-14);

                    _dbc = DatabaseStorage.GetSqlStringCommand("delete [dbo.MODES_VarVal] where dt < @dt;");
                    DatabaseStorage.AddInParameter(_dbc, "@dt", DbType.DateTime, dt);
                    DatabaseStorage.ExecuteNonQuery(_dbc);

                    _dbc = DatabaseStorage.GetSqlStringCommand("delete [dbo.MODES_VarValHistory] where dt < @dt;");
                    DatabaseStorage.AddInParameter(_dbc, "@dt", DbType.DateTime, dt);
                    DatabaseStorage.ExecuteNonQuery(_dbc);
                }
                catch
                {
                    // If the dated delete fails, both value tables are emptied completely instead.
                    _dbc = DatabaseStorage.GetSqlStringCommand("delete [dbo.MODES_VarVal];");
                    DatabaseStorage.ExecuteNonQuery(_dbc);

                    _dbc = DatabaseStorage.GetSqlStringCommand("delete [dbo.MODES_VarValHistory];");
                    DatabaseStorage.ExecuteNonQuery(_dbc);
                }


                // Rows with a NULL dtLive2 are kept; only those ended before the cutoff go,
                // followed by their area and task links.
                _dbc = DatabaseStorage.GetSqlStringCommand("delete [dbo.MODES_ObjectTypes_Params] where (dtLive2 is not null) AND (dtLive2 <@dt);");
                DatabaseStorage.AddInParameter(_dbc, "@dt", DbType.DateTime, dt);
                DatabaseStorage.ExecuteNonQuery(_dbc);

                _dbc = DatabaseStorage.GetSqlStringCommand("delete [dbo.MODES_ObjectTypesParams_Area] where idOTP not in (select id from [dbo.MODES_ObjectTypes_Params]);");
                DatabaseStorage.ExecuteNonQuery(_dbc);

                _dbc = DatabaseStorage.GetSqlStringCommand("delete [dbo.MODES_ObjectTypesParams_Task] where idOTP not in (select id from [dbo.MODES_ObjectTypes_Params]);");
                DatabaseStorage.ExecuteNonQuery(_dbc);

                if (dt.HasValue)
                {
                    // Deletes module rows older than the cutoff unless a row holds the newest dt
                    // for its name. A name with rows 30 and 20 days old keeps the 20-day row and
                    // loses the 30-day one.
                    _dbc = DatabaseStorage.GetSqlStringCommand(@"
                                delete from [dbo.MODES_Modules] where id in 
                                        (
                                select A.id as id from [dbo.MODES_Modules] as A 
                                    left join (select [name], max(dt) as dt from [dbo.MODES_Modules] group by [name]) as B 
                                        on A.[name]  = B.[name] AND A.[dt] = B.[dt]
                                where (A.[dt] < @dt) AND  (B.[name] is NULL))");
                    DatabaseStorage.AddInParameter(_dbc, "@dt", DbType.DateTime, dt);
                    DatabaseStorage.ExecuteNonQuery(_dbc);

                    // Same rule as for MODES_Modules, applied to MODES_ModulesLocal53500.
                    _dbc = DatabaseStorage.GetSqlStringCommand(@"
                                delete from [dbo.MODES_ModulesLocal53500] where id in 
                                        (
                                select A.id as id from [dbo.MODES_ModulesLocal53500] as A 
                                    left join (select [name], max(dt) as dt from [dbo.MODES_ModulesLocal53500] group by [name]) as B 
                                        on A.[name]  = B.[name] AND A.[dt] = B.[dt]
                                where (A.[dt] < @dt) AND  (B.[name] is NULL))");
                    DatabaseStorage.AddInParameter(_dbc, "@dt", DbType.DateTime, dt);
                    DatabaseStorage.ExecuteNonQuery(_dbc);

                    // The last three deletes drop version, plan value and gate plan rows whose
                    // time is before the cutoff.
                    _dbc = DatabaseStorage.GetSqlStringCommand("delete [dbo.MODES_Back53500Versions] where DtTarget < @dt;");
                    DatabaseStorage.AddInParameter(_dbc, "@dt", DbType.DateTime, dt);
                    DatabaseStorage.ExecuteNonQuery(_dbc);

                    _dbc = DatabaseStorage.GetSqlStringCommand(@" delete FROM [dbo.MODES_PlanValues] where [dt] < @dt");
                    DatabaseStorage.AddInParameter(_dbc, "@dt", DbType.DateTime, dt);
                    DatabaseStorage.ExecuteNonQuery(_dbc);

                    _dbc = DatabaseStorage.GetSqlStringCommand(@"
                                    delete from [dbo.MODES_GatePlanVersion] where [DtTarget] < @dt ");
                    DatabaseStorage.AddInParameter(_dbc, "@dt", DbType.DateTime, dt);
                    DatabaseStorage.ExecuteNonQuery(_dbc);

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only closes the shared connection; the Database object stays, so the instance can still
        /// be used afterwards.
        /// </summary>
        public void Dispose()
        {
            DisconnectLocalCash();
            
        }
    }
}
