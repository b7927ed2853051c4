<%@ Page Language="C#" MasterPageFile="~/Site1.Master" Inherits="garbeLio._sender_domains" Title="Sender Domains" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Footer.ascx" %>
<asp:Content ID="Main" ContentPlaceHolderID="MainContent" runat="server">
  <asp:Label ID="lblerror1" runat="server" ForeColor="Red" />
  <asp:Panel ID="pnlForm" runat="server">
    <asp:UpdatePanel ID="pnlUpdateBA" runat="server">
      <ContentTemplate>
        <asp:Panel ID="pnlFormContainer" runat="server">
          <asp:Panel ID="pnlGrid" runat="server">
            <telerik:RadTabStrip ID="RadTabStrip2" runat="server" MultiPageID="RadMultiPage2" OnTabClick="RadTabStrip2_TabClick">
              <Tabs>
                <telerik:RadTab Text="Domains" />
                <telerik:RadTab Text="Specific Users" />
              </Tabs>
            </telerik:RadTabStrip>
            <asp:Panel ID="pnlGridspacer" runat="server" Height="10px" />
            <asp:Panel ID="pnlGrid1" runat="server">
              <telerik:RadMultiPage ID="RadMultiPage2" runat="server" SelectedIndex="0">
                <telerik:RadPageView ID="RadPageView1" runat="server">
                  Search: <asp:TextBox ID="txtDomain" runat="server" />
                  <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="search" />
                  <asp:Button ID="btnNew" runat="server" Text="New" PostBackUrl="~/sender_domain_edit.aspx?t=1" />
                  <telerik:RadGrid ID="RadGrid1" runat="server" AllowPaging="true" AllowSorting="true" PageSize="10"
                      OnPageIndexChanged="RadGrid1_PageIndexChanged" OnPageSizeChanged="RadGrid1_PageSizeChanged"
                      OnSortCommand="RadGrid1_SortCommand" OnEditCommand="RadGrid1_EditItem">
                    <MasterTableView DataKeyNames="Provisioning_Sender_Domains_EmailAddress">
                      <Columns>
                        <telerik:GridEditCommandColumn UniqueName="EditCommandColumn" EditText="Edit" />
                        <telerik:GridBoundColumn DataField="Provisioning_Sender_Domains_EmailAddress" HeaderText="Email Address" />
                        <telerik:GridBoundColumn DataField="Provisioning_Sender_Domains_Customer_Account" HeaderText="Customer Account" />
                        <telerik:GridBoundColumn DataField="Provisioning_Sender_Domains_CSID" HeaderText="CSID" />
                        <telerik:GridBoundColumn DataField="Provisioning_Sender_Domains_Cost_Centre" HeaderText="Cost Centre" />
                      </Columns>
                    </MasterTableView>
                  </telerik:RadGrid>
                </telerik:RadPageView>
                <telerik:RadPageView ID="RadPageView2" runat="server">
                  Search: <asp:TextBox ID="txtUser" runat="server" />
                  <asp:Button ID="btnSearchUser" runat="server" Text="Search" OnClick="searchuser" />
                  <asp:Button ID="btnNewUser" runat="server" Text="New" PostBackUrl="~/sender_domain_edit.aspx?t=2" />
                  <telerik:RadGrid ID="RadGrid2" runat="server" AllowPaging="true" AllowSorting="true" PageSize="10"
                      OnPageIndexChanged="RadGrid2_PageIndexChanged" OnPageSizeChanged="RadGrid2_PageSizeChanged"
                      OnSortCommand="RadGrid2_SortCommand" OnEditCommand="RadGrid2_EditItem">
                    <MasterTableView DataKeyNames="Provisioning_Sender_Domains_EmailAddress">
                      <Columns>
                        <telerik:GridEditCommandColumn UniqueName="EditCommandColumn" EditText="Edit" />
                        <telerik:GridBoundColumn DataField="Provisioning_Sender_Domains_EmailAddress" HeaderText="Email Address" />
                        <telerik:GridBoundColumn DataField="Provisioning_Sender_Domains_Customer_Account" HeaderText="Customer Account" />
                        <telerik:GridBoundColumn DataField="Provisioning_Sender_Domains_CSID" HeaderText="CSID" />
                        <telerik:GridBoundColumn DataField="Provisioning_Sender_Domains_Cost_Centre" HeaderText="Cost Centre" />
                      </Columns>
                    </MasterTableView>
                  </telerik:RadGrid>
                </telerik:RadPageView>
              </telerik:RadMultiPage>
            </asp:Panel>
          </asp:Panel>
        </asp:Panel>
        <asp:Label ID="lblerror" runat="server" />
      </ContentTemplate>
    </asp:UpdatePanel>
  </asp:Panel>
  <ajaxToolkit:RoundedCornersExtender ID="rce2" runat="server" TargetControlID="pnlGrid" Radius="6" />
</asp:Content>
<asp:Content ID="FooterContent" ContentPlaceHolderID="Footer" runat="server">
  <uc:Footer ID="Footer" runat="server" />
</asp:Content>
