/*
 * Loads the site menu from one of two menu files, chosen by the role flag stored in the session,
 * on the first load of each page. A flag of exactly "False" loads the operations menu and any
 * other string loads the full menu; with no flag, no file is loaded.
 */
namespace garbeLio
{
  using System;
  using System.Data.SqlClient;
  using System.Web;
  using System.Web.Security;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;

  using AjaxControlToolkit;

  using Telerik.Web.UI;

  public class Site1 : System.Web.UI.MasterPage
  {
    protected ContentPlaceHolder HeadContent;
    protected HtmlForm form1;
    protected RadScriptManager RadScriptManager;
    protected RadAjaxManager RadAjaxManager1;
    protected RadFormDecorator QsfFromDecorator;
    protected RadMenu RadMenu1;
    protected ContentPlaceHolder MainContent;
    protected ContentPlaceHolder Footer;

    protected void Page_Load(object sender, EventArgs e)
    {
      if (!Page.IsPostBack)
      {
        if (Session["userisadmin"] != null)
        {
          // The session value is cast to string, and the comparison is ordinal and case-sensitive,
          // so "false" or "FALSE" falls through to the full menu.
          if (String.Equals((String)Session["userisadmin"], "False"))
        {
          RadMenu1.LoadContentFile("~/menuops.xml");
          }
          else
          {
            RadMenu1.LoadContentFile("~/menu.xml");
          }

        }

      }

    }
  }
}
