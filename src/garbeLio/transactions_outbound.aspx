<%@ Page Language="C#" MasterPageFile="~/Site1.Master" Inherits="garbeLio._transactions_outbound" Title="Outbound Fax History" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Footer.ascx" %>
<asp:Content ID="Main" ContentPlaceHolderID="MainContent" runat="server">
  <asp:Label ID="lblerror1" runat="server" ForeColor="Red" />
  <asp:UpdatePanel ID="pnlUpdateBA" runat="server">
    <ContentTemplate>
      <telerik:RadTabStrip ID="RadTabStrip2" runat="server" MultiPageID="RadMultiPage2" OnTabClick="RadTabStrip2_TabClick">
              <Tabs>
                <telerik:RadTab Text="Inbound Fax History" />
                <telerik:RadTab Text="Outbound Fax History" />
              </Tabs>
      </telerik:RadTabStrip>
      <telerik:RadMultiPage ID="RadMultiPage2" runat="server" SelectedIndex="0">
        <telerik:RadPageView ID="RadPageView1" runat="server">
          Rows: <asp:DropDownList ID="ddlSQLLimit" runat="server" AutoPostBack="true">
                        <asp:ListItem Value="10">10</asp:ListItem>
                        <asp:ListItem Value="50">50</asp:ListItem>
                        <asp:ListItem Value="100" Selected="True">100</asp:ListItem>
                        <asp:ListItem Value="500">500</asp:ListItem>
                        <asp:ListItem Value="1000">1000</asp:ListItem>
          </asp:DropDownList>
          <telerik:RadGrid ID="RadGrid1" runat="server" AllowPaging="true" AllowSorting="true" PageSize="10"
              OnPageIndexChanged="RadGrid1_PageIndexChanged" OnPageSizeChanged="RadGrid1_PageSizeChanged"
              OnSortCommand="RadGrid1_SortCommand" OnEditCommand="RadGrid1_EditItem">
            <MasterTableView DataKeyNames="Transactions_TX_Fax_Reference_No,Transactions_TX_ServerName,Transactions_TX_Fax_Seq_No,Transactions_TX_DateTime_Sent_Failed">
              <Columns>
                <telerik:GridEditCommandColumn UniqueName="EditCommandColumn" EditText="View" />
                        <telerik:GridBoundColumn DataField="Transactions_TX_DateTime_Sent_Failed" HeaderText="Sent / Failed" />
                        <telerik:GridBoundColumn DataField="Transactions_TX_ServerName" HeaderText="Server" />
                        <telerik:GridBoundColumn DataField="Transactions_TX_Fax_Seq_No" HeaderText="Sequence" />
                        <telerik:GridBoundColumn DataField="Transactions_TX_Destination_number" HeaderText="Destination Number" />
                        <telerik:GridBoundColumn DataField="Transactions_TX_Destination_name" HeaderText="Destination Name" />
                        <telerik:GridBoundColumn DataField="Transactions_TX_Sender_CSID" HeaderText="Sender CSID" />
                        <telerik:GridBoundColumn DataField="Transactions_TX_Pages_sent" HeaderText="Pages" />
                        <telerik:GridBoundColumn DataField="Transactions_TX_Transmission_Result" HeaderText="Result" />
              </Columns>
            </MasterTableView>
          </telerik:RadGrid>
        </telerik:RadPageView>
      </telerik:RadMultiPage>
    </ContentTemplate>
  </asp:UpdatePanel>
</asp:Content>
<asp:Content ID="FooterContent" ContentPlaceHolderID="Footer" runat="server">
  <uc:Footer ID="Footer" runat="server" />
</asp:Content>
