<%@ Page Language="C#" MasterPageFile="~/Site1.Master" Inherits="garbeLio._Default" Title="Fax Server Console" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Footer.ascx" %>
<asp:Content ID="Main" ContentPlaceHolderID="MainContent" runat="server">
  <asp:Label ID="lblerror1" runat="server" Visible="false" />
  <asp:Panel ID="pnlWizardForm" runat="server">
    <asp:UpdatePanel ID="pnlUpdateBA" runat="server">
      <ContentTemplate>
        <asp:Label ID="lblerror" runat="server" ForeColor="Red" />
        <asp:Panel ID="pnlFormContainer" runat="server">
          <asp:Panel ID="pnlGrid" runat="server">
            <telerik:RadTabStrip ID="RadTabStrip2" runat="server">
              <Tabs>
                <telerik:RadTab Text="Console Configuration" />
              </Tabs>
            </telerik:RadTabStrip>
            <asp:Panel ID="pnlGridspacer" runat="server" Height="10px" />
            <asp:Panel ID="pnlGrid1" runat="server">
              <table>
                <tr><td>SQL Connection Mode</td><td>
                  <asp:DropDownList ID="ddlSQLConnectionMode" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Filter1">
                    <asp:ListItem Value="SQL">SQL</asp:ListItem>
                    <asp:ListItem Value="Windows">Windows</asp:ListItem>
                  </asp:DropDownList>
                  <asp:RequiredFieldValidator ID="val3" runat="server" ControlToValidate="ddlSQLConnectionMode" ErrorMessage="*" /></td></tr>
                <tr><td>Persist Security Info</td><td>
                  <asp:DropDownList ID="ddlSQLPersistSecurityMode" runat="server">
                    <asp:ListItem Value="True">True</asp:ListItem>
                    <asp:ListItem Value="False">False</asp:ListItem>
                  </asp:DropDownList></td></tr>
                <tr><td>Integrated Security</td><td>
                  <asp:DropDownList ID="ddlSQLSecurityMode" runat="server">
                    <asp:ListItem Value="False">False</asp:ListItem>
                    <asp:ListItem Value="True">True</asp:ListItem>
                    <asp:ListItem Value="SSPI">SSPI</asp:ListItem>
                  </asp:DropDownList></td></tr>
                <tr><td>SQL Server Host Name</td><td>
                  <asp:TextBox ID="txtSQLServerHostName" runat="server" />
                  <asp:RequiredFieldValidator ID="val11" runat="server" ControlToValidate="txtSQLServerHostName" ErrorMessage="Please enter the SQL Server host name" /></td></tr>
                <tr><td>SQL Server Port</td><td><asp:TextBox ID="txtSQLServerPort" runat="server" /></td></tr>
                <tr><td>Provisioning Catalogue</td><td><asp:TextBox ID="txtSQLServerCatalogue" runat="server" /></td></tr>
                <tr><td>Archive Catalogue</td><td><asp:TextBox ID="txtSQLServerCatalogueArchive" runat="server" /></td></tr>
              </table>
              <asp:Panel ID="pnlUsers" runat="server">
                <table>
                  <tr><td>SQL Admin Username</td><td><asp:TextBox ID="txtSQLServerAdmin_Username" runat="server" /></td></tr>
                  <tr><td>SQL Admin Password</td><td><asp:TextBox ID="txtSQLServerAdmin_Password" runat="server" TextMode="Password" /></td></tr>
                  <tr><td>SQL Operator Username</td><td><asp:TextBox ID="txtSQLServerUser_Username" runat="server" /></td></tr>
                  <tr><td>SQL Operator Password</td><td><asp:TextBox ID="txtSQLServerUser_Password" runat="server" TextMode="Password" /></td></tr>
                </table>
              </asp:Panel>
              <table>
                <tr><td>Admin Group</td><td><asp:TextBox ID="txtGroupAdmin" runat="server" /></td></tr>
                <tr><td>Operators Group</td><td><asp:TextBox ID="txtGroupOps" runat="server" /></td></tr>
                <tr><td>Operators may manage DDIs</td><td>
                  <asp:DropDownList ID="ddlOpsDDI" runat="server">
                    <asp:ListItem Value="True">True</asp:ListItem>
                    <asp:ListItem Value="False">False</asp:ListItem>
                  </asp:DropDownList></td></tr>
                <tr><td>Operators may view fax history</td><td>
                  <asp:DropDownList ID="ddlOpsLOGS" runat="server">
                    <asp:ListItem Value="True">True</asp:ListItem>
                    <asp:ListItem Value="False">False</asp:ListItem>
                  </asp:DropDownList></td></tr>
                <tr><td>SQL Server Express Instance</td><td><asp:TextBox ID="txtSQLServerExpress" runat="server" /></td></tr>
                <tr><td>Cloud Resources URL</td><td><asp:TextBox ID="txtCloudResourcesURL" runat="server" /></td></tr>
              </table>
              <asp:Button ID="btnSaveConfig" runat="server" Text="Save" OnClick="SaveConfig" />
              <asp:Button ID="btnTest" runat="server" Text="Test" CausesValidation="false" OnClientClick="window.open('_test.aspx'); return false;" />
            </asp:Panel>
          </asp:Panel>
        </asp:Panel>
      </ContentTemplate>
    </asp:UpdatePanel>
  </asp:Panel>
  <ajaxToolkit:RoundedCornersExtender ID="rce2" runat="server" TargetControlID="pnlGrid" Radius="6" />
  <asp:Panel ID="pnlHomePageImage" runat="server" Visible="false">
    <h2>Fax Server Console</h2>
    <p>DB Version: <%: Session["version"] %></p>
    <asp:Image ID="imgHomePage" runat="server" AlternateText="" />
  </asp:Panel>
</asp:Content>
<asp:Content ID="FooterContent" ContentPlaceHolderID="Footer" runat="server">
  <uc:Footer ID="Footer" runat="server" />
</asp:Content>
