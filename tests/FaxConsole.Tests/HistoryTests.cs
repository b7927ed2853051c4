/*
 * Tests the service status page, the inbound and outbound fax history pages with their view pages,
 * and the operator and visitor refusals. Fax and status rows go straight into the databases with
 * times built from Today by At, so date-range searches have known answers. Search supplies a full
 * set of search fields, since Post otherwise resends whatever the page last held. Value reads a
 * field on the tabbed view pages and reports "hidden" for one that is not in the page view shown.
 */
using System.Globalization;
using System.Net;

namespace FaxConsole.Tests;

public class HistoryTests
{
    /// <summary>
    /// Read once for the class, so every row and search date in a test refers to the same day.
    /// </summary>
    private static readonly DateTime Today = DateTime.Today;

    /// <summary>
    /// Formats the time with invariant culture and milliseconds, e.g. At(Today, 10, 30, 250) gives
    /// today's date followed by "10:30:00.250".
    /// </summary>
    private static string At(DateTime day, int hour, int minute = 0, int millisecond = 0) =>
        day.AddHours(hour).AddMinutes(minute).AddMilliseconds(millisecond).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);

    /// <summary>
    /// The server name is always FAXSERVER01 and the UNC copy result is always -1. The log text
    /// holds '&lt;' and '&amp;', so every view page that echoes it must encode it, and postbacks
    /// must pass request validation.
    /// </summary>
    private static void InboundFax(string reference, string received, string ddi, string extension, string email, string csid, int result, int emailResult = 0)
    {
        ConsoleSetup.Sql("FaxArchive",
            "insert into Tbl_Transactions_RX (Transactions_RX_Fax_Reference_No, Transactions_RX_ServerName, Transactions_RX_DateTime_Received, Transactions_RX_DDI, Transactions_RX_Customer_External_Number, Transactions_RX_Routed_to_EmailAddress1, Transactions_RX_Senders_CSID, Transactions_RX_Transmission_Result, Transactions_RX_SMTP_to_recipient_Result, Transactions_RX_UNC_Copy_Result, Transactions_RX_DETAILED_LOGS) values (@p0, 'FAXSERVER01', @p1, @p2, @p3, @p4, @p5, @p6, @p7, -1, @p8)",
            reference, received, ddi, extension, email, csid, result, emailResult, "log of " + reference + ": step 1 <ok> & done");
    }

    /// <summary>RX1 and RX2 today, RX3 three days ago.</summary>
    private static async Task<Browser> InboundHistory()
    {
        await ConsoleSetup.Save();
        ConsoleSetup.Sql("FaxArchive", "delete from Tbl_Transactions_RX");
        // RX1 succeeds (result 0) at 08:15 today, while RX2 fails both transmission and email (1,
        // 1) at 10:30; RX3 succeeds three days ago at 12:00.
        InboundFax("RX1", At(Today, 8, 15), "0207000001", "101", "alice@example.com", "acme fax", 0);
        InboundFax("RX2", At(Today, 10, 30, 250), "0207000002", "102", "bob@example.com", "globex", 1, 1);
        InboundFax("RX3", At(Today.AddDays(-3), 12), "0207000003", "103", "carol@example.com", "initech", 0);
        var admin = await ConsoleSetup.SignIn(Browser.Admin());
        await admin.Get("transactions_inbound.aspx");
        return admin;
    }

    /// <summary>
    /// Keeps only rows whose first link is "View", which excludes headers and pagers, and reads the
    /// DDI from the fourth cell.
    /// </summary>
    private static List<string> Rows(Browser browser) =>
        browser.Document.QuerySelectorAll(".RadGrid tr").Skip(1).Where(r => r.QuerySelector("a")?.TextContent == "View")
            .Select(r => r.Children[3].TextContent.Trim()).ToList();

    /// <summary>
    /// Defaults cover the last seven days up to today with empty text filters; a pair such as
    /// ("txtDDI", "0002") replaces the matching default.
    /// </summary>
    private static Dictionary<string, string> Search(params (string, string)[] fields)
    {
        var values = new Dictionary<string, string>
        {
            ["rdpMinDate"] = Today.AddDays(-7).ToString("yyyy-MM-dd"),
            ["rdpMaxDate"] = Today.ToString("yyyy-MM-dd"),
            ["txtDDI"] = "",
            ["txtExt"] = "",
            ["txtEmail"] = "",
            ["txtAC"] = "",
        };
        foreach (var (key, value) in fields)
        {
            values[key] = value;
        }
        return values;
    }

    /// <summary>The field's value, or "hidden" when its page view is not the one shown.</summary>
    private static string Value(Browser browser, string id) =>
        Browser.Shown(browser.ById(id)) ? browser.ById(id).GetAttribute("value") : "hidden";

    [Fact]
    public async Task ServiceStatusShowsEachStateLabel()
    {
        await ConsoleSetup.Save();
        ConsoleSetup.Sql("FaxProvisioning", "delete from Tbl_Provisioning_Server_Status");
        // Each state number from 0 to 4 comes with the label the page must show for it.
        var services = new[] { ("FaxReceive", 0, "Running"), ("FaxSend", 1, "Stopped"), ("Mailer", 2, "Disabled"), ("Renderer", 3, "Not Installed"), ("Archiver", 4, "Uknown State") };
        foreach (var (service, state, _) in services)
        {
            ConsoleSetup.Sql("FaxProvisioning", "insert into Tbl_Provisioning_Server_Status values ('FAXSERVER01', @p0, @p1, @p2)", service, state, At(Today, 9));
        }
        // A row for another server, which the page for FAXSERVER01 must not list.
        ConsoleSetup.Sql("FaxProvisioning", "insert into Tbl_Provisioning_Server_Status values ('OTHER', 'Elsewhere', 0, @p0)", At(Today, 9));

        var admin = await ConsoleSetup.SignIn(Browser.Admin());
        await admin.Get("status_services.aspx?s=FAXSERVER01");
        Assert.Contains("Service Status: FAXSERVER01", admin.Text);
        // Only three-cell rows are data rows; each row's second cell holds the label span.
        var rows = admin.Document.QuerySelectorAll(".RadGrid tr").Skip(1).Where(r => r.Children.Length == 3)
            .ToDictionary(r => r.Children[0].TextContent.Trim(), r => r.Children[1]);
        Assert.Equal(services.Select(s => s.Item1).OrderBy(s => s), rows.Keys.OrderBy(s => s));
        foreach (var (service, _, label) in services)
        {
            Assert.Equal(label, rows[service].QuerySelector("span").TextContent);
        }
        Assert.Equal("color:green;", rows["FaxReceive"].QuerySelector("span").GetAttribute("style"));
    }

    [Fact]
    public async Task InboundHistoryShowsTodayAndSearchesByDateRange()
    {
        var admin = await InboundHistory();
        // With no search yet, only today's faxes appear, and the start date defaults to today.
        Assert.Equal(new[] { "0207000001", "0207000002" }, Rows(admin));
        Assert.Equal(Today.ToString("yyyy-MM-dd"), Value(admin, "rdpMinDate"));

        await admin.Post(Search(), button: "btnSearch");
        Assert.Equal(new[] { "0207000001", "0207000002", "0207000003" }, Rows(admin));
        // After a search the start-date field is no longer rendered.
        Assert.Null(admin.ById("rdpMinDate"));

        // btnNew ignores the posted range and shows today's faxes again: RX2 at 10:30 appears even
        // though the end hour is 09.
        await admin.Post(Search(("rdpMinDate", Today.AddDays(-3).ToString("yyyy-MM-dd")), ("ddlStartTimeHour", "13"), ("rdpMaxDate", Today.ToString("yyyy-MM-dd")), ("ddlEndTimeHour", "09")), button: "btnNew");
        Assert.Equal(new[] { "0207000001", "0207000002" }, Rows(admin));
        // The range now runs from 13:00 three days ago to 09:00 today. RX3 at 12:00 is too early
        // and RX2 at 10:30 too late, which leaves RX1 at 08:15.
        await admin.Post(Search(("rdpMinDate", Today.AddDays(-3).ToString("yyyy-MM-dd")), ("ddlStartTimeHour", "13"), ("ddlEndTimeHour", "09")), button: "btnSearch");
        Assert.Equal(new[] { "0207000001" }, Rows(admin));
    }

    [Fact]
    public async Task InboundSearchFiltersByEachFieldAndRowLimit()
    {
        var admin = await InboundHistory();
        // "GLOBEX" finds RX2, whose CSID is "globex", so this match ignores case.
        foreach (var (field, value, expected) in new[] { ("txtDDI", "0002", "0207000002"), ("txtExt", "103", "0207000003"), ("txtEmail", "alice", "0207000001"), ("txtAC", "GLOBEX", "0207000002") })
        {
            // btnNew resets the page before each search, so one field's filter does not carry into
            // the next.
            await admin.Post(button: "btnNew");
            await admin.Post(Search((field, value)), button: "btnSearch");
            Assert.Equal(new[] { expected }, Rows(admin));
        }

        for (int i = 0; i < 12; i++)
        {
            // Twelve extra faxes at 11:00 to 11:11 on a shared DDI, more than the limit of 10 set
            // below.
            InboundFax("RXL" + i, At(Today, 11, i), "0207009999", "999", "many@example.com", "bulk", 0);
        }
        await admin.Post(button: "btnNew");
        await admin.Post(Search(("txtDDI", "9999"), ("ddlSQLLimit", "10")), button: "btnSearch");
        Assert.Equal(10, Rows(admin).Count);
    }

    [Fact]
    public async Task FailFilterKeepsOnlyFailedFaxes()
    {
        var admin = await InboundHistory();
        // The seven-day search brings RX3 into the list before filtering.
        await admin.Post(Search(), button: "btnSearch");
        // Posting with no button or target still runs the postback, and the grid applies the
        // combo's new value.
        await admin.Post(new Dictionary<string, string> { ["FilterCombo"] = "Fail" });
        // Only RX2 has a non-zero transmission result.
        Assert.Equal(new[] { "0207000002" }, Rows(admin));
        await admin.Post(new Dictionary<string, string> { ["FilterCombo"] = "Success" });
        Assert.Equal(new[] { "0207000001", "0207000003" }, Rows(admin));
    }

    [Fact]
    public async Task InboundViewShowsResultLabelsTabsAndBack()
    {
        var admin = await InboundHistory();
        // Opens the view for RX2; the link carries the reference number and server name.
        await admin.Click("View", admin.Document.QuerySelectorAll(".RadGrid tr").First(r => r.TextContent.Contains("0207000002")));
        Assert.Contains("transactions_inbound_view.aspx?t=1&did=RX2&sname=FAXSERVER01", admin.Url.ToString());
        Assert.Equal("RX2", Value(admin, "txtTransactions_RX_Fax_Reference_No"));
        // Result 1 is shown as "Fail" for both transmission and email, and the UNC result -1 as an
        // empty value.
        Assert.Equal("Fail", Value(admin, "txtTransactions_RX_Transmission_Result"));
        Assert.Equal("Fail", Value(admin, "txtTransactions_RX_SMTP_to_recipient_Result"));
        Assert.Equal("", Value(admin, "txtTransactions_RX_UNC_Copy_Result") ?? "");

        // The log's '<' comes back with every postback, and request validation lets it through.
        await admin.Click("Email Addresses");
        Assert.Equal(HttpStatusCode.OK, admin.Status);
        Assert.Equal("bob@example.com", Value(admin, "txtTransactions_RX_Routed_to_EmailAddress1"));
        await admin.Click("Detailed Log");
        Assert.Contains("log of RX2", admin.ById("txtTransactions_RX_DETAILED_LOGS").TextContent);

        await admin.Post(button: "btnBack");
        Assert.Equal(HttpStatusCode.OK, admin.Status);
        Assert.EndsWith("transactions_inbound.aspx", admin.Url.ToString());
    }

    [Fact]
    public async Task OutboundHistoryViewJoinsLogsAndGoesBack()
    {
        var admin = await InboundHistory();
        ConsoleSetup.Sql("FaxArchive", "delete from Tbl_Transactions_TX");
        const string insert = "insert into Tbl_Transactions_TX (Transactions_TX_Fax_Reference_No, Transactions_TX_Fax_Seq_No, Transactions_TX_ServerName, Transactions_TX_DateTime_Sent_Failed, Transactions_TX_Destination_number, Transactions_TX_Transmission_Result, Transactions_TX_SMTP_to_Sender_Result, Transactions_TX_DETAILED_LOGS) values (@p0, @p1, 'FAXSERVER01', @p2, @p3, @p4, @p5, @p6)";
        // TX1 has two attempts: sequence 0 with null results, an empty destination and a log
        // holding '<', then sequence 1 sent successfully. TX2 failed.
        ConsoleSetup.Sql("FaxArchive", insert, "TX1", 0, At(Today, 9), "", null, null, "mail from <sender@example.org> & queued");
        ConsoleSetup.Sql("FaxArchive", insert, "TX1", 1, At(Today, 9, 5), "0123456789", 0, 1, "sent to <0123456789>");
        ConsoleSetup.Sql("FaxArchive", insert, "TX2", 1, At(Today, 10), "0999999999", 1, 0, "failed");

        await admin.Click("Outbound Fax History");
        Assert.EndsWith("transactions_outbound.aspx", admin.Url.ToString());
        var rows = admin.Document.QuerySelectorAll(".RadGrid tr").Where(r => r.QuerySelector("a")?.TextContent == "View").ToList();
        // Newest first: TX2 at 10:00, then TX1 sequence 1 at 09:05. The sequence 0 row with no
        // destination is not listed.
        Assert.Equal(new[] { "0999999999", "0123456789" }, rows.Select(r => r.Children[4].TextContent.Trim()));

        await admin.Click("View", rows[1]);
        Assert.Contains("transactions_outbound_view.aspx?t=1&did=TX1&sname=FAXSERVER01&seq=1&dt=", admin.Url.ToString());
        // Transmission result 0 is shown as "Fax Sent Successfully", and SMTP result 1 as "Fail".
        Assert.Equal("Fax Sent Successfully", Value(admin, "txtTransactions_TX_Transmission_Result"));
        Assert.Equal("Fail", Value(admin, "txtTransactions_TX_SMTP_to_Sender_Result"));
        await admin.Click("Detailed Log");
        Assert.Equal(HttpStatusCode.OK, admin.Status);
        string log = admin.ById("txtTransactions_TX_DETAILED_LOGS").TextContent;
        // The detailed log joins every attempt of the reference, sequence 0 first, with a "====="
        // line between the attempts.
        Assert.True(log.IndexOf("mail from") < log.IndexOf("=====") && log.IndexOf("=====") < log.IndexOf("sent to"), log);

        await admin.Post(button: "btnBack");
        Assert.Equal(HttpStatusCode.OK, admin.Status);
        Assert.EndsWith("transactions_outbound.aspx", admin.Url.ToString());
        // The history tabs link to each other, so the browser can move back to the inbound list.
        await admin.Click("Inbound Fax History");
        Assert.EndsWith("transactions_inbound.aspx", admin.Url.ToString());

        // Given the reference number alone, the view shows the newest attempt.
        ConsoleSetup.Sql("FaxArchive", insert, "TX1", 2, At(Today, 9, 10), "0222222222", 0, 0, "sent to 0222222222");
        // Sequence 2 is both the highest sequence and the latest time of TX1, so this check alone
        // cannot tell which of the two the page picks by.
        await admin.Get("transactions_outbound_view.aspx?did=TX1");
        Assert.Equal("0222222222", Value(admin, "txtTransactions_TX_Destination_number"));
    }

    [Fact]
    public async Task OperatorWithoutOpsLogsIsRefused()
    {
        // Saves the configuration with operators denied the history pages.
        await ConsoleSetup.Save(v => v["ddlOpsLOGS"] = "False");
        var op = await ConsoleSetup.SignIn(Browser.Operator());
        foreach (string page in new[] { "transactions_inbound.aspx", "transactions_outbound.aspx" })
        {
            await op.Get(page);
            Assert.Contains("Sorry, you do not have permission to view this page", op.Text);
            // No grid is rendered, so no fax data reaches the operator.
            Assert.Null(op.Document.QuerySelector(".RadGrid"));
        }
    }

    [Fact]
    public async Task EulaOpensForSignedInUsersOnly()
    {
        await ConsoleSetup.Save();
        var op = await ConsoleSetup.SignIn(Browser.Operator());
        await op.Get("Conf_edulaupload.aspx");
        Assert.Contains("End User Licence Agreement", op.Text);

        // The visitor account is redirected to the home page instead of seeing the agreement.
        var visitor = await ConsoleSetup.SignIn(Browser.Visitor());
        await visitor.Get("Conf_edulaupload.aspx");
        Assert.EndsWith("default.aspx?", visitor.Url.ToString());
    }
}
