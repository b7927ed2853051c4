/*
 * Checks the diagnostics page: with a saved configuration the admin sees the login name, settings,
 * group membership and database version, an operator is sent back to default.aspx, and with the
 * configuration file deleted the page reports that it does not exist.
 */
namespace FaxConsole.Tests;

public class DiagnosticsTests
{
    [Fact]
    public async Task DiagnosticsListConfigGroupChecksAndDatabaseVersion()
    {
        await ConsoleSetup.Save(v => v["txtSQLServerPort"] = "1433");
        var admin = await ConsoleSetup.SignIn(Browser.Admin());
        await admin.Get("_test.aspx");
        string text = admin.Text;
        Assert.Contains("LOGIN_NAME: CONSOLE/admin", text);
        Assert.Contains("CONFIG XML: EXISTS", text);
        Assert.Contains("SQLServerCatalogue: FaxProvisioning", text);
        Assert.Contains("admin is a member of FaxAdmins (Admin)", text);
        Assert.Contains("Session userisadmin: True", text);
        Assert.Contains("DB Version: 1.0.0", text);
        Assert.DoesNotContain("SQL CONNECTION Problem", text);

        // The redirect is followed, so Url ends on the home page, and none of the configuration
        // keys appear there.
        var op = await ConsoleSetup.SignIn(Browser.Operator());
        await op.Get("_test.aspx");
        Assert.EndsWith("default.aspx?", op.Url.ToString());
        Assert.DoesNotContain("SQLServerAdmin_Username", op.Text);
    }

    [Fact]
    public async Task DiagnosticsWithoutConfigSaySo()
    {
        // Deletes the saved configuration file, so the page must report it missing; no SignIn is
        // needed for that report.
        ConsoleSetup.Remove();
        var admin = Browser.Admin();
        await admin.Get("_test.aspx");
        Assert.Contains("CONFIG XML: DOES NOT EXIST", admin.Text);
    }
}
