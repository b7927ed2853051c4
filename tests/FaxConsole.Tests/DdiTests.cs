/*
 * Drives the inbound DDI list and edit pages through Browser, as the admin or as an operator.
 * Every test runs the same setup in order: ConsoleSetup.Save writes the configuration, SeedDdis
 * rewrites the DDI table directly, and SignIn opens the home page before any console page is
 * requested. The checks read the DDI numbers shown in the grid and, after saves and deletes, count
 * rows in the database with ConsoleSetup.Count. Tests run one at a time (the assembly attribute in
 * Browser.cs), so the reseed is not raced by another test.
 */
namespace FaxConsole.Tests;

public class DdiTests
{
    /// <summary>
    /// Holds an email address, so a save passes both the email-or-UNC rule and the format rule that
    /// SaveWithNeitherEmailNorUncPathWritesNothing checks.
    /// </summary>
    private static readonly Dictionary<string, string> NewDdi = new()
    {
        ["txtProvisioning_DDI_Number"] = "0300111222",
        ["txtProvisioning_DDI_Route_to_EmailAddress1"] = "sales@example.com",
        ["txtProvisioning_DDI_Customer_Account"] = "ACME",
    };

    /// <summary>25 DDIs 0207000000 to 0207000024; the odd ones have a UNC path.</summary>
    private static void SeedDdis()
    {
        // Clearing the table first means each test starts from exactly these 25 rows, whatever
        // earlier tests created or deleted.
        ConsoleSetup.Sql("FaxProvisioning", "delete from Tbl_Provisioning_DDI");
        for (int i = 0; i < 25; i++)
        {
            ConsoleSetup.Sql("FaxProvisioning",
                "insert into Tbl_Provisioning_DDI (Provisioning_DDI_Number, Provisioning_DDI_Customer_Account, Provisioning_DDI_Route_to_EmailAddress1, Provisioning_DDI_Route_to_UNC_Path, Provisioning_DDI_Route_Format_PTB) values (@p0, @p1, @p2, @p3, 'P')",
                $"02070000{i:00}", "ACC" + i % 3, $"user{i}@example.com", i % 2 == 1 ? $@"\\srv\fax{i}" : "");
        }
    }

    /// <summary>
    /// Takes the second cell of each grid row and keeps only text starting with "0", which drops
    /// the header and pager rows; rows with fewer than two cells give null and are dropped too.
    /// </summary>
    private static List<string> Numbers(Browser browser) =>
        browser.Document.QuerySelectorAll(".RadGrid tr").Select(r => r.Children.ElementAtOrDefault(1)?.TextContent.Trim())
            .Where(t => t != null && t.StartsWith("0")).ToList();

    [Fact]
    public async Task ListShowsDdisAndSearchNarrowsThem()
    {
        await ConsoleSetup.Save();
        SeedDdis();
        var admin = await ConsoleSetup.SignIn(Browser.Admin());
        await admin.Get("Conf_ddi_inbound.aspx");
        // The first page holds ten rows, so it shows 0207000000 to 0207000009.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => $"02070000{i:00}"), Numbers(admin));

        // "fax1" matches only UNC paths, and only odd rows have one: \\srv\fax1 and fax11, 13, 15,
        // 17 and 19, which are six rows. The order of the matches is not checked.
        await admin.Post(new Dictionary<string, string> { ["txtDomain"] = "fax1" }, button: "btnSearch");
        Assert.Equal(new[] { "0207000001", "0207000011", "0207000013", "0207000015", "0207000017", "0207000019" }, Numbers(admin).OrderBy(n => n));

        // Rows with i % 3 == 2 are i = 2, 5, 8, 11, 14, 17, 20 and 23, which gives 8 rows on a
        // single page.
        await admin.Post(new Dictionary<string, string> { ["txtDomain"] = "ACC2" }, button: "btnSearch");
        Assert.Equal(8, Numbers(admin).Count);
        // Sorting by the header must keep the search filter; otherwise the count would rise to a
        // full page of 10.
        await admin.Click("DDI Number");
        Assert.Equal(8, Numbers(admin).Count);
    }

    [Fact]
    public async Task PagingAndSortingChangeTheRowsShown()
    {
        await ConsoleSetup.Save();
        SeedDdis();
        var admin = await ConsoleSetup.SignIn(Browser.Admin());
        await admin.Get("Conf_ddi_inbound.aspx");
        // 25 rows at ten per page leave page 3 with rows 20 to 24.
        await admin.Click("3");
        Assert.Equal(Enumerable.Range(20, 5).Select(i => $"02070000{i:00}"), Numbers(admin));
        // After the second header click the order is descending, so page 1 starts with 0207000024.
        await admin.Click("DDI Number");
        await admin.Click("DDI Number");
        await admin.Click("1");
        Assert.Equal("0207000024", Numbers(admin)[0]);
        // With 25 rows there is no page 20, so this link sets the page size; it is the first
        // anchor with that text.
        await admin.Click("20");
        Assert.Equal(20, Numbers(admin).Count);
    }

    [Fact]
    public async Task EditOpensTheDdi()
    {
        await ConsoleSetup.Save();
        SeedDdis();
        var admin = await ConsoleSetup.SignIn(Browser.Admin());
        await admin.Get("Conf_ddi_inbound.aspx");
        // Row 0 is the header, so row 4 holds 0207000003, an odd row that therefore has a UNC
        // path.
        await admin.Click("Edit", admin.Document.QuerySelectorAll(".RadGrid tr")[4]);
        Assert.EndsWith("ddi_inbound_edit.aspx?t=1&did=0207000003", admin.Url.ToString());
        Assert.Contains("Edit Inbound DDI", admin.Text);
        Assert.Equal(@"\\srv\fax3", admin.ById("txtProvisioning_DDI_Route_to_UNC_Path").GetAttribute("value"));
    }

