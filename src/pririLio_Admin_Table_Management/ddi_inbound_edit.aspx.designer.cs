namespace pririLio_Admin_Table_Management
{
    public partial class ddi_inbound_edit
    {
        protected global::System.Web.UI.WebControls.Label lblerror1;
        protected global::System.Web.UI.WebControls.Panel pnlForm;
        protected global::System.Web.UI.WebControls.Label lblTitle;
        protected global::System.Web.UI.UpdatePanel pnlUpdateBA;
        protected global::System.Web.UI.WebControls.Label lblerror;
        protected global::System.Web.UI.WebControls.Panel pnlConfirmDeleteContainer;
        protected global::System.Web.UI.WebControls.HiddenField baIDtodelete;
        protected global::System.Web.UI.WebControls.Label lblBAIDtodelete;
        protected global::System.Web.UI.WebControls.Button btnConfirmDelete;
        protected global::System.Web.UI.WebControls.Button btnCancelDelete;
        protected global::System.Web.UI.WebControls.Panel pnlConfirmDeleteSpacer;
        protected global::System.Web.UI.WebControls.Panel pnlFormContainer;
        protected global::System.Web.UI.WebControls.Panel pnlGrid;
        protected global::Telerik.Web.UI.RadTabStrip RadTabStrip2;
        protected global::System.Web.UI.WebControls.Panel pnlGridspacer;
        protected global::System.Web.UI.WebControls.Panel pnlGrid1;
        protected global::Telerik.Web.UI.RadMultiPage RadMultiPage2;
        protected global::Telerik.Web.UI.RadPageView RadPageView1;
        protected global::System.Web.UI.WebControls.HiddenField baID;
        protected global::System.Web.UI.WebControls.HiddenField bagID;
        protected global::System.Web.UI.WebControls.TextBox txtProvisioning_DDI_Number;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator val;
        protected global::System.Web.UI.WebControls.TextBox txtProvisioning_DDI_Override_Number;
        protected global::System.Web.UI.WebControls.TextBox txtProvisioning_DDI_Route_to_EmailAddress1;
        protected global::System.Web.UI.WebControls.TextBox txtProvisioning_DDI_Route_to_EmailAddress2;
        protected global::System.Web.UI.WebControls.TextBox txtProvisioning_DDI_Route_to_EmailAddress3;
        protected global::System.Web.UI.WebControls.TextBox txtProvisioning_DDI_Cost_Centre;
        protected global::System.Web.UI.WebControls.TextBox txtProvisioning_DDI_Route_to_UNC_Path;
        protected global::System.Web.UI.WebControls.DropDownList ddlProvisioning_DDI_Route_Format_PTB;
        protected global::System.Web.UI.WebControls.TextBox txtProvisioning_DDI_Customer_Account;
        protected global::System.Web.UI.WebControls.TextBox txtProvisioning_DDI_RouteName;
        protected global::System.Web.UI.WebControls.Button btnBASave;
        protected global::System.Web.UI.WebControls.Button btnBADelete;
        protected global::System.Web.UI.WebControls.Button btnBACancel;
        protected global::AjaxControlToolkit.RoundedCornersExtender rce2;
        protected global::AjaxControlToolkit.RoundedCornersExtender rce3;
        protected global::garbeLio.Footer Footer;
    }
}
