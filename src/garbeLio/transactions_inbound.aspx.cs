/*
 * Lists inbound fax transaction rows from a SQL Server table in a Telerik RadGrid and lets the
 * user narrow them by received date and time, DDI, external number, routed email address and
 * sender CSID. Page_Load checks session state, then binds either the default loader (first
 * request) or the filtered loader (postbacks). The search handler builds a WHERE clause in
 * GetDataTable and saves the whole SQL text in Session["query"]. GetDefaultDataTable and
 * GetFilteredDataTable rerun that stored text whenever it is present, so a search survives paging,
 * sorting and later postbacks until showsearch removes it. Every loader appends three "_filter"
 * columns that turn numeric result codes into "Success", "Fail" or blank text for grid filtering.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;
using System.Data.SqlClient;
using Telerik.Web.UI;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Data.Sql;
using System.Globalization;

namespace garbeLio
{
    public partial class _transactions_inbound : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on every request. If the XML config file is missing, or the session has no
        /// transactions connection string, the user is sent back to default.aspx before any data is
        /// touched. The later loaders read Session["cstr_transactions"] directly, so they depend on
        /// this check.
        /// </summary>
        public void Page_Load(object sender, EventArgs e)
        {
            if (System.IO.File.Exists(Server.MapPath("~/pririLio_webconfig.xml")) == false)
            {
                Response.Redirect("default.aspx?config=true");
            }

            if (Session["cstr_transactions"] == null)
            {
                Response.Redirect("default.aspx?");
            }

            // A missing admin flag also sends the user to default.aspx.
            if (Session["userisadmin"] == null)
            {
                Response.Redirect("default.aspx?");
            }
            else if (Session["userisadmin"] == "UNKNOWN")
            {
                Response.Redirect("default.aspx?");
            }
            else if (Session["userisadmin"] == "")
            {
                Response.Redirect("default.aspx?");
            }

            // A non-admin is blocked only when OpsLOGS is present and is not "True". In that case
            // the error label is set and the update panel is hidden. Admins, and users whose
            // OpsLOGS value is absent, pass through unchanged.
            if (Session["userisadmin"] != null)
            {
                if (((string)Session["userisadmin"]).Equals("True") == true)
                {

                }
                else
                {
                    if (Session["OpsLOGS"] != null)
                    {
                        if (((string)Session["OpsLOGS"]).Equals("True") == true)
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

            // The tab strip and multipage are forced back to the first (inbound) view on every
            // request, including postbacks.
            RadTabStrip2.SelectedIndex = 0;
            RadMultiPage2.SelectedIndex = 0;

            // First request: bind the default rows. If a search query is still in session, the
            // search panel is hidden so the stored results show instead.
            if (IsPostBack == false)
            {
                LoadDataForRadGrid1();
                if (Session["query"] != null)
                {
                    pnlHide.Visible = false;
                }

                // Empty date pickers default to today. A full-day search then runs from 00:00
                // today to 23:59 today.
                if (rdpMinDate.SelectedDate.HasValue == false)
                {
                    rdpMinDate.SelectedDate = DateTime.Today;
                }

                if (rdpMaxDate.SelectedDate.HasValue == false)
                {
                    rdpMaxDate.SelectedDate = DateTime.Today;
                }

                // Builds the two minute lists 00 to 59 with zero-padded text and values. The
                // padding lets showsearch select "00" and "59" by value. Items are added only on
                // the first request; on postbacks they persist through view state, so adding them
                // again would duplicate them.
                ddlEndTimeMin.ClearSelection();
                ddlStartTimeMin.ClearSelection();
                for (int Loop = 00; Loop <= 59; Loop++)
                {
                    if (Loop < 10)
                    {
                        ListItem item = new ListItem("0" + Loop.ToString(), "0" + Loop.ToString());
                        ddlEndTimeMin.Items.Add(item);
                    }
                    else
                    {
                        ListItem item = new ListItem(Loop.ToString(), Loop.ToString());
                        ddlEndTimeMin.Items.Add(item);
                    }
                    // Index 59 holds value "59", so the end minute defaults to the last minute of
                    // the hour.
                    if (Loop == 59)
                    {
                        ddlEndTimeMin.ClearSelection();
                        ddlEndTimeMin.SelectedIndex = Loop;
                    }
                }
                for (int Loop = 00; Loop <= 59; Loop++)
                {
                    if (Loop < 10)
                    {
                        ListItem item = new ListItem("0" + Loop.ToString(), "0" + Loop.ToString());
                        ddlStartTimeMin.Items.Add(item);
                    }
                    else
                    {
                        ListItem item = new ListItem(Loop.ToString(), Loop.ToString());
                        ddlStartTimeMin.Items.Add(item);
                    }
                    // Index 0 holds value "00", so the start minute defaults to the top of the
                    // hour.
                    if (Loop == 0)
                    {
                        ddlStartTimeMin.ClearSelection();
                        ddlStartTimeMin.SelectedIndex = Loop;
                    }
                }
            }
            else
            {
                // Postbacks bind through GetFilteredDataTable, which reruns the stored search
                // query when one exists.
                LoadDataForRadGridFilters();
            }
        }
        /// <summary>
        /// Resets the search form to a whole-day range (00:00 to 23:59) with empty dates and empty
        /// DDI, extension and email boxes. It shows the search panel, drops the stored query, and
        /// rebinds, so the grid falls back to today's rows.
        /// </summary>
        public void showsearch(object sender, EventArgs e)
        {
            rdpMinDate.Clear();
            ddlStartTimeMin.SelectedValue = "00";
            ddlStartTimeHour.SelectedValue = "00";

            rdpMaxDate.Clear();
            ddlEndTimeHour.SelectedValue = "23";
            ddlEndTimeMin.SelectedValue = "59";

            txtDDI.Text = "";
            txtExt.Text = "";
            txtEmail.Text = "";

            pnlHide.Visible = true;
            Session.Remove("query");
            LoadDataForRadGrid1();
            RadGrid1.DataBind();
        }

        /// <summary>
        /// Collects the form values and runs a new search. An unset date picker becomes 1900-01-01,
        /// which GetDataTable treats as "no bound". Times are joined from the hour and minute
        /// dropdowns, for example "08" and "15" give "08:15".
        /// </summary>
        public void search(object sender, EventArgs e)
        {
            pnlHide.Visible = false;

            DateTime StartDate = new DateTime(1900, 1, 1);
            if (rdpMinDate.SelectedDate.HasValue == true)
            {
                StartDate = rdpMinDate.SelectedDate.Value;
            }
            DateTime EndDate = new DateTime(1900, 1, 1);
            if (rdpMaxDate.SelectedDate.HasValue == true)
            {
                EndDate = rdpMaxDate.SelectedDate.Value;
            }

            RadGrid1.DataSource = GetDataTable(StartDate, ddlStartTimeHour.SelectedValue + ":" + ddlStartTimeMin.SelectedValue, EndDate, ddlEndTimeHour.SelectedValue + ":" + ddlEndTimeMin.SelectedValue, txtDDI.Text,
                                      txtExt.Text, txtEmail.Text, txtAC.Text);
            RadGrid1.DataBind();
        }
        /// <summary>
        /// Paging, page-size changes and sorting all reassign the default loader. That loader
        /// prefers the stored query, so an active search stays in effect while the user pages or
        /// sorts.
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
        /// Sets only the data source; callers that need the grid redrawn call DataBind themselves.
        /// </summary>
        private void LoadDataForRadGrid1()
        {
            RadGrid1.DataSource = GetDefaultDataTable();
        }
        /// <summary>
        /// Without a stored query this returns the first N rows of the whole table, whereas the
        /// default loader limits rows to those received today.
        /// </summary>
        private void LoadDataForRadGridFilters()
        {
            RadGrid1.DataSource = GetFilteredDataTable();
        }

        /// <summary>
        /// Loads rows for postbacks, then adds the three text columns used for filtering. With no
        /// stored query, the plain select has no ServerName or uppercased CSID columns in front of
        /// *.
        /// </summary>
        public System.Data.DataTable GetFilteredDataTable()
        {
            // N comes from the row-limit dropdown through GetRowLimit.
            string SQLString = "select top " + GetRowLimit() + " * from Tbl_Transactions_RX";

            if (Session["query"] != null)
            {
                SQLString = Session["query"].ToString();
            }

            string connectionString = Session["cstr_transactions"].ToString();
            SqlConnection conn = new SqlConnection(connectionString);

            SqlDataAdapter da = new SqlDataAdapter();
            da.SelectCommand = new SqlCommand(SQLString, conn);

            DataTable dt = new DataTable();
            // The connection opens before the try block, so the finally block closes it whether or
            // not Fill throws.
            conn.Open();

            try
            {
                da.Fill(dt);
            }
            finally
            {
                conn.Close();
            }

            //Add new columns for filtering
            DataColumn TransactionResult = new DataColumn("Transactions_RX_Transmission_Result_filter", typeof(string));
            TransactionResult.DefaultValue = "Success";
            dt.Columns.Add(TransactionResult);

            DataColumn RecipientResult = new DataColumn("Transactions_RX_SMTP_to_recipient_Result_filter", typeof(string));
            RecipientResult.DefaultValue = "Success";
            dt.Columns.Add(RecipientResult);

            DataColumn UNCResult = new DataColumn("Transactions_RX_UNC_Copy_Result_filter", typeof(string));
            UNCResult.DefaultValue = "Success";
            dt.Columns.Add(UNCResult);

            // Mapping per code: "-1" and an empty value (DBNull.ToString() gives "") become blank,
            // "0" becomes "Success", and "1" becomes "Fail". Any other code matches no branch, so
            // the column keeps the value it had after being added.
            foreach (DataRow row in dt.Rows)
            {
                if (row["Transactions_RX_Transmission_Result"].ToString() == "-1")
                {
                    row["Transactions_RX_Transmission_Result_filter"] = "";
                }
                else if (row["Transactions_RX_Transmission_Result"].ToString() == "")
                {
                    row["Transactions_RX_Transmission_Result_filter"] = "";
                }
                else if (row["Transactions_RX_Transmission_Result"].ToString() == "0")
                {
                    row["Transactions_RX_Transmission_Result_filter"] = "Success";
                }
                else if (row["Transactions_RX_Transmission_Result"].ToString() == "1")
                {
                    row["Transactions_RX_Transmission_Result_filter"] = "Fail";
                }

                if (row["Transactions_RX_SMTP_to_recipient_Result"].ToString() == "-1")
                {
                    row["Transactions_RX_SMTP_to_recipient_Result_filter"] = "";
                }
                else if (row["Transactions_RX_SMTP_to_recipient_Result"].ToString() == "")
                {
                    row["Transactions_RX_SMTP_to_recipient_Result_filter"] = "";
                }
                else if (row["Transactions_RX_SMTP_to_recipient_Result"].ToString() == "0")
                {
                    row["Transactions_RX_SMTP_to_recipient_Result_filter"] = "Success";
                }
                else if (row["Transactions_RX_SMTP_to_recipient_Result"].ToString() == "1")
                {
                    row["Transactions_RX_SMTP_to_recipient_Result_filter"] = "Fail";
                }

                if (row["Transactions_RX_UNC_Copy_Result"].ToString() == "-1")
                {
                    row["Transactions_RX_UNC_Copy_Result_filter"] = "";
                }
                else if (row["Transactions_RX_UNC_Copy_Result"].ToString() == "")
                {
                    row["Transactions_RX_UNC_Copy_Result_filter"] = "";
                }
                else if (row["Transactions_RX_UNC_Copy_Result"].ToString() == "0")
                {
                    row["Transactions_RX_UNC_Copy_Result_filter"] = "Success";
                }
                else if (row["Transactions_RX_UNC_Copy_Result"].ToString() == "1")
                {
                    row["Transactions_RX_UNC_Copy_Result_filter"] = "Fail";
                }

            }

            return dt;
        }


        /// <summary>
        /// Default load for the first request and for paging or sorting. Without a stored query it
        /// selects rows received since midnight today on the web server's clock. It puts ServerName
        /// and an uppercased copy of the sender CSID, aliased CSID, ahead of the full row.
        /// </summary>
        public System.Data.DataTable GetDefaultDataTable()
        {
            string SQLWhere = "";

            // Produces text like " where Transactions_RX_DateTime_Received >= 'yyyy-MM-dd
            // 00:00:00.000'" with today's date, formatted so SQL Server reads it as a date string.
            SQLWhere = " where Transactions_RX_DateTime_Received >= '" + DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00.000'";

            string SQLString = "select top " + GetRowLimit() + " Transactions_RX_ServerName, UPPER(Transactions_RX_Senders_CSID) as CSID, * from Tbl_Transactions_RX" + SQLWhere;

            // A stored search replaces the today-only query completely, including its row limit.
            if (Session["query"] != null)
            {
                SQLString = Session["query"].ToString();
            }

            string connectionString = Session["cstr_transactions"].ToString();
            SqlConnection conn = new SqlConnection(connectionString);

            SqlDataAdapter da = new SqlDataAdapter();
            da.SelectCommand = new SqlCommand(SQLString, conn);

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

            //Add new columns for filtering
            DataColumn TransactionResult = new DataColumn("Transactions_RX_Transmission_Result_filter", typeof(string));
            TransactionResult.DefaultValue = "Success";
            dt.Columns.Add(TransactionResult);

            DataColumn RecipientResult = new DataColumn("Transactions_RX_SMTP_to_recipient_Result_filter", typeof(string));
            RecipientResult.DefaultValue = "Success";
            dt.Columns.Add(RecipientResult);

            DataColumn UNCResult = new DataColumn("Transactions_RX_UNC_Copy_Result_filter", typeof(string));
            UNCResult.DefaultValue = "Success";
            dt.Columns.Add(UNCResult);

            // Same code-to-text mapping as in GetFilteredDataTable.
            foreach (DataRow row in dt.Rows)
            {

                if (row["Transactions_RX_Transmission_Result"].ToString() == "-1")
                {
                    row["Transactions_RX_Transmission_Result_filter"] = "";
                }
                else if (row["Transactions_RX_Transmission_Result"].ToString() == "")
                {
                    row["Transactions_RX_Transmission_Result_filter"] = "";
                }
                else if (row["Transactions_RX_Transmission_Result"].ToString() == "0")
                {
                    row["Transactions_RX_Transmission_Result_filter"] = "Success";
                }
                else if (row["Transactions_RX_Transmission_Result"].ToString() == "1")
                {
                    row["Transactions_RX_Transmission_Result_filter"] = "Fail";
                }

                if (row["Transactions_RX_SMTP_to_recipient_Result"].ToString() == "-1")
                {
                    row["Transactions_RX_SMTP_to_recipient_Result_filter"] = "";
                }
                else if (row["Transactions_RX_SMTP_to_recipient_Result"].ToString() == "")
                {
                    row["Transactions_RX_SMTP_to_recipient_Result_filter"] = "";
                }
                else if (row["Transactions_RX_SMTP_to_recipient_Result"].ToString() == "0")
                {
                    row["Transactions_RX_SMTP_to_recipient_Result_filter"] = "Success";
                }
                else if (row["Transactions_RX_SMTP_to_recipient_Result"].ToString() == "1")
                {
                    row["Transactions_RX_SMTP_to_recipient_Result_filter"] = "Fail";
                }

                if (row["Transactions_RX_UNC_Copy_Result"].ToString() == "-1")
                {
                    row["Transactions_RX_UNC_Copy_Result_filter"] = "";
                }
                else if (row["Transactions_RX_UNC_Copy_Result"].ToString() == "")
                {
                    row["Transactions_RX_UNC_Copy_Result_filter"] = "";
                }
                else if (row["Transactions_RX_UNC_Copy_Result"].ToString() == "0")
                {
                    row["Transactions_RX_UNC_Copy_Result_filter"] = "Success";
                }
                else if (row["Transactions_RX_UNC_Copy_Result"].ToString() == "1")
                {
                    row["Transactions_RX_UNC_Copy_Result_filter"] = "Fail";
                }
            }

            return dt;
        }




        /// <summary>
        /// Filters the grid to rows whose transmission result text equals the chosen combo value.
        /// For example, "Fail" gives ([Transactions_RX_Transmission_Result_filter] = 'Fail'). Only
        /// the transmission column is filtered here; the SMTP and UNC columns are not.
        /// </summary>
        protected void FilterCombo_SelectedIndexChanged(object o, RadComboBoxSelectedIndexChangedEventArgs e)
        {
            string filterExpression = "([Transactions_RX_Transmission_Result_filter] = '" + e.Value + "')";
            RadGrid1.MasterTableView.FilterExpression = filterExpression;
            RadGrid1.MasterTableView.Rebind();
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a T-SQL string literal, for example
        /// O'Neil becomes O''Neil. A null value is returned as is. The % and _ characters are left
        /// alone, so inside LIKE they still act as wildcards.
        /// </summary>
        private static string EscapeSql(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// NumberStyles.None accepts digits only. A value like "500" gives 500, while a sign, a
        /// space or any other character throws FormatException, and a value too large for an int
        /// throws OverflowException.
        /// </summary>
        private int GetRowLimit()
        {
            return int.Parse(ddlSQLLimit.SelectedValue, NumberStyles.None, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Normalises "H:M" text to two-digit "HH:mm", for example "9:5" becomes "09:05" and
        /// "08:15" is unchanged. Text that doesn't match the pattern, or an hour outside 0 to 23,
        /// makes ParseExact throw FormatException.
        /// </summary>
        private static string FormatTime(string value)
        {
            TimeSpan time = TimeSpan.ParseExact(value, "h\\:m", CultureInfo.InvariantCulture);
            return time.ToString("hh\\:mm", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Builds and runs the search query. Each active condition is appended with " where" if it
        /// is the first and " and" otherwise. The finished SQL is stored in Session["query"] before
        /// it runs, so the other loaders repeat exactly this query on later requests. It returns
        /// the rows with the same three filter columns as the other loaders.
        /// </summary>
        public System.Data.DataTable GetDataTable(DateTime StartDateIn, string StartTimeIn, DateTime EndDateIn, string EndTimeIn, string DDI, string Ext, string Email, string AC)
        {
            string SQLWhere = "";
            string DateWhere = "";
            if (CheckDate(StartDateIn.ToString()) == true)
            {
                // 1900-01-01 is the marker search uses for an empty picker, so no lower bound is
                // added. With a date and "08:15" the clause becomes " where
                // Transactions_RX_DateTime_Received >= 'yyyy-MM-dd 08:15:00.000'".
                if (StartDateIn.ToString("yyyy-MM-dd") != "1900-01-01")
                {
                    DateWhere = " where Transactions_RX_DateTime_Received >= '" + StartDateIn.ToString("yyyy-MM-dd");
                    if (StartTimeIn != "")
                    {
                        DateWhere = DateWhere + " " + FormatTime(StartTimeIn) + ":00.000'";
                    }
                    else
                    {
                        DateWhere = DateWhere + " 00:00:00.000'";
                    }
                    SQLWhere = SQLWhere + DateWhere;
                }
            }

            string DateWhere2 = "";
            if (CheckDate(EndDateIn.ToString()) == true)
            {
                if (EndDateIn.ToString("yyyy-MM-dd") != "1900-01-01")
                {
                    // A non-empty DateWhere means the start bound already opened the WHERE clause,
                    // so the end bound joins it with "and".
                    if (DateWhere != "")
                    {
                        DateWhere2 = DateWhere2 + " and";
                    }
                    else
                    {
                        DateWhere2 = DateWhere2 + " where";
                    }
                    DateWhere2 = DateWhere2 + " Transactions_RX_DateTime_Received <= '" + EndDateIn.ToString("yyyy-MM-dd");
                    // The end time takes in its whole minute: .997 is the last value a SQL Server
                    // datetime holds within a second.
                    if (EndTimeIn != "")
                    {
                        // For example, "17:45" becomes "17:45:59.997", which includes every row
                        // received during that minute.
                        DateWhere2 = DateWhere2 + " " + FormatTime(EndTimeIn) + ":59.997'";
                    }
                    else
                    {
                        // With no end time, the bound covers the whole end date.
                        DateWhere2 = DateWhere2 + " 23:59:59.997'";
                    }
                    SQLWhere = SQLWhere + DateWhere2;
                }
            }

            // The text filters each match a substring, using LIKE '%value%'. Each one checks
            // whether a WHERE clause has already been started, so any combination of filters joins
            // correctly.
            if (DDI != "")
            {
                if (SQLWhere.Contains(" where"))
                {
                    SQLWhere = SQLWhere + " and";
                }
                else
                {
                    SQLWhere = SQLWhere + " where";
                }
                SQLWhere = SQLWhere + " Transactions_RX_DDI like '%" + EscapeSql(DDI) + "%'";
            }

            if (Ext != "")
            {
                if (SQLWhere.Contains(" where"))
                {
                    SQLWhere = SQLWhere + " and";
                }
                else
                {
                    SQLWhere = SQLWhere + " where";
                }
                SQLWhere = SQLWhere + " Transactions_RX_Customer_External_Number like '%" + EscapeSql(Ext) + "%'";
            }

            if (Email != "")
            {
                if (SQLWhere.Contains(" where"))
                {
                    SQLWhere = SQLWhere + " and";
                }
                else
                {
                    SQLWhere = SQLWhere + " where";
                }
                // The email can match any of the three routed-address columns. The parentheses
                // keep the ORs together, so they combine with the other conditions as a single AND
                // term.
                SQLWhere = SQLWhere + " (Transactions_RX_Routed_to_EmailAddress1 like '%" + EscapeSql(Email) + "%' or Transactions_RX_Routed_to_EmailAddress2 like '%" + EscapeSql(Email) + "%' or Transactions_RX_Routed_to_EmailAddress3 like '%" + EscapeSql(Email) + "%')";
            }

            if (AC != "")
            {
                if (SQLWhere.Contains(" where"))
                {
                    SQLWhere = SQLWhere + " and";
                }
                else
                {
                    SQLWhere = SQLWhere + " where";
                }
                // The search text is uppercased before matching the CSID column.
                SQLWhere = SQLWhere + " Transactions_RX_Senders_CSID like '%" + EscapeSql(AC.ToUpper()) + "%'";
            }


            // If no filter is active, SQLWhere is empty and this selects the first N rows of the
            // whole table.
            string SQLString = "select top " + GetRowLimit() + " Transactions_RX_ServerName, UPPER(Transactions_RX_Senders_CSID) as CSID, * from Tbl_Transactions_RX " + SQLWhere;

            Session["query"] = SQLString;

            string connectionString = Session["cstr_transactions"].ToString();
            SqlConnection conn = new SqlConnection(connectionString);

            SqlDataAdapter da = new SqlDataAdapter();
            da.SelectCommand = new SqlCommand(SQLString, conn);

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

            //Add new columns for filtering
            DataColumn TransactionResult = new DataColumn("Transactions_RX_Transmission_Result_filter", typeof(string));
            TransactionResult.DefaultValue = "Success";
            dt.Columns.Add(TransactionResult);

            DataColumn RecipientResult = new DataColumn("Transactions_RX_SMTP_to_recipient_Result_filter", typeof(string));
            RecipientResult.DefaultValue = "Success";
            dt.Columns.Add(RecipientResult);

            DataColumn UNCResult = new DataColumn("Transactions_RX_UNC_Copy_Result_filter", typeof(string));
            UNCResult.DefaultValue = "Success";
            dt.Columns.Add(UNCResult);

            foreach (DataRow row in dt.Rows)
            {
                if (row["Transactions_RX_Transmission_Result"].ToString() == "-1")
                {
                    row["Transactions_RX_Transmission_Result_filter"] = "";
                }
                else if (row["Transactions_RX_Transmission_Result"].ToString() == "")
                {
                    row["Transactions_RX_Transmission_Result_filter"] = "";
                }
                else if (row["Transactions_RX_Transmission_Result"].ToString() == "0")
                {
                    row["Transactions_RX_Transmission_Result_filter"] = "Success";
                }
                else if (row["Transactions_RX_Transmission_Result"].ToString() == "1")
                {
                    row["Transactions_RX_Transmission_Result_filter"] = "Fail";
                }

                if (row["Transactions_RX_SMTP_to_recipient_Result"].ToString() == "-1")
                {
                    row["Transactions_RX_SMTP_to_recipient_Result_filter"] = "";
                }
                else if (row["Transactions_RX_SMTP_to_recipient_Result"].ToString() == "")
                {
                    row["Transactions_RX_SMTP_to_recipient_Result_filter"] = "";
                }
                else if (row["Transactions_RX_SMTP_to_recipient_Result"].ToString() == "0")
                {
                    row["Transactions_RX_SMTP_to_recipient_Result_filter"] = "Success";
                }
                else if (row["Transactions_RX_SMTP_to_recipient_Result"].ToString() == "1")
                {
                    row["Transactions_RX_SMTP_to_recipient_Result_filter"] = "Fail";
                }

                if (row["Transactions_RX_UNC_Copy_Result"].ToString() == "-1")
                {
                    row["Transactions_RX_UNC_Copy_Result_filter"] = "";
                }
                else if (row["Transactions_RX_UNC_Copy_Result"].ToString() == "")
                {
                    row["Transactions_RX_UNC_Copy_Result_filter"] = "";
                }
                else if (row["Transactions_RX_UNC_Copy_Result"].ToString() == "0")
                {
                    row["Transactions_RX_UNC_Copy_Result_filter"] = "Success";
                }
                else if (row["Transactions_RX_UNC_Copy_Result"].ToString() == "1")
                {
                    row["Transactions_RX_UNC_Copy_Result_filter"] = "Fail";
                }
            }

            return dt;
        }

        /// <summary>
        /// Returns whether DateTime.Parse, using the current culture, accepts the text; any parse
        /// exception is turned into false.
        /// </summary>
        protected bool CheckDate(string date)
        {
            try
            {
                DateTime dt = DateTime.Parse(date);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Opens the detail page for a clicked grid row. It reads the fax reference number and
        /// server name from the row's data keys, and the received time from the cell text. The time
        /// is URL-decoded, parsed with Convert.ToDateTime (current culture), and rewritten as
        /// yyyy-MM-dd HH:mm:ss.fff. The server name and time are URL-encoded before they go into
        /// the query string.
        /// </summary>
        protected void RadGrid1_EditItem(object source, GridCommandEventArgs e)
        {
            if (e.Item is GridDataItem)
            {
                GridDataItem dataEditItem = (GridDataItem)e.Item;
                string RefId = dataEditItem.GetDataKeyValue("Transactions_RX_Fax_Reference_No").ToString();
                string ServerName = dataEditItem.GetDataKeyValue("Transactions_RX_ServerName").ToString();
                string DTime = dataEditItem["Transactions_RX_DateTime_Received"].Text;
                DTime = Convert.ToDateTime(Server.UrlDecode(DTime)).ToString("yyyy-MM-dd HH:mm:ss.fff");
                Response.Redirect("transactions_inbound_view.aspx?t=1&did=" + RefId + "&sname=" + Server.UrlEncode(ServerName) + "&seq=" + Server.UrlEncode(DTime));
            }
        }

        /// <summary>
        /// Delegates to FillPageView with the clicked tab.
        /// </summary>
        protected void RadTabStrip2_TabClick(object sender, RadTabStripEventArgs e)
        {
            FillPageView(e.Tab);
        }

        /// <summary>
        /// Chooses the action by the tab's caption text. The inbound tab re-selects the first view
        /// and shows btnNew. The outbound tab redirects to the outbound history page. Any other
        /// caption does nothing.
        /// </summary>
        protected void FillPageView(RadTab Tab)
        {
            switch (Tab.Text)
            {
                case "Inbound Fax History":
                    RadTabStrip2.SelectedIndex = 0;
                    RadMultiPage2.SelectedIndex = 0;
                    btnNew.Visible = true;
                    break;
                case "Outbound Fax History":
                    Response.Redirect("transactions_outbound.aspx");
                    break;
            }
        }
    }
}
