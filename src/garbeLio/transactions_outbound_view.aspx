<%@ Page Language="C#" MasterPageFile="~/Site1.Master" Inherits="pririLio_Admin_Table_Management.transactions_outbound_view" Title="Outbound Fax" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Footer.ascx" %>
<asp:Content ID="Main" ContentPlaceHolderID="MainContent" runat="server">
  <asp:Label ID="lblerror1" runat="server" ForeColor="Red" />
  <asp:Panel ID="pnlForm" runat="server">
    <h2><asp:Label ID="lblTitle" runat="server" Text="Outbound Fax" /></h2>
    <asp:UpdatePanel ID="pnlUpdateBA" runat="server">
      <ContentTemplate>
        <asp:Label ID="lblerror" runat="server" />
        <asp:Panel ID="pnlFormContainer" runat="server">
          <asp:Panel ID="pnlGrid" runat="server">
            <table>
              <tr><td>DateTime Sent Failed</td><td><asp:TextBox ID="txtTransactions_TX_DateTime_Sent_Failed" runat="server" ReadOnly="true" Width="300px" /></td></tr>
              <tr><td>Destination number</td><td><asp:TextBox ID="txtTransactions_TX_Destination_number" runat="server" ReadOnly="true" Width="300px" /></td></tr>
              <tr><td>ServerName</td><td><asp:TextBox ID="txtTransactions_TX_ServerName" runat="server" ReadOnly="true" Width="300px" /></td></tr>
            </table>
            <telerik:RadTabStrip ID="RadTabStrip2" runat="server" MultiPageID="RadMultiPage2" OnTabClick="RadTabStrip2_TabClick">
              <Tabs>
                <telerik:RadTab Text="Results" />
                <telerik:RadTab Text="General" />
                <telerik:RadTab Text="Protective Marking" />
                <telerik:RadTab Text="Custom Fields" />
                <telerik:RadTab Text="Detailed Log" />
              </Tabs>
            </telerik:RadTabStrip>
            <asp:Panel ID="pnlGridspacer" runat="server" Height="10px" />
            <asp:Panel ID="pnlGrid1" runat="server">
              <telerik:RadMultiPage ID="RadMultiPage2" runat="server" SelectedIndex="0">
                <telerik:RadPageView ID="RadPageView1" runat="server">
                  <table>
                    <tr><td>Transmission Result</td><td><asp:TextBox ID="txtTransactions_TX_Transmission_Result" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Dialogic Result</td><td><asp:TextBox ID="txtTransactions_TX_Dialogic_Result" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>SMTP to Sender Result</td><td><asp:TextBox ID="txtTransactions_TX_SMTP_to_Sender_Result" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Dialogic Result</td><td><asp:TextBox ID="txtTransactions_TX_Dialogic_Result1" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Fax Reference No</td><td><asp:TextBox ID="txtTransactions_TX_Fax_Reference_No" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>UNC Copy Result</td><td><asp:TextBox ID="txtTransactions_TX_UNC_Copy_Result" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>BT Reason</td><td><asp:TextBox ID="txtTransactions_TX_BT_Reason" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                  </table>
                </telerik:RadPageView>
                <telerik:RadPageView ID="RadPageView2" runat="server">
                  <table>
                    <tr><td>DateTime From Email</td><td><asp:TextBox ID="txtTransactions_TX_DateTime_From_Email" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>DateTime Sent Failed</td><td><asp:TextBox ID="txtTransactions_TX_DateTime_Sent_Failed1" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Pages sent</td><td><asp:TextBox ID="txtTransactions_TX_Pages_sent" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Duration seconds</td><td><asp:TextBox ID="txtTransactions_TX_Duration_seconds" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Destination CSID</td><td><asp:TextBox ID="txtTransactions_TX_Destination_CSID" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Sender CSID</td><td><asp:TextBox ID="txtTransactions_TX_Sender_CSID" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Destination name</td><td><asp:TextBox ID="txtTransactions_TX_Destination_name" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                  </table>
                </telerik:RadPageView>
                <telerik:RadPageView ID="RadPageView3" runat="server">
                  <table>
                    <tr><td>EPM Classification</td><td><asp:TextBox ID="txtTransactions_TX_EPM_Classification" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>EPM DLM</td><td><asp:TextBox ID="txtTransactions_TX_EPM_DLM" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>Exchange Tracking Ref</td><td><asp:Label ID="txtTransactions_TX_Exchange_Tracking_Ref1" runat="server" /></td></tr>
                  </table>
                </telerik:RadPageView>
                <telerik:RadPageView ID="RadPageView4" runat="server">
                  <table>
                    <tr><td>AppCustom</td><td><asp:TextBox ID="txtTransactions_TX_AppCustom1" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>AppCustom2</td><td><asp:TextBox ID="txtTransactions_TX_AppCustom2" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>AppCustom3</td><td><asp:TextBox ID="txtTransactions_TX_AppCustom3" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>AppCustom4</td><td><asp:TextBox ID="txtTransactions_TX_AppCustom4" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>AppCustom5</td><td><asp:TextBox ID="txtTransactions_TX_AppCustom5" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>AppCustom6</td><td><asp:TextBox ID="txtTransactions_TX_AppCustom6" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>AppCustom7</td><td><asp:TextBox ID="txtTransactions_TX_AppCustom7" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>AppCustom8</td><td><asp:TextBox ID="txtTransactions_TX_AppCustom8" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>AppCustom9</td><td><asp:TextBox ID="txtTransactions_TX_AppCustom9" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                    <tr><td>AppCustom10</td><td><asp:TextBox ID="txtTransactions_TX_AppCustom10" runat="server" ReadOnly="true" Width="300px" /></td></tr>
                  </table>
                </telerik:RadPageView>
                <telerik:RadPageView ID="RadPageView5" runat="server">
                  <table>
                    <tr><td>DETAILED LOGS</td><td><asp:TextBox ID="txtTransactions_TX_DETAILED_LOGS" runat="server" ReadOnly="true" TextMode="MultiLine" Rows="20" Columns="100" /></td></tr>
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
