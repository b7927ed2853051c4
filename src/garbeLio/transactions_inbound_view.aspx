<%@ Page Language="C#" MasterPageFile="~/Site1.Master" Inherits="pririLio_Admin_Table_Management.transactions_inbound_view" Title="Inbound Fax" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Footer.ascx" %>
<asp:Content ID="Main" ContentPlaceHolderID="MainContent" runat="server">
  <asp:Label ID="lblerror1" runat="server" ForeColor="Red" />
  <asp:Panel ID="pnlForm" runat="server">
    <h2><asp:Label ID="lblTitle" runat="server" Text="Inbound Fax" /></h2>
    <asp:UpdatePanel ID="pnlUpdateBA" runat="server">
      <ContentTemplate>
        <asp:Label ID="lblerror" runat="server" />
        <asp:Panel ID="pnlFormContainer" runat="server">
          <asp:Panel ID="pnlGrid" runat="server">
            <table>
              <tr><td>DateTime Received</td><td><asp:TextBox ID="txtTransactions_RX_DateTime_Received" runat="server" ReadOnly="true" Width="300px" /></td></tr>
              <tr><td>DDI</td><td><asp:TextBox ID="txtTransactions_RX_DDI" runat="server" ReadOnly="true" Width="300px" /></td></tr>
              <tr><td>Fax Reference No</td><td><asp:TextBox ID="txtTransactions_RX_Fax_Reference_No" runat="server" ReadOnly="true" Width="300px" /></td></tr>
              <tr><td>ServerName</td><td><asp:TextBox ID="txtTransactions_RX_ServerName" runat="server" ReadOnly="true" Width="300px" /></td></tr>
            </table>
            <telerik:RadTabStrip ID="RadTabStrip2" runat="server" MultiPageID="RadMultiPage2" OnTabClick="RadTabStrip2_TabClick">
              <Tabs>
                <telerik:RadTab Text="Results" />
                <telerik:RadTab Text="General" />
                <telerik:RadTab Text="Email Addresses" />
                <telerik:RadTab Text="UNC Path" />
                <telerik:RadTab Text="Detailed Log" />
              </Tabs>
            </telerik:RadTabStrip>
            <asp:Panel ID="pnlGridspacer" runat="server" Height="10px" />
            <asp:Panel ID="pnlGrid1" runat="server">
              <telerik:RadMultiPage ID="RadMultiPage2" runat="server" SelectedIndex="0">
                <telerik:RadPageView ID="RadPageView1" runat="server">
                  <table>
                    <tr><td>Transmission Result</td><td><asp:TextBox ID="txtTransactions_RX_Transmission_Result" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Dialogic Result</td><td><asp:TextBox ID="txtTransactions_RX_Dialogic_Result" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>SMTP to recipient Result</td><td><asp:TextBox ID="txtTransactions_RX_SMTP_to_recipient_Result" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Filesize TooBig Result</td><td><asp:TextBox ID="txtTransactions_RX_Filesize_TooBig_Result" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Conversion to PDF Result</td><td><asp:TextBox ID="txtTransactions_RX_Conversion_to_PDF_Result" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Split PDF Result</td><td><asp:TextBox ID="txtTransactions_RX_Split_PDF_Result" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>UNC Copy Result</td><td><asp:TextBox ID="txtTransactions_RX_UNC_Copy_Result" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>BT Reason</td><td><asp:TextBox ID="txtTransactions_RX_BT_Reason" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Split TIF Result</td><td><asp:TextBox ID="txtTransactions_RX_Split_TIF_Result" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                  </table>
                </telerik:RadPageView>
                <telerik:RadPageView ID="RadPageView2" runat="server">
                  <table>
                    <tr><td>pages received</td><td><asp:TextBox ID="txtTransactions_RX_pages_received" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Senders CSID</td><td><asp:TextBox ID="txtTransactions_RX_Senders_CSID" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>CLID from network</td><td><asp:TextBox ID="txtTransactions_RX_CLID_from_network" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>SMTP parts</td><td><asp:TextBox ID="txtTransactions_RX_SMTP_parts" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Restored from Audit</td><td><asp:TextBox ID="txtTransactions_RX_Restored_from_Audit" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Customer External Number</td><td><asp:TextBox ID="txtTransactions_RX_Customer_External_Number" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Customer Account</td><td><asp:TextBox ID="txtTransactions_RX_Customer_Account" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Cost Centre</td><td><asp:TextBox ID="txtTransactions_RX_Cost_Centre" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                  </table>
                </telerik:RadPageView>
                <telerik:RadPageView ID="RadPageView3" runat="server">
                  <table>
                    <tr><td>Routed to EmailAddress</td><td><asp:TextBox ID="txtTransactions_RX_Routed_to_EmailAddress1" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Routed to EmailAddress2</td><td><asp:TextBox ID="txtTransactions_RX_Routed_to_EmailAddress2" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Routed to EmailAddress3</td><td><asp:TextBox ID="txtTransactions_RX_Routed_to_EmailAddress3" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                  </table>
                </telerik:RadPageView>
                <telerik:RadPageView ID="RadPageView4" runat="server">
                  <table>
                    <tr><td>Routed to UNC Path</td><td><asp:TextBox ID="txtTransactions_RX_Routed_to_UNC_Path" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                  </table>
                </telerik:RadPageView>
                <telerik:RadPageView ID="RadPageView5" runat="server">
                  <table>
                    <tr><td>DETAILED LOGS</td><td><asp:TextBox ID="txtTransactions_RX_DETAILED_LOGS" runat="server" ReadOnly="true" TextMode="MultiLine" Rows="20" Columns="100" /></td></tr>
                  </table>
                </telerik:RadPageView>
              </telerik:RadMultiPage>
            </asp:Panel>
            <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="goback" />
          </asp:Panel>
        </asp:Panel>
      </ContentTemplate>
    </asp:UpdatePanel>
  </asp:Panel>
  <ajaxToolkit:RoundedCornersExtender ID="rce2" runat="server" TargetControlID="pnlGrid" Radius="6" />
</asp:Content>
<asp:Content ID="FooterContent" ContentPlaceHolderID="Footer" runat="server">
  <uc:Footer ID="Footer" runat="server" />
</asp:Content>
