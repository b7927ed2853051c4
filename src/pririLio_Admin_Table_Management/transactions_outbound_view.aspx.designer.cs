namespace pririLio_Admin_Table_Management
{
    public partial class transactions_outbound_view
    {
        protected global::System.Web.UI.WebControls.Label lblerror1;
        protected global::System.Web.UI.WebControls.Panel pnlForm;
        protected global::System.Web.UI.WebControls.Label lblTitle;
        protected global::System.Web.UI.UpdatePanel pnlUpdateBA;
        protected global::System.Web.UI.WebControls.Label lblerror;
        protected global::System.Web.UI.WebControls.Panel pnlFormContainer;
        protected global::System.Web.UI.WebControls.Panel pnlGrid;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_DateTime_Sent_Failed;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_Destination_number;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_ServerName;
        protected global::Telerik.Web.UI.RadTabStrip RadTabStrip2;
        protected global::System.Web.UI.WebControls.Panel pnlGridspacer;
        protected global::System.Web.UI.WebControls.Panel pnlGrid1;
        protected global::Telerik.Web.UI.RadMultiPage RadMultiPage2;
        protected global::Telerik.Web.UI.RadPageView RadPageView1;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_Transmission_Result;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_Dialogic_Result;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_SMTP_to_Sender_Result;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_Dialogic_Result1;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_Fax_Reference_No;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_UNC_Copy_Result;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_BT_Reason;
        protected global::Telerik.Web.UI.RadPageView RadPageView2;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_DateTime_From_Email;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_DateTime_Sent_Failed1;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_Pages_sent;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_Duration_seconds;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_Destination_CSID;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_Sender_CSID;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_Destination_name;
        protected global::Telerik.Web.UI.RadPageView RadPageView3;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_EPM_Classification;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_EPM_DLM;
        protected global::System.Web.UI.WebControls.Label txtTransactions_TX_Exchange_Tracking_Ref1;
        protected global::Telerik.Web.UI.RadPageView RadPageView4;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_AppCustom1;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_AppCustom2;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_AppCustom3;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_AppCustom4;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_AppCustom5;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_AppCustom6;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_AppCustom7;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_AppCustom8;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_AppCustom9;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_AppCustom10;
        protected global::Telerik.Web.UI.RadPageView RadPageView5;
        protected global::System.Web.UI.WebControls.TextBox txtTransactions_TX_DETAILED_LOGS;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::AjaxControlToolkit.RoundedCornersExtender rce2;
        protected global::garbeLio.Footer Footer;
    }
}
