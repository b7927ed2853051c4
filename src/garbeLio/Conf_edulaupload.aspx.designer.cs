namespace garbeLio
{
    public partial class _EULA
    {
        protected global::System.Web.UI.WebControls.Panel pnlWizardForm;
        protected global::System.Web.UI.WebControls.Label lblerror;
        protected global::System.Web.UI.WebControls.Panel pnlFormContainer;
        protected global::System.Web.UI.WebControls.Panel pnlGrid;
        protected global::Telerik.Web.UI.RadTabStrip RadTabStrip2;
        protected global::System.Web.UI.WebControls.Panel pnlGridspacer;
        protected global::System.Web.UI.WebControls.Panel pnlGrid1;
        protected global::AjaxControlToolkit.RoundedCornersExtender rce2;
        protected Footer Footer;
    }
}
