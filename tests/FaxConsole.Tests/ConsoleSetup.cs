using Microsoft.Data.Sqlite;

namespace FaxConsole.Tests;

/// <summary>The console's saved configuration: removed, or saved through the setup form.</summary>
public static class ConsoleSetup
{
    public static readonly string WebRoot = FindWebRoot();

    public static string ConfigFile => Path.Combine(WebRoot, "pririLio_webconfig.xml");

    public static Dictionary<string, string> Values() => new()
    {
        ["ddlSQLConnectionMode"] = "SQL",
        ["txtSQLServerHostName"] = "127.0.0.1",
        ["txtSQLServerPort"] = "",
        ["txtSQLServerCatalogue"] = "FaxProvisioning",
        ["txtSQLServerCatalogueArchive"] = "FaxArchive",
        ["txtSQLServerAdmin_Username"] = "fax_admin",
        ["txtSQLServerAdmin_Password"] = "AdminPass1",
        ["txtSQLServerUser_Username"] = "fax_operator",
        ["txtSQLServerUser_Password"] = "OperatorPass1",
        ["txtGroupAdmin"] = "FaxAdmins",
        ["txtGroupOps"] = "FaxOperators",
        ["ddlOpsDDI"] = "True",
        ["ddlOpsLOGS"] = "True",
    };

    public static void Remove() => File.Delete(ConfigFile);

    /// <summary>Saves the setup form as the admin, with the stand-ins' values and these changes.</summary>
    public static async Task<Browser> Save(Action<Dictionary<string, string>> change = null)
    {
        var values = Values();
        change?.Invoke(values);
        var admin = Browser.Admin();
        await admin.Get("default.aspx?config=true");
        if (admin.ById("txtSQLServerAdmin_Password") == null)
        {
            // A saved Windows mode hides the SQL logins until the mode is set back to SQL.
            await admin.Post(new Dictionary<string, string> { ["ddlSQLConnectionMode"] = "SQL" }, target: "ddlSQLConnectionMode");
        }
        await admin.Post(values, button: "btnSaveConfig");
        Assert.Contains("Configuration Saved.", admin.Text);
        return admin;
    }

    /// <summary>Runs SQL straight on the SQL stand-in's database file; @p0, @p1 ... take the values.</summary>
    public static void Sql(string database, string sql, params object[] values) => Run(database, sql, values, c => c.ExecuteNonQuery());

    public static long Count(string database, string sql, params object[] values) => Run(database, sql, values, c => (long)c.ExecuteScalar());

    private static T Run<T>(string database, string sql, object[] values, Func<SqliteCommand, T> run)
    {
        using var connection = SqlServerStandIn.TSql.Open(Path.Combine(WebRoot, "..", "..", ".run", "sqldata", database + ".db"));
        using var command = connection.CreateCommand();
        command.CommandText = sql;
        for (int i = 0; i < values.Length; i++)
        {
            command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
        }
        return run(command);
    }

    /// <summary>A browser signed in through the home page, as every console page expects.</summary>
    public static async Task<Browser> SignIn(Browser browser)
    {
        await browser.Get("default.aspx");
        return browser;
    }

    private static string FindWebRoot()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "src", "garbeLio")))
        {
            dir = dir.Parent;
        }
        return Path.Combine(dir.FullName, "src", "garbeLio");
    }
}
