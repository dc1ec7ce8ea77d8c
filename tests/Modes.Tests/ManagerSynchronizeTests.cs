using System;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.SqlCe;
using Modes.Common;
using Modes.DataAccess;
using ModesServer;
using Xunit;

[Collection("cache")]
public class ManagerSynchronizeTests : IDisposable
{
    /// <summary>
    /// These are the tables that the NSI download must fill. Each is checked for the same row count
    /// as the server's copy.
    /// </summary>
    private static readonly string[] NsiTables =
    {
        "dbo.MODES_ObjectTypes", "dbo.MODES_Params", "dbo.MODES_ValueTypes", "dbo.MODES_EnumValues", "dbo.MODES_Sources",
        "dbo.MODES_Areas", "dbo.MODES_Tasks", "dbo.MODES_Layers", "dbo.MODES_GateWayLayer", "dbo.MODES_ObjectTypesParams_Area",
        "dbo.MODES_ObjectTypesParams_Task", "dbo.MODES_ObjectTypes_Params", "dbo.MODES_Objects", "dbo.MODES_ConstVal",
        "dbo.MODES_Schedule", "dbo.MODES_PlanFactors", "dbo.MODES_Options", "dbo.MODES_MaketAbonents", "dbo.MODES_Certificates",
        "dbo.MODES_Modules", "dbo.MODES_ModulesLocal53500", "dbo.MODES_GateWay", "dbo.MODES_GateInfrMember",
        "dbo.MODES_GateWayConnect", "dbo.MODES_Version", "dbo.MODES_News", "dbo.MODES_PowerSettingPlans",
        "dbo.MODES_PowerSettingPlanMap", "dbo.MODES_PowerSettingPlanValues"
    };

    private readonly ServiceHost _host;
    private readonly DataSet _server;

