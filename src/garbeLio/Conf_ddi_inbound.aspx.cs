/*
 * Lists rows of the Tbl_Provisioning_DDI table in a Telerik grid, filtered by an optional search
 * phrase, for users whose session marks them as admin or as holding the OpsDDI right. Page_Load
 * first sends visitors without the config file or the expected session values back to
 * default.aspx, then checks permission, then loads the grid. The search button, paging and sorting
 * handlers all fetch rows through GetDataTable with the current text box value. Row binding and
 * the edit command both read the session admin flag, so that non-admins may only edit rows whose
 * UNC path is empty.
 */
namespace garbeLio
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Telerik.Web.UI;
    using Telerik;
    using System.Data.SqlClient;

    public partial class _ddi_inbound : System.Web.UI.Page
    {
        public void Page_Load(object sender, EventArgs e)
        {
            // check necessary info
            if (System.IO.File.Exists(Server.MapPath("~/pririLio_webconfig.xml")) == false)
            {
                // Response.Redirect with one argument ends the response, so each failed check
                // stops the page here and the later checks never run.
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

            if (Session["userisadmin"] == "UNKNOWN")
            {
                Response.Redirect("default.aspx?");
            }

            if (Session["userisadmin"] == "")
            {
                Response.Redirect("default.aspx?");
            }

            // check permissions
            // check admin
            if (!HasDDIPermission())
            {
                // have to set both as none
                lblerror1.Text = "Sorry, you do not have permission to view this page";
                // Returning before the load below means no rows are read for a user without
                // permission.
                pnlUpdateBA.Visible = false;
                return;
            }

            // On a postback with text in the search box the grid is not reloaded here, which
            // leaves the search button handler to bind the filtered rows.
            if ((IsPostBack == false))
            {
                LoadDataForRadGrid1();
            }
            else
            {
                if (string.IsNullOrEmpty(txtDomain.Text))
                {
                    LoadDataForRadGrid1();
                }
            }
        }

        /// <summary>
        /// True when the session admin flag or the OpsDDI flag is exactly the string "True",
        /// case-sensitive. A missing or non-string value becomes null through "as" and counts as
        /// false.
        /// </summary>
        private bool HasDDIPermission()
        {
            if (string.Equals(Session["userisadmin"] as string, "True"))
            {
                return true;
            }
            return string.Equals(Session["OpsDDI"] as string, "True");
        }

        public void search(object sender, EventArgs e)
        {
            if (!HasDDIPermission())
            {
                return;
            }
            // Binds at once, whereas LoadDataForRadGrid1 only sets the data source.
            RadGrid1.DataSource = this.GetDataTable(txtDomain.Text);
            RadGrid1.DataBind();
        }

        protected void RadGrid1_PageSizeChanged(Object sender, GridPageSizeChangedEventArgs e)
        {
            LoadDataForRadGrid1();
        }

        protected void RadGrid1_PageIndexChanged(Object sender, GridPageChangedEventArgs e)
        {
            LoadDataForRadGrid1();

        }

        protected void RadGrid1_SortCommand(Object sender, GridSortCommandEventArgs e)
        {
            LoadDataForRadGrid1();

        }

        private void LoadDataForRadGrid1()
        {
            if (!HasDDIPermission())
            {
                return;
            }
            // The search box keeps its phrase across postbacks, so paging and sorting keep the
            // search; an empty box returns every row.
            RadGrid1.DataSource = this.GetDataTable(txtDomain.Text);
        }


        /// <summary>
        /// Runs one query over the whole table and returns the rows as a DataTable. The phrase is
        /// passed as a parameter wrapped in % wildcards, so "0207" becomes "%0207%" and matches any
        /// row whose number, account, first e-mail address or UNC path contains it. An empty phrase
        /// drops the where clause and returns all rows.
        /// </summary>
        public System.Data.DataTable GetDataTable(string SearchPhrase)
        {
            string strwhere = "";
            if ((SearchPhrase != ""))
            {
                strwhere = " where (Provisioning_DDI_Number Like @SearchPhrase or Provisioning_DDI_Customer_Account Like @SearchPhrase or Provisioning_DDI_Route_to_EmailAddress1 Like @SearchPhrase or Provisioning_DDI_Route_to_UNC_Path Like @SearchPhrase)";
            }

            string strSQL = "select * from Tbl_Provisioning_DDI" + strwhere;
            // Session["cstr"] must be set here, because ToString on a missing value throws.
            string strconn = Session["cstr"].ToString();

            // Create a connection object and then fill in the adaptor

            SqlConnection SqlConnection1 = new SqlConnection(strconn);

            SqlDataAdapter myAdapter = new SqlDataAdapter();

            ////Create a select command, and pass in the SQL string required, and the connection object

            myAdapter.SelectCommand = new SqlCommand(strSQL, SqlConnection1);
            // The same test as above keeps the parameter in step with the where clause that refers
            // to it.
            if ((SearchPhrase != ""))
            {
                myAdapter.SelectCommand.Parameters.AddWithValue("@SearchPhrase", "%" + SearchPhrase + "%");
            }

            DataTable mydata = new DataTable();
            // Open is outside the try, so a failed open leaves nothing to close; once the
            // connection is open, finally closes it even when Fill throws.
            SqlConnection1.Open();
            try
            {
                myAdapter.Fill(mydata);
            }
            finally
            {
                SqlConnection1.Close();
            }
            //Return the gathered data
            return mydata;
        }
        /// <summary>
        /// For users whose admin flag is "False", hides the edit button on a row whose UNC path
        /// cell holds text, and treats "&amp;nbsp;", "" and " " as empty. Admins, and sessions with
        /// any other flag value, keep the button as rendered.
        /// </summary>
        protected void RadGrid1_ItemDataBound(object sender, GridItemEventArgs e)
        {
            if ((e.Item is GridDataItem))
            {
                GridDataItem item = e.Item as GridDataItem;

                // if you can't change the UNC path for a DDI once it's been set can't allow people to amend it except admins
                if (Session["userisadmin"] != null)
                {
                    if (string.Equals((String)Session["userisadmin"], "False"))
                    {
                        Control editButton = item["EditCommandColumn"].Controls[0];
                        if ((item["Provisioning_DDI_Route_to_UNC_Path"].Text == "&nbsp;"))
                        {
                            editButton.Visible = true;

                        }
                        else if ((item["Provisioning_DDI_Route_to_UNC_Path"].Text == ""))
                        {
                            editButton.Visible = true;
                        }
                        else if ((item["Provisioning_DDI_Route_to_UNC_Path"].Text == " "))
                        {
                            editButton.Visible = true;
                        }

                        else
                        {
                            editButton.Visible = false;
                        }

                    }
                }


            }

        }

        /// <summary>
        /// Admins, meaning any non-null flag other than "False", go straight to
        /// ddi_inbound_edit.aspx with t=1 and the row's DDI number. A "False" user is redirected
        /// only when the UNC path cell is "&amp;nbsp;"; otherwise the edit is cancelled and a
        /// message is shown in the label and as a browser alert.
        /// </summary>
        protected void RadGrid1_EditItem(object source, GridCommandEventArgs e)
        {
            if (!HasDDIPermission())
            {
                return;
            }
            if ((e.Item is GridDataItem))
            {
                GridDataItem item = (GridDataItem)e.Item;
                string strdid = item.GetDataKeyValue("Provisioning_DDI_Number").ToString();

                string strpath = item["Provisioning_DDI_Route_to_UNC_Path"].Text;


                if (Session["userisadmin"] != null)
                {
                    if (string.Equals((String)Session["userisadmin"], "False"))
                    {
                        if ((strpath != "&nbsp;"))
                        {
                            // Clearing edit items and switching off insert mode keeps the grid
                            // from opening an in-place editor for the refused row.
                            RadGrid1.MasterTableView.ClearEditItems();
                            e.Item.OwnerTableView.IsItemInserted = false;
                            lblerror1.Visible = true;
                            lblerror1.Text = "Sorry, you can't make any changes to a record which has a UNC path in it";
                            // The C# text \\' becomes \' in the script, so the apostrophe does not
                            // end the JavaScript string early.
                            ClientScript.RegisterStartupScript(GetType(), "alert", "alert('Sorry, you can\\'t make any changes to a record which has a UNC path in it')", true);

                        }
                        else
                        {
                            // ok we can make changes!
                            Response.Redirect("ddi_inbound_edit.aspx?t=1&did=" + Server.UrlEncode(strdid));
                        }

                    }
                    else
                    {
                        // admin
                        Response.Redirect("ddi_inbound_edit.aspx?t=1&did=" + Server.UrlEncode(strdid));
                    }
                }
            }

        }

    }

    // End Page Class
}
