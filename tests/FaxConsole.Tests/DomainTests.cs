/*
 * Tests the sender domain page, whose tabs hold separate grids for wildcard domains and specific
 * users, and the destination domain page, covering list, search, create, duplicate, edit, delete
 * and cancel. Each test runs Admin, which saves the configuration, reseeds both tables directly
 * and signs in. Keys reads only the grid in the page view that is shown, because the hidden page
 * views stay in the HTML. After admin changes, some tests also check that an operator sees Save
 * and Delete disabled on the edit pages.
 */
namespace FaxConsole.Tests;

public class DomainTests
{
    private static void Seed()
    {
        ConsoleSetup.Sql("FaxProvisioning", "delete from Tbl_Provisioning_Sender_Domains");
        ConsoleSetup.Sql("FaxProvisioning", "delete from Tbl_Provisioning_Sender_Dest");
        foreach (string address in new[] { "*@acme.com", "*@globex.com", "bob@acme.com", "alice@globex.com" })
        {
            ConsoleSetup.Sql("FaxProvisioning", "insert into Tbl_Provisioning_Sender_Domains values (@p0, @p1, 'CSID1', 'CC1')", address, "ACC-" + address.Split('@')[1]);
        }
        foreach (string domain in new[] { "acme.com", "globex.com", "umbrella.org" })
        {
            ConsoleSetup.Sql("FaxProvisioning", "insert into Tbl_Provisioning_Sender_Dest values (@p0, @p1, @p2, @p3)", domain, "DACC-" + domain[..3], "CSID-" + domain[..2], "CC-" + domain[..1]);
        }
    }

    /// <summary>
    /// The order matters: the configuration is saved before the seed, and signing in comes last.
    /// </summary>
    private static async Task<Browser> Admin()
    {
        await ConsoleSetup.Save();
        Seed();
        return await ConsoleSetup.SignIn(Browser.Admin());
    }

    /// <summary>
    /// Hidden page views also contain grid rows, so Shown filters them out before Skip(1) drops the
    /// header. Keeping only text that contains '.' drops pager and empty-grid rows.
    /// </summary>
    private static List<string> Keys(Browser browser) =>
        browser.Document.QuerySelectorAll(".RadGrid tr").Where(Browser.Shown).Skip(1).Select(r => r.Children.ElementAtOrDefault(1)?.TextContent.Trim())
            .Where(t => t != null && t.Contains('.')).ToList();

    /// <summary>
    /// Reads the tab strip's selected tab; this throws if no tab is marked selected.
    /// </summary>
    private static string SelectedTab(Browser browser) => browser.Document.QuerySelector(".rtsSelected").TextContent.Trim();

    /// <summary>An operator may open the edit page, but its Save and Delete are disabled.</summary>
    private static async Task AssertOperatorCannotSaveOrDelete(string page)
    {
        // Signs in as a new operator session, separate from the admin session the caller used.
        var op = await ConsoleSetup.SignIn(Browser.Operator());
        await op.Get(page);
        Assert.True(op.ById("btnBASave").HasAttribute("disabled"));
        Assert.True(op.ById("btnBADelete").HasAttribute("disabled"));
    }

    [Fact]
    public async Task SenderDomainTabsListAndSearchTheirOwnRows()
    {
        var admin = await Admin();
        await admin.Get("sender_domains.aspx");
        // The Domains tab lists only the "*@" rows; the two specific users sit in the hidden tab.
        Assert.Equal(new[] { "*@acme.com", "*@globex.com" }, Keys(admin));
        await admin.Post(new Dictionary<string, string> { ["txtDomain"] = "glo" }, button: "btnSearch");
        Assert.Equal(new[] { "*@globex.com" }, Keys(admin));
        // Sorting by the column must keep the "glo" filter.
        await admin.Click("Email Address");
        Assert.Equal(new[] { "*@globex.com" }, Keys(admin));

        await admin.Click("Specific Users");
        Assert.Equal("Specific Users", SelectedTab(admin));
        // ById returns null when the button is not rendered, so the Users tab has no btnNew of its
        // own.
        Assert.Null(admin.ById("btnNew"));
        Assert.Equal(new[] { "bob@acme.com", "alice@globex.com" }, Keys(admin));
        // The users search matches the account column: "ACC-acme" matches only "ACC-acme.com",
        // which is bob's account.
        await admin.Post(new Dictionary<string, string> { ["txtUser"] = "ACC-acme" }, button: "btnSearchUser");
        Assert.Equal(new[] { "bob@acme.com" }, Keys(admin));
    }