    [Fact]
    public async Task CreateRefuseDuplicateEditAndDelete()
    {
        await ConsoleSetup.Save();
        SeedDdis();
        var admin = await ConsoleSetup.SignIn(Browser.Admin());
        await admin.Get("Conf_ddi_inbound.aspx");
        // btnNew opens an empty form; the saves below post it back with the NewDdi values
        // replacing those fields.
        await admin.Post(button: "btnNew");
        Assert.Contains("New Inbound DDI", admin.Text);

        await admin.Post(NewDdi, button: "btnBASave");
        Assert.Contains("0300111222 created.", admin.Text);
        // Sending the same number again must be refused, not treated as a second create.
        await admin.Post(NewDdi, button: "btnBASave");
        Assert.Contains("The DDI 0300111222 already exists", admin.Text);

        // Post sends back every field the page currently holds, so only the route name changes;
        // the page answers "updated" for this third save.
        await admin.Post(new Dictionary<string, string> { ["txtProvisioning_DDI_RouteName"] = "Sales" }, button: "btnBASave");
        Assert.Contains("0300111222 updated.", admin.Text);
        Assert.Equal(1, ConsoleSetup.Count("FaxProvisioning", "select count(*) from Tbl_Provisioning_DDI where Provisioning_DDI_Number = '0300111222' and Provisioning_DDI_RouteName = 'Sales'"));

        await admin.Get("ddi_inbound_edit.aspx?t=1&did=0300111222");
        // The first delete click only asks for confirmation; the row is removed by
        // btnConfirmDelete.
        await admin.Post(button: "btnBADelete");
        Assert.Contains("Delete the DDI 0300111222?", admin.Text);
        await admin.Post(button: "btnConfirmDelete");
        Assert.Contains("0300111222 deleted.", admin.Text);
        Assert.Equal(0, ConsoleSetup.Count("FaxProvisioning", "select count(*) from Tbl_Provisioning_DDI where Provisioning_DDI_Number = '0300111222'"));

        // Send follows the redirect, so Url ends on the list page and the seeded rows are shown
        // again.
        await admin.Post(button: "btnBACancel");
        Assert.EndsWith("Conf_ddi_inbound.aspx", admin.Url.ToString());
        Assert.Contains("0207000000", admin.Text);
    }

    [Fact]
    public async Task SaveWithNeitherEmailNorUncPathWritesNothing()
    {
        await ConsoleSetup.Save();
        SeedDdis();
        var admin = await ConsoleSetup.SignIn(Browser.Admin());
        // Without a query string the edit page opens a blank new-DDI form.
        await admin.Get("ddi_inbound_edit.aspx");
        await admin.Post(new Dictionary<string, string> { ["txtProvisioning_DDI_Number"] = "0300999999" }, button: "btnBASave");
        Assert.Contains("Please enter an email address if no UNC Path is provided.", admin.Text);

        // With a UNC path the email rule passes, and the missing format is refused next; the count
        // below shows neither attempt wrote a row.
        await admin.Post(new Dictionary<string, string> { ["txtProvisioning_DDI_Number"] = "0300999999", ["txtProvisioning_DDI_Route_to_UNC_Path"] = @"\\srv\in" }, button: "btnBASave");
        Assert.Contains("Please select a format if no email is provided.", admin.Text);
        Assert.Equal(0, ConsoleSetup.Count("FaxProvisioning", "select count(*) from Tbl_Provisioning_DDI where Provisioning_DDI_Number = '0300999999'"));
    }

    [Fact]
    public async Task OperatorWithoutOpsDdiIsRefused()
    {
        // Saves the configuration with operators denied DDI pages; the other values are the
        // defaults from ConsoleSetup.Values.
        await ConsoleSetup.Save(v => v["ddlOpsDDI"] = "False");
        SeedDdis();
        var op = await ConsoleSetup.SignIn(Browser.Operator());
        foreach (string page in new[] { "Conf_ddi_inbound.aspx", "ddi_inbound_edit.aspx?t=1&did=0207000000" })
        {
            await op.Get(page);
            Assert.Contains("Sorry, you do not have permission to view this page", op.Text);
            // The refusal page must not leak seeded data either.
            Assert.DoesNotContain("0207000000", op.Text);
        }
    }

    [Fact]
    public async Task OperatorMayEditOnlyRowsWithoutUncPath()
    {
        await ConsoleSetup.Save();
        SeedDdis();
        var op = await ConsoleSetup.SignIn(Browser.Operator());
        await op.Get("Conf_ddi_inbound.aspx");
        // Skips the header and takes the first page, rows 0207000000 to 0207000009. Odd rows have
        // a UNC path, so only even rows (i % 2 == 0) may show an Edit link to the operator.
        var rows = op.Document.QuerySelectorAll(".RadGrid tr").Skip(1).Take(10).ToList();
        for (int i = 0; i < rows.Count; i++)
        {
            Assert.Equal(i % 2 == 0, rows[i].QuerySelector("a")?.TextContent == "Edit");
        }
        // rows[2] is 0207000002, an even row with no UNC path, so the operator may open it.
        await op.Click("Edit", rows[2]);
        Assert.EndsWith("ddi_inbound_edit.aspx?t=1&did=0207000002", op.Url.ToString());
    }
}