    public ManagerSynchronizeTests()
    {
        TestCache.UseNewFolder();
        _host = SyncService.Start("127.0.0.1", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyncData.xml"));
        // The singleton instance's DataSet is what the service serves. Rows added to it in a test
        // are seen by the next download, and uploads land in it.
        _server = ((SyncService)_host.SingletonInstance).Data;
    }

    public void Dispose()
    {
        // Only a host that is still open is closed here, because some tests have already closed it
        // themselves.
        if (_host.State == CommunicationState.Opened)
        {
            _host.Close();
        }
    }

    private static ManagerSynchronize NewManager()
    {
        return new ManagerSynchronize("127.0.0.1", TestCache.ServerUid);
    }

    private static bool TableExists(ManagerSynchronize manager, string table)
    {
        return ((SqlCeDatabase)manager.DatabaseStorageCe).TableExists(table);
    }

    private void AssertSameRows(ManagerSynchronize manager, params string[] tables)
    {
        foreach (string table in tables)
        {
            // Only row counts are compared, so the check proves that every row arrived, not that
            // the values match.
            Assert.Equal(_server.Tables[table].Rows.Count, TestCache.Rows(manager.DatabaseStorageCe, String.Format("select * from [{0}]", table)).Count);
        }
    }

    private static CardUser[] Users()
    {
        return new[] { TestCache.User("ivanov", 1, "Guest"), TestCache.User("petrov", 2) };
    }

    [Fact]
    public void Nsi53500IsDownloadedAndAFailedDownloadRebuildsTheCacheWhenAsked()
    {
        ManagerSynchronize manager = NewManager();
        ResultOperation result = manager.GetNSI53500FromServer(true);
        Assert.True(result.Completed, result.CompletedMessage);
        AssertSameRows(manager, NsiTables);

        // A row that cannot be written fails the download; the cache is kept when not asked.
        TestCache.Execute(manager.DatabaseStorageCe, "drop table [dbo.MODES_Layers]");
        // The rebuilt table has only a primary key, so rows sent by the server cannot be written
        // into it.
        TestCache.Execute(manager.DatabaseStorageCe, "create table [dbo.MODES_Layers] ([id] int NOT NULL PRIMARY KEY)");
        // With false, a failed download leaves the cache as it was, and the objects table
        // survives. With true, after the host is closed, the failure rebuilds the cache: the
        // server tables are dropped and the user tables are kept.
        result = manager.GetNSI53500FromServer(false);
        Assert.False(result.Completed);
        Assert.Equal("Ошибка записи данных", result.CompletedMessage);
        Assert.True(TableExists(manager, "dbo.MODES_Objects"));

        _host.Close();
        result = manager.GetNSI53500FromServer(true);
        Assert.False(result.Completed);
        Assert.NotEmpty(result.CompletedMessage);
        Assert.False(TableExists(manager, "dbo.MODES_Objects"));
        Assert.True(TableExists(manager, "dbo.Users"));
    }

    [Fact]
    public void ZvkTablesAreDownloadedWithOneRetryAndUploadedToTheServer()
    {
        ManagerSynchronize manager = NewManager();
        // The first download fails on a damaged table; the retry runs on a rebuilt cache.
        TestCache.Execute(manager.DatabaseStorageCe, "create table [dbo.MODES_zvkCategory] ([id] int NOT NULL PRIMARY KEY)");
        ResultOperation result = manager.GetNSIzvkFromServer();
        Assert.True(result.Completed, result.CompletedMessage);
        AssertSameRows(manager, "dbo.MODES_Options", "dbo.MODES_zvkCategory", "dbo.MODES_zvkDeviceType", "dbo.MODES_zvkRepairType",
            "dbo.MODES_zvkUserState", "dbo.MODES_zvkWorkState", "dbo.MODES_zvkParamsMap");

        // The endpoint is stored lower case. The upload carries it to the server's options table
        // as "client-host".
        manager.SetConnectionEndPoin("Client-Host");
        TestCache.Execute(manager.DatabaseStorageCe, "insert into [dbo.MODES_zvkParamsMap] ([id], [idParam], [name]) values (2, 5, 'Q')");
        TestCache.Execute(manager.DatabaseStorageCe, "update [dbo.MODES_zvkParamsMap] set [name] = 'P1' where [id] = 1");
        // The upload sends both the inserted row 2 and the changed name of row 1, so the server
        // ends with "1 P1" and "2 Q".
        result = manager.UploadNSIzvkToServer();
        Assert.True(result.Completed, result.CompletedMessage);
        Assert.Equal("client-host", _server.Tables["dbo.MODES_Options"].Rows.Find("EndPoinServerNames_0")["value"]);
        Assert.Equal(new[] { "1 P1", "2 Q" }, _server.Tables["dbo.MODES_zvkParamsMap"].Rows.Cast<DataRow>().Select(r => r["id"] + " " + r["name"]).OrderBy(s => s));

        // A cache that can be neither read nor rebuilt gives a failed result.
        string path = new ManagerLocalCash().DatabasePath;
        File.Delete(path);
        // A directory in place of the cache file means the cache can be neither opened nor created
        // again, so even the retry fails.
        Directory.CreateDirectory(path);
        Assert.False(manager.GetNSIzvkFromServer().Completed);
    }

    [Fact]
    public void DataMaketsAndGatewayPlansAreDownloadedAndFailedDataTablesDropped()
    {
        DataTable varVal = _server.Tables["dbo.MODES_VarVal"];
        // Row 100 falls 50 days ahead and row 101 falls 70 days ahead. The download takes 100 but
        // not 101, and it also skips row 3 from the data file, so only part of VarVal is copied.
        varVal.Rows.Add(100, 1, 1, DateTime.UtcNow.AddDays(50), 1.0);
        varVal.Rows.Add(101, 1, 1, DateTime.UtcNow.AddDays(70), 1.0);
        ManagerSynchronize manager = NewManager();

        ResultOperation result = manager.GetData53500FromServer(true);
        Assert.True(result.Completed, result.CompletedMessage);
        object[] ids = TestCache.Rows(manager.DatabaseStorageCe, "select [id] from [dbo.MODES_VarVal]").Select(r => r[0]).ToArray();
        Assert.Contains(100L, ids);
        Assert.DoesNotContain(101L, ids);
        Assert.DoesNotContain(3L, ids);

        result = manager.GetMakets53500FromServer(true);
        Assert.True(result.Completed, result.CompletedMessage);
        AssertSameRows(manager, "dbo.MODES_Makets", "dbo.MODES_MaketValues", "dbo.MODES_MaketsAccept", "dbo.MODES_ChildMakets", "dbo.MODES_MaketObjects");

        result = manager.GetGatePGDataFromServer(true);
        Assert.True(result.Completed, result.CompletedMessage);
        AssertSameRows(manager, "dbo.MODES_GatePlanVersion", "dbo.MODES_PlanValues", "dbo.MODES_Back53500Versions");
        // The index on the plan values must cover objName, objType and dt in that order.
        Assert.Equal(new[] { "objName", "objType", "dt" },
            TestCache.Rows(manager.DatabaseStorageCe, "select [COLUMN_NAME] from INFORMATION_SCHEMA.INDEXES where [INDEX_NAME] = 'PG_Index'").Select(r => r[0]));

        _host.Close();
        // A failed data download drops only the data tables, VarVal and VarValHistory. The maket
        // tables from the earlier download stay.
        Assert.False(manager.GetData53500FromServer(true).Completed);
        Assert.False(TableExists(manager, "dbo.MODES_VarVal"));
        Assert.False(TableExists(manager, "dbo.MODES_VarValHistory"));
        Assert.True(TableExists(manager, "dbo.MODES_Makets"));
    }

    [Fact]
    public void PreparingTheCacheWritesTheUsersAndEndpointAndDropsATableUnlikeTheServers()
    {
        ManagerSynchronize manager = NewManager();
        Assert.True(manager.GetNSI53500FromServer(true).Completed);
        Assert.True(manager.GetData53500FromServer(true).Completed);
        Assert.True(manager.GetMakets53500FromServer(true).Completed);
        Assert.True(manager.GetGatePGDataFromServer(true).Completed);
        Database db = manager.DatabaseStorageCe;
        TestCache.Execute(db, "drop table [dbo.MODES_Layers]");
        // The extra column makes this table differ from the server's, and preparing the cache
        // drops it. The table count then falls by exactly one, and the next NSI download creates
        // it again with the server's rows.
        TestCache.Execute(db, "create table [dbo.MODES_Layers] ([id] int NOT NULL PRIMARY KEY, [name] ntext, [extra] int)");
        int tables = TestCache.Rows(db, "select * from INFORMATION_SCHEMA.TABLES").Count;

        ResultOperation result = manager.PrepareLocalCASH(Users(), "ivanov");
        Assert.True(result.Completed, result.CompletedMessage);
        Assert.False(TableExists(manager, "dbo.MODES_Layers"));
        Assert.Equal(tables - 1, TestCache.Rows(db, "select * from INFORMATION_SCHEMA.TABLES").Count);
        Assert.Equal(new[] { "ivanov", "petrov" }, manager.GetUsers().Keys.OrderBy(k => k));
        // Preparing the cache also records the server address as an endpoint, so the lookup
        // returns null.
        Assert.Null(manager.IsServerInDBCe("127.0.0.1"));

        Assert.True(manager.GetNSI53500FromServer(true).Completed);
        AssertSameRows(manager, "dbo.MODES_Layers");
    }

    [Fact]
    public void TheCacheIsReloadedEmptyAndResetWhenItIsBad()
    {
        ManagerSynchronize manager = NewManager();
        Assert.True(manager.CheckDBLive());
        manager.PrepareLocalCASH(Users(), "ivanov");
        // A cache with users but no server tables fails the check and is reset, which removes its
        // users.
        Assert.False(manager.CheckDBOrReset());
        Assert.Empty(manager.GetUsers());

        manager.PrepareLocalCASH(Users(), "ivanov");
        Assert.True(manager.GetNSI53500FromServer(true).Completed);
        // Reloading empties the cache down to its user tables and clears the users.
        Assert.True(manager.ReloadLocalCash());
        Assert.Empty(manager.GetUsers());
        Assert.False(TableExists(manager, "dbo.MODES_Objects"));
        Assert.True(TableExists(manager, "dbo.Users"));

        // The rebuilt cache is still synchronised for the current user.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        Assert.True(manager.GetMakets53500FromServer(true).Completed);
        Console.SetOut(console);
        // The SQL written to the console shows that the later download still passes the login
        // given to PrepareLocalCASH.
        Assert.Contains("@UserLogin=ivanov", log.ToString());
        manager.Disconnect();
    }
}
