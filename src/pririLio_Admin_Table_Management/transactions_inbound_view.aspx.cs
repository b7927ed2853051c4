/*
 * Shows one row of Tbl_Transactions_RX on an admin page, chosen by query-string values. Page_Load
 * first sends the user to default.aspx when the XML config file is missing or the session lacks a
 * connection string or admin flag. On the first request it then passes did, sname and seq to
 * populateform. populateform builds a parameterised SELECT from whichever of those values are
 * present, runs it on the connection string held in session, and copies the columns into text
 * boxes, turning status codes into words. The tab handlers keep the tab strip and its multipage on
 * the same index, and goback returns to the list page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Data.SqlClient;

namespace pririLio_Admin_Table_Management
{
    public partial class transactions_inbound_view : System.Web.UI.Page
    {
        /// <summary>
        /// Runs the two redirect checks on every request, including postbacks, and loads the record
        /// only on the first request, so tab clicks and other postbacks keep the values already
        /// held in the text boxes.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            // Response.Redirect(string) ends the response, so a missing config file stops the
            // request here and the session check below is never reached.
            if (File.Exists(Server.MapPath("~/pririLio_webconfig.xml")) == false)
            {
                Response.Redirect("default.aspx?config=true");
            }
            // Only null, "UNKNOWN" or an empty string count as not signed in; any other value of
            // userisadmin lets the page continue, because the flag's content is not otherwise
            // tested.
            if (Session["cstr"] == null || Session["userisadmin"] == null || Session["userisadmin"].ToString() == "UNKNOWN" || Session["userisadmin"].ToString() == "")
            {
                Response.Redirect("default.aspx?");
            }
            try
            {
                // Loading only when IsPostBack is false stops a postback from overwriting the form
                // with a fresh query.
                if (!Page.IsPostBack)
                {
                    // did is the fax reference number, sname the server name and seq the received
                    // date-time, matching the columns populateform filters on; QueryString yields
                    // null for an absent key.
                    string strpassin = Request.QueryString["did"];
                    string strpassin2 = Request.QueryString["sname"];
                    string strpassin3 = Request.QueryString["seq"];
                    if (strpassin != null)
                    {
                        // A missing did skips the load entirely and leaves the form empty, even if
                        // sname or seq are given; did present but empty still loads, using only
                        // the other filters.
                        populateform(strpassin, strpassin2, strpassin3, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + ex.Message + "</span><br />" + "&nbsp;<br />";
            }
        }

        /// <summary>
        /// Opens its own connection, filters by up to three values, and fills every text box from
        /// the first matching row; showerror 0 clears any earlier message, while any other value
        /// leaves lblerror as it was so a message set by the caller survives.
        /// </summary>
        protected void populateform(string strpassin, string strpassin2, string strpassin3, int showerror)
        {
            SqlConnection conn4 = null;
            try
            {
                if (showerror == 0)
                {
                    lblerror.Text = "";
                }
                // Page_Load checks cstr, not cstr_transactions; if this key is absent, ToString
                // throws, and the catch below shows the message instead of loading.
                conn4 = new System.Data.SqlClient.SqlConnection(Session["cstr_transactions"].ToString());
                conn4.Open();
                SqlCommand cmd4 = conn4.CreateCommand();
                string strparam = "";
                if (strpassin != "")
                {
                    // The first clause given starts with "where", the others with "and"; an absent
                    // (null) or empty value adds no clause.
                    strparam += " where [Transactions_RX_Fax_Reference_No]  = @FaxReferenceNo";
                    cmd4.Parameters.AddWithValue("@FaxReferenceNo", strpassin ?? "");
                }
                // Worked example: did=42 and sname=FAX1 with no seq gives " where
                // [Transactions_RX_Fax_Reference_No] = @FaxReferenceNo and
                // [Transactions_RX_ServerName] = @ServerName"; with did empty, the server clause
                // starts with "where" instead.
                if (!string.IsNullOrEmpty(strpassin2))
                {
                    strparam += (strparam == "" ? " where" : " and") + " [Transactions_RX_ServerName]  = @ServerName";
                    // QueryString has already decoded the value once, so UrlDecode decodes it a
                    // second time; a literal "%41" arriving as "%2541" becomes "%41" from
                    // QueryString and then "A" here.
                    cmd4.Parameters.AddWithValue("@ServerName", Server.UrlDecode(strpassin2) ?? "");
                }
                if (!string.IsNullOrEmpty(strpassin3))
                {
                    strparam += (strparam == "" ? " where" : " and") + " [Transactions_RX_DateTime_Received]  = @DateTimeReceived";
                    // Convert.ToDateTime parses with the current culture, so the accepted text
                    // depends on the server's settings; unparseable text throws FormatException,
                    // caught below. The value is then rewritten to year-month-day
                    // hours:minutes:seconds.milliseconds and sent as a string parameter, leaving
                    // SQL Server to convert it for the comparison.
                    cmd4.Parameters.AddWithValue("@DateTimeReceived", Convert.ToDateTime(Server.UrlDecode(strpassin3)).ToString("yyyy-MM-dd HH:mm:ss.fff"));
                }

                // Values reach SQL only as parameters, and the clause text comes from the fixed
                // strings above. With no clauses at all (did empty, no sname or seq), TOP 1
                // without ORDER BY returns whichever row the server yields first.
                cmd4.CommandText = "SELECT top 1 * FROM Tbl_Transactions_RX" + strparam;

                SqlDataReader myReader4 = cmd4.ExecuteReader();
                // With no matching row nothing is assigned, so the text boxes keep the values they
                // had before the call and no error is shown.
                if (myReader4.HasRows)
                {
                    // TOP 1 limits the result to one row, so this loop body runs at most once.
                    while (myReader4.Read())
                    {
                        txtTransactions_RX_DateTime_Received.Text = myReader4["Transactions_RX_DateTime_Received"].ToString();
                        txtTransactions_RX_DDI.Text = myReader4["Transactions_RX_DDI"].ToString();
                        txtTransactions_RX_Fax_Reference_No.Text = myReader4["Transactions_RX_Fax_Reference_No"].ToString();
                        txtTransactions_RX_ServerName.Text = myReader4["Transactions_RX_ServerName"].ToString();
                        txtTransactions_RX_Transmission_Result.Text = myReader4["Transactions_RX_Transmission_Result"].ToString();
                        // Each result column below is mapped the same way: "-1" or an empty value
                        // shows blank, "0" shows "Success", "1" shows "Fail", and any other value
                        // is shown exactly as stored. For example, a stored 2 stays "2", and a
                        // database NULL reads as "" through ToString and stays blank.
                        if (txtTransactions_RX_Transmission_Result.Text == "-1")
                        {
                            txtTransactions_RX_Transmission_Result.Text = "";
                        }
                        else if (txtTransactions_RX_Transmission_Result.Text == "")
                        {
                            txtTransactions_RX_Transmission_Result.Text = "";
                        }
                        else if (txtTransactions_RX_Transmission_Result.Text == "0")
                        {
                            txtTransactions_RX_Transmission_Result.Text = "Success";
                        }
                        else if (txtTransactions_RX_Transmission_Result.Text == "1")
                        {
                            txtTransactions_RX_Transmission_Result.Text = "Fail";
                        }
                        txtTransactions_RX_SMTP_to_recipient_Result.Text = myReader4["Transactions_RX_SMTP_to_recipient_Result"].ToString();
                        if (txtTransactions_RX_SMTP_to_recipient_Result.Text == "-1")
                        {
                            txtTransactions_RX_SMTP_to_recipient_Result.Text = "";
                        }
                        else if (txtTransactions_RX_SMTP_to_recipient_Result.Text == "")
                        {
                            txtTransactions_RX_SMTP_to_recipient_Result.Text = "";
                        }
                        else if (txtTransactions_RX_SMTP_to_recipient_Result.Text == "0")
                        {
                            txtTransactions_RX_SMTP_to_recipient_Result.Text = "Success";
                        }
                        else if (txtTransactions_RX_SMTP_to_recipient_Result.Text == "1")
                        {
                            txtTransactions_RX_SMTP_to_recipient_Result.Text = "Fail";
                        }


                        txtTransactions_RX_Filesize_TooBig_Result.Text = myReader4["Transactions_RX_Filesize_TooBig_Result"].ToString();
                        if (txtTransactions_RX_Filesize_TooBig_Result.Text == "-1")
                        {
                            txtTransactions_RX_Filesize_TooBig_Result.Text = "";
                        }
                        if (txtTransactions_RX_Filesize_TooBig_Result.Text == "")
                        {
                            txtTransactions_RX_Filesize_TooBig_Result.Text = "";
                        }
                        else if (txtTransactions_RX_Filesize_TooBig_Result.Text == "0")
                        {
                            txtTransactions_RX_Filesize_TooBig_Result.Text = "Success";
                        }
                        else if (txtTransactions_RX_Filesize_TooBig_Result.Text == "1")
                        {
                            txtTransactions_RX_Filesize_TooBig_Result.Text = "Fail";
                        }
                        txtTransactions_RX_Conversion_to_PDF_Result.Text = myReader4["Transactions_RX_Conversion_to_PDF_Result"].ToString();
                        if (txtTransactions_RX_Conversion_to_PDF_Result.Text == "-1")
                        {
                            txtTransactions_RX_Conversion_to_PDF_Result.Text = "";
                        }
                        else if (txtTransactions_RX_Conversion_to_PDF_Result.Text == "")
                        {
                            txtTransactions_RX_Conversion_to_PDF_Result.Text = "";
                        }
                        else if (txtTransactions_RX_Conversion_to_PDF_Result.Text == "0")
                        {
                            txtTransactions_RX_Conversion_to_PDF_Result.Text = "Success";
                        }
                        else if (txtTransactions_RX_Conversion_to_PDF_Result.Text == "1")
                        {
                            txtTransactions_RX_Conversion_to_PDF_Result.Text = "Fail";
                        }
                        txtTransactions_RX_Split_PDF_Result.Text = myReader4["Transactions_RX_Split_PDF_Result"].ToString();
                        if (txtTransactions_RX_Split_PDF_Result.Text == "-1")
                        {
                            txtTransactions_RX_Split_PDF_Result.Text = "";
                        }
                        else if (txtTransactions_RX_Split_PDF_Result.Text == "")
                        {
                            txtTransactions_RX_Split_PDF_Result.Text = "";
                        }
                        else if (txtTransactions_RX_Split_PDF_Result.Text == "0")
                        {
                            txtTransactions_RX_Split_PDF_Result.Text = "Success";
                        }
                        else if (txtTransactions_RX_Split_PDF_Result.Text == "1")
                        {
                            txtTransactions_RX_Split_PDF_Result.Text = "Fail";
                        }
                        txtTransactions_RX_Split_TIF_Result.Text = myReader4["Transactions_RX_Split_TIF_Result"].ToString();
                        if (txtTransactions_RX_Split_TIF_Result.Text == "-1")
                        {
                            txtTransactions_RX_Split_TIF_Result.Text = "";
                        }
                        else if (txtTransactions_RX_Split_TIF_Result.Text == "")
                        {
                            txtTransactions_RX_Split_TIF_Result.Text = "";
                        }
                        else if (txtTransactions_RX_Split_TIF_Result.Text == "0")
                        {
                            txtTransactions_RX_Split_TIF_Result.Text = "Success";
                        }
                        else if (txtTransactions_RX_Split_TIF_Result.Text == "1")
                        {
                            txtTransactions_RX_Split_TIF_Result.Text = "Fail";
                        }
                        // BT_Reason is free text and is copied without any code mapping.
                        txtTransactions_RX_BT_Reason.Text = myReader4["Transactions_RX_BT_Reason"].ToString();

                        txtTransactions_RX_Split_TIF_Result.Text = myReader4["Transactions_RX_Split_TIF_Result"].ToString();
                        if (txtTransactions_RX_Split_TIF_Result.Text == "-1")
                        {
                            txtTransactions_RX_Split_TIF_Result.Text = "";
                        }
                        else if (txtTransactions_RX_Split_TIF_Result.Text == "")
                        {
                            txtTransactions_RX_Split_TIF_Result.Text = "";
                        }
                        else if (txtTransactions_RX_Split_TIF_Result.Text == "0")
                        {
                            txtTransactions_RX_Split_TIF_Result.Text = "Success";
                        }
                        else if (txtTransactions_RX_Split_TIF_Result.Text == "1")
                        {
                            txtTransactions_RX_Split_TIF_Result.Text = "Fail";
                        }
                        txtTransactions_RX_UNC_Copy_Result.Text = myReader4["Transactions_RX_UNC_Copy_Result"].ToString();
                        if (txtTransactions_RX_UNC_Copy_Result.Text == "-1")
                        {
                            txtTransactions_RX_UNC_Copy_Result.Text = "";
                        }
                        else if (txtTransactions_RX_UNC_Copy_Result.Text == "")
                        {
                            txtTransactions_RX_UNC_Copy_Result.Text = "";
                        }
                        else if (txtTransactions_RX_UNC_Copy_Result.Text == "0")
                        {
                            txtTransactions_RX_UNC_Copy_Result.Text = "Success";
                        }
                        else if (txtTransactions_RX_UNC_Copy_Result.Text == "1")
                        {
                            txtTransactions_RX_UNC_Copy_Result.Text = "Fail";
                        }
                        txtTransactions_RX_Dialogic_Result.Text = myReader4["Transactions_RX_Dialogic_Result"].ToString();
                        if (txtTransactions_RX_Dialogic_Result.Text == "-1")
                        {
                            txtTransactions_RX_Dialogic_Result.Text = "";
                        }
                        else if (txtTransactions_RX_Dialogic_Result.Text == "")
                        {
                            txtTransactions_RX_Dialogic_Result.Text = "";
                        }
                        else if (txtTransactions_RX_Dialogic_Result.Text == "0")
                        {
                            txtTransactions_RX_Dialogic_Result.Text = "Success";
                        }
                        else if (txtTransactions_RX_Dialogic_Result.Text == "1")
                        {
                            txtTransactions_RX_Dialogic_Result.Text = "Fail";
                        }
                        // Pages, CSID, CLID and SMTP parts are shown as raw column text with no
                        // mapping; only Restored_from_Audit below uses the Success/Fail codes.
                        txtTransactions_RX_pages_received.Text = myReader4["Transactions_RX_pages_received"].ToString();
                        txtTransactions_RX_Senders_CSID.Text = myReader4["Transactions_RX_Senders_CSID"].ToString();
                        txtTransactions_RX_CLID_from_network.Text = myReader4["Transactions_RX_CLID_from_network"].ToString();
                        txtTransactions_RX_SMTP_parts.Text = myReader4["Transactions_RX_SMTP_parts"].ToString();
                        txtTransactions_RX_Restored_from_Audit.Text = myReader4["Transactions_RX_Restored_from_Audit"].ToString();
                        if (txtTransactions_RX_Restored_from_Audit.Text == "-1")
                        {
                            txtTransactions_RX_Restored_from_Audit.Text = "";
                        }
                        else if (txtTransactions_RX_Restored_from_Audit.Text == "")
                        {
                            txtTransactions_RX_Restored_from_Audit.Text = "";
                        }
                        else if (txtTransactions_RX_Restored_from_Audit.Text == "0")
                        {
                            txtTransactions_RX_Restored_from_Audit.Text = "Success";
                        }
                        else if (txtTransactions_RX_Restored_from_Audit.Text == "1")
                        {
                            txtTransactions_RX_Restored_from_Audit.Text = "Fail";
                        }
                        txtTransactions_RX_Fax_Reference_No.Text = myReader4["Transactions_RX_Fax_Reference_No"].ToString();
                        txtTransactions_RX_Customer_External_Number.Text = myReader4["Transactions_RX_Customer_External_Number"].ToString();
                        txtTransactions_RX_Customer_Account.Text = myReader4["Transactions_RX_Customer_Account"].ToString();
                        txtTransactions_RX_Cost_Centre.Text = myReader4["Transactions_RX_Cost_Centre"].ToString();

                        txtTransactions_RX_Routed_to_EmailAddress1.Text = myReader4["Transactions_RX_Routed_to_EmailAddress1"].ToString();
                        txtTransactions_RX_Routed_to_EmailAddress2.Text = myReader4["Transactions_RX_Routed_to_EmailAddress2"].ToString();
                        txtTransactions_RX_Routed_to_EmailAddress3.Text = myReader4["Transactions_RX_Routed_to_EmailAddress3"].ToString();

                        txtTransactions_RX_Routed_to_UNC_Path.Text = myReader4["Transactions_RX_Routed_to_UNC_Path"].ToString();

                        // The log is HTML-encoded before it is placed in the text box, so the box
                        // posts no '<' back that request validation would refuse.
                        txtTransactions_RX_DETAILED_LOGS.Text = Server.HtmlEncode(myReader4["Transactions_RX_DETAILED_LOGS"].ToString());
                    }
                }
                // If an exception skips these lines, the finally block closes the connection and
                // its reader.
                myReader4.Close();
                conn4.Close();
            }
            catch (Exception ex)
            {
                // The exception text is placed inside the HTML span as it is, so a failed query or
                // a bad date shows its message in red above the form instead of ending the
                // request.
                lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + ex.Message + "</span><br />" + "&nbsp;<br />";
            }
            finally
            {
                // conn4 stays null when the connection string lookup or the constructor throws, so
                // this check avoids a NullReferenceException. Closing a connection that the try
                // block has already closed does nothing.
                if (conn4 != null)
                {
                    conn4.Close();
                }
            }
        }

        /// <summary>
        /// Button handler that returns to the list page; no state is carried back, so the list
        /// reloads from its own defaults.
        /// </summary>
        protected void goback(object sender, EventArgs e)
        {
            Response.Redirect("transactions_inbound.aspx");
        }

        /// <summary>
        /// Tab clicks post back, and since Page_Load loads data only on the first request, this
        /// only switches the visible view over the values already in the text boxes.
        /// </summary>
        protected void RadTabStrip2_TabClick(object sender, Telerik.Web.UI.RadTabStripEventArgs e)
        {
            FillPageView(e.Tab);
        }

        /// <summary>
        /// Selects the view by the tab's display text, so renaming a tab in the markup without
        /// changing the matching case here leaves clicks on it with no effect.
        /// </summary>
        protected void FillPageView(Telerik.Web.UI.RadTab Tab)
        {
            // Each case sets the tab strip and the multipage to the same index, so the order of
            // tabs must match the order of the page views; text matching no case leaves both
            // selections unchanged.
            switch (Tab.Text)
            {
                case "Results":
                    RadTabStrip2.SelectedIndex = 0;
                    RadMultiPage2.SelectedIndex = 0;
                    break;

                case "General":
                    RadTabStrip2.SelectedIndex = 1;
                    RadMultiPage2.SelectedIndex = 1;
                    break;

                case "Email Addresses":
                    RadTabStrip2.SelectedIndex = 2;
                    RadMultiPage2.SelectedIndex = 2;
                    break;

                case "UNC Path":
                    RadTabStrip2.SelectedIndex = 3;
                    RadMultiPage2.SelectedIndex = 3;
                    break;

                case "Detailed Log":
                    RadTabStrip2.SelectedIndex = 4;
                    RadMultiPage2.SelectedIndex = 4;
                    break;
            }
        }
    }
}
