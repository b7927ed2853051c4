/*
 * Shows each service listed in Tbl_Provisioning_Server_Status for the server named in the s query
 * value, with a coloured status label. Page_Load applies the same config and session checks as the
 * domain list page and loads the grid on the first request. Paging and sort events reload it the
 * same way. GetDataTable reads the service rows and adds a Provisioning_State text column. Then,
 * for each row, it queries the status rows for that server and service and turns their numeric
 * state into an HTML span.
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
    public class _status_services : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label lblerror1;
        protected System.Web.UI.WebControls.Panel pnlForm;
        protected System.Web.UI.WebControls.Label lblServer;
        protected System.Web.UI.UpdatePanel pnlUpdateBA;
        protected System.Web.UI.WebControls.Panel pnlFormContainer;
        protected Telerik.Web.UI.RadGrid RadGrid1;
        protected AjaxControlToolkit.RoundedCornersExtender rce2;
        protected System.Web.UI.WebControls.Label lblerror;
        protected Footer Footer;

        public void Page_Load(object sender, System.EventArgs e)
        {
            bool configExists = System.IO.File.Exists(Server.MapPath("~/pririLio_webconfig.xml"));
            if (!configExists)
            {
                Response.Redirect("default.aspx?config=true");
            }
            if ( Session["cstr"] == null ) { Response.Redirect("default.aspx?"); }
            if (Session["userisadmin"] == null) { Response.Redirect("default.aspx?"); }
            if (Session["userisadmin"] == "UNKNOWN") { Response.Redirect("default.aspx?"); }
            if (Session["userisadmin"] == "") { Response.Redirect("default.aspx?"); }

            // If not a postback reload grid
            if ( !IsPostBack ) {
                LoadDataForRadGrid1();
            }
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

            string queryString = "select Provisioning_Service_Name, Provisioning_Server_LastChecked from Tbl_Provisioning_Server_Status where Provisioning_Server_Name = @ServerName";
            // The server name comes straight from the query string, so it is HTML-encoded before
            // it goes into the label.
            lblServer.Text = HttpUtility.HtmlEncode(Request.QueryString["s"]);
            string cstr = Session["cstr"].ToString();
            SqlConnection conn = new SqlConnection(cstr);
            SqlDataAdapter adapter = new SqlDataAdapter();
            adapter.SelectCommand = new SqlCommand(queryString, conn);
            // A missing s value is bound as an empty string, which matches only rows whose server
            // name is empty.
            adapter.SelectCommand.Parameters.AddWithValue("@ServerName", Request.QueryString["s"] ?? "");
            DataTable data = new DataTable();
            conn.Open();
            try {
                adapter.Fill(data);
            } finally {
                conn.Close();
            }

            // Add Status field as yes
            DataColumn prodServState = new DataColumn("Provisioning_State", typeof(System.String));
            // The column is added after Fill, so every existing row starts with Ok until a state
            // found below replaces it.
            prodServState.DefaultValue = "Ok";
            data.Columns.Add(prodServState);

            // Each row opens its own connection and runs a second query keyed by server and
            // service name. Three flags record whether any matching status row was running,
            // stopped or in error, and tmpProvisioning_State keeps the last value read.
            foreach (DataRow row in data.Rows)
            {
                // Check if running, stopped, disabled, missing
                int tmpProvisioning_State = 0, tmpprodRun = 0, tmpprodStop = 0, tmpprodError = 0;
                SqlConnection SqlX= new SqlConnection(Session["cstr"].ToString());
                SqlX.Open();
                SqlCommand SqlC = SqlX.CreateCommand();

                SqlC.CommandText = "SELECT Provisioning_State, Provisioning_Server_LastChecked from Tbl_Provisioning_Server_Status where Provisioning_Server_Name = @ServerName and Provisioning_Service_Name = @ServiceName";
                SqlC.Parameters.AddWithValue("@ServerName", Request.QueryString["s"] ?? "");
                SqlC.Parameters.AddWithValue("@ServiceName", row["Provisioning_Service_Name"].ToString());
                SqlDataReader SqlR = SqlC.ExecuteReader();

                if (SqlR.HasRows)
                {
                    // If a service has several status rows, every flag seen stays set, and the
                    // last row's state decides the error text below.
                    while (SqlR.Read())
                    {
                        // Convert.ToInt32 throws on a DBNull state, which ends the whole table
                        // load with an exception.
                        tmpProvisioning_State = Convert.ToInt32(SqlR["Provisioning_State"]);

                        if (tmpProvisioning_State == 0)
                        {
                            // Running
                            tmpprodRun = 1;
                        }
                        else
                        {
                            if (tmpProvisioning_State == 1) {
                                // Stopped
                                tmpprodStop = 1;
                            } else {
                                // Any value of 2 or more counts as an error; a negative value sets
                                // no flag and leaves the row at Ok.
                                if (tmpProvisioning_State >= 2) {
                                    // Disabled or error
                                    tmpprodError = 1;
                                }
                            }
                        }
                    }
                }
                // Reader, command and connection are closed at the end of each pass, so the next
                // row starts with a fresh connection.
                SqlR.Close();
                SqlR.Dispose();
                SqlC.Dispose();
                SqlX.Close();

                // The checks run in the order running, stopped, error, and a later match
                // overwrites an earlier one. A service with one running row and one stopped row
                // therefore shows Stopped.
                if (tmpprodRun != 0)
                {
                        row["Provisioning_State"] = "<span style='color:green;'>Running</span>";
                }

                if (tmpprodStop != 0)
                {
                        row["Provisioning_State"] = "<span style='color:orange;'>Stopped</span>";
                }

                if (tmpprodError != 0)
                {
                    // Only states 2, 3 and 4 have a label. A state of 5 or more sets the error
                    // flag but leaves whatever text an earlier check wrote, or Ok.
                    if (tmpProvisioning_State == 2)
                    {
                        row["Provisioning_State"] = "<span style='color:red;'>Disabled</span>";
                    }
                    else if (tmpProvisioning_State == 3)
                    {
                        row["Provisioning_State"] = "<span style='color:red;'>Not Installed</span>";
                    }
                    else if (tmpProvisioning_State == 4)
                    {
                        row["Provisioning_State"] = "<span style='color:red;'>Uknown State</span>";
                    }
                }
            }

            return data;

        }
    }
}
