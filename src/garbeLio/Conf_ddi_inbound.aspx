<%@ Page Language="C#" MasterPageFile="~/Site1.Master" Inherits="garbeLio._ddi_inbound" Title="Inbound DDIs" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Footer.ascx" %>
<asp:Content ID="Main" ContentPlaceHolderID="MainContent" runat="server">
  <asp:Label ID="lblerror1" runat="server" ForeColor="Red" />
  <asp:Panel ID="pnlForm" runat="server">
    <asp:UpdatePanel ID="pnlUpdateBA" runat="server">
      <ContentTemplate>
        <asp:Panel ID="pnlFormContainer" runat="server">
          <asp:Panel ID="pnlGrid" runat="server">
            <telerik:RadTabStrip ID="RadTabStrip2" runat="server" MultiPageID="RadMultiPage2">
              <Tabs>
                <telerik:RadTab Text="Inbound DDIs" />
              </Tabs>
            </telerik:RadTabStrip>
            <asp:Panel ID="pnlGridspacer" runat="server" Height="10px" />
            <asp:Panel ID="pnlGrid1" runat="server">
              <telerik:RadMultiPage ID="RadMultiPage2" runat="server" SelectedIndex="0">
                <telerik:RadPageView ID="RadPageView1" runat="server">
                  Search: <asp:TextBox ID="txtDomain" runat="server" />
                  <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="search" />
                  <asp:Button ID="btnNew" runat="server" Text="New" PostBackUrl="~/ddi_inbound_edit.aspx" />
                  <telerik:RadGrid ID="RadGrid1" runat="server" AllowPaging="true" AllowSorting="true" PageSize="10"
                      OnPageIndexChanged="RadGrid1_PageIndexChanged" OnPageSizeChanged="RadGrid1_PageSizeChanged"
                      OnSortCommand="RadGrid1_SortCommand" OnItemDataBound="RadGrid1_ItemDataBound" OnEditCommand="RadGrid1_EditItem">
                    <MasterTableView DataKeyNames="Provisioning_DDI_Number">
                      <Columns>
                        <telerik:GridEditCommandColumn UniqueName="EditCommandColumn" EditText="Edit" />
                        <telerik:GridBoundColumn DataField="Provisioning_DDI_Number" HeaderText="DDI Number" />
                        <telerik:GridBoundColumn DataField="Provisioning_DDI_Customer_Account" HeaderText="Customer Account" />
                        <telerik:GridBoundColumn DataField="Provisioning_DDI_RouteName" HeaderText="Route Name" />
                        <telerik:GridBoundColumn DataField="Provisioning_DDI_Route_to_EmailAddress1" HeaderText="Email Address" />
                        <telerik:GridBoundColumn DataField="Provisioning_DDI_Route_to_UNC_Path" HeaderText="UNC Path" />
                        <telerik:GridBoundColumn DataField="Provisioning_DDI_Route_Format_PTB" HeaderText="Format" />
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
