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
        await admin.Post(values, button: "btnSaveConfig");
        Assert.Contains("Configuration Saved.", admin.Text);
        return admin;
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