    [Fact]
    public async Task SenderDomainCreateDuplicateEditDeleteAndCancel()
    {
        var admin = await Admin();
        await admin.Get("sender_domains.aspx");
        await admin.Post(button: "btnNew");
        Assert.Contains("New Sender Domain", admin.Text);
        // A new domain's address starts prefilled with "*@".
        Assert.Equal("*@", admin.ById("txtProvisioning_Sender_Domains_EmailAddress").GetAttribute("value"));

        var domain = new Dictionary<string, string> { ["txtProvisioning_Sender_Domains_EmailAddress"] = "*@hooli.com" };
        await admin.Post(domain, button: "btnBASave");
        Assert.Contains("*@hooli.com created.", admin.Text);
        // The duplicate check ignores case: "*@Hooli.COM" is refused because "*@hooli.com" now
        // exists.
        await admin.Post(new Dictionary<string, string> { ["txtProvisioning_Sender_Domains_EmailAddress"] = "*@Hooli.COM" }, button: "btnBASave");
        Assert.Contains("The Sender Domain *@Hooli.COM already exists", admin.Text);

        await admin.Get("sender_domains.aspx");
        // Opens the edit page from the grid row that holds the new domain; the list is reloaded
        // first because the save left the browser on the edit page.
        await admin.Click("Edit", admin.Document.QuerySelectorAll(".RadGrid tr").First(r => r.TextContent.Contains("hooli")));
        Assert.Contains("Edit Sender Domain", admin.Text);
        await admin.Post(new Dictionary<string, string> { ["txtProvisioning_Sender_Domains_CSID"] = "HOOLI-FAX" }, button: "btnBASave");
        Assert.Contains("*@hooli.com updated.", admin.Text);
        Assert.Equal(1, ConsoleSetup.Count("FaxProvisioning", "select count(*) from Tbl_Provisioning_Sender_Domains where Provisioning_Sender_Domains_CSID = 'HOOLI-FAX'"));

        // The address, "*@" included, goes unescaped in the query string as the did value.
        await admin.Get("sender_domain_edit.aspx?t=1&did=*@hooli.com");
        await admin.Post(button: "btnBADelete");
        await admin.Post(button: "btnConfirmDelete");
        Assert.Contains("*@hooli.com deleted.", admin.Text);
        Assert.Equal(0, ConsoleSetup.Count("FaxProvisioning", "select count(*) from Tbl_Provisioning_Sender_Domains where Provisioning_Sender_Domains_EmailAddress = '*@hooli.com'"));

        await admin.Get("sender_domain_edit.aspx?t=1&did=*@acme.com");
        await admin.Post(button: "btnBACancel");
        // Cancelling an edit of a wildcard domain returns to the Domains tab, where the seeded row
        // is still listed.
        Assert.Equal("Domains", SelectedTab(admin));
        Assert.Contains("*@acme.com", admin.Text);

        await AssertOperatorCannotSaveOrDelete("sender_domain_edit.aspx?t=1&did=*@acme.com");
    }

    [Fact]
    public async Task SpecificUserEditShowsUserTabAndCancelReturnsToUsersTab()
    {
        var admin = await Admin();
        // t=2 opens the page with the Specific Users tab selected.
        await admin.Get("sender_domains.aspx?t=2");
        Assert.Equal("Specific Users", SelectedTab(admin));
        await admin.Post(button: "btnNewUser");
        Assert.Contains("New Specific User", admin.Text);
        // The edit page's tab reads "Specific User", in the singular, both for a new user and
        // after saving one.
        Assert.Equal("Specific User", SelectedTab(admin));

        var user = new Dictionary<string, string> { ["txtProvisioning_Sender_Domains_EmailAddress"] = "carol+fax@acme.com" };
        await admin.Post(user, button: "btnBASave");
        Assert.Contains("carol+fax@acme.com created.", admin.Text);
        Assert.Equal("Specific User", SelectedTab(admin));
        // Sending the same address a second time is refused as a duplicate.
        await admin.Post(user, button: "btnBASave");
        Assert.Contains("already exists", admin.Text);

        await admin.Get("sender_domains.aspx?t=2");
        // Only the shown grid is searched for the row, since the hidden Domains view is filtered
        // out.
        await admin.Click("Edit", admin.Document.QuerySelectorAll(".RadGrid tr").Where(Browser.Shown).First(r => r.TextContent.Contains("carol+fax")));
        Assert.Contains("Edit Specific User", admin.Text);
        Assert.Equal("carol+fax@acme.com", admin.ById("txtProvisioning_Sender_Domains_EmailAddress").GetAttribute("value"));
        await admin.Post(button: "btnBADelete");
        Assert.Contains("Delete the sender carol+fax@acme.com?", admin.Text);
        // Cancelling the confirmation removes the prompt without deleting; the address is still
        // listed after the final cancel.
        await admin.Post(button: "btnCancelDelete");
        Assert.DoesNotContain("Delete the sender", admin.Text);
        await admin.Post(button: "btnBACancel");
        Assert.Equal("Specific Users", SelectedTab(admin));
        Assert.Contains("carol+fax@acme.com", admin.Text);
    }

