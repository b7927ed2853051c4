namespace pririLio_Admin_Table_Management
{
    public partial class transactions_inbound_view
    {
        protected global::System.Web.UI.WebControls.Label lblerror1;
        protected global::System.Web.UI.WebControls.Panel pnlForm;
        protected global::System.Web.UI.WebControls.Label lblTitle;
        protected global::System.Web.UI.UpdatePanel pnlUpdateBA;
        protected global::System.Web.UI.WebControls.Label lblerror;
        protected global::System.Web.UI.WebControls.Panel pnlFormContainer;
        protected global::System.Web.UI.WebControls.Panel pnlGrid;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_DateTime_Received;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_DDI;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_Fax_Reference_No;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_ServerName;
        protected global::Telerik.Web.UI.RadTabStrip RadTabStrip2;
        protected global::System.Web.UI.WebControls.Panel pnlGridspacer;
        protected global::System.Web.UI.WebControls.Panel pnlGrid1;
        protected global::Telerik.Web.UI.RadMultiPage RadMultiPage2;
        protected global::Telerik.Web.UI.RadPageView RadPageView1;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_Transmission_Result;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_Dialogic_Result;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_SMTP_to_recipient_Result;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_Filesize_TooBig_Result;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_Conversion_to_PDF_Result;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_Split_PDF_Result;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_UNC_Copy_Result;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_BT_Reason;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_Split_TIF_Result;
        protected global::Telerik.Web.UI.RadPageView RadPageView2;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_pages_received;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_Senders_CSID;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_CLID_from_network;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_SMTP_parts;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_Restored_from_Audit;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_Customer_External_Number;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_Customer_Account;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_Cost_Centre;
        protected global::Telerik.Web.UI.RadPageView RadPageView3;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_Routed_to_EmailAddress1;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_Routed_to_EmailAddress2;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_Routed_to_EmailAddress3;
        protected global::Telerik.Web.UI.RadPageView RadPageView4;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_Routed_to_UNC_Path;
        protected global::Telerik.Web.UI.RadPageView RadPageView5;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_RX_DETAILED_LOGS;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::AjaxControlToolkit.RoundedCornersExtender rce2;
        protected global::garbeLio.Footer Footer;
    }
}
