<%@ Page Language="C#" MasterPageFile="~/Site1.Master" Inherits="pririLio_Admin_Table_Management.ddi_inbound_edit" Title="Inbound DDI" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Footer.ascx" %>
<asp:Content ID="Main" ContentPlaceHolderID="MainContent" runat="server">
  <asp:Label ID="lblerror1" runat="server" ForeColor="Red" />
  <asp:Panel ID="pnlForm" runat="server">
    <h2><asp:Label ID="lblTitle" runat="server" /></h2>
    <asp:UpdatePanel ID="pnlUpdateBA" runat="server">
      <ContentTemplate>
        <asp:Label ID="lblerror" runat="server" />
        <asp:Panel ID="pnlConfirmDeleteContainer" runat="server">
          <asp:HiddenField ID="baIDtodelete" runat="server" />
          Delete the DDI <asp:Label ID="lblBAIDtodelete" runat="server" />?
          <asp:Button ID="btnConfirmDelete" runat="server" Text="Yes, delete" CausesValidation="false" OnClick="Delete_BA" />
          <asp:Button ID="btnCancelDelete" runat="server" Text="No" CausesValidation="false" OnClick="Delete_Cancel" />
        </asp:Panel>
        <asp:Panel ID="pnlConfirmDeleteSpacer" runat="server" Height="10px" />
        <asp:Panel ID="pnlFormContainer" runat="server">
          <asp:Panel ID="pnlGrid" runat="server">
            <telerik:RadTabStrip ID="RadTabStrip2" runat="server" MultiPageID="RadMultiPage2">
              <Tabs>
                <telerik:RadTab Text="Inbound DDI" />
              </Tabs>
            </telerik:RadTabStrip>
            <asp:Panel ID="pnlGridspacer" runat="server" Height="10px" />
            <asp:Panel ID="pnlGrid1" runat="server">
              <telerik:RadMultiPage ID="RadMultiPage2" runat="server" SelectedIndex="0">
                <telerik:RadPageView ID="RadPageView1" runat="server">
                  <asp:HiddenField ID="baID" runat="server" />
                  <asp:HiddenField ID="bagID" runat="server" />
                  <table>
                    <tr><td>DDI Number</td><td><asp:TextBox ID="txtProvisioning_DDI_Number" runat="server" />
                      <asp:RequiredFieldValidator ID="val" runat="server" ControlToValidate="txtProvisioning_DDI_Number" ErrorMessage="Please enter the DDI number" /></td></tr>
                    <tr><td>Override Number</td><td><asp:TextBox ID="txtProvisioning_DDI_Override_Number" runat="server" /></td></tr>
                    <tr><td>Email Address 1</td><td><asp:TextBox ID="txtProvisioning_DDI_Route_to_EmailAddress1" runat="server" /></td></tr>
                    <tr><td>Email Address 2</td><td><asp:TextBox ID="txtProvisioning_DDI_Route_to_EmailAddress2" runat="server" /></td></tr>
                    <tr><td>Email Address 3</td><td><asp:TextBox ID="txtProvisioning_DDI_Route_to_EmailAddress3" runat="server" /></td></tr>
                    <tr><td>Cost Centre</td><td><asp:TextBox ID="txtProvisioning_DDI_Cost_Centre" runat="server" /></td></tr>
                    <tr><td>UNC Path</td><td><asp:TextBox ID="txtProvisioning_DDI_Route_to_UNC_Path" runat="server" /></td></tr>
                    <tr><td>Route Format</td><td>
                      <asp:DropDownList ID="ddlProvisioning_DDI_Route_Format_PTB" runat="server">
                        <asp:ListItem Value="">select</asp:ListItem>
                        <asp:ListItem Value="P">P</asp:ListItem>
                        <asp:ListItem Value="T">T</asp:ListItem>
                        <asp:ListItem Value="B">B</asp:ListItem>
                      </asp:DropDownList></td></tr>
                    <tr><td>Customer Account</td><td><asp:TextBox ID="txtProvisioning_DDI_Customer_Account" runat="server" /></td></tr>
                    <tr><td>Route Name</td><td><asp:TextBox ID="txtProvisioning_DDI_RouteName" runat="server" /></td></tr>
                  </table>
                  <asp:Button ID="btnBASave" runat="server" Text="Save" OnClick="Save_BA" />
                  <asp:Button ID="btnBADelete" runat="server" Text="Delete" CausesValidation="false" OnClick="Delete_BAconfirm" />
                  <asp:Button ID="btnBACancel" runat="server" Text="Back" CausesValidation="false" PostBackUrl="~/Conf_ddi_inbound.aspx" />
                </telerik:RadPageView>
              </telerik:RadMultiPage>
            </asp:Panel>
          </asp:Panel>
        </asp:Panel>
      </ContentTemplate>
    </asp:UpdatePanel>
  </asp:Panel>
  <ajaxToolkit:RoundedCornersExtender ID="rce2" runat="server" TargetControlID="pnlGrid" Radius="6" />
  <ajaxToolkit:RoundedCornersExtender ID="rce3" runat="server" TargetControlID="pnlConfirmDeleteContainer" Radius="6" />
</asp:Content>
<asp:Content ID="FooterContent" ContentPlaceHolderID="Footer" runat="server">
  <uc:Footer ID="Footer" runat="server" />
</asp:Content>