    [Fact]
    public async Task DestinationDomainsListAndSearchEachColumn()
    {
        var admin = await Admin();
        await admin.Get("destination_domains.aspx");
        Assert.Equal(new[] { "acme.com", "globex.com", "umbrella.org" }, Keys(admin));
        // One search box covers every column: "umbr" matches a domain, "DACC-glo" an account,
        // "CSID-ac" a CSID and "CC-u" a cost centre, and each must leave exactly one row. "CC-u"
        // also occurs inside "DACC-umb", which belongs to the same row.
        foreach (var (phrase, expected) in new[] { ("umbr", "umbrella.org"), ("DACC-glo", "globex.com"), ("CSID-ac", "acme.com"), ("CC-u", "umbrella.org") })
        {
            await admin.Post(new Dictionary<string, string> { ["txtDomain"] = phrase }, button: "btnSearch");
            Assert.Equal(new[] { expected }, Keys(admin));
        }
        // Sorting keeps the last filter, so only umbrella.org remains.
        await admin.Click("Domain");
        Assert.Equal(new[] { "umbrella.org" }, Keys(admin));
    }

    [Fact]
    public async Task DestinationDomainCreateDuplicateEditDeleteAndCancel()
    {
        var admin = await Admin();
        await admin.Get("destination_domains.aspx");
        await admin.Post(button: "btnNew");
        Assert.Contains("New Destination Domain", admin.Text);
        // The destination edit page uses the same field ID as the sender page for its domain, and
        // the duplicate message below also says "Sender Domain".
        var domain = new Dictionary<string, string> { ["txtProvisioning_Sender_Domains_EmailAddress"] = "initech.com" };
        await admin.Post(domain, button: "btnBASave");
        Assert.Contains("initech.com created.", admin.Text);
        await admin.Post(domain, button: "btnBASave");
        Assert.Contains("The Sender Domain initech.com already exists", admin.Text);

        await admin.Get("destination_domains.aspx");
        await admin.Click("Edit", admin.Document.QuerySelectorAll(".RadGrid tr").First(r => r.TextContent.Contains("initech")));
        Assert.Contains("Edit Destination Domain", admin.Text);
        await admin.Post(new Dictionary<string, string> { ["txtProvisioning_Sender_Domains_Cost_Centre"] = "CC-NEW" }, button: "btnBASave");
        Assert.Contains("initech.com updated.", admin.Text);
        Assert.Equal(1, ConsoleSetup.Count("FaxProvisioning", "select count(*) from Tbl_Provisioning_Sender_Dest where Provisioning_Sender_Dest_Cost_Centre = 'CC-NEW'"));

        await admin.Get("destination_domain_edit.aspx?t=1&did=initech.com");
        await admin.Post(button: "btnBADelete");
        await admin.Post(button: "btnConfirmDelete");
        Assert.Contains("initech.com deleted.", admin.Text);
        Assert.Equal(0, ConsoleSetup.Count("FaxProvisioning", "select count(*) from Tbl_Provisioning_Sender_Dest where Provisioning_Sender_Dest_Domain = 'initech.com'"));

        // Cancelling from the page left after the delete returns to the list, whose 3 rows are the
        // seeded ones only.
        await admin.Post(button: "btnBACancel");
        Assert.EndsWith("destination_domains.aspx", admin.Url.ToString());
        Assert.Equal(3, Keys(admin).Count);

        await AssertOperatorCannotSaveOrDelete("destination_domain_edit.aspx?t=1&did=acme.com");
    }
}
