/*
 * Shows one outbound fax transaction from Tbl_Transactions_TX as read-only fields spread over five
 * tabs. Page_Load checks the config file and session values and redirects to default.aspx if any
 * is missing. On the first request it reads did, sname, seq and dt from the query string and calls
 * populateform when did is present. populateform runs two queries on one connection from
 * Session["cstr_transactions"]: the newest row with a sequence number above zero fills the boxes,
 * with numeric result codes turned into text, and rows with sequence number zero for the same
 * reference feed the Detailed Log box. Errors are written to lblerror.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using System.Data.SqlClient;
using System.Net.Mail;
using System.IO;
using System.Runtime.InteropServices;
using System.Web.Services;
using AjaxControlToolkit;
namespace pririLio_Admin_Table_Management
{
    public partial class transactions_outbound_view : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The first failing check redirects and ends the response, so
            // Session["userisadmin"].ToString() below is reached only when that value is not null.
            if (!System.IO.File.Exists(Server.MapPath("~/pririLio_webconfig.xml")))
            {
                Response.Redirect("default.aspx?config=true");
            }
            if (Session["cstr"] == null)
            {
                Response.Redirect("default.aspx?");
            }
            if (Session["userisadmin"] == null)
            {
                Response.Redirect("default.aspx?");
            }
            if (Session["userisadmin"].ToString() == "UNKNOWN")
            {
                Response.Redirect("default.aspx?");
            }
            if (Session["userisadmin"].ToString() == "")
            {
                Response.Redirect("default.aspx?");
            }

            // Only the form-filling step is inside the try; the redirects above run outside it.
            try
            {
                if (!this.Page.IsPostBack)
                {

                    // Each value is null when its key is absent from the query string.
                    string strpassin = Request.QueryString["did"];
                    string strpassin2 = Request.QueryString["sname"];
                    string strpassin3 = Request.QueryString["seq"];
                    string dt = Request.QueryString["dt"];

                    // A present but empty did ("did=") still enters here. populateform then adds
                    // no reference filter and shows the newest row matching the other values, for
                    // example ?did=&sname=FAX1 shows the highest-sequence row for server FAX1.
                    if (strpassin != null)
                    {//edit mode

                        populateform(strpassin, strpassin2, strpassin3, 0, dt);
                    }
                   
                }
            }
            catch (Exception ex)
            {
                lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + ex.Message + "</span><br />&nbsp;<br />";
            }
        }
     
        /// <summary>
        /// strpassin is the reference number, strpassin2 the server name, strpassin3 the sequence
        /// number and dt the sent or failed time. Each non-empty value adds an AND filter, bound as
        /// a parameter except the date. A showerror of 0 clears lblerror first, which is what
        /// Page_Load passes.
        /// </summary>
        protected void populateform(string strpassin, string strpassin2, string strpassin3, int showerror, string dt)
        {
            SqlConnection sc = null;
            try
            {
                if (showerror == 0)
                {
                    lblerror.Text = "";
                }
                // This reads Session["cstr_transactions"], not the Session["cstr"] value Page_Load
                // checks, so a missing transactions connection string throws here, is shown in
                // lblerror, and leaves sc null.
                sc = new SqlConnection(Session["cstr_transactions"].ToString());
                sc.Open();
                SqlCommand cmd = sc.CreateCommand();
                // The first query looks only at rows with a sequence number above zero; the second
                // query further down reads the rows whose sequence number is zero.
                string whereclause = " where transactions_tx_fax_seq_no > 0 ";
                string referenceNo = "";
                // Page_Load passes a reference number only when it is given; the other values may be
                // absent (null) or empty, and then add no filter.
                if (strpassin != "")
                {
                    // Binding the value as a parameter means a reference containing quotes is
                    // compared exactly as written.
                    whereclause = whereclause + " and [Transactions_TX_Fax_Reference_No]  = @did";
                    cmd.Parameters.AddWithValue("@did", strpassin ?? "");
                }
                if (!string.IsNullOrEmpty(strpassin2))
                {
                    whereclause = whereclause + " and [Transactions_TX_ServerName]  = @sname";
                    cmd.Parameters.AddWithValue("@sname", strpassin2 ?? "");
                }
                if (!string.IsNullOrEmpty(strpassin3))
                {
                    whereclause = whereclause + " and [Transactions_TX_Fax_Seq_No]  = @seq";
                    cmd.Parameters.AddWithValue("@seq", strpassin3 ?? "");
                }
                if (!string.IsNullOrEmpty(dt))
                {
                    // The date from the query string is reformatted to a fixed SQL Server form,
                    // for example "2/3/2024 10:05" becomes "2024-02-03 10:05:00.000".
                    // Convert.ToDateTime uses the server culture, so day/month order follows the
                    // server locale; an unreadable value throws and the error label is shown.
                    whereclause = whereclause + " and [Transactions_TX_DateTime_Sent_Failed]  = '" + Convert.ToDateTime(Server.UrlDecode(dt)).ToString("yyyy-MM-dd HH:mm:ss.fff") + "'";
                }

                // The highest sequence number is the newest attempt.
                cmd.CommandText = "SELECT top 1 * FROM Tbl_Transactions_TX" + whereclause + " order by Transactions_TX_Fax_Seq_No desc";
                // The query returns at most one row, so the loop below runs once or not at all;
                // when nothing matches, every box is left unchanged.
                SqlDataReader sda = cmd.ExecuteReader();

                if (sda.HasRows)
                {
                    while (sda.Read())
                    {
                        // referenceNo is kept for the second query; if nothing matched
                        // it stays "", which matches no row with a real reference.
                        referenceNo = sda["Transactions_TX_Fax_Reference_No"].ToString();

                        txtTransactions_TX_DateTime_Sent_Failed.Text = sda["Transactions_TX_DateTime_Sent_Failed"].ToString();

                        txtTransactions_TX_Destination_number.Text = sda["Transactions_TX_Destination_number"].ToString();

                        txtTransactions_TX_ServerName.Text = sda["Transactions_TX_ServerName"].ToString();

                        txtTransactions_TX_Transmission_Result.Text = sda["Transactions_TX_Transmission_Result"].ToString();

                        if (txtTransactions_TX_Transmission_Result.Text == "")
                        {
                            txtTransactions_TX_Transmission_Result.Text = "";
                        }
                        // Codes are matched one by one as exact strings. Every label differs from
                        // every code, so at most one replacement applies: "1" becomes "Fax Failed"
                        // and no later check matches it. A code not listed, such as "30", stays
                        // shown as the raw number.
                        if (txtTransactions_TX_Transmission_Result.Text == "-1")
                        {
                            txtTransactions_TX_Transmission_Result.Text = "Fax Not Processed Yet";
                        }
                        if (txtTransactions_TX_Transmission_Result.Text == "0")
                        {
                            txtTransactions_TX_Transmission_Result.Text = "Fax Sent Successfully";
                        }
                        if (txtTransactions_TX_Transmission_Result.Text == "1")
                        {
                            txtTransactions_TX_Transmission_Result.Text = "Fax Failed";
                        }
                        if (txtTransactions_TX_Transmission_Result.Text == "10")
                        {
                            txtTransactions_TX_Transmission_Result.Text = "File Access Issue";
                        }
                        if (txtTransactions_TX_Transmission_Result.Text == "11")
                        {
                            txtTransactions_TX_Transmission_Result.Text = "Required Files Missing";
                        }
                        if (txtTransactions_TX_Transmission_Result.Text == "12")
                        {
                            txtTransactions_TX_Transmission_Result.Text = "Sender Failed Authentication";
                        }
                        if (txtTransactions_TX_Transmission_Result.Text == "11")
                        {
                            txtTransactions_TX_Transmission_Result.Text = "Required Files Missing";
                        }
                        if (txtTransactions_TX_Transmission_Result.Text == "13")
                        {
                            txtTransactions_TX_Transmission_Result.Text = "Email Protective Marking Failure";
                        }
                        if (txtTransactions_TX_Transmission_Result.Text == "14")
                        {
                            txtTransactions_TX_Transmission_Result.Text = "Unsupported Attachments";
                        }
                        if (txtTransactions_TX_Transmission_Result.Text == "15")
                        {
                            txtTransactions_TX_Transmission_Result.Text = "Blank Message Nothing To Fax";
                        }
                        if (txtTransactions_TX_Transmission_Result.Text == "16")
                        {
                            txtTransactions_TX_Transmission_Result.Text = "Submitted For Rendering";
                        }
                        if (txtTransactions_TX_Transmission_Result.Text == "17")
                        {
                            txtTransactions_TX_Transmission_Result.Text = "File Access Issue After Rendering Phase";
                        }
                        if (txtTransactions_TX_Transmission_Result.Text == "18")
                        {
                            txtTransactions_TX_Transmission_Result.Text = "Rendering Failure";
                        }
                        if (txtTransactions_TX_Transmission_Result.Text == "19")
                        {
                            txtTransactions_TX_Transmission_Result.Text = "Invalid Recipients In Message";
                        }
                        if (txtTransactions_TX_Transmission_Result.Text == "20")
                        {
                            txtTransactions_TX_Transmission_Result.Text = "Submitted To Dispatcher";
                        }
                        if (txtTransactions_TX_Transmission_Result.Text == "21")
                        {
                            txtTransactions_TX_Transmission_Result.Text = "Fax Attempt Failed Will Retry";
                        }
                        if (txtTransactions_TX_Transmission_Result.Text == "22")
                        {
                            txtTransactions_TX_Transmission_Result.Text = "Fax In Progress";
                        }


                        txtTransactions_TX_SMTP_to_Sender_Result.Text = sda["Transactions_TX_SMTP_to_Sender_Result"].ToString();
                        // For the SMTP result, "-1" and an empty value both show as blank, "0" as
                        // Success, "1" as Fail, and any other value stays as read.
                        if (txtTransactions_TX_SMTP_to_Sender_Result.Text == "-1")
                        {
                            txtTransactions_TX_SMTP_to_Sender_Result.Text = "";
                        }
                        else
                        {
                            if (txtTransactions_TX_SMTP_to_Sender_Result.Text == "")
                            {
                                txtTransactions_TX_SMTP_to_Sender_Result.Text = "";
                            }
                            else
                            {
                                if (txtTransactions_TX_SMTP_to_Sender_Result.Text == "0")
                                {
                                    txtTransactions_TX_SMTP_to_Sender_Result.Text = "Success";
                                }
                                else
                                {
                                    if (txtTransactions_TX_SMTP_to_Sender_Result.Text == "1")
                                    {
                                        txtTransactions_TX_SMTP_to_Sender_Result.Text = "Fail";
                                    }

                                }

                            }

                        }


                        txtTransactions_TX_Dialogic_Result.Text = sda["Transactions_TX_Dialogic_Result"].ToString();
                        // The Dialogic result uses the same mapping as the SMTP result above.
                        if (txtTransactions_TX_Dialogic_Result.Text == "-1")
                        {
                            txtTransactions_TX_Dialogic_Result.Text = "";
                        }
                        else
                        {
                            if (txtTransactions_TX_Dialogic_Result.Text == "")
                            {
                                txtTransactions_TX_Dialogic_Result.Text = "";
                            }
                            else
                            {
                                if (txtTransactions_TX_Dialogic_Result.Text == "0")
                                {
                                    txtTransactions_TX_Dialogic_Result.Text = "Success";
                                }
                                else
                                {
                                    if (txtTransactions_TX_Dialogic_Result.Text == "1")
                                    {
                                        txtTransactions_TX_Dialogic_Result.Text = "Fail";
                                    }

                                }

                            }

                        }

                        txtTransactions_TX_Fax_Reference_No.Text = sda["Transactions_TX_Fax_Reference_No"].ToString();

                        txtTransactions_TX_Exchange_Tracking_Ref1.Text = sda["Transactions_TX_Exchange_Tracking_Ref"].ToString();
                        txtTransactions_TX_BT_Reason.Text = sda["Transactions_TX_BT_Reason"].ToString();
                        txtTransactions_TX_DateTime_From_Email.Text = sda["Transactions_TX_DateTime_From_Email"].ToString();
                        // The same sent or failed time column fills a second box as well as the
                        // one set near the top of the loop.
                        txtTransactions_TX_DateTime_Sent_Failed1.Text = sda["Transactions_TX_DateTime_Sent_Failed"].ToString();
                        txtTransactions_TX_Pages_sent.Text = sda["Transactions_TX_Pages_sent"].ToString();
                        txtTransactions_TX_Duration_seconds.Text = sda["Transactions_TX_Duration_seconds"].ToString();
                        txtTransactions_TX_Destination_CSID.Text = sda["Transactions_TX_Destination_CSID"].ToString();
                        txtTransactions_TX_Sender_CSID.Text = sda["Transactions_TX_Sender_CSID"].ToString();
                        txtTransactions_TX_Destination_name.Text = sda["Transactions_TX_Destination_name"].ToString();

                        txtTransactions_TX_EPM_Classification.Text = sda["Transactions_TX_EPM_Classification"].ToString();

                        // The ten custom fields are copied as read, with no mapping.
                        txtTransactions_TX_AppCustom1.Text = sda["Transactions_TX_AppCustom1"].ToString();
                        txtTransactions_TX_AppCustom2.Text = sda["Transactions_TX_AppCustom2"].ToString();
                        txtTransactions_TX_AppCustom3.Text = sda["Transactions_TX_AppCustom3"].ToString();
                        txtTransactions_TX_AppCustom4.Text = sda["Transactions_TX_AppCustom4"].ToString();
                        txtTransactions_TX_AppCustom5.Text = sda["Transactions_TX_AppCustom5"].ToString();
                        txtTransactions_TX_AppCustom6.Text = sda["Transactions_TX_AppCustom6"].ToString();
                        txtTransactions_TX_AppCustom7.Text = sda["Transactions_TX_AppCustom7"].ToString();
                        txtTransactions_TX_AppCustom8.Text = sda["Transactions_TX_AppCustom8"].ToString();
                        txtTransactions_TX_AppCustom9.Text = sda["Transactions_TX_AppCustom9"].ToString();
                        txtTransactions_TX_AppCustom10.Text = sda["Transactions_TX_AppCustom10"].ToString();
                        // The newest attempt's log is put here first; the zero-sequence rows read
                        // below may replace it.
                        txtTransactions_TX_DETAILED_LOGS.Text = Server.HtmlEncode(sda["Transactions_TX_DETAILED_LOGS"].ToString());



                    }
                }
                // The reader must be closed before the same connection runs the second query,
                // because a SqlConnection without multiple active result sets allows one open
                // reader at a time.
                sda.Close();


                // The command object is reused, so clearing removes @did, @sname and @seq from the
                // first query; each is added again only if needed. The sequence and date filters
                // are not applied to this second query.
                cmd.Parameters.Clear();
                whereclause = " where transactions_tx_fax_seq_no = 0 ";
                if (strpassin != "")
                {
                    whereclause = whereclause + " and [Transactions_TX_Fax_Reference_No]  = @did";
                    cmd.Parameters.AddWithValue("@did", strpassin ?? "");
                }
                if (!string.IsNullOrEmpty(strpassin2))
                {
                    whereclause = whereclause + " and [Transactions_TX_ServerName]  = @sname";
                    cmd.Parameters.AddWithValue("@sname", strpassin2 ?? "");
                }
               
                // The @uq condition ties these rows to the reference read by the first query. When
                // did was also given, both values must match, and the rows come in ascending
                // sequence order.
                cmd.CommandText = "SELECT * FROM Tbl_Transactions_TX" + whereclause + " and Transactions_TX_Fax_Reference_No = @uq order by Transactions_TX_Fax_Seq_No";
                cmd.Parameters.AddWithValue("@uq", referenceNo);
                SqlDataReader sda2 = cmd.ExecuteReader();
                string detailedLogs = "";
                // The log box is replaced only when at least one zero-sequence row exists;
                // otherwise it keeps the newest attempt's log set above.
                if (sda2.HasRows)
                {
                    while (sda2.Read())
                    {
                        detailedLogs = detailedLogs + Server.HtmlEncode(sda2["Transactions_TX_DETAILED_LOGS"].ToString()) + Environment.NewLine + "============================================================" + Environment.NewLine + txtTransactions_TX_DETAILED_LOGS.Text;

                    
                    }
             
                    txtTransactions_TX_DETAILED_LOGS.Text = detailedLogs;
                }
                sda2.Close();


                // If an exception is thrown, the finally block closes the connection and its reader.
                sc.Close();
                sc.Close();
            }
            catch (Exception ex)
            {
                // The message is HTML-encoded before it is placed inside the label's markup.
                lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + HttpUtility.HtmlEncode(ex.Message) + "</span><br />&nbsp;<br />";
            }
            finally
            {
                // sc is null when building the connection failed, such as when the session value
                // is missing; closing a SqlConnection that is already closed is allowed, so this
                // also runs after the closes above.
                if (sc != null)
                {
                    sc.Close();
                }
            }

        }
        /// <summary>
        /// Returns to transactions_outbound.aspx with no query string.
        /// </summary>
        protected void goback(Object sender, EventArgs e)
        {
            Response.Redirect("transactions_outbound.aspx");
 
        }
        protected void RadTabStrip2_TabClick(object sender, RadTabStripEventArgs e)
        {
            FillPageView(e.Tab);
        }
        /// <summary>
        /// Selects the tab and page view by the clicked tab's text, so indexes 0 to 4 must match
        /// the order of the tab strip and multipage. A tab with any other text leaves the selection
        /// as it was.
        /// </summary>
        protected void FillPageView(RadTab Tab)
        {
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
                case "Protective Marking":
                    RadTabStrip2.SelectedIndex = 2;
                    RadMultiPage2.SelectedIndex = 2;

                    break;
                case "Custom Fields":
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
