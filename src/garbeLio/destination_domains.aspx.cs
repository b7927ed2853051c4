/*
 * Lists rows of Tbl_Provisioning_Sender_Dest in a RadGrid and sends the chosen row to the edit
 * page. Page_Load checks that the config file exists and that the session holds a connection
 * string and an admin flag, and redirects to default.aspx if not. It fills the grid only on the
 * first request. The search button and the grid's page-size, paging and sort events all go through
 * GetDataTable with the text of txtDomain, so the grid keeps the current filter. Choosing a row
 * redirects with its domain as the did query value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using System.Data.SqlClient;

namespace garbeLio
{
    public class _destination_domains : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label lblerror1;
        protected System.Web.UI.WebControls.Panel pnlForm;
        protected System.Web.UI.UpdatePanel pnlUpdateBA;
        protected System.Web.UI.WebControls.Panel pnlFormContainer;
        protected System.Web.UI.WebControls.Panel pnlGrid;
        protected Telerik.Web.UI.RadTabStrip RadTabStrip2;
        protected System.Web.UI.WebControls.Panel pnlGridspacer;
        protected System.Web.UI.WebControls.Panel pnlGrid1;
        protected Telerik.Web.UI.RadMultiPage RadMultiPage2;
        protected Telerik.Web.UI.RadPageView RadPageView1;
        protected System.Web.UI.WebControls.TextBox txtDomain;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Button btnNew;
        protected Telerik.Web.UI.RadGrid RadGrid1;
        protected AjaxControlToolkit.RoundedCornersExtender rce2;
        protected System.Web.UI.WebControls.Label lblerror;
        protected Footer Footer;

        public void Page_Load(object sender, System.EventArgs e)
        {
            // The config file check runs first, so a missing setup sends the user to default.aspx
            // with config=true before any session check.
            bool configExists = System.IO.File.Exists(Server.MapPath("~/pririLio_webconfig.xml"));
            if (!configExists)
            {
                // Response.Redirect with one argument ends the request, so the session checks
                // below are not reached when the config file is missing.
                Response.Redirect("default.aspx?config=true");
            }
            // Each check sends the user back to default.aspx when the session lacks the connection
            // string or the admin flag that later queries and pages read.
            if ( Session["cstr"] == null ) { Response.Redirect("default.aspx?"); }
            if (Session["userisadmin"] == null) { Response.Redirect("default.aspx?"); }
            if (Session["userisadmin"] == "UNKNOWN") { Response.Redirect("default.aspx?"); }
            if (Session["userisadmin"] == "") { Response.Redirect("default.aspx?"); }
            // If not a postback reload grid
            if( !IsPostBack ) {
                // Only the first request sets the data source here; on postbacks the search and
                // grid event handlers reload it.
                LoadDataForRadGrid1();
            }
        }

        public void search(object sender, System.EventArgs e) {
            // Search binds immediately with the typed phrase; the paging and sort handlers reload
            // with the same phrase from the search box.
            RadGrid1.DataSource = GetDataTable(txtDomain.Text);
            RadGrid1.DataBind();
        }

        protected void RadGrid1_PageSizeChanged(object sender, GridPageSizeChangedEventArgs e)        {
            // Reloads the filtered table for the new page size.
            LoadDataForRadGrid1();
        }

        protected void RadGrid1_PageIndexChanged(object sender, GridPageChangedEventArgs e)        {
            LoadDataForRadGrid1();
        }

        protected void RadGrid1_SortCommand(object sender, GridSortCommandEventArgs e)        {
            LoadDataForRadGrid1();
        }

        /// <summary>
        /// Reads the filter from txtDomain, so paging and sorting keep the last searched phrase; an
        /// empty box loads every row.
        /// </summary>
        private void LoadDataForRadGrid1()        {
            RadGrid1.DataSource = GetDataTable(txtDomain.Text);
        }

        /// <summary>
        /// Builds a SELECT over Tbl_Provisioning_Sender_Dest, adds a contains-match WHERE clause
        /// when the phrase is non-empty, and fills a new DataTable. The phrase is bound as a
        /// parameter and wrapped in % by the query, so typing co matches example.com in any of the
        /// four searched columns.
        /// </summary>
        public DataTable GetDataTable(String SearchPhrase)
        {
            string whereclause = "";
            // A null phrase also passes this test, but it is bound as an empty string, so '%' + ''
            // + '%' matches every non-null value.
            if (SearchPhrase != "")
            {
                whereclause = " where (Provisioning_Sender_Dest_Domain Like '%' + @SearchPhrase + '%' or Provisioning_Sender_Dest_Customer_Account Like '%' + @SearchPhrase + '%' or Provisioning_Sender_Dest_CSID Like '%' + @SearchPhrase + '%' or Provisioning_Sender_Dest_Cost_Centre Like '%' + @SearchPhrase + '%')";
            }
            string queryString = "select * from Tbl_Provisioning_Sender_Dest" + whereclause;
            string cstr = Session["cstr"].ToString();
            SqlConnection conn = new SqlConnection(cstr);
            SqlDataAdapter adapter = new SqlDataAdapter();
            adapter.SelectCommand = new SqlCommand(queryString, conn);
            if (SearchPhrase != "")
            {
                adapter.SelectCommand.Parameters.AddWithValue("@SearchPhrase", SearchPhrase ?? "");
            }
            DataTable data = new DataTable();
            // The connection is opened before the try so that Close in finally only ever runs on
            // an opened connection.
            conn.Open();
            try
            {
                adapter.Fill(data);
            }
            finally
            {
                conn.Close();
            }
            return data;
        }

        protected void RadTabStrip2_TabClick(object sender, Telerik.Web.UI.RadTabStripEventArgs e)        {
            // The clicked tab is passed on so FillPageView can match it by its text.
            FillPageView(e.Tab);
        }
        
        protected void FillPageView(Telerik.Web.UI.RadTab Tab)        {
            // Only a tab whose text is Domains has a case; any other tab text changes nothing.
            switch (Tab.Text)
            {
                case "Domains":
                    // The strip and the multipage are both set to index 0 so the selected tab and
                    // the shown view stay in step.
                    RadTabStrip2.SelectedIndex = 0;
                    RadMultiPage2.SelectedIndex = 0;
                    btnNew.Visible = true;
                    break;
            }
        }

        protected void RadGrid1_EditItem(object source, GridCommandEventArgs e)
        {
            // Only data rows carry a data key; header, footer and other items are ignored.
            if (e.Item is GridDataItem)
            {
                GridDataItem item = (GridDataItem)e.Item;
                // The domain value is URL-encoded, so characters such as & or # reach the edit page
                // unchanged.
                string strpassin = item.GetDataKeyValue("Provisioning_Sender_Dest_Domain").ToString();
                // Redirect ends the current request, so nothing after this line runs for the
                // click.
                Response.Redirect("destination_domain_edit.aspx?t=1&did=" + Server.UrlEncode(strpassin));
            }
        }
    }
}
