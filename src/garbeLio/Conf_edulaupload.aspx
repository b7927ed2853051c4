<%@ Page Language="C#" MasterPageFile="~/Site1.Master" Inherits="garbeLio._EULA" Title="End User Licence Agreement" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Footer.ascx" %>
<asp:Content ID="Main" ContentPlaceHolderID="MainContent" runat="server">
  <asp:Panel ID="pnlWizardForm" runat="server">
    <asp:Label ID="lblerror" runat="server" />
    <asp:Panel ID="pnlFormContainer" runat="server">
      <asp:Panel ID="pnlGrid" runat="server">
        <telerik:RadTabStrip ID="RadTabStrip2" runat="server">
          <Tabs>
            <telerik:RadTab Text="End User Licence Agreement" />
          </Tabs>
        </telerik:RadTabStrip>
        <asp:Panel ID="pnlGridspacer" runat="server" Height="10px" />
        <asp:Panel ID="pnlGrid1" runat="server">
          <p>The end user licence agreement supplied with your fax server applies to this console.</p>
        </asp:Panel>
      </asp:Panel>
    </asp:Panel>
  </asp:Panel>
  <ajaxToolkit:RoundedCornersExtender ID="rce2" runat="server" TargetControlID="pnlGrid" Radius="6" />
</asp:Content>
<asp:Content ID="FooterContent" ContentPlaceHolderID="Footer" runat="server">
  <uc:Footer ID="Footer" runat="server" />
</asp:Content>
