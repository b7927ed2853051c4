/*
 * Creates, edits and deletes rows of Tbl_Provisioning_DDI, keyed by Provisioning_DDI_Number, using
 * the connection string held in Session["cstr"]. Page_Load checks access using session flags and,
 * on the first request, reads the "did" query value to choose edit or new mode. populateform fills
 * the controls and records the loaded number in the hidden baID field. Save_BA reads baID to
 * choose between an UPDATE matched on that original number and an INSERT, and ClearForm empties
 * baID so the next save inserts. Deletion takes two steps: Delete_BAconfirm copies baID into
 * baIDtodelete and shows a confirm panel, then Delete_BA or Delete_Cancel acts on it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Mail;
using System.Data.SqlClient;
using System.DirectoryServices.AccountManagement;


namespace pririLio_Admin_Table_Management
{
    public partial class ddi_inbound_edit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without the configuration file the user is sent back with config=true;
            // Response.Redirect ends the request, so the checks below do not run for that request.
            if (System.IO.File.Exists(Server.MapPath("~/pririLio_webconfig.xml")) == false)
            {
                Response.Redirect("default.aspx?config=true");
            }
            // Every database call on this page builds its SqlConnection from this session value,
            // so a session without it is redirected before any query runs.
            if (Session["cstr"] == null)
            {
                Response.Redirect("default.aspx?");
            }
            if (Session["userisadmin"] == null)
            {
                Response.Redirect("default.aspx?");
            }
            if (Session["userisadmin"] == "UNKNOWN")
            {
                Response.Redirect("default.aspx?");
            }
            if (Session["userisadmin"] == "")
            {
                Response.Redirect("default.aspx?");
            }

            // A user who is not an admin keeps the form only through the OpsDDI flag. When that
            // flag is present and not "True", the page still renders with a message, but
            // pnlUpdateBA is hidden instead of redirecting.
            if (Session["userisadmin"] != null)
            {
                if (string.Equals((string)Session["userisadmin"], "True"))
                {
                }
                else
                {
                    if (Session["OpsDDI"] != null)
                    {
                        if (string.Equals((string)Session["OpsDDI"], "True"))
                        {
                        }
                        else
                        {
                            lblerror1.Text = "Sorry, you do not have permission to view this page";
                            pnlUpdateBA.Visible = false;
                        }
                    }
                }
            }

            try
            {
                // Only the first request reads the query string and loads data; postbacks keep the
                // control values through view state, so reloading here would overwrite the user's
                // edits.
                if (!this.Page.IsPostBack)
                {
                    if (Session["userisadmin"] != null)
                    {
                        if (string.Equals((string)Session["userisadmin"], "True"))
                        {
                            btnBASave.Enabled = true;
                            btnBADelete.Enabled = true;
                        }
                        else
                        {
                            btnBASave.Enabled = true;
                            btnBADelete.Enabled = true;
                        }
                    }
                    // The confirm panel and delete button start hidden; populateform shows the
                    // delete button only when a matching row is found.
                    pnlConfirmDeleteContainer.Visible = false;
                    btnBADelete.Visible = false;
                    pnlConfirmDeleteSpacer.Visible = false;
                    string strProvisioning_Ba_ID = "";
                    try
                    {
                        // ASP.NET has already URL-decoded the query value, so UrlDecode turns any
                        // '+' into a space. For example, a value of "+441234" becomes " 441234",
                        // and the Replace(" ", "+") calls below restore it to "+441234".
                        strProvisioning_Ba_ID = Server.UrlDecode(Request.QueryString["did"].Replace("%2b", "+"));
                    }
                    catch (Exception)
                    {
                        // When "did" is absent, QueryString returns null and the Replace call
                        // throws; the exception lands here, and the page falls through to
                        // new-record mode.
                        strProvisioning_Ba_ID = null;
                    }
                    if (!string.IsNullOrEmpty(strProvisioning_Ba_ID))
                    {
                        populateform(strProvisioning_Ba_ID.Replace(" ", "+"), 0);
                        bagID.Value = strProvisioning_Ba_ID.Replace(" ", "+");
                        lblTitle.Text = "Edit Inbound DDI";
                    }
                    else
                    {
                        lblTitle.Text = "New Inbound DDI";
                    }
                }
            }
            catch (Exception msgerror)
            {
                lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + msgerror.Message + "</span><br />&nbsp;<br />";
            }
        }

        /// <summary>
        /// Loads one row into the form controls by DDI number. showerror 0 clears any previous
        /// message first, while 1 keeps the message the caller has just written, as Save_BA does on
        /// a duplicate.
        /// </summary>
        protected void populateform(string strpassin, int showerror)
        {
            SqlConnection cn = null;
            try
            {
                if (showerror == 0) lblerror.Text = "";
                cn = new SqlConnection(Session["cstr"].ToString());
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                string strSQLWhere = "";
                // An empty number adds no WHERE clause, so TOP 1 returns whichever row the server
                // yields first rather than no row.
                if (strpassin != "")
                {
                    strSQLWhere = strSQLWhere + " where [Provisioning_DDI_Number]  = @DDINumber";
                    cmd.Parameters.AddWithValue("@DDINumber", strpassin ?? "");
                }
                cmd.CommandText = "SELECT top 1 * FROM Tbl_Provisioning_DDI" + strSQLWhere;
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        // Setting baID from the stored number switches the form to edit mode:
                        // Save_BA will UPDATE the row matched on this value, even if the user
                        // changes the number text box.
                        baID.Value = dr["Provisioning_DDI_Number"].ToString();
                        txtProvisioning_DDI_Route_to_EmailAddress1.Text = dr["Provisioning_DDI_Route_to_EmailAddress1"].ToString();
                        txtProvisioning_DDI_Route_to_EmailAddress2.Text = dr["Provisioning_DDI_Route_to_EmailAddress2"].ToString();
                        txtProvisioning_DDI_Route_to_EmailAddress3.Text = dr["Provisioning_DDI_Route_to_EmailAddress3"].ToString();
                        txtProvisioning_DDI_Number.Text = dr["Provisioning_DDI_Number"].ToString();
                        txtProvisioning_DDI_Override_Number.Text = dr["Provisioning_DDI_Override_Number"].ToString();

                        txtProvisioning_DDI_Route_to_UNC_Path.Text = dr["Provisioning_DDI_Route_to_UNC_Path"].ToString();


                        txtProvisioning_DDI_Customer_Account.Text = dr["Provisioning_DDI_Customer_Account"].ToString();
                        txtProvisioning_DDI_Cost_Centre.Text = dr["Provisioning_DDI_Cost_Centre"].ToString();
                        txtProvisioning_DDI_RouteName.Text = dr["Provisioning_DDI_RouteName"].ToString();

                        txtProvisioning_DDI_Customer_Account.Text = dr["Provisioning_DDI_Customer_Account"].ToString();

                        // A stored value that is not among the dropdown items makes this
                        // assignment throw. The catch below shows the message, and the fields
                        // assigned above stay filled.
                        ddlProvisioning_DDI_Route_Format_PTB.SelectedValue = dr["Provisioning_DDI_Route_Format_PTB"].ToString();




                        // The delete button is shown only when a row has been loaded, so
                        // Delete_BAconfirm always has a number in baID to copy.
                        btnBADelete.Visible = true;
                    }
                }
                dr.Close();
                cn.Close();
            }
            catch (Exception msgerror)
            {
                lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + msgerror.Message + "</span><br />&nbsp;<br />";
            }
            finally
            {
                // Closing in finally covers the case where an exception skipped the close above;
                // closing a SqlConnection that is already closed does nothing.
                if (cn != null)
                {
                    cn.Close();
                }
            }
        }

        protected void ClearNew(object sender, EventArgs e)
        {
            ClearForm();
        }

        /// <summary>
        /// Empties the edit fields and baID, so the next Save_BA call inserts a new row. The route
        /// format dropdown keeps its current selection.
        /// </summary>
        protected void ClearForm()
        {
            baID.Value = "";
            txtProvisioning_DDI_Number.Text = "";
            txtProvisioning_DDI_Override_Number.Text = "";
            
            txtProvisioning_DDI_Route_to_EmailAddress1.Text = "";
            txtProvisioning_DDI_Route_to_EmailAddress2.Text = "";
            txtProvisioning_DDI_Route_to_EmailAddress3.Text = "";

            txtProvisioning_DDI_Route_to_UNC_Path.Text = "";
            
            
            txtProvisioning_DDI_Customer_Account.Text = "";
            txtProvisioning_DDI_Cost_Centre.Text = "";
            txtProvisioning_DDI_RouteName.Text = "";

            btnBADelete.Visible = false;
        }
        /// <summary>
        /// First step of deletion. It freezes the number to delete in baIDtodelete, shows it for
        /// confirmation, and hides Save and Delete so only the confirm panel's buttons can proceed.
        /// </summary>
        protected void Delete_BAconfirm(object sender, EventArgs e)
        {
            baIDtodelete.Value = baID.Value;
            pnlConfirmDeleteContainer.Visible = true;
            lblBAIDtodelete.Text = baID.Value;
            btnBADelete.Visible = false;
            btnBASave.Visible = false;
            pnlConfirmDeleteSpacer.Visible = true;
        }

        /// <summary>
        /// Backs out of the confirmation and restores the Save and Delete buttons; baIDtodelete
        /// keeps its value but is only read by Delete_BA.
        /// </summary>
        protected void Delete_Cancel(object sender, EventArgs e)
        {
            pnlConfirmDeleteContainer.Visible = false;
            btnBASave.Visible = true;
            btnBADelete.Visible = true;
            pnlConfirmDeleteSpacer.Visible = false;
        }

        /// <summary>
        /// Second step of deletion. It deletes the row whose number was captured in baIDtodelete
        /// during confirmation, not whatever baID holds now.
        /// </summary>
        protected void Delete_BA(object sender, EventArgs e)
        {
            string strBAIDtodelete = baIDtodelete.Value;

            // An empty captured number does nothing and shows no message.
            if (strBAIDtodelete != "")
            {
                int LinkCheck = 0;

                if (LinkCheck == 0)
                {
                    string strSQL = "delete from Tbl_Provisioning_DDI where Provisioning_DDI_Number = @DDINumber";

                    string strmsg = strBAIDtodelete + " deleted.";

                    using (SqlConnection cn = new SqlConnection(Session["cstr"].ToString()))
                    {
                        SqlCommand cmd = new SqlCommand(strSQL, cn);
                        cmd.Parameters.AddWithValue("@DDINumber", strBAIDtodelete ?? "");
                        try
                        {
                            cn.Open();
                            cmd.ExecuteNonQuery();

                            lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + strmsg + "</span><br />&nbsp;<br />";

                            // After a successful delete the form returns to new-record mode.
                            // ClearForm also hides the delete button, so only Save is restored
                            // below.
                            ClearForm();

                            pnlConfirmDeleteContainer.Visible = false;
                            btnBASave.Visible = true;
                            pnlConfirmDeleteSpacer.Visible = false;

                            cn.Close();
                        }
                        catch (Exception msgerror)
                        {
                            lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + msgerror.Message + "</span><br />&nbsp;<br />";
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Validates the routing fields, then inserts or updates depending on baID. For inserts it
        /// first checks whether the number already exists; if it does, it loads that row for
        /// editing instead of inserting.
        /// </summary>
        protected void Save_BA(object sender, EventArgs e)
        {
            string strBA_ID = baID.Value;
            string strSQL = "";
            string strmsg = "";
            int Create = 1;

            // The rule is that a row needs either a first email address or a UNC path, and without
            // an email it also needs a format. Each failed check overwrites lblerror, so only the
            // last message shows. For example, with every field and the dropdown empty, the UNC
            // message is replaced by the format message and then by the email message.
            if (txtProvisioning_DDI_Route_to_EmailAddress1.Text == "")
            {
                if (txtProvisioning_DDI_Route_to_UNC_Path.Text == "")
                {
                    Create = 0;
                lblerror.Text = "<span style='color:red;padding-bottom:20px;'>Please enter a UNC Path if no email is provided.</span><br />&nbsp;<br />";
                }
                if (ddlProvisioning_DDI_Route_Format_PTB.SelectedValue == "")
                {
                    Create = 0;
                lblerror.Text = "<span style='color:red;padding-bottom:20px;'>Please select a format if no email is provided.</span><br />&nbsp;<br />";
                }
            }
            if (txtProvisioning_DDI_Route_to_UNC_Path.Text == "")
            {
                if (txtProvisioning_DDI_Route_to_EmailAddress1.Text == "")
                {
                    Create = 0;
                lblerror.Text = "<span style='color:red;padding-bottom:20px;'>Please enter an email address if no UNC Path is provided.</span><br />&nbsp;<br />";
                }
            }

            if (Create == 1)
            {
                if (strBA_ID != "")
                {
                    // Every column, including Provisioning_DDI_Number itself, is set from the
                    // form, and the row is located by @OriginalNumber, which is the number
                    // originally loaded into baID. This is what allows the number to be renamed.
                    strSQL = "UPDATE Tbl_Provisioning_DDI set Provisioning_DDI_Override_Number = @OverrideNumber"
                        + ",Provisioning_DDI_Number = @Number"
                        + ", Provisioning_DDI_Route_to_EmailAddress1 = @EmailAddress1"
                        + ", Provisioning_DDI_Route_to_EmailAddress2 = @EmailAddress2"
                        + ", Provisioning_DDI_Route_to_EmailAddress3 = @EmailAddress3"
                        + ", Provisioning_DDI_Customer_Account = @CustomerAccount"
                        + ",  Provisioning_DDI_Cost_Centre = @CostCentre"
                        + ",   Provisioning_DDI_Route_to_UNC_Path = @UNCPath"
                        + ",  Provisioning_DDI_Route_Format_PTB = @RouteFormat"
                        + ", Provisioning_DDI_RouteName = @RouteName "
                        ;
                    strSQL = strSQL + " WHERE Provisioning_DDI_Number = @OriginalNumber";
                    strmsg = txtProvisioning_DDI_Number.Text + " updated.";
                }
                else
                {
                    strSQL = "INSERT INTO Tbl_Provisioning_DDI (Provisioning_DDI_Override_Number,[Provisioning_DDI_Number],[Provisioning_DDI_Customer_Account],[Provisioning_DDI_Cost_Centre],[Provisioning_DDI_RouteName],[Provisioning_DDI_Route_to_EmailAddress1],[Provisioning_DDI_Route_to_EmailAddress2],[Provisioning_DDI_Route_to_EmailAddress3],[Provisioning_DDI_Route_to_UNC_Path],[Provisioning_DDI_Route_Format_PTB])";
                    strSQL = strSQL + " VALUES (@OverrideNumber, @Number,@CustomerAccount, @CostCentre,@RouteName,@EmailAddress1,@EmailAddress2,@EmailAddress3,@UNCPath,@RouteFormat)";
                    strmsg = txtProvisioning_DDI_Number.Text + " created.";
                }

                using (SqlConnection cn = new SqlConnection(Session["cstr"].ToString()))
                {
                    SqlCommand cmd = new SqlCommand(strSQL, cn);
                    cmd.Parameters.AddWithValue("@OverrideNumber", txtProvisioning_DDI_Override_Number.Text);
                    cmd.Parameters.AddWithValue("@Number", txtProvisioning_DDI_Number.Text);
                    cmd.Parameters.AddWithValue("@EmailAddress1", txtProvisioning_DDI_Route_to_EmailAddress1.Text);
                    cmd.Parameters.AddWithValue("@EmailAddress2", txtProvisioning_DDI_Route_to_EmailAddress2.Text);
                    cmd.Parameters.AddWithValue("@EmailAddress3", txtProvisioning_DDI_Route_to_EmailAddress3.Text);
                    cmd.Parameters.AddWithValue("@CustomerAccount", txtProvisioning_DDI_Customer_Account.Text);
                    cmd.Parameters.AddWithValue("@CostCentre", txtProvisioning_DDI_Cost_Centre.Text);
                    cmd.Parameters.AddWithValue("@UNCPath", txtProvisioning_DDI_Route_to_UNC_Path.Text);
                    cmd.Parameters.AddWithValue("@RouteFormat", ddlProvisioning_DDI_Route_Format_PTB.SelectedValue);
                    cmd.Parameters.AddWithValue("@RouteName", txtProvisioning_DDI_RouteName.Text);
                    // @OriginalNumber is added only for updates, because the INSERT text has no
                    // such parameter.
                    if (strBA_ID != "")
                    {
                        cmd.Parameters.AddWithValue("@OriginalNumber", strBA_ID ?? "");
                    }
                    SqlConnection sCn = null;
                    try
                    {
                        int dupe = 0;
                        // The existence check runs only for new records, on its own connection
                        // (sCn), before cn is opened; edits skip it with dupe left at 0.
                        if (baID.Value == "")
                        {
                            sCn = new SqlConnection(Session["cstr"].ToString());
                            sCn.Open();
                            SqlCommand sCmd = sCn.CreateCommand();
                            string strSQLWhere = "";
                            strSQLWhere = strSQLWhere + " where [Provisioning_DDI_Number]  = @DDINumber";
                            sCmd.Parameters.AddWithValue("@DDINumber", txtProvisioning_DDI_Number.Text);
                            sCmd.CommandText = "SELECT top 1 * FROM Tbl_Provisioning_DDI" + strSQLWhere;
                            SqlDataReader sDr = sCmd.ExecuteReader();
                            if (sDr.HasRows)
                            {
                                while (sDr.Read())
                                {
                                    dupe = 1;
                                }
                            }
                            sDr.Close();
                            sCn.Close();
                        }
                        else
                        {
                            dupe = 0;
                        }
                        if (dupe == 1)
                        {
                            lblerror.Text = "<span style='color:red;padding-bottom:20px;'>The DDI " + txtProvisioning_DDI_Number.Text + " already exists and can be edited below if required.</span><br />&nbsp;<br />";
                            // showerror 1 keeps the duplicate message just written. Loading the
                            // existing row also sets baID, so a second Save updates that row
                            // instead of trying to insert again.
                            populateform(txtProvisioning_DDI_Number.Text, 1);
                        }
                        else
                        {
                            cn.Open();
                            cmd.ExecuteNonQuery();

                            lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + strmsg + "</span><br />&nbsp;<br />";

                            // After a successful save the form is cleared back to new-record mode,
                            // so repeated saves do not resend the same update.
                            ClearForm();

                            btnBADelete.Visible = false;
                            btnBACancel.Visible = true;
                            cn.Close();
                        }
                    }
                    catch (Exception msgerror)
                    {
                        lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + msgerror.Message + "</span><br />&nbsp;<br />";
                    }
                    finally
                    {
                        // sCn is only created on the insert path and is not covered by the using
                        // block, so it is closed here even if the check or the save throws.
                        if (sCn != null)
                        {
                            sCn.Close();
                        }
                    }
                }
            }
        }
    }
}
