/*
 * Lists outbound fax transactions in a Telerik grid. Page_Load sends the user back to default.aspx
 * when the config file or the session values are missing. It stops non-admins whose OpsLOGS value
 * is set and is not True. Otherwise it selects the outbound tab and hands RadGrid1 a fresh table
 * from GetDataTable, and the paging and sort handlers do the same. Editing a row redirects to the
 * view page with the row's keys in the query string, and the inbound tab redirects to the inbound
 * page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Web.UI.WebControls;
using Telerik.Web.UI;

namespace garbeLio
{
    public partial class _transactions_outbound : System.Web.UI.Page
    {
        public void Page_Load(object sender, EventArgs e)
        {
            if (System.IO.File.Exists(Server.MapPath("~/pririLio_webconfig.xml")) == false)
            {
                Response.Redirect("default.aspx?config=true");
            }
            // Response.Redirect ends the request here, so the ToString calls below never see a
            // null userisadmin.
            if (Session["cstr_transactions"] == null || Session["userisadmin"] == null || Session["userisadmin"].ToString() == "UNKNOWN" || Session["userisadmin"].ToString() == "")
            {
                Response.Redirect("default.aspx?");
            }
            if (Session["userisadmin"].ToString() != "True" && Session["OpsLOGS"] != null && Session["OpsLOGS"].ToString() != "True")
            {
                lblerror1.Text = "Sorry, you do not have permission to view this page";
                pnlUpdateBA.Visible = false;
                return;
            }

            RadTabStrip2.SelectedIndex = 1;
            RadMultiPage2.SelectedIndex = 0;
            LoadDataForRadGrid1();
        }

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

        private void LoadDataForRadGrid1()
        {
            RadGrid1.DataSource = GetDataTable();
        }

        public DataTable GetDataTable()
        {
            // Only rows with a positive sequence number are read, newest
            // Transactions_TX_DateTime_Sent_Failed first, and the row cap comes from ddlSQLLimit
            // as a parameter.
            string SQLString = "select top (@RowLimit) * from Tbl_Transactions_TX where Transactions_TX_Fax_Seq_No > 0 order by Transactions_TX_DateTime_Sent_Failed desc";
            SqlConnection conn = new SqlConnection(Session["cstr_transactions"].ToString());
            SqlDataAdapter da = new SqlDataAdapter();
            da.SelectCommand = new SqlCommand(SQLString, conn);
            // NumberStyles.None takes digits only: "200" gives 200, while a sign, space or
            // separator throws FormatException.
            da.SelectCommand.Parameters.AddWithValue("@RowLimit", int.Parse(ddlSQLLimit.SelectedValue, NumberStyles.None, CultureInfo.InvariantCulture));
            DataTable dt = new DataTable();
            conn.Open();
            try
            {
                da.Fill(dt);
            }
            finally
            {
                conn.Close();
            }
            return dt;
        }

        protected void RadGrid1_EditItem(object source, GridCommandEventArgs e)
        {
            if (e.Item is GridDataItem)
            {
                GridDataItem item = (GridDataItem)e.Item;
                object sent = item.GetDataKeyValue("Transactions_TX_DateTime_Sent_Failed");
                // A null key gives an empty dt; otherwise the time goes out to the millisecond in
                // invariant form.
                string dt = sent == null ? "" : ((DateTime)sent).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                Response.Redirect("transactions_outbound_view.aspx?t=1&did=" + Server.UrlEncode(item.GetDataKeyValue("Transactions_TX_Fax_Reference_No").ToString())
                    + "&sname=" + Server.UrlEncode(item.GetDataKeyValue("Transactions_TX_ServerName").ToString())
                    + "&seq=" + item.GetDataKeyValue("Transactions_TX_Fax_Seq_No") + "&dt=" + Server.UrlEncode(dt));
            }
        }

        protected void RadTabStrip2_TabClick(object sender, RadTabStripEventArgs e)
        {
            if (e.Tab.Text == "Inbound Fax History")
            {
                Response.Redirect("transactions_inbound.aspx");
            }
            // Any other tab leaves the outbound tab selected.
            RadTabStrip2.SelectedIndex = 1;
        }
    }
}
