/*
 * Drives the fax console's home page over HTTP and checks first-run setup, sign-in, role-based
 * menus, and how the page reacts to SQL settings. Each test first writes or removes the shared
 * configuration file through ConsoleSetup. It then signs in as a chosen user through Browser,
 * fetches or posts default.aspx, and checks the returned HTML or the saved XML. Tests depend on
 * that file's state, so each one sets it up before any request.
 */
using System.Net;
using System.Text;
using System.Xml;

namespace FaxConsole.Tests;

public class HomeTests
{
    [Fact]
    public async Task FirstRunOffersSetupAndSavesConfigWithEncryptedPasswords()
    {
        // Removing the file puts the site in its first-run state, where only the setup link is
        // offered.
        ConsoleSetup.Remove();
        var admin = Browser.Admin();
        await admin.Get("default.aspx");
        Assert.Contains("You have not setup your configuration yet", admin.Text);
        Assert.NotNull(admin.Document.QuerySelector("a[href='default.aspx?config=true']"));
        // The setup form stays hidden until the page is requested with config=true.
        Assert.Null(admin.ById("txtSQLServerHostName"));

        await admin.Get("default.aspx?config=true");
        Assert.NotNull(admin.ById("txtSQLServerHostName"));
        var values = ConsoleSetup.Values();
        // The ampersand and query string check that special URL characters survive the save and
        // come back unchanged in the field's value.
        values["txtCloudResourcesURL"] = "https://cloud.example.com/fax?a=1&b=2";
        await admin.Post(values, button: "btnSaveConfig");
        Assert.Contains("Configuration Saved.", admin.Text);

        var config = new XmlDocument();
        config.Load(ConsoleSetup.ConfigFile);
        Assert.Equal("fax_admin", config.SelectSingleNode("config/SQLServerAdmin_Username").InnerText);
        foreach (string node in new[] { "SQLServerAdmin_Password", "SQLServerUser_Password" })
        {
            string saved = config.SelectSingleNode("config/" + node).InnerText;
            Assert.DoesNotContain("Pass1", saved);
            // The stored value must be Base64 that decodes to more than 16 bytes, so a plain or
            // bare-encoded "Pass1" (5 bytes) fails.
            Assert.True(Convert.FromBase64String(saved).Length > 16);
        }

        // The saved passwords are not sent back to the browser; a save with their boxes left empty keeps them.
        await admin.Get("default.aspx?config=true");
        Assert.Equal("https://cloud.example.com/fax?a=1&b=2", admin.ById("txtCloudResourcesURL").GetAttribute("value"));
        // The view state is decoded too, so a password hidden in the postback state would also
        // fail the check below.
        string viewState = Encoding.UTF8.GetString(Convert.FromBase64String(admin.ById("__VIEWSTATE").GetAttribute("value")));
        Assert.DoesNotContain("Pass1", admin.Document.DocumentElement.OuterHtml + viewState);
        await admin.Post(button: "btnSaveConfig");
        // A fresh session reading DB Version 1.0.0 shows the database still connects, so the empty
        // password boxes did not wipe the saved passwords.
        var next = Browser.Admin();
        await next.Get("default.aspx");
        Assert.Contains("DB Version: 1.0.0", next.Document.QuerySelector(".footer").TextContent);
    }

    [Fact]
    public async Task ConsoleAsksForCredentials()
    {
        // With no credentials the request carries no Authorization header, and the server must
        // answer with a Basic challenge.
        var anonymous = new Browser(null, null);
        await anonymous.Get("default.aspx");
        Assert.Equal(HttpStatusCode.Unauthorized, anonymous.Status);
        Assert.Equal("Basic", anonymous.Response.Headers.WwwAuthenticate.Single().Scheme);

        // A verbatim string keeps the backslash in the domain-qualified user name.
        var wrong = new Browser(@"CONSOLE\admin", "not-the-password");
        await wrong.Get("default.aspx");
        Assert.Equal(HttpStatusCode.Unauthorized, wrong.Status);
    }

