/*
 * Backs a setup page that keeps SQL Server connection settings and two Windows group names in an
 * XML file in the application root, and turns them into per-session connection strings. On the
 * first load of a session, Page_Load reads the file into the form, decrypts the two stored
 * passwords, and asks SetMember whether the signed-in user is in the admin group ("True"), the ops
 * group ("False") or neither (""). It passes that role to SetConnection, which picks the matching
 * credentials for the main and archive catalogues, then queries the main database's version table
 * to choose between the setup form and the home image. SaveConfig rewrites the whole file from the
 * form, encrypting passwords with EncryptStringAES, and recomputes the role and connection
 * strings. The session keys cstr, cstr_transactions, userisadmin, OpsDDI, OpsLOGS and version
 * carry this state between requests, and SetMember must run before SetConnection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Security.Principal;
using System.DirectoryServices.AccountManagement;
using System.Collections;
using System.Text;
using System.Security.Cryptography;
using System.Web.Hosting;

namespace garbeLio
{
    public partial class _Default : System.Web.UI.Page
    {
        /// <summary>
        /// Per-request copies of the XML elements of the same names, filled from the file by
        /// Page_Load; a new page object serves each request, so these start empty every time.
        /// </summary>
        string SQLServerAdmin_Username = "";
        string SQLServerAdmin_Password = "";
        string SQLServerUser_Username = "";
        string SQLServerUser_Password = "";
        string SQLServerHostName = "";
        string SQLServerPort = "";
        string SQLServerCatalogue = "";
        string SQLServerCatalogueArchive = "";
        string SQLServerTblPrefix = "";
        string WindowsAdminGroupName = "";
        string WindowsOpsGroupName = "";

        /// <summary>
        /// ConnectionMode, PersistMode, SecurityMode, OpsDDI and OpsLOGS hold dropdown values as
        /// stored in the file; each must match an item of its dropdown, because assigning a
        /// SelectedValue the list does not contain throws.
        /// </summary>
        string ConnectionMode = "";
        string PersistMode = "";
        string SecurityMode = "";
        string OpsDDI = "";
        string OpsLOGS = "";
        /// <summary>
        /// Shown in the form and saved to the file, but SetConnection receives no express value and
        /// strips its own express token.
        /// </summary>
        string SQLServerExpressString = "";
        string CloudResourcesURL = "";
        /// <summary>
        /// Connection string for the main catalogue, built by SetConnection and copied into
        /// Session["cstr"]; cstr_transactions is the same string pointed at the archive catalogue.
        /// </summary>
        public string cstr = "";
        public string cstr_transactions = "";

        /// <summary>
        /// The salt and the passphrase below together derive the AES key in EncryptStringAES and
        /// DecryptStringAES; passwords already saved in the XML file decrypt only with the same
        /// pair, so changing either leaves them unreadable and DecryptStringAES then throws.
        /// </summary>
        public static byte[] _salt = Encoding.ASCII.GetBytes("REPLACE_WITH_SALT");
        public string cryptpass = "REPLACE_WITH_PASSPHRASE";

        /// <summary>
        /// Does all its work on the first (non-postback) request of the page. A null
        /// Session["cstr"] marks a session that has not yet built its connection strings: that
        /// branch reads the file, sets the role and probes the database. Otherwise the page only
        /// reloads the form, and only when the query string carries config=true.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            
            // Declared outside the try so the finally block can close it whichever step fails.
            SqlConnection sqlcon = null;
            try
            {

                // On postbacks the controls keep their posted values and the event handlers
                // (SaveConfig, Filter1) do the work, so nothing in this method runs.
                if (Page.IsPostBack == false)
                {
                    string userisadmin = "";

                    string username = User.Identity.Name.Replace("\\", @"/");
                    // Shown by default; later steps hide it for the Windows connection mode or for
                    // a user without a role.
                    pnlUsers.Visible = true;
                    
                    // Session["cstr"] is set once a connection string has been built, or set to ""
                    // by SaveConfig for a user without a role, so null means this session has done
                    // neither yet.
                    if (Session["cstr"] == null)
                    {
                        Session["loginname"] = username;


                        // A role remembered from an earlier request in this session, whose
                        // connection string was never stored, hides the form from a non-admin
                        // before the file is read again.
                        if (Session["userisadmin"] != null)
                        {
                            if (string.Equals((string)Session["userisadmin"], "False"))
                            {
                                pnlFormContainer.Visible = false;
                                pnlHomePageImage.Visible = true;
                                lblerror.Text = "You must be an administrator to access this form.";
                            }
                        }




                        // Without a config file the page can only offer setup; the link reloads
                        // with config=true, which skips this message and leaves the panels as the
                        // markup sets them, apart from the credentials panel.
                        if (File.Exists(Server.MapPath("~/pririLio_webconfig.xml")) == false)
                        {
                            if (Request.QueryString["config"] != "true")
                            {
                                // Label text is written out without encoding, so the spaces and
                                // the link in it render as HTML.
                                lblerror1.Text = "&nbsp;&nbsp;&nbsp;You have not setup your configuration yet, <a href='default.aspx?config=true'>Click here</a> to setup the console<br /><br />";
                                lblerror1.Visible = true;
                                pnlFormContainer.Visible = false;
                                pnlHomePageImage.Visible = true;
                                pnlWizardForm.Visible = false;
                                pnlUsers.Visible = false;
                            }
                        }
                        else
                        {
                            if (File.Exists(Server.MapPath("~/pririLio_webconfig.xml")) == true)
                            {
                                XmlDocument configxml = new XmlDocument();
                                // With no resolver the loader does not fetch any external DTD or
                                // entity the file might reference.
                                configxml.XmlResolver = null;
                                // A malformed file throws here and the general catch below shows
                                // the error.
                                configxml.Load(Server.MapPath("~/pririLio_webconfig.xml"));

                                // Every element read from here on must exist: a missing one leaves
                                // cn null, and the NullReferenceException ends loading in the
                                // general catch.
                                XmlNode cn = configxml.SelectSingleNode("config/SQLServerAdmin_Username");
                                SQLServerAdmin_Username = cn.InnerText;
                                txtSQLServerAdmin_Username.Text = SQLServerAdmin_Username;

                                cn = configxml.SelectSingleNode("config/SQLServerAdmin_Password");
                                SQLServerAdmin_Password = cn.InnerText;

                                if (SQLServerAdmin_Password != "")
                                {
                                    // Passwords are stored encrypted and Base64-encoded; the
                                    // decrypted text goes into the box because SetConnection below
                                    // reads credentials from the text boxes, not from the fields.
                                    // The empty check is needed since DecryptStringAES throws on
                                    // an empty string.
                                    txtSQLServerAdmin_Password.Text = DecryptStringAES(SQLServerAdmin_Password, cryptpass);
                                }

                                cn = configxml.SelectSingleNode("config/SQLServerUser_Username");
                                SQLServerUser_Username = cn.InnerText;
                                txtSQLServerUser_Username.Text = SQLServerUser_Username;

                                cn = configxml.SelectSingleNode("config/SQLServerUser_Password");
                                SQLServerUser_Password = cn.InnerText;
                                if (SQLServerUser_Password != "")
                                {
                                    txtSQLServerUser_Password.Text = DecryptStringAES(SQLServerUser_Password, cryptpass);
                                }

                                cn = configxml.SelectSingleNode("config/SQLServerHostName");
                                SQLServerHostName = cn.InnerText;
                                txtSQLServerHostName.Text = SQLServerHostName;

                                cn = configxml.SelectSingleNode("config/SQLServerPort");
                                SQLServerPort = cn.InnerText;
                                txtSQLServerPort.Text = SQLServerPort;

                                cn = configxml.SelectSingleNode("config/SQLServerCatalogue");
                                SQLServerCatalogue = cn.InnerText;
                                txtSQLServerCatalogue.Text = SQLServerCatalogue;

                                cn = configxml.SelectSingleNode("config/SQLServerCatalogueArchive");
                                SQLServerCatalogueArchive = cn.InnerText;
                                txtSQLServerCatalogueArchive.Text = SQLServerCatalogueArchive;

                                cn = configxml.SelectSingleNode("config/SQLServerTblPrefix");
                                // SaveConfig writes this element empty, so after any save through
                                // this page the field is empty.
                                SQLServerTblPrefix = cn.InnerText;

                                cn = configxml.SelectSingleNode("config/WindowsAdminGroupName");
                                WindowsAdminGroupName = cn.InnerText;

                                cn = configxml.SelectSingleNode("config/SQLServerExpressString");
                                SQLServerExpressString = cn.InnerText;
                                txtSQLServerExpress.Text = SQLServerExpressString;

                                cn = configxml.SelectSingleNode("config/CloudResourcesURL");
                                CloudResourcesURL = cn.InnerText;
                                txtCloudResourcesURL.Text = CloudResourcesURL;

                                // These two names fill their boxes and are the groups SetMember
                                // checks below.
                                cn = configxml.SelectSingleNode("config/WindowsAdminGroupName");
                                WindowsAdminGroupName = cn.InnerText;
                                txtGroupAdmin.Text = WindowsAdminGroupName;

                                cn = configxml.SelectSingleNode("config/WindowsOpsGroupName");
                                WindowsOpsGroupName = cn.InnerText;
                                txtGroupOps.Text = WindowsOpsGroupName;

                                cn = configxml.SelectSingleNode("config/ConnectionMode");
                                ConnectionMode = cn.InnerText;

                                // An empty value leaves the dropdown's default selection;
                                // "Windows" hides the SQL user panel because SetConnection then
                                // builds a trusted connection without a user id or password.
                                if (ConnectionMode != "")
                                {
                                    // Assigning a value the dropdown does not list throws
                                    // ArgumentOutOfRangeException, which ends loading in the
                                    // general catch.
                                    ddlSQLConnectionMode.SelectedValue = ConnectionMode;

                                    if (ddlSQLConnectionMode.SelectedValue == "Windows")
                                    {
                                        pnlUsers.Visible = false;
                                    }
                                    else
                                    {
                                        pnlUsers.Visible = true;
                                    }
                                }

                                cn = configxml.SelectSingleNode("config/PersistMode");
                                PersistMode = cn.InnerText;

                                if (PersistMode != "")
                                {
                                    ddlSQLPersistSecurityMode.SelectedValue = PersistMode;
                                }

                                cn = configxml.SelectSingleNode("config/SecurityMode");
                                SecurityMode = cn.InnerText;

                                if (SecurityMode != "")
                                {
                                    ddlSQLSecurityMode.SelectedValue = SecurityMode;
                                }

                                cn = configxml.SelectSingleNode("config/OpsDDI");
                                // An element written as an empty tag has no child text node, so
                                // the dropdown keeps its default; either way the selected value is
                                // what goes to the session below.
                                if (cn.HasChildNodes)
                                {
                                    OpsDDI = cn.InnerText;

                                    if (OpsDDI != "")
                                    {
                                        ddlOpsDDI.SelectedValue = OpsDDI;
                                    }
                                }

                                cn = configxml.SelectSingleNode("config/OpsLOGS");
                                if (cn.HasChildNodes)
                                {
                                    OpsLOGS = cn.InnerText;

                                    if (OpsLOGS != "")
                                    {
                                        ddlOpsLOGS.SelectedValue = OpsLOGS;
                                    }
                                }
                                // Stored so later requests in the session can read the chosen
                                // options without loading the file again.
                                Session["OpsDDI"] = ddlOpsDDI.SelectedValue;
                                Session["OpsLOGS"] = ddlOpsLOGS.SelectedValue;

                                // "True" for the admin group, "False" for the ops group, "" for
                                // neither; a user in both groups gets "True".
                                userisadmin = SetMember(WindowsAdminGroupName, WindowsOpsGroupName, username);

                                if (userisadmin != "")
                                {
                                    Session["userisadmin"] = userisadmin;
                                }
                                else
                                {
                                    // A user in neither group is recorded as "UNKNOWN", sees only
                                    // the home image and an access message, and the menu is hidden
                                    // as well.
                                    Session["userisadmin"] = "UNKNOWN";
                                    pnlWizardForm.Visible = false;
                                    pnlFormContainer.Visible = false;
                                    pnlUsers.Visible = false;
                                    pnlHomePageImage.Visible = true;

                                    Telerik.Web.UI.RadMenu rd = Form.FindControl("RadMenu1") as Telerik.Web.UI.RadMenu;
                                    rd.Visible = false;
                                    lblerror1.Text = "&nbsp;&nbsp;&nbsp;You do not have permissions to access this web site.<br /><br />";
                                    lblerror1.Visible = true;
                                    // Clearing the host skips the connection block below, so no
                                    // connection string is built for this user.
                                    SQLServerHostName = "";
                                }



                                // An empty host means the settings were never filled in, so the
                                // role-based panel choice in the else branch is used instead of a
                                // database probe.
                                if (SQLServerHostName != "")
                                {
                                    // The arguments come from the boxes just filled from the file;
                                    // the role string decides whether the admin or the SQL user
                                    // credentials go into the string.
                                    cstr = SetConnection(txtSQLServerHostName.Text, ddlSQLConnectionMode.SelectedValue, Session["userisadmin"].ToString(), txtSQLServerAdmin_Username.Text, txtSQLServerAdmin_Password.Text, txtSQLServerUser_Username.Text, txtSQLServerUser_Password.Text, ddlSQLPersistSecurityMode.SelectedValue, ddlSQLSecurityMode.SelectedValue, txtSQLServerPort.Text, txtSQLServerCatalogue.Text);

                                    // Once stored, later first loads in this session skip this
                                    // whole branch.
                                    Session["cstr"] = cstr;

                                    // Same settings and credentials as the main string, pointed at
                                    // the archive catalogue instead.
                                    cstr_transactions = SetConnection(txtSQLServerHostName.Text, ddlSQLConnectionMode.SelectedValue, Session["userisadmin"].ToString(), txtSQLServerAdmin_Username.Text, txtSQLServerAdmin_Password.Text, txtSQLServerUser_Username.Text, txtSQLServerUser_Password.Text, ddlSQLPersistSecurityMode.SelectedValue, ddlSQLSecurityMode.SelectedValue, txtSQLServerPort.Text, txtSQLServerCatalogueArchive.Text);

                                    Session["cstr_transactions"] = cstr_transactions;

                                    string sSQL = "";

                                    sSQL = "SELECT * from Tbl_Provisioning_Version";

                                    // Reads the string back from the session; failing to open or
                                    // to query raises SqlException, handled by the first catch
                                    // below.
                                    sqlcon = new SqlConnection(Session["cstr"].ToString());
                                    sqlcon.Open();
                                    SqlCommand sqlcmd = sqlcon.CreateCommand();

                                    sqlcmd.CommandText = sSQL;
                                    SqlDataReader sqldr = sqlcmd.ExecuteReader();

                                    // A row in the version table counts as a working
                                    // configuration.
                                    if (sqldr.HasRows)
                                    {
                                        while (sqldr.Read())
                                        {
                                            // With several rows, the last one read is the version
                                            // that stays in the session.
                                            Session["version"] = sqldr["Provisioning_Database_Version"];

                                            // config=true in the query string asks for the setup
                                            // form instead of the home image.
                                            if (Request.QueryString["config"] == "true")
                                            {
                                                pnlHomePageImage.Visible = false;
                                                pnlWizardForm.Visible = true;

                                                // The credentials panel comes back for "SQL Auth"
                                                // even if an earlier step hid it for the Windows
                                                // mode.
                                                if (ddlSQLSecurityMode.SelectedValue == "SQL Auth")
                                                {
                                                    pnlUsers.Visible = true;
                                                }
                                            }
                                            else
                                            {
                                                pnlHomePageImage.Visible = true;
                                                pnlWizardForm.Visible = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // An empty version table is handled like missing settings:
                                        // the same role-based choice of panels as the else branch
                                        // further down.
                                        if (Session["userisadmin"] == "True")
                                        {
                                            pnlHomePageImage.Visible = false;
                                            pnlWizardForm.Visible = true;
                                            if (ddlSQLSecurityMode.SelectedValue == "SQL Auth")
                                            {
                                                pnlUsers.Visible = true;
                                            }
                                            lblerror.Text = "You have not entered your configuration details. ";
                                        }
                                        else if (Session["userisadmin"] == "False")
                                        {
                                            pnlHomePageImage.Visible = true;
                                            pnlWizardForm.Visible = false;
                                            lblerror.Text = "You have not entered your configuration details. ";
                                        }
                                        else
                                        {
                                            pnlHomePageImage.Visible = true;
                                            pnlWizardForm.Visible = false;
                                        }

                                    }

                                    // The reader and command are released here on success; the
                                    // finally block also closes the connection when a step throws,
                                    // and closing it a second time does no harm.
                                    sqldr.Close();
                                    sqldr.Dispose();
                                    sqlcmd.Dispose();
                                    sqlcon.Close();
                                }
                                else
                                {
                                    if (Session["userisadmin"] == "True")
                                    {
                                        pnlHomePageImage.Visible = false;
                                        pnlWizardForm.Visible = true;
                                        if (ddlSQLSecurityMode.SelectedValue == "SQL Auth")
                                        {
                                            pnlUsers.Visible = true;
                                        }
                                        lblerror.Text = "You have not entered your configuration details. ";
                                    }
                                    else if (Session["userisadmin"] == "False")
                                    {
                                        pnlHomePageImage.Visible = true;
                                        pnlWizardForm.Visible = false;
                                        lblerror.Text = "You have not entered your configuration details. ";
                                    }
                                    else
                                    {
                                        pnlHomePageImage.Visible = true;
                                        pnlWizardForm.Visible = false;
                                    }
                                }
                            }
                            else
                            {
                                pnlHomePageImage.Visible = false;
                                pnlWizardForm.Visible = true;
                                if (ddlSQLSecurityMode.SelectedValue == "SQL Auth")
                                {
                                    pnlUsers.Visible = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A session that already holds a connection string reloads the form from
                        // the file only when the setup form is asked for; the connection strings
                        // and version are not rebuilt.
                        if (Request.QueryString["config"] == "true")
                        {
                            // If the file has gone, the else below opens the setup form with
                            // nothing loaded into it.
                            if (File.Exists(Server.MapPath("~/pririLio_webconfig.xml")) == true)
                            {
                                XmlDocument configxml = new XmlDocument();
                                configxml.XmlResolver = null;
                                configxml.Load(Server.MapPath("~/pririLio_webconfig.xml"));

                                XmlNode cn = configxml.SelectSingleNode("config/SQLServerAdmin_Username");
                                SQLServerAdmin_Username = cn.InnerText;
                                txtSQLServerAdmin_Username.Text = SQLServerAdmin_Username;

                                cn = configxml.SelectSingleNode("config/SQLServerAdmin_Password");
                                SQLServerAdmin_Password = cn.InnerText;

                                if (SQLServerAdmin_Password != "")
                                {
                                    txtSQLServerAdmin_Password.Text = DecryptStringAES(SQLServerAdmin_Password, cryptpass);
                                }

                                cn = configxml.SelectSingleNode("config/SQLServerUser_Username");
                                SQLServerUser_Username = cn.InnerText;
                                txtSQLServerUser_Username.Text = SQLServerUser_Username;

                                cn = configxml.SelectSingleNode("config/SQLServerUser_Password");
                                SQLServerUser_Password = cn.InnerText;
                                if (SQLServerUser_Password != "")
                                {
                                    txtSQLServerUser_Password.Text = DecryptStringAES(SQLServerUser_Password, cryptpass);
                                }


                                cn = configxml.SelectSingleNode("config/SQLServerHostName");
                                SQLServerHostName = cn.InnerText;
                                txtSQLServerHostName.Text = SQLServerHostName;

                                cn = configxml.SelectSingleNode("config/SQLServerPort");
                                SQLServerPort = cn.InnerText;
                                txtSQLServerPort.Text = SQLServerPort;

                                cn = configxml.SelectSingleNode("config/SQLServerCatalogue");
                                SQLServerCatalogue = cn.InnerText;
                                txtSQLServerCatalogue.Text = SQLServerCatalogue;

                                cn = configxml.SelectSingleNode("config/SQLServerCatalogueArchive");
                                SQLServerCatalogueArchive = cn.InnerText;
                                txtSQLServerCatalogueArchive.Text = SQLServerCatalogueArchive;

                                cn = configxml.SelectSingleNode("config/SQLServerTblPrefix");
                                SQLServerTblPrefix = cn.InnerText;

                                cn = configxml.SelectSingleNode("config/WindowsAdminGroupName");
                                WindowsAdminGroupName = cn.InnerText;
                                txtGroupAdmin.Text = WindowsAdminGroupName;

                                cn = configxml.SelectSingleNode("config/WindowsOpsGroupName");
                                WindowsOpsGroupName = cn.InnerText;
                                txtGroupOps.Text = WindowsOpsGroupName;

                                cn = configxml.SelectSingleNode("config/SQLServerExpressString");
                                SQLServerExpressString = cn.InnerText;
                                txtSQLServerExpress.Text = SQLServerExpressString;

                                cn = configxml.SelectSingleNode("config/ConnectionMode");
                                ConnectionMode = cn.InnerText;

                                if (ConnectionMode != "")
                                {
                                    ddlSQLConnectionMode.SelectedValue = ConnectionMode;
                                }

                                // Unlike the first-visit branch, this check also runs when the
                                // stored mode is empty, so the dropdown's default decides the
                                // panel.
                                if (ddlSQLConnectionMode.SelectedValue == "Windows")
                                {
                                    pnlUsers.Visible = false;
                                }
                                else
                                {
                                    pnlUsers.Visible = true;
                                }


                                cn = configxml.SelectSingleNode("config/PersistMode");
                                PersistMode = cn.InnerText;

                                if (PersistMode != "")
                                {
                                    ddlSQLPersistSecurityMode.SelectedValue = PersistMode;
                                }

                                cn = configxml.SelectSingleNode("config/SecurityMode");
                                SecurityMode = cn.InnerText;

                                if (SecurityMode != "")
                                {
                                    ddlSQLSecurityMode.SelectedValue = SecurityMode;
                                }

                                cn = configxml.SelectSingleNode("config/CloudResourcesURL");
                                CloudResourcesURL = cn.InnerText;
                                txtCloudResourcesURL.Text = CloudResourcesURL;

                                // There is no HasChildNodes check here; an empty element gives ""
                                // and the check below skips it, which has the same effect.
                                cn = configxml.SelectSingleNode("config/OpsDDI");
                                OpsDDI = cn.InnerText;

                                if (OpsDDI != "")
                                {
                                    ddlOpsDDI.SelectedValue = OpsDDI;
                                }

                                cn = configxml.SelectSingleNode("config/OpsLOGS");
                                OpsLOGS = cn.InnerText;

                                if (OpsLOGS != "")
                                {
                                    ddlOpsLOGS.SelectedValue = OpsLOGS;
                                }
                                Session["OpsDDI"] = ddlOpsDDI.SelectedValue;
                                Session["OpsLOGS"] = ddlOpsLOGS.SelectedValue;

                                // The role is worked out again each time the form is opened, so a
                                // change to the group memberships takes effect here.
                                userisadmin = SetMember(WindowsAdminGroupName, WindowsOpsGroupName, username);

                                if (userisadmin != "")
                                {
                                    Session["userisadmin"] = userisadmin;

                                    // Only an admin gets the setup form; an ops user keeps the
                                    // panels as they were.
                                    if (userisadmin == "True")
                                    {
                                        pnlHomePageImage.Visible = false;
                                        pnlWizardForm.Visible = true;
                                        if (ddlSQLSecurityMode.SelectedValue == "SQL Auth")
                                        {
                                            pnlUsers.Visible = true;
                                        }
                                    }
                                }
                                else
                                {
                                    // Same lockout as in the first-visit branch; the stored role
                                    // becomes "UNKNOWN" even if the session held a role before.
                                    Session["userisadmin"] = "UNKNOWN";
                                    pnlWizardForm.Visible = false;
                                    pnlFormContainer.Visible = false;
                                    pnlUsers.Visible = false;
                                    pnlHomePageImage.Visible = true;

                                    Telerik.Web.UI.RadMenu rd = Form.FindControl("RadMenu1") as Telerik.Web.UI.RadMenu;
                                    rd.Visible = false;
                                    lblerror1.Text = "You do not have permissions to access this web site.";
                                    lblerror1.Visible = true;
                                }



                            }
                            else
                            {
                                pnlHomePageImage.Visible = false;
                                pnlWizardForm.Visible = true;
                                if (ddlSQLSecurityMode.SelectedValue == "SQL Auth")
                                {
                                    pnlUsers.Visible = true;
                                }

                            }
                        }
                        else
                        {
                            // Without config=true a returning user sees the home image.
                            pnlHomePageImage.Visible = true;
                            pnlWizardForm.Visible = false;


                        }

                    }

                }

            }
            catch (SqlException)
            {
                // Handles a failure to open the connection or to run the version query, typically
                // a wrong host, port, catalogue or login; the form keeps its values so they can be
                // corrected.
                lblerror.Text = "There was a problem connecting to SQL please check your settings and try again.";
                // Only an admin gets the setup form (and the message in it).
                pnlWizardForm.Visible = string.Equals((string)Session["userisadmin"], "True");
                pnlHomePageImage.Visible = !pnlWizardForm.Visible;
                // The credentials panel is shown again so the SQL login can be edited.
                if (ddlSQLSecurityMode.SelectedValue == "SQL Auth")
                {
                    pnlUsers.Visible = true;
                }
            }
            catch (Exception x)
            {
                // Any other failure lands here, such as a malformed file, a missing element, a
                // stored value absent from a dropdown or a password that fails to decrypt; the
                // exception text is appended to the message.
                lblerror.Text = "There was a problem please check your settings and try again. <br /><br />"+x.ToString();
                pnlWizardForm.Visible = string.Equals((string)Session["userisadmin"], "True");
                pnlHomePageImage.Visible = !pnlWizardForm.Visible;
                if (ddlSQLSecurityMode.SelectedValue == "SQL Auth")
                {
                    pnlUsers.Visible = true;
                }
            }
            finally
            {
                // Runs after success and failure alike, so an opened connection is closed on every
                // path.
                if (sqlcon != null)
                {
                    sqlcon.Close();
                }
            }
        }

        /// <summary>
        /// Writes every form field into the XML file, then recomputes the role and both connection
        /// strings for this session from the saved values. The whole file is rewritten each time,
        /// so each element Page_Load reads must also be written here.
        /// </summary>
        protected void SaveConfig(object sender, EventArgs e)
        {
            // Once a configuration is saved, only an admin may change it.
            if (File.Exists(Server.MapPath("~/pririLio_webconfig.xml")) && !string.Equals((string)Session["userisadmin"], "True"))
            {
                // A non-admin posting against an existing configuration gets this message and the
                // file is left untouched.
                lblerror.Text = "You must be an administrator to access this form.";
                return;
            }

            try
            {
                // The saved passwords are not sent to the browser, so a password box left empty
                // keeps the saved password.
                if (File.Exists(Server.MapPath("~/pririLio_webconfig.xml")))
                {
                    // This step must come before XmlWriter.Create below, which replaces the file;
                    // otherwise the saved passwords would be gone before they could be read back.
                    XmlDocument savedxml = new XmlDocument();
                    savedxml.XmlResolver = null;
                    savedxml.Load(Server.MapPath("~/pririLio_webconfig.xml"));
                    string savedpassword = savedxml.SelectSingleNode("config/SQLServerAdmin_Password").InnerText;
                    // Example: with a saved admin password and an empty box, the saved value is
                    // decrypted into the box and encrypted again below, so the file keeps the same
                    // password under a fresh IV.
                    if (txtSQLServerAdmin_Password.Text == "" && savedpassword != "")
                    {
                        txtSQLServerAdmin_Password.Text = DecryptStringAES(savedpassword, cryptpass);
                    }
                    savedpassword = savedxml.SelectSingleNode("config/SQLServerUser_Password").InnerText;
                    if (txtSQLServerUser_Password.Text == "" && savedpassword != "")
                    {
                        txtSQLServerUser_Password.Text = DecryptStringAES(savedpassword, cryptpass);
                    }
                }

                XmlWriterSettings xl = new XmlWriterSettings();
                xl.Indent = true;
                xl.NewLineOnAttributes = true;
                // Creating the writer truncates the existing file; the elements are read back by
                // name, so their order below does not matter to Page_Load.
                XmlWriter wx = XmlWriter.Create(Server.MapPath("~/pririLio_webconfig.xml"), xl);

                WindowsOpsGroupName = txtGroupOps.Text;
                WindowsAdminGroupName = txtGroupAdmin.Text;

                wx.WriteStartDocument();
                wx.WriteStartElement("config");

                wx.WriteStartElement("SQLServerAdmin_Username", "");
                wx.WriteString(txtSQLServerAdmin_Username.Text);
                wx.WriteEndElement();

                wx.WriteStartElement("SQLServerAdmin_Password", "");
                // An empty box writes an empty element, which Page_Load reads as no password;
                // EncryptStringAES cannot take the empty string because it throws.
                if (txtSQLServerAdmin_Password.Text != "")
                {
                    wx.WriteString(EncryptStringAES(txtSQLServerAdmin_Password.Text, cryptpass));
                }
                else
                {
                    wx.WriteString("");
                }
                wx.WriteEndElement();

                wx.WriteStartElement("SQLServerUser_Username", "");
                wx.WriteString(txtSQLServerUser_Username.Text);
                wx.WriteEndElement();

                wx.WriteStartElement("SQLServerUser_Password", "");
                if (txtSQLServerUser_Password.Text != "")
                {
                    wx.WriteString(EncryptStringAES(txtSQLServerUser_Password.Text, cryptpass));
                }
                else
                {
                    wx.WriteString("");
                }
                wx.WriteEndElement();

                wx.WriteStartElement("SQLServerHostName", "");
                wx.WriteString(txtSQLServerHostName.Text);
                wx.WriteEndElement();

                wx.WriteStartElement("SQLServerPort", "");
                wx.WriteString(txtSQLServerPort.Text);
                wx.WriteEndElement();

                wx.WriteStartElement("SQLServerCatalogue", "");
                wx.WriteString(txtSQLServerCatalogue.Text);
                wx.WriteEndElement();

                wx.WriteStartElement("SQLServerCatalogueArchive", "");
                wx.WriteString(txtSQLServerCatalogueArchive.Text);
                wx.WriteEndElement();

                wx.WriteStartElement("SQLServerTblPrefix", "");
                // The table prefix is always saved empty.
                wx.WriteString("");
                wx.WriteEndElement();

                wx.WriteStartElement("SQLServerExpressString", "");
                wx.WriteString(txtSQLServerExpress.Text);
                wx.WriteEndElement();

                wx.WriteStartElement("WindowsAdminGroupName", "");
                wx.WriteString(txtGroupAdmin.Text);
                wx.WriteEndElement();

                wx.WriteStartElement("WindowsOpsGroupName", "");
                wx.WriteString(txtGroupOps.Text);
                wx.WriteEndElement();

                wx.WriteStartElement("CloudResourcesURL", "");
                wx.WriteString(txtCloudResourcesURL.Text);
                wx.WriteEndElement();

                wx.WriteStartElement("ConnectionMode", "");
                // Dropdown values are saved as selected and assigned back to SelectedValue on
                // load, so they must stay among the dropdown's items.
                wx.WriteString(ddlSQLConnectionMode.SelectedValue);
                wx.WriteEndElement();

                wx.WriteStartElement("PersistMode", "");
                wx.WriteString(ddlSQLPersistSecurityMode.SelectedValue);
                wx.WriteEndElement();

                wx.WriteStartElement("SecurityMode", "");
                wx.WriteString(ddlSQLSecurityMode.SelectedValue);
                wx.WriteEndElement();

                wx.WriteStartElement("OpsDDI", "");
                wx.WriteString(ddlOpsDDI.SelectedValue);
                wx.WriteEndElement();

                wx.WriteStartElement("OpsLOGS", "");
                wx.WriteString(ddlOpsLOGS.SelectedValue);
                wx.WriteEndElement();

                // Closes the config root element.
                wx.WriteEndElement();

                wx.WriteEndDocument();

                // Close flushes the buffered output to the file.
                wx.Close();

                // Updates the session so this session sees the new options at once.
                Session["OpsDDI"] = ddlOpsDDI.SelectedValue;
                Session["OpsLOGS"] = ddlOpsLOGS.SelectedValue;

                lblerror.Text = "Configuration Saved.";

                string userisadmin = "";
                string username = User.Identity.Name.Replace("\\", @"/");

                // The role is recomputed from the group names just saved, so saving different
                // groups can change the saver's own role right away; with no admin group given,
                // the user counts as having no role.
                if (txtGroupAdmin.Text != "")
                {
                    userisadmin = SetMember(txtGroupAdmin.Text, txtGroupOps.Text, username);
                }
                if (userisadmin != "")
                {
                    Session["userisadmin"] = userisadmin;

                    // Uses the passwords now in the boxes, including any restored from the old
                    // file above.
                    cstr = SetConnection(txtSQLServerHostName.Text, ddlSQLConnectionMode.SelectedValue, Session["userisadmin"].ToString(), txtSQLServerAdmin_Username.Text, txtSQLServerAdmin_Password.Text, txtSQLServerUser_Username.Text, txtSQLServerUser_Password.Text, ddlSQLPersistSecurityMode.SelectedValue, ddlSQLSecurityMode.SelectedValue, txtSQLServerPort.Text, txtSQLServerCatalogue.Text);

                    Session["cstr"] = cstr;

                    cstr_transactions = SetConnection(txtSQLServerHostName.Text, ddlSQLConnectionMode.SelectedValue, Session["userisadmin"].ToString(), txtSQLServerAdmin_Username.Text, txtSQLServerAdmin_Password.Text, txtSQLServerUser_Username.Text, txtSQLServerUser_Password.Text, ddlSQLPersistSecurityMode.SelectedValue, ddlSQLSecurityMode.SelectedValue, txtSQLServerPort.Text, txtSQLServerCatalogueArchive.Text);

                    Session["cstr_transactions"] = cstr_transactions;
                }
                else
                {
                    // An empty string rather than null, so the next first load in this session
                    // takes the later-visit branch of Page_Load instead of building the strings
                    // again.
                    Session["cstr"] = "";
                    Session["userisadmin"] = "UNKNOWN";

                }
            }
            catch (Exception x)
            {
                // Covers failures reading the old file, decrypting a saved password or writing the
                // new file.
                lblerror.Text = "There was a problem saving the XML config file. Stack Trace: " + x.ToString();
            }
        }

        /// <summary>
        /// Keeps the credentials panel in step with the connection mode on postbacks, when
        /// Page_Load does nothing.
        /// </summary>
        protected void Filter1(object sender, EventArgs e)
        {
            if (ddlSQLConnectionMode.SelectedValue == "Windows")
            {
                pnlUsers.Visible = false;
            }
            else
            {
                pnlUsers.Visible = true;
            }
        }
        /// <summary>
        /// Checks group membership through Active Directory SIDs: it reads the group's objectSid
        /// and the user's tokenGroups, and reports whether the group's SID appears among the
        /// user's. Because tokenGroups holds the groups of the user's security token, nested
        /// memberships count too.
        /// </summary>
        static bool IsMember(DirectoryEntry group, DirectoryEntry user)
        {

            group.RefreshCache(new string[] { "objectSid" });
            SecurityIdentifier groupSid = new SecurityIdentifier(
                (byte[])group.Properties["objectSid"].Value, 0);

            // tokenGroups is a constructed attribute, so it has to be requested explicitly before
            // it can be read.
            user.RefreshCache(new string[] { "tokenGroups" });

            IdentityReferenceCollection sids = new IdentityReferenceCollection();
            // Each value of tokenGroups is a binary SID, converted starting at offset 0.
            foreach (byte[] sidBytes in user.Properties["tokenGroups"])
            {
                sids.Add(new SecurityIdentifier(sidBytes, 0));
            }
            IdentityReferenceCollection nts = sids.Translate(typeof(NTAccount));

            PropertyValueCollection coll = user.Properties["tokenGroups"];
            foreach (byte[] sidBytes in coll)
            {
                SecurityIdentifier sid =
                    new SecurityIdentifier(sidBytes, 0);
                // SecurityIdentifier.Equals compares the SID values, not the object references.
                if (sid.Equals(groupSid))
                {
                    return true;
                }
            }


            return false;
        }

        /// <summary>
        /// Asks Windows whether the identity the code runs under is in the group; under ASP.NET
        /// that is the web user only when impersonation is in effect, and otherwise the process
        /// account.
        /// </summary>
        static bool IsInGroup(string GroupName)
        {

            // Get the current principal object
            WindowsIdentity MyIdentity = WindowsIdentity.GetCurrent();
            WindowsPrincipal MyPrincipal = new WindowsPrincipal(MyIdentity);

            // return true if the current principal is
            // a member of the given group.

            return (MyPrincipal.IsInRole(GroupName));
        }

        /// <summary>
        /// Encrypts with AES under a key derived from the passphrase and _salt, and returns Base64
        /// of a 4-byte IV length, the IV, then the ciphertext. Example: a 5-character ASCII
        /// password becomes 5 UTF-8 bytes, padded to one 16-byte block; with a 16-byte IV that
        /// gives 4 + 16 + 16 = 36 bytes, or 48 Base64 characters.
        /// </summary>
        public static string EncryptStringAES(string plainText, string sharedSecret)
        {
            // Empty text counts as null here, so callers must check for "" first, as SaveConfig
            // does.
            if (string.IsNullOrEmpty(plainText))
                throw new ArgumentNullException("plainText");
            if (string.IsNullOrEmpty(sharedSecret))
                throw new ArgumentNullException("sharedSecret");
            string outStr = null;                       // Encrypted string to return
            RijndaelManaged aesAlg = null;              // RijndaelManaged object used to encrypt the data.

            if (!string.IsNullOrEmpty(plainText))
            {
                try
                {
                    // generate the key from the shared secret and the salt
                    Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, _salt);

                    // Create a RijndaelManaged object
                    aesAlg = new RijndaelManaged();
                    // Rfc2898DeriveBytes applies PBKDF2 with its default iteration count;
                    // RijndaelManaged defaults to a 256-bit key, so 32 bytes are taken. The IV is
                    // the random one the new object generated.
                    aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);

                    // Create an encryptor to perform the stream transform.
                    ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                    // Create the streams used for encryption.
                    using (MemoryStream msEncrypt = new MemoryStream())
                    {
                        // prepend the IV
                        msEncrypt.Write(BitConverter.GetBytes(aesAlg.IV.Length), 0, sizeof(int));
                        // The length prefix comes from BitConverter and so uses the machine's byte
                        // order; ReadByteArray reads it back the same way.
                        msEncrypt.Write(aesAlg.IV, 0, aesAlg.IV.Length);
                        // The writers must be disposed before ToArray below, because closing the
                        // CryptoStream writes the final padded block.
                        using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                        {
                            using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                            {

                                //Write all data to the stream.
                                swEncrypt.Write(plainText);
                            }
                        }
                        // ToArray still works after the CryptoStream has closed the memory stream,
                        // so the prefix, the IV and the ciphertext are all returned.
                        outStr = Convert.ToBase64String(msEncrypt.ToArray());
                    }

                }
                finally
                {
                    // Clear the RijndaelManaged object.
                    if (aesAlg != null)
                        aesAlg.Clear();
                }
            }

            // Return the encrypted bytes from the memory stream.
            return outStr;
        }

        /// <summary>
        /// Reverses EncryptStringAES: it Base64-decodes the input, reads the IV through
        /// ReadByteArray, derives the same key from the passphrase and salt, and decrypts the rest
        /// as text. A different passphrase or salt, or altered data, usually fails with a
        /// CryptographicException on the padding.
        /// </summary>
        public static string DecryptStringAES(string cipherText, string sharedSecret)
        {
            // Empty input throws, which is why Page_Load and SaveConfig skip empty stored
            // passwords.
            if (string.IsNullOrEmpty(cipherText))
                throw new ArgumentNullException("cipherText");
            if (string.IsNullOrEmpty(sharedSecret))
                throw new ArgumentNullException("sharedSecret");

            // Declare the RijndaelManaged object
            // used to decrypt the data.
            RijndaelManaged aesAlg = null;

            // Declare the string used to hold
            // the decrypted text.
            string plaintext = null;

            if (!string.IsNullOrEmpty(cipherText))
            {
                try
                {
                    // generate the key from the shared secret and the salt
                    Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, _salt);

                    // Create the streams used for decryption.                
                    byte[] bytes = Convert.FromBase64String(cipherText);
                    // ReadByteArray advances the stream past the length prefix and the IV, so the
                    // CryptoStream starts at the ciphertext.
                    using (MemoryStream msDecrypt = new MemoryStream(bytes))
                    {
                        // Create a RijndaelManaged object
                        // with the specified key and IV.
                        aesAlg = new RijndaelManaged();
                        // Must yield the same 32 bytes as EncryptStringAES did, so the key-size
                        // default and both derivation inputs have to match.
                        aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                        // Get the initialization vector from the encrypted stream
                        aesAlg.IV = ReadByteArray(msDecrypt);
                        // Create a decrytor to perform the stream transform.
                        ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);
                        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                        {
                            using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                            {

                                // Read the decrypted bytes from the decrypting stream
                                // and place them in a string.
                                plaintext = srDecrypt.ReadToEnd();
                            }
                        }
                    }
                }
                finally
                {
                    // Clear the RijndaelManaged object.
                    if (aesAlg != null)
                        aesAlg.Clear();
                }

            }
            return plaintext;

        }

        /// <summary>
        /// Reads a length-prefixed block: a 4-byte count in machine byte order followed by that
        /// many bytes. For the IV written by EncryptStringAES the count is 16.
        /// </summary>
        private static byte[] ReadByteArray(Stream s)
        {
            byte[] rawLength = new byte[sizeof(int)];
            // A stream shorter than 4 bytes fails here.
            if (s.Read(rawLength, 0, rawLength.Length) != rawLength.Length)
            {
                throw new SystemException("Stream did not contain properly formatted byte array");
            }

            // A count larger than what remains fails the second check; a negative count from
            // corrupt data throws when the array is created.
            byte[] buffer = new byte[BitConverter.ToInt32(rawLength, 0)];
            if (s.Read(buffer, 0, buffer.Length) != buffer.Length)
            {
                throw new SystemException("Did not read byte array properly");
            }

            return buffer;
        }

        /// <summary>
        /// Works out the user's role from two groups, checking each first as a local machine group
        /// through the WinNT provider and then as a domain group. A match in the ops group sets
        /// "False" and a match in the admin group sets "True"; the admin checks run last, so a user
        /// in both comes out "True". A lookup that throws is ignored and counts as no match, and ""
        /// means neither group matched.
        /// </summary>
        public static string SetMember(string WinAdminGroup, string WinOpsGroup, string username)
        {
            string returnresult = "";
            {

                try
                {

                    // "./" names the local computer; Members yields the group's direct members as
                    // ADSI objects.
                    using (DirectoryEntry groupEntry = new DirectoryEntry("WinNT://./" + WinOpsGroup + ",group"))
                    {
                        foreach (object member in (IEnumerable)groupEntry.Invoke("Members", new object[0]))
                        {
                            using (DirectoryEntry memberEntry = new DirectoryEntry(member))
                            {
                                if (memberEntry.Path.Replace("WinNT://", "").ToLower() == username.ToLower())
                                {
                                    //user is in group
                                    returnresult = "False";
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {

                }

                try
                {
                    // With no domain name given, the library chooses the domain; FindByIdentity
                    // returns null for an unknown group, and the exception that follows is
                    // swallowed.
                    PrincipalContext ctx = new PrincipalContext(ContextType.Domain);
                    GroupPrincipal grp = GroupPrincipal.FindByIdentity(ctx, WinOpsGroup);
                    foreach (Principal member in grp.Members)
                    {
                        string accountname = member.SamAccountName;
                        // Only the account name after '/' is compared with the direct members, so
                        // "DOMAIN/user1" matches a SamAccountName of "user1" in any case; a
                        // username without '/' makes names[1] throw, and the catch treats that as
                        // no match.
                        string[] names = username.Split('/');
                        if (accountname.ToLower() == names[1].ToLower())
                        {
                            returnresult = "False";
                        }

                    }
                }
                catch (Exception ex)
                {
                }


                //admin

                try
                {

                    // The same two lookups for the admin group, run after the ops checks so that
                    // an admin match overwrites "False".
                    using (DirectoryEntry groupEntry = new DirectoryEntry("WinNT://./" + WinAdminGroup + ",group"))
                    {
                        foreach (object member in (IEnumerable)groupEntry.Invoke("Members", new object[0]))
                        {
                            using (DirectoryEntry memberEntry = new DirectoryEntry(member))
                            {
                                if (memberEntry.Path.Replace("WinNT://", "").ToLower() == username.ToLower())
                                {
                                    //user is in group
                                    returnresult = "True";
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }

                try
                {
                    PrincipalContext ctx = new PrincipalContext(ContextType.Domain);
                    GroupPrincipal grp = GroupPrincipal.FindByIdentity(ctx, WinAdminGroup);
                    foreach (Principal member in grp.Members)
                    {
                        string accountname = member.SamAccountName;
                        string[] names = username.Split('/');
                        if (accountname.ToLower() == names[1].ToLower())
                        {
                            returnresult = "True";
                        }

                    }
                }
                catch (Exception ex)
                {
                }
            }




            return returnresult;
        }

        /// <summary>
        /// Builds a SqlClient connection string by filling a template's tokens. Example: host
        /// "sql01", port "1433", catalogue "Prov", mode "SQL", role "True", persist "False" and
        /// security "False" give "Data Source=sql01,1433;database=Prov;", then the admin user id
        /// and password, then "Trusted_Connection=False;Timeout=150;Persist Security
        /// Info=False;Integrated Security=False;". An empty host returns "".
        /// </summary>
        public static string SetConnection(string SQLServerHostName1, string ddlSQLConnectionMode1, string userisadmin1, string SQLServerAdmin_Username1, string SQLServerAdmin_Password1, string SQLServerUser_Username1, string SQLServerUser_Password1, string ddlSQLPersistSecurityMode1, string ddlSQLSecurityMode1, string SQLServerPort1, string SQLServerCatalogue1)
        {
            string returnstring = "";

            if (SQLServerHostName1 != "")
            {
                // Any mode other than "SQL" is treated as Windows authentication.
                if (ddlSQLConnectionMode1 == "SQL")
                {
                    returnstring = "Data Source=[server][express][:port];database=[dbname];user id=[userID];password=[password];Trusted_Connection=False;Timeout=150;";

                    // Callers in this page pass only "True" or "False", because they skip the call
                    // for a user with no role; any other value would leave the user id and
                    // password tokens in the string.
                    if (userisadmin1 == "True")
                    {
                        returnstring = returnstring.Replace("[userID]", SQLServerAdmin_Username1);
                        returnstring = returnstring.Replace("[password]", SQLServerAdmin_Password1);
                    }
                    else
                    {
                        if (userisadmin1 == "False")
                        {
                            returnstring = returnstring.Replace("[userID]", SQLServerUser_Username1);
                            returnstring = returnstring.Replace("[password]", SQLServerUser_Password1);
                        }
                    }

                    // These keywords are appended after Timeout, so they always end the string, in
                    // this order.
                    if (ddlSQLPersistSecurityMode1 == "True")
                    {
                        returnstring = returnstring + "Persist Security Info=True;";
                    }
                    else
                    {
                        returnstring = returnstring + "Persist Security Info=False;";
                    }
                    // A security value other than "True", "False" or "SSPI", such as "SQL Auth",
                    // appends nothing, and the template's Trusted_Connection setting decides.
                    if (ddlSQLSecurityMode1 == "True")
                    {
                        returnstring = returnstring + "Integrated Security=True;";
                    }
                    else if (ddlSQLSecurityMode1 == "False")
                    {
                        returnstring = returnstring + "Integrated Security=False;";
                    }
                    else if (ddlSQLSecurityMode1 == "SSPI")
                    {
                        returnstring = returnstring + "Integrated Security=SSPI;";
                    }
                }
                else //windows auth
                {

                    // There are no credential tokens: Trusted_Connection=True makes SqlClient log
                    // in with the Windows identity the code runs under.
                    returnstring = "Data Source=[server][express][:port];database=[dbname];Trusted_Connection=True;Timeout=150;";

                    if (ddlSQLPersistSecurityMode1 == "True")
                    {
                        returnstring = returnstring + "Persist Security Info=True;";
                    }
                    else
                    {
                        returnstring = returnstring + "Persist Security Info=False;";
                    }
                    if (ddlSQLSecurityMode1 == "True")
                    {
                        returnstring = returnstring + "Integrated Security=True;";
                    }
                    else if (ddlSQLSecurityMode1 == "False")
                    {
                        returnstring = returnstring + "Integrated Security=False;";
                    }
                    else if (ddlSQLSecurityMode1 == "SSPI")
                    {
                        returnstring = returnstring + "Integrated Security=SSPI;";
                    }
                }

                if (userisadmin1 == "True")
                {
                    // Doubled slashes collapse to one, so "sql01//INST" becomes "sql01/INST"; both
                    // roles get the same replacement.
                    returnstring = returnstring.Replace("[server]", SQLServerHostName1.Replace("//", "/"));
                }
                else
                {
                    if (userisadmin1 == "False")
                    {
                        returnstring = returnstring.Replace("[server]", SQLServerHostName1.Replace("//", "/"));
                    }
                }

                // The express token is always removed, since no express value reaches this method.
                returnstring = returnstring.Replace("[express]", "");

                if (SQLServerPort1 != "")
                {
                    // SqlClient takes the port after a comma, so port "1433" turns "sql01" into
                    // "sql01,1433"; an empty port leaves the driver's default.
                    returnstring = returnstring.Replace("[:port]", "," + SQLServerPort1);
                }
                else
                {
                    returnstring = returnstring.Replace("[:port]", "");
                }
                // Filled last; the catalogue argument is what tells the main and archive strings
                // apart.
                returnstring = returnstring.Replace("[dbname]", SQLServerCatalogue1);
            }

            return returnstring;
        }


    }
}
