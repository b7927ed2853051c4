<%@ Page Language="C#" MasterPageFile="~/Site1.Master" Inherits="garbeLio._status_services" Title="Service Status" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Footer.ascx" %>
<asp:Content ID="Main" ContentPlaceHolderID="MainContent" runat="server">
  <asp:Label ID="lblerror1" runat="server" ForeColor="Red" />
  <asp:Panel ID="pnlForm" runat="server">
    <h2>Service Status: <asp:Label ID="lblServer" runat="server" /></h2>
    <asp:UpdatePanel ID="pnlUpdateBA" runat="server">
      <ContentTemplate>
        <asp:Panel ID="pnlFormContainer" runat="server">
          <telerik:RadGrid ID="RadGrid1" runat="server" AllowPaging="true" AllowSorting="true" PageSize="10"
              OnPageIndexChanged="RadGrid1_PageIndexChanged" OnPageSizeChanged="RadGrid1_PageSizeChanged" OnSortCommand="RadGrid1_SortCommand">
            <MasterTableView>
              <Columns>
                <telerik:GridBoundColumn DataField="Provisioning_Service_Name" HeaderText="Service" />
                <telerik:GridBoundColumn DataField="Provisioning_State" HeaderText="State" />
                <telerik:GridBoundColumn DataField="Provisioning_Server_LastChecked" HeaderText="Last Checked" />
              </Columns>
            </MasterTableView>
          </telerik:RadGrid>
        </asp:Panel>
        <asp:Label ID="lblerror" runat="server" />
      </ContentTemplate>
    </asp:UpdatePanel>
  </asp:Panel>
  <ajaxToolkit:RoundedCornersExtender ID="rce2" runat="server" TargetControlID="pnlFormContainer" Radius="6" />
</asp:Content>
<asp:Content ID="FooterContent" ContentPlaceHolderID="Footer" runat="server">
  <uc:Footer ID="Footer" runat="server" />
</asp:Content>
