/*
 * Guards a page with no logic beyond Page_Load. A visitor is redirected to default.aspx when the
 * config file is missing, when the transactions connection string is not in session, or when the
 * admin flag is absent, "UNKNOWN" or empty.
 */
namespace garbeLio
{
    using System;
    using System.Security;
    using System.Security.Cryptography;
    using System.Data.SqlClient;
    using System.IO;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using AjaxControlToolkit;
    using Telerik.Web.UI;
    using Telerik;

    public partial class _EULA : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // check necessary info
            if (System.IO.File.Exists(Server.MapPath("~/pririLio_webconfig.xml")) == false)
            {
                Response.Redirect("default.aspx?config=true");
            }

            // This page checks cstr_transactions rather than cstr, so a session that holds only
            // the main connection string is still sent away.
            if (Session["cstr_transactions"] == null)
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

        }
    }
}
