/*
 * These tests run ManagerLocalCash against a SQL CE cache file that is new for each test, because
 * the constructor points the application data folder at an empty directory. Open builds a manager
 * and initialises its cache. CreateOptions adds the options table, with the server database id and
 * a current-station list of 12 and 34. The tests then check how the cache is rebuilt, validated,
 * restored, shrunk and read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.SqlCe;
using Modes;
using Modes.Common;
using Modes.DataAccess;
using Xunit;

[Collection("cache")]
public class ManagerLocalCashTests
{
    public ManagerLocalCashTests()
    {
        TestCache.UseNewFolder();
    }

    private static ManagerLocalCash Open(Guid sqlUid)
    {
        ManagerLocalCash cash = new ManagerLocalCash(sqlUid);
        // Every test opens through this helper, so the initialisation runs before any query
        // against DatabaseStorage.
        cash.InitializeLocalCash(true);
        return cash;
    }

    private static void CreateOptions(ManagerLocalCash cash, Guid dbId)
    {
        TestCache.CreateTable(cash.DatabaseStorage, "dbo.MODES_Options");
        // The id is stored upper case. Later tests reopen the cache with ServerUid and expect a
        // match, so the comparison against the constructor's Guid is not case-sensitive.
        TestCache.Execute(cash.DatabaseStorage, "insert into [dbo.MODES_Options] ([name], [value]) values ('dbID', @p0)", dbId.ToString().ToUpper());
        // Station codes are wrapped in semicolons. Only stations 12 and 34 count as current, which
        // filters exclude roles and NSI versions in the tests below.
        TestCache.Execute(cash.DatabaseStorage, "insert into [dbo.MODES_Options] ([name], [value]) values ('CurentStation', ';12;34;')");
    }

    [Fact]
    public void NewCacheHasTheUserTablesAndIsRebuiltForAnotherServerDatabase()
    {
        ManagerLocalCash cash = Open(TestCache.ServerUid);
        SqlCeDatabase db = (SqlCeDatabase)cash.DatabaseStorage;
        foreach (string table in new[] { "dbo.Users", "dbo.User_Roles", "dbo.User_Map", "dbo.User_ExcludeRole", "dbo.User_Info" })
        {
            Assert.True(db.TableExists(table), table);
        }
        DateTime expected = DateTime.UtcNow.AddDays(30);
        // A new cache reports an expiry 30 days ahead. The window of one minute either side
        // absorbs the time spent creating it.
        Assert.InRange(cash.DBDeathTime(), expected.AddMinutes(-1), expected.AddMinutes(1));
        cash.UpdateUsersInfo(new[] { TestCache.User("ivanov", 1) });
        cash.Dispose();

        // Without a dbID the file is kept whatever the server database.
        cash = Open(Guid.NewGuid());
        Assert.Equal(new[] { "ivanov" }, cash.GetUsers().Keys);
        CreateOptions(cash, TestCache.ServerUid);
        cash.Dispose();

        cash = Open(TestCache.ServerUid);
        Assert.Equal(new[] { "ivanov" }, cash.GetUsers().Keys);
        cash.Dispose();

        // Once a dbID exists, a different server uid makes the cache rebuild. The user is gone and
        // the options table is dropped, but the user tables are created again.
        cash = Open(Guid.NewGuid());
        Assert.Empty(cash.GetUsers());
        Assert.False(((SqlCeDatabase)cash.DatabaseStorage).TableExists("dbo.MODES_Options"));
        Assert.True(((SqlCeDatabase)cash.DatabaseStorage).TableExists("dbo.Users"));
    }

    [Fact]
    public void CheckDbNeedsEveryTableAndAUserAndTheReserveCopyRestoresABadCache()
    {
        ManagerLocalCash cash = Open(TestCache.ServerUid);
        // With no server tables the check fails. Assert.Throws matches the exact type, so the
        // reserve copy must fail with a plain Exception, not a subclass.
        Assert.False(cash.CheckDB());
        Assert.Throws<Exception>(() => cash.CreateReserveCopy());

        foreach (string table in TestCache.ServerTables.Keys)
        {
            TestCache.CreateTable(cash.DatabaseStorage, table);
        }
        // Every server table is present but no user is, which is still not enough: the check also
        // needs at least one user row.
        Assert.False(cash.CheckDB());
        cash.UpdateUsersInfo(new[] { TestCache.User("ivanov", 1) });
        Assert.True(cash.CheckDB());
        cash.CreateReserveCopy();

        TestCache.Execute(cash.DatabaseStorage, "drop table [dbo.MODES_Version]");
        Assert.False(cash.CheckDB());
        // The reserve copy taken while the cache was valid brings back the dropped version table,
        // so the check passes again.
        cash.TryCheckWithRevers();
        Assert.True(cash.CheckDB());
    }

    [Fact]
    public void EndpointsAreStoredLowerCaseAndTellWhetherTheCacheServesAServer()
    {
        // Without InitializeLocalCash the manager reports that the cache is missing. After
        // initialisation, but without the options table, it gives a different message.
        Assert.Equal("Кэш не найден", new ManagerLocalCash(TestCache.ServerUid).IsServerInDBCe("server1"));

        ManagerLocalCash cash = Open(TestCache.ServerUid);
        Assert.Equal("Кэш не инициализирован", cash.IsServerInDBCe("server1"));
        CreateOptions(cash, TestCache.ServerUid);

        // Both spellings lower-case to the same name. The array call then writes numbered
        // EndPoinServerNames_ keys in list order, and leaves three entries, not four or five.
        cash.SetConnectionEndPoin("Server1");
        cash.SetConnectionEndPoin("SERVER1");
        cash.SetConnectionEndPoin(new[] { "server1", "Server2", "SERVER3" });

        var rows = TestCache.Rows(cash.DatabaseStorage, "select [name], [value] from [dbo.MODES_Options] where [name] like 'EndPoin%' order by [name]");
        Assert.Equal(new[] { "EndPoinServerNames_0=server1", "EndPoinServerNames_1=server2", "EndPoinServerNames_2=server3" }, rows.Select(r => r[0] + "=" + r[1]));
        Assert.Equal(new[] { "server1", "server2", "server3" }, cash.GetConnectionEndPoins());
        // The lookup lower-cases its argument, so "Server2" finds "server2" and yields null, which
        // means the cache serves this server. A name not in the list gets the other-server
        // message.
        Assert.Null(cash.IsServerInDBCe("Server2"));
        Assert.Equal("Кэш инициализирован другим сервером.", cash.IsServerInDBCe("server4"));
    }

    [Fact]
    public void UserCardsAreReplacedOrUpdatedAndReadBackForTheCurrentStations()
    {
        ManagerLocalCash cash = Open(TestCache.ServerUid);
        CreateOptions(cash, TestCache.ServerUid);
        // Passing true replaces the whole user set: after the second call only ivanov remains, and
        // petrov and sidorov are gone.
        cash.UpdateUsersInfo(new[] { TestCache.User("petrov", 2), TestCache.User("sidorov", 3) }, true);
        cash.UpdateUsersInfo(new[] { TestCache.User("ivanov", 1, "Guest") }, true);
        Assert.Equal(new[] { "ivanov" }, cash.GetUsers().Keys);

        CardUser petrov = TestCache.User("petrov", 2);
        petrov.AddControlledStation(12);
        petrov.AddControlledStation(56);
        petrov.AddExcludeRole(12, "guest");
        petrov.AddExcludeRole(56, "guest");
        CardUser ivanov = TestCache.User("ivanov", 1);
        ivanov.Name = "Иванов И.И.";
        // Passing false merges. Petrov is added and ivanov's name is updated. The role "Guest"
        // given earlier reads back lower case as "guest", although neither card passed here lists
        // a role.
        ResultOperation result = cash.UpdateUsersInfo(new[] { petrov, ivanov }, false);
        Assert.True(result.Completed, result.CompletedMessage);
        // GetUsers maps login to the uid that TestCache.User builds as login plus "-uid".
        Assert.Equal(new Dictionary<string, string> { { "ivanov", "ivanov-uid" }, { "petrov", "petrov-uid" } }, cash.GetUsers());

        ModesUserInfo info = cash.GetUserInfo("petrov");
        Assert.Equal(new[] { "guest" }, info.CardUser.Roles);
        // All controlled stations come back. Exclude roles are kept only for current stations, so
        // station 56, which is not in ";12;34;", loses its entry.
        Assert.Equal(new[] { 12, 56 }, info.CardUser.ControlledStations);
        Assert.Equal(new[] { 12 }, info.CardUser.ExcludeRoles.Keys);
        Assert.Equal("Name petrov", info.CardUser.Name);
        Assert.Equal("Description petrov", info.CardUser.Description);
        Assert.Equal(TestCache.ServerUid, info.SqlDataBaseUID);
        Assert.Equal(new[] { "guest" }, cash.GetUserInfo("ivanov").CardUser.Roles);
        Assert.Equal("Иванов И.И.", cash.GetUserInfo("ivanov").CardUser.Name);
        Assert.Null(cash.GetUserInfo("nobody"));
    }

    [Fact]
    public void AUserWithAnUnknownRoleFailsTheUpdateWithItsScript()
    {
        ManagerLocalCash cash = Open(TestCache.ServerUid);
        // A role that the cache does not know makes the whole update fail, and the failure message
        // names the role.
        ResultOperation result = cash.UpdateUsersInfo(new[] { TestCache.User("ivanov", 1, "admin") });
        Assert.False(result.Completed);
        Assert.Contains("admin", result.CompletedMessage);
    }

    [Fact]
    public void TheFirstOfflineStartTimeIsKeptUntilItIsRemoved()
    {
        ManagerLocalCash cash = Open(TestCache.ServerUid);
        CreateOptions(cash, TestCache.ServerUid);
        Assert.Null(cash.GetStartOffline());
        DateTime start = new DateTime(2026, 12, 1, 8, 30, 0);
        cash.SetStartOfflineTime(start);
        // A second start time while one is stored is ignored, so the earlier 8:30 value stays.
        // Passing null clears it.
        cash.SetStartOfflineTime(start.AddHours(1));
        Assert.Equal(start, cash.GetStartOffline());
        cash.SetStartOfflineTime(null);
        Assert.Null(cash.GetStartOffline());
    }

    [Fact]
    public void ReferenceDataIsReadFromTheCachedTables()
    {
        ManagerLocalCash cash = Open(TestCache.ServerUid);
        Database db = cash.DatabaseStorage;
        CreateOptions(cash, TestCache.ServerUid);
        foreach (string table in new[] { "dbo.MODES_Areas", "dbo.MODES_Objects", "dbo.MODES_Version" })
        {
            TestCache.CreateTable(db, table);
        }
        TestCache.Execute(db, "insert into [dbo.MODES_Areas] ([id], [name], [description], [transit]) values (1, 'Зона 1', 'Первая', 't1'), (2, 'Зона 2', 'Вторая', 't2')");
        TestCache.Execute(db, "insert into [dbo.MODES_Objects] ([id], [inner], [name], [IdArea]) values (1, 12, 'ГЭС-12', 1), (2, 34, 'ТЭС-34', 1), (3, 56, 'ТЭС-56', null)");
        // The @p0 and @p1 parameters are the two dates. module.calc gets both, so the test can
        // check that the newer one wins.
        TestCache.Execute(db, "insert into [dbo.MODES_Version] ([name], [version]) values ('module.calc', @p0), ('module.calc', @p1), ('ГЭС-12', @p0), ('ТЭС-34', @p0), ('ТЭС-56', @p0)",
            new DateTime(2026, 11, 1), new DateTime(2026, 12, 1));
        CardUser user = TestCache.User("ivanov", 1);
        user.AddControlledStation(12);
        user.AddControlledStation(56);
        cash.UpdateUsersInfo(new[] { user });

        // Modules give their newest version. Stations are listed only if the user controls them
        // and they are current: 12 qualifies, 34 is not controlled, and 56 is not current.
        Assert.Equal(new Dictionary<string, DateTime> { { "module.calc", new DateTime(2026, 12, 1) }, { "ГЭС-12", new DateTime(2026, 11, 1) } }, cash.GetVersionNSI("ivanov"));
        // Only area 1 holds objects, so area 2 is not listed here. GetSyncZoneConfig still maps
        // both areas' ids to their transit values.
        Assert.Equal(new[] { "1 Зона 1 Первая" }, cash.GetModesAreas().Select(a => a.Id + " " + a.Name + " " + a.Description));
        Assert.Equal(new Dictionary<SyncZone, string> { { (SyncZone)1, "t1" }, { (SyncZone)2, "t2" } }, cash.GetSyncZoneConfig());
        Assert.Equal(TestCache.ServerUid.ToString(), cash.GetSqlUid());
    }

    [Fact]
    public void ShrinkRemovesOldRowsAndTheirOrphansAndFixIdentityBugSetsTheNextIds()
    {
        ManagerLocalCash cash = Open(TestCache.ServerUid);
        Database db = cash.DatabaseStorage;
        foreach (string table in TestCache.ServerTables.Keys)
        {
            TestCache.CreateTable(db, table);
        }
        DateTime old = DateTime.UtcNow.AddDays(-20), recent = DateTime.UtcNow.AddDays(-1);
        Guid oldMaket = Guid.NewGuid(), recentMaket = Guid.NewGuid();
        // dtLive2 dates the objects: object 1 is 20 days old, object 2 is one day old, and object
        // 3 has none.
        TestCache.Execute(db, "insert into [dbo.MODES_Objects] ([id], [dtLive2]) values (1, @p0), (2, @p1), (3, null)", old, recent);
        TestCache.Execute(db, "insert into [dbo.MODES_ConstVal] ([id], [idObject]) values (1, 1), (2, 2), (3, 3)");
        TestCache.Execute(db, "insert into [dbo.MODES_Makets] ([mrid], [dtTarget]) values (@p0, @p1), (@p2, @p3)", oldMaket, old, recentMaket, recent);
        TestCache.Execute(db, "insert into [dbo.MODES_MaketValues] ([id], [maketMrid]) values (7, @p0), (57, @p1)", oldMaket, recentMaket);
        TestCache.Execute(db, "insert into [dbo.MODES_VarVal] ([dt]) values (@p0), (@p1)", old, recent);
        TestCache.Execute(db, "insert into [dbo.MODES_Modules] ([id], [name], [dt]) values (1, 'module.calc', @p0), (2, 'module.calc', @p1), (3, 'module.check', @p0)", old.AddDays(-1), old);

        // Shrink removes the 20-day-old rows and the rows tied to them. ConstVal loses object 1's
        // row, while object 3 with a null date stays. The old maket goes with its value 7, and the
        // old VarVal row is removed. Of the modules, the older module.calc (id 1) goes, but
        // module.check (id 3) is kept although it is old, because it is the only row with its
        // name.
        cash.Shrink();
        Assert.Equal(new object[] { 2, 3 }, TestCache.Rows(db, "select [idObject] from [dbo.MODES_ConstVal] order by 1").Select(r => r[0]));
        Assert.Equal(new object[] { recentMaket }, TestCache.Rows(db, "select [mrid] from [dbo.MODES_Makets]").Select(r => r[0]));
        Assert.Equal(new object[] { 57L }, TestCache.Rows(db, "select [id] from [dbo.MODES_MaketValues]").Select(r => r[0]));
        Assert.Single(TestCache.Rows(db, "select [id] from [dbo.MODES_VarVal]"));
        Assert.Equal(new object[] { 2, 3 }, TestCache.Rows(db, "select [id] from [dbo.MODES_Modules] order by 1").Select(r => r[0]));

        // After the fix, an insert without an id continues from the highest existing value, 57, to
        // 58, and the MMV_Index index exists on the maket values table.
        cash.FixIdentityBug();
        TestCache.Execute(db, "insert into [dbo.MODES_MaketValues] ([maketMrid]) values (@p0)", recentMaket);
        Assert.Equal(new object[] { 57L, 58L }, TestCache.Rows(db, "select [id] from [dbo.MODES_MaketValues] order by 1").Select(r => r[0]));
        Assert.Single(TestCache.Rows(db, "select * from INFORMATION_SCHEMA.INDEXES where [TABLE_NAME] = 'dbo.MODES_MaketValues' and [INDEX_NAME] = 'MMV_Index'"));
    }
}