    [Fact]
    public async Task AdminReturnVisitShowsFooterVersionAndAdminMenu()
    {
        await ConsoleSetup.Save(v => v["txtSQLServerPort"] = "1433");
        var admin = Browser.Admin();
        await admin.Get("default.aspx");
        string footer = admin.Document.QuerySelector(".footer").TextContent;
        // The footer shows the login with a forward slash, although the credentials use a
        // backslash.
        Assert.Contains("Logged in as: CONSOLE/admin", footer);
        Assert.Contains("DB Version: 1.0.0", footer);
        Assert.Contains("Console Version: 1.0.0.0", footer);
        Assert.Contains("(Admin)", footer);
        Assert.Contains("Network Flow: Disallowed", footer);
        Assert.Contains("DB Version: 1.0.0", admin.ById("pnlHomePageImage").TextContent);
        string menu = admin.Document.QuerySelector(".RadMenu").TextContent;
        Assert.Contains("Sender Domains", menu);
        Assert.Contains("Configuration", menu);
    }

    [Fact]
    public async Task OperatorGetsOperatorMenu()
    {
        await ConsoleSetup.Save();
        var op = Browser.Operator();
        await op.Get("default.aspx");
        Assert.Contains("(Operator)", op.Document.QuerySelector(".footer").TextContent);
        string menu = op.Document.QuerySelector(".RadMenu").TextContent;
        Assert.Contains("Inbound DDIs", menu);
        Assert.DoesNotContain("Sender Domains", menu);
        Assert.DoesNotContain("Configuration", menu);

        await op.Get("default.aspx?config=true");
        // The operator's post tries to hand admin rights to the operator group.
        await op.Post(new Dictionary<string, string> { ["txtGroupAdmin"] = "FaxOperators" }, button: "btnSaveConfig");
        Assert.Contains("You must be an administrator to access this form.", op.Text);
        var config = new XmlDocument();
        config.Load(ConsoleSetup.ConfigFile);
        // The file still holds the group name from the setup values, so the refused post changed
        // nothing.
        Assert.Equal("FaxAdmins", config.SelectSingleNode("config/WindowsAdminGroupName").InnerText);
    }

    [Fact]
    public async Task UserInNeitherGroupIsRefused()
    {
        await ConsoleSetup.Save();
        var visitor = Browser.Visitor();
        await visitor.Get("default.aspx");
        Assert.Contains("You do not have permissions to access this web site.", visitor.Text);
        Assert.Null(visitor.Document.QuerySelector(".RadMenu"));
        Assert.DoesNotContain("(Admin)", visitor.Text);
    }

    [Fact]
    public async Task WrongSqlPasswordShowsConnectionProblemAndSetupFormToAdminOnly()
    {
        // The chained assignment gives both SQL accounts the same wrong password.
        await ConsoleSetup.Save(v => v["txtSQLServerAdmin_Password"] = v["txtSQLServerUser_Password"] = "WrongPass");
        var admin = Browser.Admin();
        await admin.Get("default.aspx");
        Assert.Contains("There was a problem connecting to SQL please check your settings and try again.", admin.Text);
        Assert.NotNull(admin.ById("txtSQLServerHostName"));
        Assert.Contains("DB Version: NO CONNECTION", admin.Document.QuerySelector(".footer").TextContent);

        // The operator sees neither the connection error nor the setup form; only admins may
        // repair settings.
        var op = Browser.Operator();
        await op.Get("default.aspx");
        Assert.Null(op.ById("txtSQLServerHostName"));
        Assert.DoesNotContain("There was a problem", op.Text);
    }

    [Fact]
    public async Task WindowsConnectionModeGetsSqlConnectionError()
    {
        var admin = await ConsoleSetup.Save();
        await admin.Get("default.aspx?config=true");
        // Posting with a target fires the dropdown's postback rather than a button, so the form
        // redraws without the SQL login boxes.
        await admin.Post(new Dictionary<string, string> { ["ddlSQLConnectionMode"] = "Windows" }, target: "ddlSQLConnectionMode");
        Assert.Null(admin.ById("txtSQLServerAdmin_Username"));
        await admin.Post(button: "btnSaveConfig");
        Assert.Contains("Configuration Saved.", admin.Text);

        var next = Browser.Admin();
        await next.Get("default.aspx");
        // With Windows mode saved, the next admin visit fails to reach SQL and gets the connection
        // error.
        Assert.Contains("There was a problem connecting to SQL please check your settings and try again.", next.Text);
    }
}
