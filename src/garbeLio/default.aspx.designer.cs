namespace garbeLio
{
    public partial class _Default
    {
        protected global::System.Web.UI.WebControls.Label lblerror1;
        protected global::System.Web.UI.WebControls.Panel pnlWizardForm;
        protected global::System.Web.UI.UpdatePanel pnlUpdateBA;
        protected global::System.Web.UI.WebControls.Label lblerror;
        protected global::System.Web.UI.WebControls.Panel pnlFormContainer;
        protected global::System.Web.UI.WebControls.Panel pnlGrid;
        protected global::Telerik.Web.UI.RadTabStrip RadTabStrip2;
        protected global::System.Web.UI.WebControls.Panel pnlGridspacer;
        protected global::System.Web.UI.WebControls.Panel pnlGrid1;
        protected global::System.Web.UI.WebControls.DropDownList ddlSQLConnectionMode;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator val3;
        protected global::System.Web.UI.WebControls.DropDownList ddlSQLPersistSecurityMode;
        protected global::System.Web.UI.WebControls.DropDownList ddlSQLSecurityMode;
        protected global::System.Web.UI.WebControls.TextBox txtSQLServerHostName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator val11;
        protected global::System.Web.UI.WebControls.TextBox txtSQLServerPort;
        protected global::System.Web.UI.WebControls.TextBox txtSQLServerCatalogue;
        protected global::System.Web.UI.WebControls.TextBox txtSQLServerCatalogueArchive;
        protected global::System.Web.UI.WebControls.Panel pnlUsers;
        protected global::System.Web.UI.WebControls.TextBox txtSQLServerAdmin_Username;
        protected global::System.Web.UI.WebControls.TextBox txtSQLServerAdmin_Password;
        protected global::System.Web.UI.WebControls.TextBox txtSQLServerUser_Username;
        protected global::System.Web.UI.WebControls.TextBox txtSQLServerUser_Password;
        protected global::System.Web.UI.WebControls.TextBox txtGroupAdmin;
        protected global::System.Web.UI.WebControls.TextBox txtGroupOps;
        protected global::System.Web.UI.WebControls.DropDownList ddlOpsDDI;
        protected global::System.Web.UI.WebControls.DropDownList ddlOpsLOGS;
        protected global::System.Web.UI.WebControls.TextBox txtSQLServerExpress;
        protected global::System.Web.UI.WebControls.TextBox txtCloudResourcesURL;
        protected global::System.Web.UI.WebControls.Button btnSaveConfig;
        protected global::System.Web.UI.WebControls.Button btnTest;
        protected global::AjaxControlToolkit.RoundedCornersExtender rce2;
        protected global::System.Web.UI.WebControls.Panel pnlHomePageImage;
        protected global::System.Web.UI.WebControls.Image imgHomePage;
        protected Footer Footer;
    }
}
