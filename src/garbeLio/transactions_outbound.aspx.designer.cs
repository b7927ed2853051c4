namespace garbeLio
{
    public partial class _transactions_outbound
    {
        protected global::System.Web.UI.WebControls.Label lblerror1;
        protected global::System.Web.UI.UpdatePanel pnlUpdateBA;
        protected global::Telerik.Web.UI.RadTabStrip RadTabStrip2;
        protected global::Telerik.Web.UI.RadMultiPage RadMultiPage2;
        protected global::Telerik.Web.UI.RadPageView RadPageView1;
        protected global::System.Web.UI.WebControls.DropDownList ddlSQLLimit;
        protected global::Telerik.Web.UI.RadGrid RadGrid1;
        protected Footer Footer;
    }
}
