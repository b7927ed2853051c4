/*
 * Edits, creates and deletes one row of Tbl_Provisioning_Sender_Dest, keyed by its domain. On the
 * first load, a did query value fills the form through populateform, and the hidden baID keeps the
 * stored domain. Without did, the form starts blank for a new entry. Save_BA updates when baID
 * holds a domain and inserts otherwise, after checking that the new domain is not already present.
 * Deleting takes two steps: Delete_BAconfirm copies baID into baIDtodelete and shows a confirm
 * panel. Delete_BA then removes that row, or Delete_Cancel restores the buttons. Save and delete
 * act only when their buttons were enabled on the first load.
 */
using Telerik.Web.UI;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace pririLio_Admin_Table_Management
{
    public class destination_domain_edit : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label lblerror1;
        protected System.Web.UI.WebControls.Panel pnlForm;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.UpdatePanel pnlUpdateBA;
        protected System.Web.UI.WebControls.Label lblerror;
        protected System.Web.UI.WebControls.Panel pnlConfirmDeleteContainer;
        protected System.Web.UI.WebControls.HiddenField baIDtodelete;
        protected System.Web.UI.WebControls.Label lblBAIDtodelete;
        protected System.Web.UI.WebControls.Button btnConfirmDelete;
        protected System.Web.UI.WebControls.Button btnCancelDelete;
        protected System.Web.UI.WebControls.Panel pnlConfirmDeleteSpacer;
        protected System.Web.UI.WebControls.Panel pnlFormContainer;
        protected System.Web.UI.WebControls.Panel pnlGrid;
        protected Telerik.Web.UI.RadTabStrip RadTabStrip2;
        protected System.Web.UI.WebControls.Panel pnlGridspacer;
        protected System.Web.UI.WebControls.Panel pnlGrid1;
        protected Telerik.Web.UI.RadMultiPage RadMultiPage2;
        protected Telerik.Web.UI.RadPageView RadPageView1;
        protected System.Web.UI.WebControls.HiddenField baID;
        protected System.Web.UI.WebControls.HiddenField bagID;
        protected System.Web.UI.WebControls.TextBox txtProvisioning_Sender_Domains_EmailAddress;
        protected System.Web.UI.WebControls.RequiredFieldValidator val2;
        protected System.Web.UI.WebControls.TextBox txtProvisioning_Sender_Domains_Customer_Account;
        protected System.Web.UI.WebControls.TextBox txtProvisioning_Sender_Domains_CSID;
        protected System.Web.UI.WebControls.TextBox txtProvisioning_Sender_Domains_Cost_Centre;
        protected System.Web.UI.WebControls.Button btnBASave;
        protected System.Web.UI.WebControls.Button btnBADelete;
        protected System.Web.UI.WebControls.Button btnBACancel;
        protected AjaxControlToolkit.RoundedCornersExtender rce2;
        protected AjaxControlToolkit.RoundedCornersExtender rce3;
        protected garbeLio.Footer Footer;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Same config and session gate as the list pages; each redirect ends the request.
            bool configExists = System.IO.File.Exists(Server.MapPath("~/pririLio_webconfig.xml"));
            if (!configExists)
            {
                Response.Redirect("default.aspx?config=true");
            }

            if (Session["cstr"] == null) { Response.Redirect("default.aspx?"); }
            if (Session["userisadmin"] == null) { Response.Redirect("default.aspx?"); }
            if (Session["userisadmin"] == "UNKNOWN") { Response.Redirect("default.aspx?"); }
            if (Session["userisadmin"] == "") { Response.Redirect("default.aspx?"); }

            try
            {
                // Buttons, panels and fields are set only on the first request; after that, view
                // state carries their state across the save and delete postbacks.
                if (!this.Page.IsPostBack)
                {
                    if (Session["userisadmin"] != null)
                    {
                        // Only an admin may save or delete a destination domain.
                        if (String.Equals((string)Session["userisadmin"], "True"))
                        {
                            // The flag must equal the string True exactly, so any other value,
                            // even true in lower case, disables both buttons. A non-string flag
                            // throws on the cast and ends up in the catch below.
                            btnBASave.Enabled = true;
                            btnBADelete.Enabled = true;
                        }
                        else
                        {
                            btnBASave.Enabled = false;
                            btnBADelete.Enabled = false;
                        }
                    }

                    // hide the confirm delete panel
                    pnlConfirmDeleteContainer.Visible = false;
                    // Delete stays hidden until populateform finds an existing row, so a blank new
                    // entry offers no delete.
                    btnBADelete.Visible = false;
                    pnlConfirmDeleteSpacer.Visible = false;

                    String strpassin = Request.QueryString["did"];

                    if (!string.IsNullOrEmpty(strpassin))
                    {
                        // showerror 0 clears any earlier message before loading.
                        populateform(strpassin, 0);
                        // bagID keeps the domain the page was opened with, while populateform sets
                        // baID from the row it actually finds.
                        bagID.Value = strpassin;
                        lblTitle.Text = "Edit Destination Domain";
                    }
                    else
                    {
                        lblTitle.Text = "New Destination Domain";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure during setup is shown in the error label instead of ending the page.
                lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + ex.Message + "</span><br />&nbsp;<br />";
            }
        }

        /// <summary>
        /// Loads the first row whose domain equals strpassin into the hidden key and the four text
        /// boxes, and shows Delete. If no row matches, the fields keep their values and Delete is
        /// left as it was. showerror 1 keeps the message already in lblerror, which Save_BA relies
        /// on for its already-exists notice.
        /// </summary>
        protected void populateform(String strpassin, Int32 showerror)
        {
            SqlConnection SqlX = null;
            try
            {
                if (showerror == 0)
                {
                    lblerror.Text = "";
                }

                SqlX = new SqlConnection(Session["cstr"].ToString());
                SqlX.Open();
                SqlCommand SqlC = SqlX.CreateCommand();
                string wherestr = "";
                // An empty strpassin leaves out the WHERE clause, so top 1 returns whichever row
                // the server yields first.
                if (strpassin != "")
                {
                    wherestr = wherestr + " where [Provisioning_Sender_Dest_Domain]  = @Domain";
                    SqlC.Parameters.AddWithValue("@Domain", strpassin ?? "");
                }

                SqlC.CommandText = "SELECT top 1 * FROM Tbl_Provisioning_Sender_Dest" + wherestr;
                SqlDataReader SqlR = SqlC.ExecuteReader();

                // top 1 means the loop body runs at most once.
                if (SqlR.HasRows)
                {
                    while (SqlR.Read())
                    {
                        // baID takes the domain as stored, and Save_BA later uses it as the key of
                        // the row to update.
                        baID.Value = SqlR["Provisioning_Sender_Dest_Domain"].ToString();
                        txtProvisioning_Sender_Domains_EmailAddress.Text = SqlR["Provisioning_Sender_Dest_Domain"].ToString();
                        txtProvisioning_Sender_Domains_Customer_Account.Text = SqlR["Provisioning_Sender_Dest_Customer_Account"].ToString();
                        txtProvisioning_Sender_Domains_CSID.Text = SqlR["Provisioning_Sender_Dest_CSID"].ToString();
                        txtProvisioning_Sender_Domains_Cost_Centre.Text = SqlR["Provisioning_Sender_Dest_Cost_Centre"].ToString();
                        btnBADelete.Visible = true;
                    }
                }
                SqlR.Close();

                SqlX.Close();
            }
            catch (Exception ex)
            {
                lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + ex.Message + "</span><br />&nbsp;<br />";
            }
            finally
            {
                // Closing the connection also closes a reader left open by an exception.
                if (SqlX != null)
                {
                    // On the error path this closes the connection; a second Close on an already
                    // closed connection does nothing.
                    SqlX.Close();
                }
            }
        }
        /// <summary>
        /// Empties the form, so the next save inserts rather than updates.
        /// </summary>
        protected void ClearNew(object sender, EventArgs e)
        {
            ClearForm();
        }

        protected void ClearForm()
        {
            // Clearing baID is what switches Save_BA from UPDATE to INSERT and makes it run the
            // duplicate check.
            baID.Value = "";
            txtProvisioning_Sender_Domains_EmailAddress.Text = "";
            txtProvisioning_Sender_Domains_Customer_Account.Text = "";
            txtProvisioning_Sender_Domains_CSID.Text = "";
            txtProvisioning_Sender_Domains_Cost_Centre.Text = "";
            btnBADelete.Visible = false;
        }

        protected void Delete_BAconfirm(object sender, EventArgs e)
        {
            // The key is copied into its own hidden field, so the row to delete is fixed at the
            // moment the confirm panel opens.
            baIDtodelete.Value = baID.Value;
            pnlConfirmDeleteContainer.Visible = true;
            // The label renders its text as markup, so the domain is HTML-encoded first.
            lblBAIDtodelete.Text = HttpUtility.HtmlEncode(baID.Value);
            // Save and Delete are hidden while the confirmation is pending.
            btnBADelete.Visible = false;
            btnBASave.Visible = false;
            pnlConfirmDeleteSpacer.Visible = true;
        }

        protected void Delete_Cancel(object sender, EventArgs e)
        {
            pnlConfirmDeleteContainer.Visible = false;
            // Restores the buttons and panels that Delete_BAconfirm hid or showed.
            btnBASave.Visible = true;
            btnBADelete.Visible = true;
            pnlConfirmDeleteSpacer.Visible = false;
        }

        protected void Delete_BA(object sender, EventArgs e)
        {
            // A disabled Delete button (not an admin) deletes nothing, even if its post is made by hand.
            if (!btnBADelete.Enabled)
            {
                return;
            }
            // Reads the key captured by Delete_BAconfirm, not baID.
            String strid = baIDtodelete.Value;

            // An empty key deletes nothing and leaves the confirm panel as it is.
            if (strid != "" )
            {

                int result = 0;
                if (result == 0)
                {

                    string queryString = "delete from Tbl_Provisioning_Sender_Dest where Provisioning_Sender_Dest_Domain = @Domain";
                    // The message is built before the delete and HTML-encoded because it goes into
                    // the label as markup.
                    string lbltext = HttpUtility.HtmlEncode(strid) + " deleted.";
                    using (SqlConnection connection = new SqlConnection(Session["cstr"].ToString()))
                    {
                        SqlCommand command = new SqlCommand(queryString, connection);
                        command.Parameters.AddWithValue("@Domain", strid ?? "");
                        try
                        {
                            connection.Open();
                            // The deleted message is shown after any run that does not throw,
                            // including one that matched no row.
                            command.ExecuteNonQuery();
                            lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + lbltext + "</span><br />&nbsp;<br />";
                            // After a delete the form is empty and baID is cleared, so a following
                            // save would insert.
                            ClearForm();
                            pnlConfirmDeleteContainer.Visible = false;
                            btnBASave.Visible = true;
                            pnlConfirmDeleteSpacer.Visible = false;
                            connection.Close();
                        }
                        catch (Exception ex)
                        {
                            // On failure the confirm panel stays open, so the user can confirm
                            // again or cancel.
                            lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + ex.Message + "</span><br />&nbsp;<br />";
                        }
                    }
                }
            }
        }

        // Save changes or additions to destination domains
        protected void Save_BA(object sender, EventArgs e)
        {
            // A disabled Save button (not an admin) saves nothing, even if its post is made by hand.
            if (!btnBASave.Enabled)
            {
                return;
            }
            // baID holds the stored domain of a loaded row, or is empty for a new one; this
            // decides between UPDATE and INSERT below.
            String strid = baID.Value;

            string queryString = "";
            string lbltext = "";

            Int32 gotoedit = 1;

            if (gotoedit == 1)
            {
                if (strid != "")
                {
                    // The update can rename the domain. @Domain is the new value from the text box
                    // and @OriginalDomain is the stored key, so changing example.org to
                    // example.net moves that row to the new key.
                    queryString = "UPDATE Tbl_Provisioning_Sender_Dest set Provisioning_Sender_Dest_Domain = @Domain, Provisioning_Sender_Dest_Customer_Account = @CustomerAccount, Provisioning_Sender_Dest_CSID = @CSID,  Provisioning_Sender_Dest_Cost_Centre = @CostCentre ";
                    queryString = queryString + " WHERE Provisioning_Sender_Dest_Domain = @OriginalDomain";
                    lbltext = HttpUtility.HtmlEncode(txtProvisioning_Sender_Domains_EmailAddress.Text) + " updated.";
                }
                else
                {
                    queryString = "INSERT INTO Tbl_Provisioning_Sender_Dest (Provisioning_Sender_Dest_Domain,Provisioning_Sender_Dest_Customer_Account,Provisioning_Sender_Dest_CSID,Provisioning_Sender_Dest_Cost_Centre)";
                    queryString = queryString + " VALUES (@Domain, @CustomerAccount, @CSID, @CostCentre)";
                    lbltext = HttpUtility.HtmlEncode(txtProvisioning_Sender_Domains_EmailAddress.Text) + " created.";
                }

                using (SqlConnection connection = new SqlConnection(Session["cstr"].ToString()))
                {
                    SqlCommand command = new SqlCommand(queryString, connection);
                    command.Parameters.AddWithValue("@Domain", txtProvisioning_Sender_Domains_EmailAddress.Text ?? "");
                    command.Parameters.AddWithValue("@CustomerAccount", txtProvisioning_Sender_Domains_Customer_Account.Text ?? "");
                    command.Parameters.AddWithValue("@CSID", txtProvisioning_Sender_Domains_CSID.Text ?? "");
                    command.Parameters.AddWithValue("@CostCentre", txtProvisioning_Sender_Domains_Cost_Centre.Text ?? "");
                    if (strid != "")
                    {
                        // @OriginalDomain is bound only for updates, matching the WHERE clause
                        // that only the UPDATE text contains.
                        command.Parameters.AddWithValue("@OriginalDomain", strid ?? "");
                    }

                    SqlConnection SqlXE = null;
                    try
                    {
                        // Check if domain exists if not insert
                        int alreadyExists = 0;
                        // Only inserts are checked for an existing domain; a rename made during an
                        // update is not checked here.
                        if (baID.Value == "")
                        {
                            SqlXE = new SqlConnection(Session["cstr"].ToString());
                            SqlXE.Open();
                            SqlCommand SqlCE = SqlXE.CreateCommand();

                            String wherestring = "";
                            wherestring = wherestring + " where [Provisioning_Sender_Dest_Domain]  = @Domain";
                            SqlCE.Parameters.AddWithValue("@Domain", txtProvisioning_Sender_Domains_EmailAddress.Text ?? "");

                            SqlCE.CommandText = "SELECT top 1 * FROM Tbl_Provisioning_Sender_Dest" + wherestring;
                            SqlDataReader SqlRE = SqlCE.ExecuteReader();

                            if (SqlRE.HasRows)
                            {
                                while (SqlRE.Read())
                                {
                                    // Any row read marks the domain as taken.
                                    alreadyExists = 1;
                                }
                            }
                            SqlRE.Close();

                            SqlXE.Close();

                        }
                        else
                        {
                            alreadyExists = 0;
                        }

                        if (alreadyExists == 1)
                        {
                            // The existing row is loaded into the form with showerror 1, which
                            // keeps this message. Because populateform sets baID, the next save
                            // becomes an update of that row.
                            lblerror.Text = "<span style='color:red;padding-bottom:20px;'>The Sender Domain " + HttpUtility.HtmlEncode(txtProvisioning_Sender_Domains_EmailAddress.Text) + " already exists and can be edited below if required.</span><br />&nbsp;<br />";

                            populateform(txtProvisioning_Sender_Domains_EmailAddress.Text, 1);
                        } else {
                            // Open Database, save data and close
                            connection.Open();
                            // The command's own connection is opened only now, after the check
                            // connection has been closed.
                            command.ExecuteNonQuery();
                            lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + lbltext + "</span><br />&nbsp;<br />";
                            
                            // After a successful save the form is cleared, so the page is ready
                            // for a new entry rather than showing the saved row.
                            ClearForm();
                            btnBADelete.Visible = false;
                            btnBACancel.Visible = true;
                            connection.Close();
                        }
                    }
                    
                    catch (Exception ex)
                    {
                        // Errors from the duplicate check and from the save both end here, and the
                        // form keeps what the user typed.
                        lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + ex.Message + "</span><br />&nbsp;<br />";
                    }
                    finally
                    {
                        // SqlXE is set only on the insert path, so the null test skips it for
                        // updates.
                        if (SqlXE != null)
                        {
                            SqlXE.Close();
                        }
                    }
                }
            }
        }
    }
}
