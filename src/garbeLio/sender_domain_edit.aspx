<%@ Page Language="C#" MasterPageFile="~/Site1.Master" Inherits="pririLio_Admin_Table_Management.sender_domain_edit" Title="Sender Domain" %>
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
          Delete the sender <asp:Label ID="lblBAIDtodelete" runat="server" />?
          <asp:Button ID="btnConfirmDelete" runat="server" Text="Yes, delete" CausesValidation="false" OnClick="Delete_BA" />
          <asp:Button ID="btnCancelDelete" runat="server" Text="No" CausesValidation="false" OnClick="Delete_Cancel" />
        </asp:Panel>
        <asp:Panel ID="pnlConfirmDeleteSpacer" runat="server" Height="10px" />
        <asp:Panel ID="pnlFormContainer" runat="server">
          <asp:Panel ID="pnlGrid" runat="server">
            <telerik:RadTabStrip ID="RadTabStrip2" runat="server" MultiPageID="RadMultiPage2">
              <Tabs>
                <telerik:RadTab Text="Sender Domain" />
              </Tabs>
            </telerik:RadTabStrip>
            <asp:Panel ID="pnlGridspacer" runat="server" Height="10px" />
            <asp:Panel ID="pnlGrid1" runat="server">
              <telerik:RadMultiPage ID="RadMultiPage2" runat="server" SelectedIndex="0">
                <telerik:RadPageView ID="RadPageView1" runat="server">
                  <asp:HiddenField ID="baID" runat="server" />
                  <asp:HiddenField ID="bagID" runat="server" />
                  <asp:Panel ID="pnlMsg" runat="server" Visible="false">A sender domain covers every address of the domain: enter it as *@domain, for example *@example.com.</asp:Panel>
                  <table>
                    <tr><td>Email Address</td><td><asp:TextBox ID="txtProvisioning_Sender_Domains_EmailAddress" runat="server" />
                      <asp:RequiredFieldValidator ID="val2" runat="server" ControlToValidate="txtProvisioning_Sender_Domains_EmailAddress" ErrorMessage="Please enter a value" /></td></tr>
                    <tr><td>Customer Account</td><td><asp:TextBox ID="txtProvisioning_Sender_Domains_Customer_Account" runat="server" /></td></tr>
                    <tr><td>CSID</td><td><asp:TextBox ID="txtProvisioning_Sender_Domains_CSID" runat="server" /></td></tr>
                    <tr><td>Cost Centre</td><td><asp:TextBox ID="txtProvisioning_Sender_Domains_Cost_Centre" runat="server" /></td></tr>
                  </table>
                  <asp:Button ID="btnBASave" runat="server" Text="Save" OnClick="Save_BA" />
                  <asp:Button ID="btnBADelete" runat="server" Text="Delete" CausesValidation="false" OnClick="Delete_BAconfirm" />
                  <asp:Button ID="btnBACancel" runat="server" Text="Cancel" CausesValidation="false" />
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
