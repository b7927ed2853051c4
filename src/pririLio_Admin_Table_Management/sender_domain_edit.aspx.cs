/*
 * Edits one row of Tbl_Provisioning_Sender_Domains, keyed by its email address. Page_Load checks
 * for the config file and the session values, then on the first request either loads the row named
 * by the "did" query value or prepares a blank form. The "t" query value picks the Sender Domain
 * or Specific User wording and the Cancel target. The hidden field baID holds the key of the
 * loaded row. Save_BA updates that row when baID is set, and inserts after a duplicate check when
 * it is empty. Deleting takes two posts: Delete_BAconfirm copies baID into baIDtodelete, then
 * Delete_BA removes that row. The admin flag sets whether Save and Delete are enabled, and both
 * handlers return early when their button is disabled.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Telerik.Web.UI;


namespace pririLio_Admin_Table_Management
{
    public partial class sender_domain_edit : System.Web.UI.Page
    {
        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {

            //check config exists
            if (System.IO.File.Exists(Server.MapPath("~/pririLio_webconfig.xml")) == false)
            {
                // Response.Redirect(url) ends the response, so each failed check stops the page
                // there; a missing config file is caught before a missing session.
                Response.Redirect("default.aspx?config=true");
            }


            //check cstr still exists
            if (Session["cstr"] == null)
            {
                Response.Redirect("default.aspx?");
            }

            //check user is an admin
            if (Session["userisadmin"] == null)
            {
                Response.Redirect("default.aspx?");
            }

            // These checks turn away the "UNKNOWN" and empty flags; a value such as "False" still
            // reaches the form, with Save and Delete disabled below.
            if (Session["userisadmin"] == "UNKNOWN")
            {
                Response.Redirect("default.aspx?");
            }

            if (Session["userisadmin"] == "")
            {
                Response.Redirect("default.aspx?");
            }

            // Any exception during setup is shown in lblerror instead of failing the whole page.
            try
            {
                if (!this.Page.IsPostBack)
                {
                    if (Session["userisadmin"] != null)
                    {
                        // Only the exact string "True" enables the buttons. Their Enabled state is
                        // kept across postbacks, and Save_BA and Delete_BA check it.
                        if (string.Equals((String)Session["userisadmin"], "True"))
                        {
                            //user is admin
                            btnBASave.Enabled = true;
                            btnBADelete.Enabled = true;
                        }
                        else
                        {
                            //user is not admin
                            btnBASave.Enabled = false;
                            btnBADelete.Enabled = false;
                        }
                    }


                    // The delete confirmation and the Delete button start hidden. populateform
                    // shows Delete only when it finds the row, so a new record never offers
                    // Delete.
                    pnlConfirmDeleteContainer.Visible = false;
                    btnBADelete.Visible = false;
                    pnlConfirmDeleteSpacer.Visible = false;
                    //check to see if page passed a query string value
                    string strpassin = Request.QueryString["did"];

                    if (!string.IsNullOrEmpty(strpassin))
                    {
                        // Passing 0 clears any earlier message before loading. bagID keeps the
                        // requested key, while baID is set only if the row is found.
                        populateform(strpassin, 0);
                        bagID.Value = strpassin;

                        // Only "1" gives the Sender Domain wording. Any other value, or none,
                        // gives the Specific User wording and makes Cancel return to t=2.
                        if (Request.QueryString["t"] == "1")
                        {
                            lblTitle.Text = "Edit Sender Domain";
                            pnlMsg.Visible = true; //only on this tab


                            btnBACancel.PostBackUrl = "~/sender_domains.aspx?t=1";

                        }
                        else
                        {

                            lblTitle.Text = "Edit Specific User";

                            // The same form serves both lists; only the title, the tab caption and
                            // the Cancel target differ.
                            Telerik.Web.UI.RadTab tabitem = RadTabStrip2.FindTabByText("Sender Domain");
                            tabitem.Text = "Specific User";





                            btnBACancel.PostBackUrl = "~/sender_domains.aspx?t=2";


                        }
                    }
                    else
                    {
                        //new
                        //check tab from passed from sender domains

                        if (Request.QueryString["t"] == "1")
                        {
                            lblTitle.Text = "New Sender Domain";

                            // A new sender domain starts with "*@" in the address box; a new
                            // specific user starts with an empty box.
                            txtProvisioning_Sender_Domains_EmailAddress.Text = "*@";

                            btnBACancel.PostBackUrl = "~/sender_domains.aspx?t=1";

                        }
                        else
                        {
                            lblTitle.Text = "New Specific User";



                            Telerik.Web.UI.RadTab tabitem = RadTabStrip2.FindTabByText("Sender Domain");
                            tabitem.Text = "Specific User";




                            btnBACancel.PostBackUrl = "~/sender_domains.aspx?t=2";


                        }









                    }
                }
            }



            catch (Exception ex)
            {

                lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + ex.Message + "</span><br />&nbsp;<br />";
            }
        }

        #endregion

        #region populateform
        /// <summary>
        /// Loads at most one row whose address equals strpassin. An empty strpassin drops the WHERE
        /// clause, so the first row the table returns is loaded. A nonzero showerror keeps the
        /// current message, as Save_BA needs when it reports a duplicate. When no row matches, the
        /// fields keep their values and Delete stays hidden.
        /// </summary>
        protected void populateform(string strpassin, int showerror)
        {
            SqlConnection conn = null;
            try
            {
                if (showerror == 0)
                {
                    lblerror.Text = "";
                }


                conn = new SqlConnection(Session["cstr"].ToString());
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();



                string ExecStr = "";
                if (strpassin != "")
                {
                    ExecStr += " where [Provisioning_Sender_Domains_EmailAddress]  = @EmailAddress";
                    cmd.Parameters.AddWithValue("@EmailAddress", strpassin);

                }
                cmd.CommandText = "SELECT top 1 * FROM Tbl_Provisioning_Sender_Domains" + ExecStr;
                SqlDataReader dr = cmd.ExecuteReader();

                if (dr.HasRows == true)
                {
                    while (dr.Read())
                    {
                        // Setting baID to the stored address makes the next Save an UPDATE of this
                        // row.
                        baID.Value = dr["Provisioning_Sender_Domains_EmailAddress"].ToString();
                        txtProvisioning_Sender_Domains_EmailAddress.Text = dr["Provisioning_Sender_Domains_EmailAddress"].ToString();
                        txtProvisioning_Sender_Domains_Customer_Account.Text = dr["Provisioning_Sender_Domains_Customer_Account"].ToString();

                        txtProvisioning_Sender_Domains_CSID.Text = dr["Provisioning_Sender_Domains_CSID"].ToString();
                        txtProvisioning_Sender_Domains_Cost_Centre.Text = dr["Provisioning_Sender_Domains_Cost_Centre"].ToString();







                        btnBADelete.Visible = true;



                    }


                }

                dr.Close();
                conn.Close();

            }



            catch (Exception ex)
            {

                // The finally block below closes the connection whether the load succeeded or
                // threw.
                lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + ex.Message + "</span><br />&nbsp;<br />";
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }
        #endregion

        #region ClearNew
        protected void ClearNew(object sender, EventArgs e)
        {

            ClearForm();



        }
        #endregion

        #region ClearForm
        protected void ClearForm()
        {

            // An empty baID makes the next Save an INSERT and gives Delete nothing to remove.
            baID.Value = "";

            txtProvisioning_Sender_Domains_EmailAddress.Text = "";
            txtProvisioning_Sender_Domains_Customer_Account.Text = "";

            txtProvisioning_Sender_Domains_CSID.Text = "";
            txtProvisioning_Sender_Domains_Cost_Centre.Text = "";




            btnBADelete.Visible = false;

        }
        #endregion

        #region Delete_BA

        protected void Delete_BAconfirm(object sender, EventArgs e)
        {
            // The key is copied at the moment the user asks to delete, so the confirmed delete
            // acts on the record that was shown. Save and Delete are hidden while the confirmation
            // is open.
            baIDtodelete.Value = baID.Value;
            pnlConfirmDeleteContainer.Visible = true;
            lblBAIDtodelete.Text = baID.Value;
            btnBADelete.Visible = false;
            btnBASave.Visible = false;
            pnlConfirmDeleteSpacer.Visible = true;

        }

        protected void Delete_Cancel(object sender, EventArgs e)
        {
            // Cancelling puts back the buttons that Delete_BAconfirm hid and leaves both hidden
            // keys unchanged.
            pnlConfirmDeleteContainer.Visible = false;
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




            //check something  to delete
            String strbaIDtodelete = baIDtodelete.Value;
            // An empty key, from confirming on a form with no loaded row, deletes nothing and
            // shows no message.
            if (strbaIDtodelete != "")
            {
                int candelete = 0;



                if (candelete == 0)
                {

                    string ExecStr = "delete from Tbl_Provisioning_Sender_Domains where Provisioning_Sender_Domains_EmailAddress = @EmailAddress";
                    String strMessage = strbaIDtodelete + " deleted.";


                    // The using block disposes the connection when the block exits, including
                    // after an exception.
                    using (SqlConnection conn = new SqlConnection(Session["cstr"].ToString()))
                    {
                        try
                        {
                            using (SqlCommand cmd = new SqlCommand(ExecStr, conn))
                            {
                                cmd.Parameters.AddWithValue("@EmailAddress", strbaIDtodelete);
                                conn.Open();
                                cmd.ExecuteNonQuery();
                                // The success message uses the same red styling as the error
                                // messages.
                                lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + strMessage + "</span><br />&nbsp;<br />";

                                // Clearing the form empties baID, so after a delete the form
                                // behaves as a new-record form.
                                ClearForm();

                                pnlConfirmDeleteContainer.Visible = false;
                                btnBASave.Visible = true;
                                pnlConfirmDeleteSpacer.Visible = false;
                                conn.Close();
                            }
                        }
                        catch (Exception ex)
                        {
                            lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + ex.Message + "</span><br />&nbsp;<br />";
                        }
                    }
                }
            }
        }

        #endregion

        #region Save_BA
        protected void Save_BA(object sender, EventArgs e)
        {
            // A disabled Save button (not an admin) saves nothing, even if its post is made by hand.
            if (!btnBASave.Enabled)
            {
                return;
            }




            //insert or update


            String myID = baID.Value;


            String ExecStr = "";
            String strMessage = "";
            int candelete = 1;




            if (candelete == 1)
            {


                // A non-empty baID means a row was loaded. The UPDATE finds that row by its old
                // key in @ID and writes the edited address from @EmailAddress. For example, a row
                // loaded as "*@a.com" and saved as "*@b.com" is rewritten in place. Only inserts
                // go through the duplicate check below.
                if (myID != "")
                {
                    ExecStr = "UPDATE Tbl_Provisioning_Sender_Domains set Provisioning_Sender_Domains_EmailAddress = @EmailAddress, Provisioning_Sender_Domains_Customer_Account = @CustomerAccount, Provisioning_Sender_Domains_CSID = @CSID,  Provisioning_Sender_Domains_Cost_Centre = @CostCentre ";

                    ExecStr += " WHERE Provisioning_Sender_Domains_EmailAddress = @ID";



                    strMessage = txtProvisioning_Sender_Domains_EmailAddress.Text + " updated.";
                }
                else
                {
                    ExecStr = "INSERT INTO Tbl_Provisioning_Sender_Domains (Provisioning_Sender_Domains_EmailAddress,Provisioning_Sender_Domains_Customer_Account,Provisioning_Sender_Domains_CSID,Provisioning_Sender_Domains_Cost_Centre)";

                    ExecStr += " VALUES (@EmailAddress, @CustomerAccount, @CSID, @CostCentre)";

                    strMessage = txtProvisioning_Sender_Domains_EmailAddress.Text + " created." ;
                }



                using (SqlConnection conn = new SqlConnection(Session["cstr"].ToString()))
                {
                    SqlConnection conn2 = null;
                    try
                    {
                        using (SqlCommand cmd = new SqlCommand(ExecStr, conn))
                        {
                            cmd.Parameters.AddWithValue("@EmailAddress", txtProvisioning_Sender_Domains_EmailAddress.Text);
                            cmd.Parameters.AddWithValue("@CustomerAccount", txtProvisioning_Sender_Domains_Customer_Account.Text);
                            cmd.Parameters.AddWithValue("@CSID", txtProvisioning_Sender_Domains_CSID.Text);
                            cmd.Parameters.AddWithValue("@CostCentre", txtProvisioning_Sender_Domains_Cost_Centre.Text);
                            // @ID is bound for both statements, but only the UPDATE text refers to
                            // it; on an insert it is the empty baID.
                            cmd.Parameters.AddWithValue("@ID", myID);

                            int gotrow;


                            // check not a row called that already
                            gotrow = 0;
                            // The insert path looks up the entered address on a second connection
                            // before the main one opens. Any matching row sets gotrow to 1.
                            if (baID.Value == "")
                            {
                                conn2 = new SqlConnection(Session["cstr"].ToString());
                                conn2.Open();
                                SqlCommand cmd2 = conn2.CreateCommand();



                                string ExecStr2 = "";

                                ExecStr2 += " where [Provisioning_Sender_Domains_EmailAddress]  = @EmailAddress";
                                cmd2.Parameters.AddWithValue("@EmailAddress", txtProvisioning_Sender_Domains_EmailAddress.Text);

                                cmd2.CommandText = "SELECT top 1 * FROM Tbl_Provisioning_Sender_Domains" + ExecStr2;
                                SqlDataReader dr2 = cmd2.ExecuteReader();

                                if (dr2.HasRows == true)
                                {
                                    while (dr2.Read())
                                    {
                                        gotrow = 1;
                                    }


                                }

                                dr2.Close();
                                conn2.Close();


                            }
                            else
                            {
                                gotrow = 0;
                            }


                            // When a duplicate is found nothing is written. Instead the existing
                            // row is loaded with showerror 1, which keeps the message and sets
                            // baID, so the next Save updates that row.
                            if (gotrow != 1)
                            {
                                conn.Open();
                                cmd.ExecuteNonQuery();
                                lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + strMessage + "</span><br />&nbsp;<br />";

                                // After a successful insert or update the form is cleared, so
                                // another Save would insert a new record.
                                ClearForm();
                                btnBADelete.Visible = false;
                                btnBACancel.Visible = true;

                                conn.Close();
                            }
                            else
                            {
                                lblerror.Text = "<span style='color:red;padding-bottom:20px;'>The Sender Domain " + txtProvisioning_Sender_Domains_EmailAddress.Text + " already exists and can be edited below if required.</span><br />&nbsp;<br />";


                                populateform(txtProvisioning_Sender_Domains_EmailAddress.Text, 1);
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        lblerror.Text = "<span style='color:red;padding-bottom:20px;'>" + ex.Message + "</span><br />&nbsp;<br />";
                    }
                    finally
                    {
                        // conn2 is not in a using block, so it is closed here; conn closes through
                        // its using block.
                        if (conn2 != null)
                        {
                            conn2.Close();
                        }
                    }
                }
            }
        }
        #endregion

    }


}
