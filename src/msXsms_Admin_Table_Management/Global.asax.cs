/*
 * Reads the config XML file once when the application starts and copies each named setting into
 * application state, which every session shares. When the file is absent, nothing is loaded and no
 * error is raised. The end, error and session handlers contain no code.
 */
namespace msXsms_Admin_Table_Management
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Xml;

    public class Global : System.Web.HttpApplication
    {
        private void Application_Start(object sender, System.EventArgs e)
        {

            // The empty catch swallows every failure here, including a file that will not parse,
            // which stores no settings at all, so the application still starts.
            try
            {
                if ((System.IO.File.Exists(Server.MapPath("~/pririLio_webconfig.xml"))))
                {
                    XmlDocument objXMLDoc = new XmlDocument();
                    // A null resolver stops Load from fetching external DTDs or entities named in
                    // the file, so only the file's own content is parsed.
                    objXMLDoc.XmlResolver = null;
                    objXMLDoc.Load(Server.MapPath("~/pririLio_webconfig.xml"));

                    // Each node is read in turn. If any node is missing, InnerText throws on null
                    // and the catch below stops the loading. Keys read before that point stay set;
                    // the rest stay unset until the application restarts.
                    XmlNode objXMLNode = objXMLDoc.SelectSingleNode("config/SQLServerAdmin_Username");
                    // InnerText undoes the entity escapes, so a value containing "&" is stored as is.
                    Application["SQLServerAdmin_Username"] = objXMLNode.InnerText;

                    objXMLNode = objXMLDoc.SelectSingleNode("config/SQLServerAdmin_Password");
                    Application["SQLServerAdmin_Password"] = objXMLNode.InnerText;

                    objXMLNode = objXMLDoc.SelectSingleNode("config/SQLServerUser_Username");
                    Application["SQLServerUser_Username"] = objXMLNode.InnerText;

                    objXMLNode = objXMLDoc.SelectSingleNode("config/SQLServerUser_Password");
                    Application["SQLServerUser_Password"] = objXMLNode.InnerText;

                    objXMLNode = objXMLDoc.SelectSingleNode("config/SQLServerHostName");
                    Application["SQLServerHostName"] = objXMLNode.InnerText;

                    objXMLNode = objXMLDoc.SelectSingleNode("config/SQLServerPort");
                    Application["SQLServerPort"] = objXMLNode.InnerText;

                    objXMLNode = objXMLDoc.SelectSingleNode("config/SQLServerCatalogue");
                    Application["SQLServerCatalogue"] = objXMLNode.InnerText;

                    objXMLNode = objXMLDoc.SelectSingleNode("config/SQLServerCatalogueArchive");
                    Application["SQLServerCatalogueArchive"] = objXMLNode.InnerText;

                    objXMLNode = objXMLDoc.SelectSingleNode("config/SQLServerTblPrefix");
                    Application["SQLServerTblPrefix"] = objXMLNode.InnerText;

                    objXMLNode = objXMLDoc.SelectSingleNode("config/WindowsAdminGroupName");
                    Application["WindowsAdminGroupName"] = objXMLNode.InnerText;

                    objXMLNode = objXMLDoc.SelectSingleNode("config/SQLServerExpressString");
                    // This setting is read last, so it is the first one left unset when any
                    // earlier node is missing.
                    Application["SQLServerExpressString"] = objXMLNode.InnerText;
                }
            }
            catch { }

        }

        private void Application_End(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// With no code here, unhandled request errors fall through to ASP.NET's default error
        /// handling.
        /// </summary>
        private void Application_Error(object sender, System.EventArgs e)
        {

        }

        private void Session_Start(object sender, System.EventArgs e)
        {
        }

        private void Session_End(object sender, System.EventArgs e)
        {

        }
    }

}
