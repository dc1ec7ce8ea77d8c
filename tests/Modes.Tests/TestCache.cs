/*
 * Helpers shared by the cache tests. They create tables with the server's names but only the
 * columns the tests touch, run SQL with positional parameters, read result rows as object arrays,
 * and build user cards with predictable uids, names and descriptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Modes.Common;
using Xunit;

// The cache lives under the application data folder, which every test points at a folder of its
// own through XDG_CONFIG_HOME; the variable belongs to the process, so these tests run one at a time.
[CollectionDefinition("cache", DisableParallelization = true)]
public class CacheCollection
{
}

static class TestCache
{
    /// <summary>
    /// This id is fixed so that a cache written with it and reopened with it counts as the same
    /// server database. Tests pass Guid.NewGuid() when they need a different one.
    /// </summary>
    public static readonly Guid ServerUid = new Guid("3f2b8c1e-5d47-4a9e-b6c2-8e1f0a7d9c34");

    /// <summary>
    /// Tables built with this column give an id to rows inserted without one, which the identity
    /// test relies on after FixIdentityBug.
    /// </summary>
    private const string Identity = "[id] int IDENTITY(1,1) PRIMARY KEY";

    /// <summary>
    /// The tables that the server sends, with the columns that the project's SQL reads.
    /// </summary>
    public static readonly Dictionary<string, string> ServerTables = new Dictionary<string, string>
    {
        { "dbo.MODES_Areas", "[id] int, [name] nvarchar(256), [description] nvarchar(256), [transit] nvarchar(256)" },
        { "dbo.MODES_Objects", "[id] int, [inner] int, [name] nvarchar(256), [IdArea] int, [dtLive2] datetime" },
        { "dbo.MODES_ConstVal", "[id] int, [idObject] int" },
        { "dbo.MODES_Options", "[name] nvarchar(256), [value] nvarchar(256)" },
        { "dbo.MODES_Version", "[name] nvarchar(256), [version] datetime" },
        { "dbo.MODES_Makets", "[mrid] uniqueidentifier, [dtTarget] datetime" },
        { "dbo.MODES_MaketValues", Identity + ", [maketMrid] uniqueidentifier" },
        { "dbo.MODES_MaketsAccept", Identity + ", [mridMaket] uniqueidentifier" },
        { "dbo.MODES_MaketObjects", Identity + ", [maketMrid] uniqueidentifier" },
        { "dbo.MODES_ChildMakets", Identity + ", [maketMrid] uniqueidentifier" },
        { "dbo.MODES_VarVal", Identity + ", [dt] datetime" },
        { "dbo.MODES_VarValHistory", Identity + ", [dt] datetime" },
        { "dbo.MODES_ObjectTypes_Params", "[id] int, [dtLive2] datetime" },
        { "dbo.MODES_ObjectTypesParams_Area", "[id] int, [idOTP] int" },
        { "dbo.MODES_ObjectTypesParams_Task", "[id] int, [idOTP] int" },
        { "dbo.MODES_Modules", "[id] int, [name] nvarchar(256), [dt] datetime" },
        { "dbo.MODES_ModulesLocal53500", "[id] int, [name] nvarchar(256), [dt] datetime" },
        { "dbo.MODES_Back53500Versions", Identity + ", [DtTarget] datetime" },
        { "dbo.MODES_GatePlanVersion", Identity + ", [DtTarget] datetime" },
        { "dbo.MODES_PlanValues", Identity + ", [dt] datetime" },
        { "dbo.MODES_News", Identity },
        { "dbo.MODES_Certificates", "[id] int" },
        { "dbo.MODES_EnumValues", "[id] int" },
        { "dbo.MODES_GateInfrMember", "[id] int" },
        { "dbo.MODES_GateWay", "[id] int" },
        { "dbo.MODES_GateWayConnect", "[id] int" },
        { "dbo.MODES_GateWayLayer", "[id] int" },
        { "dbo.MODES_Layers", "[id] int" },
        { "dbo.MODES_MaketAbonents", "[id] int" },
        { "dbo.MODES_ObjectTypes", "[id] int" },
        { "dbo.MODES_Params", "[id] int" },
        { "dbo.MODES_PlanFactors", "[id] int" },
        { "dbo.MODES_PowerSettingPlanMap", "[id] int" },
        { "dbo.MODES_PowerSettingPlans", "[id] int" },
        { "dbo.MODES_PowerSettingPlanValues", "[id] int" },
        { "dbo.MODES_Schedule", "[id] int" },
        { "dbo.MODES_Sources", "[id] int" },
        { "dbo.MODES_Tasks", "[id] int" },
        { "dbo.MODES_ValueTypes", "[id] int" },
    };

    /// <summary>
    /// Points the application data folder, and so the cache, at a new empty folder.
    /// </summary>
    public static void UseNewFolder()
    {
        // Each call picks a new folder name and does not create the folder. The setting lasts for
        // the whole process, until the next call.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "modes-tests", Guid.NewGuid().ToString("N")));
    }

    public static void CreateTable(Database db, string name)
    {
        // Only names listed in ServerTables can be created; any other name throws
        // KeyNotFoundException from the dictionary lookup.
        Execute(db, String.Format("create table [{0}] ({1})", name, ServerTables[name]));
    }

    /// <summary>
    /// Runs the statement with the values as parameters @p0, @p1, ...
    /// </summary>
    public static void Execute(Database db, string sql, params object[] values)
    {
        db.ExecuteNonQuery(Command(db, sql, values));
    }

    public static List<object[]> Rows(Database db, string sql, params object[] values)
    {
        // Only the first result table is read. Each row becomes its ItemArray, so tests compare
        // values by column position, and callers can use Count as the row count.
        return db.ExecuteDataSet(Command(db, sql, values)).Tables[0].Rows.Cast<DataRow>().Select(r => r.ItemArray).ToList();
    }

    public static CardUser User(string login, int id, params string[] roles)
    {
        // The tests depend on this pattern: the uid is login plus "-uid", the name is "Name " plus
        // login, and the description is "Description " plus login.
        return new CardUser(login, id, login + "-uid", "Name " + login, "Description " + login, "", "", roles, false);
    }

    private static DbCommand Command(Database db, string sql, object[] values)
    {
        DbCommand command = db.GetSqlStringCommand(sql);
        for (int i = 0; i < values.Length; i++)
        {
            // Parameters are named @p0, @p1 and so on by position. DateTime values get an explicit
            // DbType.DateTime and every other value gets DbType.Object.
            db.AddInParameter(command, "@p" + i, values[i] is DateTime ? DbType.DateTime : DbType.Object, values[i]);
        }
        return command;
    }
}
