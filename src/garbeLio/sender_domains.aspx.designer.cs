namespace garbeLio
{
    public partial class _sender_domains
    {
        protected global::System.Web.UI.WebControls.Label lblerror1;
        protected global::System.Web.UI.WebControls.Panel pnlForm;
        protected global::System.Web.UI.UpdatePanel pnlUpdateBA;
        protected global::System.Web.UI.WebControls.Panel pnlFormContainer;
        protected global::System.Web.UI.WebControls.Panel pnlGrid;
        protected global::Telerik.Web.UI.RadTabStrip RadTabStrip2;
        protected global::System.Web.UI.WebControls.Panel pnlGridspacer;
        protected global::System.Web.UI.WebControls.Panel pnlGrid1;
        protected global::Telerik.Web.UI.RadMultiPage RadMultiPage2;
        protected global::Telerik.Web.UI.RadPageView RadPageView1;
        protected global::System.Web.UI.WebControls.TextBox txtDomain;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.Button btnNew;
        protected global::Telerik.Web.UI.RadGrid RadGrid1;
        protected global::Telerik.Web.UI.RadPageView RadPageView2;
        protected global::System.Web.UI.WebControls.TextBox txtUser;
        protected global::System.Web.UI.WebControls.Button btnSearchUser;
        protected global::System.Web.UI.WebControls.Button btnNewUser;
        protected global::Telerik.Web.UI.RadGrid RadGrid2;
        protected global::AjaxControlToolkit.RoundedCornersExtender rce2;
        protected global::System.Web.UI.WebControls.Label lblerror;
        protected global::garbeLio.Footer Footer;
    }
}
