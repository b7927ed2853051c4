/*
 * Lists sender address entries from Tbl_Provisioning_Sender_Domains in two tabbed grids: RadGrid1
 * holds entries whose address begins with the literal characters "*@", and RadGrid2 holds the
 * other addresses. Page_Load sends the browser to default.aspx when the config file or the session
 * values are missing, then fills both grids on the first request. The search buttons and the
 * grids' page, size and sort events query again through GetDataTable or GetDataTable2 with the
 * current search box text, both using the connection string kept in Session["cstr"]. A row's edit
 * command redirects to sender_domain_edit.aspx with the tab number and the row's address.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Telerik.Web.UI;
using System.Web.DynamicData;
namespace garbeLio
{
    public partial class _sender_domains : System.Web.UI.Page
    {
       
        public void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with only a URL ends the response, so the first failing check
            // stops the request and the later checks and grid loading do not run.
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
            if (Session["userisadmin"] == "UNKNOWN")
            {
                Response.Redirect("default.aspx?");
            }
            if (Session["userisadmin"] == "")
            {
                Response.Redirect("default.aspx?");
            }
            // Both grids are filled only on the first request; on postbacks the search and grid
            // event handlers supply the data source instead.
            if (!IsPostBack)
            {
                LoadDataForRadGrid1();
                LoadDataForRadGrid2();

                // t=2 opens the Specific Users tab directly, as FillPageView does for that tab,
                // including hiding btnNew.
                if (Request.QueryString["t"] == "2")
                {
                    RadTabStrip2.SelectedIndex = 1;
                    RadMultiPage2.SelectedIndex = 1;
                    btnNew.Visible = false;
                }
            }

        }

        public void search(Object sender, EventArgs e)
        {
  

                // Unlike the grid event handlers, the search binds at once, so the grid shows the
                // new rows in the same postback.
                RadGrid1.DataSource = GetDataTable(txtDomain.Text);
                this.RadGrid1.DataBind();

        }
        /// <summary>
        /// Same as search, but for the Specific Users grid and the txtUser box.
        /// </summary>
        public void searchuser(Object sender, EventArgs e)
        {


            RadGrid2.DataSource = GetDataTable2(txtUser.Text);
            this.RadGrid2.DataBind();

        }
        /// <summary>
        /// Each paging or sorting event sets the data source again with the current search text, so
        /// the grid pages and sorts the filtered rows rather than the whole table.
        /// </summary>
        protected void RadGrid1_PageSizeChanged(object sender, GridPageSizeChangedEventArgs e)
        {
            LoadDataForRadGrid1();
        }

        protected void RadGrid1_PageIndexChanged(object sender, GridPageChangedEventArgs e)
        {
            LoadDataForRadGrid1();
        }

        protected void RadGrid1_SortCommand(object sender, GridSortCommandEventArgs e)
        {
            LoadDataForRadGrid1();
        }

        /// <summary>
        /// Loads the rows matching the search box, so a page or sort change keeps the search.
        /// </summary>
        private void LoadDataForRadGrid1()
        {
            RadGrid1.DataSource = GetDataTable(txtDomain.Text);
        }
        /// <summary>
        /// Same reload as the RadGrid1 handlers, for the Specific Users grid with txtUser's text.
        /// </summary>
        protected void RadGrid2_PageSizeChanged(object sender, GridPageSizeChangedEventArgs e)
        {
            LoadDataForRadGrid2();
        }

        protected void RadGrid2_PageIndexChanged(object sender, GridPageChangedEventArgs e)
        {
            LoadDataForRadGrid2();
        }

        protected void RadGrid2_SortCommand(object sender, GridSortCommandEventArgs e)
        {
            LoadDataForRadGrid2();
        }

        private void LoadDataForRadGrid2()
        {
            RadGrid2.DataSource = GetDataTable2(txtUser.Text);
        }
        /// <summary>
        /// Builds the query for rows whose address starts with "*@" and fills a new DataTable. An
        /// empty search adds no filter; otherwise one parameter is matched against four columns, so
        /// "sales" becomes "%sales%" and matches any row whose address, account, CSID or cost
        /// centre contains it.
        /// </summary>
        public DataTable GetDataTable(string SearchPhrase)
        {
            string wc = "";
            if (SearchPhrase != "")
            {
                wc = " and (Provisioning_Sender_Domains_EmailAddress Like @search or Provisioning_Sender_Domains_Customer_Account Like @search or Provisioning_Sender_Domains_CSID Like @search or Provisioning_Sender_Domains_Cost_Centre Like @search)";
            }

            // In SQL Server LIKE, '*' is an ordinary character and '%' is the wildcard, so this
            // keeps only addresses beginning with the two characters "*@", such as
            // "*@example.com".
            string sqlCommandText = "select * from Tbl_Provisioning_Sender_Domains where Provisioning_Sender_Domains_EmailAddress like '*@%'" + wc;
            string cstr= Session["cstr"].ToString();
            SqlConnection conn = new SqlConnection(cstr);
            SqlDataAdapter adapter = new SqlDataAdapter();
            adapter.SelectCommand = new SqlCommand(sqlCommandText, conn);
            if (SearchPhrase != "")
            {
                // The percent signs are added to the value, not written into the SQL, so the typed
                // text is passed as a parameter; a '%' or '_' typed in the box still acts as a
                // LIKE wildcard.
                adapter.SelectCommand.Parameters.AddWithValue("@search", "%" + SearchPhrase + "%");
            }
            DataTable dtbl = new DataTable();

            // The connection is opened before the try, so the finally block only closes a
            // connection that did open; an Open failure goes straight to the caller.
            conn.Open();
            try
            {
                adapter.Fill(dtbl);
            }
            finally
            {
                conn.Close();
            }
            return dtbl;
        }
        public DataTable GetDataTable2(string SearchPhrase)
        {
            string wc = "";
            if (SearchPhrase != "")
            {
                wc = " and (Provisioning_Sender_Domains_EmailAddress Like @search or Provisioning_Sender_Domains_Customer_Account Like @search or Provisioning_Sender_Domains_CSID Like @search or Provisioning_Sender_Domains_Cost_Centre Like @search)";
            }

            // This is the inverse of GetDataTable's filter: addresses not starting with "*@". A
            // NULL address satisfies neither LIKE nor NOT LIKE, so such a row appears in neither
            // grid.
            string sqlCommandText = "select * from Tbl_Provisioning_Sender_Domains where Provisioning_Sender_Domains_EmailAddress not like '*@%'" + wc;
            string cstr = Session["cstr"].ToString();
            SqlConnection conn = new SqlConnection(cstr);
            SqlDataAdapter adapter = new SqlDataAdapter();
            adapter.SelectCommand = new SqlCommand(sqlCommandText, conn);
            if (SearchPhrase != "")
            {
                adapter.SelectCommand.Parameters.AddWithValue("@search", "%" + SearchPhrase + "%");
            }
            DataTable dtbl = new DataTable();

            conn.Open();
            try
            {
                adapter.Fill(dtbl);
            }
            finally
            {
                conn.Close();
            }
            return dtbl;
        }
        protected void RadTabStrip2_TabClick(object sender, RadTabStripEventArgs e)
        {
            FillPageView(e.Tab);
        }
        /// <summary>
        /// Selects the tab and page view by the clicked tab's text, so indexes 0 and 1 must match
        /// the order of the tab strip and multipage. btnNew is shown only on the Domains tab, and a
        /// tab with any other text changes nothing.
        /// </summary>
        protected void FillPageView(RadTab Tab)
        {
            switch (Tab.Text)
            {
                case "Domains":
                    RadTabStrip2.SelectedIndex = 0;
                    RadMultiPage2.SelectedIndex = 0;
                    btnNew.Visible = true;
                    break;
                case "Specific Users":
                    RadTabStrip2.SelectedIndex = 1;
                    RadMultiPage2.SelectedIndex = 1;
                    btnNew.Visible = false;
                    break;
              
            }
        }

        protected void RadGrid1_EditItem(object source, GridCommandEventArgs e)
        {
            // Only data rows carry a data key; header, footer and other items fall through and
            // nothing happens.
            if (e.Item is GridDataItem)
            {
                GridDataItem item = (GridDataItem)e.Item;


                // The address key is URL-encoded, so '+', '&' or '#' in it reach the edit page unchanged.
                string strpassin = item.GetDataKeyValue("Provisioning_Sender_Domains_EmailAddress").ToString();

                Response.Redirect("sender_domain_edit.aspx?t=1&did=" + Server.UrlEncode(strpassin));
            }

        }

        protected void RadGrid2_EditItem(object source, GridCommandEventArgs e)
        {
            if (e.Item is GridDataItem)
            {

                GridDataItem item = (GridDataItem)e.Item;

                string strpassin = item.GetDataKeyValue("Provisioning_Sender_Domains_EmailAddress").ToString();
                // Same as the Domains grid edit, but t=2 marks the Specific Users tab.
                Response.Redirect("sender_domain_edit.aspx?t=2&did=" + Server.UrlEncode(strpassin));
            }

        }
    }
}
