/*
 * On first load, fills the footer's two labels: the login name from the session, and a status
 * line. The status line is built by appending, in order, each version row read from
 * Tbl_Provisioning_Version through the session connection string, this assembly's version, a role
 * tag taken from the session admin flag, and whether the current Windows identity belongs to an
 * interactive, batch or service group. The session keys "loginname", "cstr" and "userisadmin" are
 * shared with the pages that host the control.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Reflection;
using System.Timers;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Xml.Xsl;
using System.DirectoryServices;


namespace garbeLio
{
    public partial class Footer : System.Web.UI.UserControl
    {
        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // Every step below appends to txtlogin.Text with +=, so the order of the steps sets
            // the order of the segments in the status line.
            if (this.Page.IsPostBack == false)
            {


                if (Session["loginname"] != null)
                {
                    txtloginName.Text = "Logged in as: " + Session["loginname"];

                }
                // GetExecutingAssembly returns the assembly that holds this control, so the
                // console version shown is that assembly's version number.
                Assembly assembly = Assembly.GetExecutingAssembly();

                //get schema version
                if (Session["cstr"] != null)
                {
                    // The connection is declared outside the try so that finally can close it when
                    // Open, the query or the reader throws.
                    SqlConnection conn = null;
                    try
                    {
                        conn = new SqlConnection(Session["cstr"].ToString());
                        conn.Open();
                        SqlCommand cmd = conn.CreateCommand();

                        cmd.CommandText = "SELECT * from Tbl_Provisioning_Version";
                        SqlDataReader dr = cmd.ExecuteReader();
                        if (dr.HasRows == true)
                        {
                            // Each row appends its own " DB Version:" segment, so a table with two
                            // rows shows two versions and an empty table shows none.
                            while (dr.Read())
                            {

                                txtlogin.Text += " DB Version: " + dr["Provisioning_Database_Version"];
                            }
                        }

                        dr.Close();
                        conn.Close();

                    }
                    catch
                    {
                        // Any failure here, such as a bad connection string or a missing table or
                        // column, shows the same NO CONNECTION text as a session with no
                        // connection string.
                        txtlogin.Text += " DB Version: NO CONNECTION";
                    }
                    finally
                    {
                        if (conn != null)
                        {
                            conn.Close();
                        }
                    }
                }
                else
                {
                    txtlogin.Text += " DB Version: NO CONNECTION";
                }

                //get console version

                txtlogin.Text += " Console Version: " + assembly.GetName().Version;



                // Only the three values "True", "False" and "UNKNOWN" add a role tag; any other
                // value adds nothing.
                if (Session["userisadmin"] != null)
                {
                    if (Session["userisadmin"] == "True") {
                        txtlogin.Text += " (Admin) ";
                    } else if (Session["userisadmin"] == "False"){
                        txtlogin.Text += " (Operator)";
                    }else if (Session["userisadmin"] == "UNKNOWN"){
                        txtlogin.Text += " (UNKNOWN)";
                        // For an UNKNOWN role the whole status label is hidden, versions included.
                        txtlogin.Visible = false;
                    }
                }


                


                // GetCurrent gives the Windows account the request code is running under, which is
                // the impersonated account when impersonation is on.
                WindowsIdentity thisIdentity = WindowsIdentity.GetCurrent();

                if (WillFlowAcrossNetwork(thisIdentity))
                {
                    txtlogin.Text += " Network Flow: Allowed";
                }
                else
                {
                    txtlogin.Text += " Network Flow: Disallowed";
                }

            }
            }
            #endregion
        #region user rights check
        

            // is alternate credentials allowed to flow across the network
            public bool WillFlowAcrossNetwork(WindowsIdentity w)
            {
                IdentityReferenceCollection groups;
                try
                {
                    groups = w.Groups;
                }
                catch (NotImplementedException)
                {
                    // the identity gives no group list (Mono): nothing says credentials may flow
                    return false;
                }
                // The check returns true at the first group that is the interactive, batch or
                // service SID, so the order of the three tests does not change the result.
                foreach (SecurityIdentifier group in groups)
                {
                    if (group.IsWellKnown(WellKnownSidType.InteractiveSid))
                    {
                        return true;
                    }
                    if (group.IsWellKnown(WellKnownSidType.BatchSid))
                    {
                        return true;
                    }
                    if (group.IsWellKnown(WellKnownSidType.ServiceSid))
                    {
                        return true;
                    }
                }
                // An identity with none of the three groups, or with no groups at all, gives
                // false.
                return false;
            }
        #endregion
    }
}
