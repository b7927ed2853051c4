<%@ Page Language="C#" MasterPageFile="~/Site1.Master" Inherits="garbeLio._transactions_inbound" Title="Inbound Fax History" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Footer.ascx" %>
<asp:Content ID="Main" ContentPlaceHolderID="MainContent" runat="server">
  <asp:Label ID="lblerror1" runat="server" ForeColor="Red" />
  <asp:Panel ID="pnlForm" runat="server">
    <h2><asp:Label ID="lblHeader" runat="server" Text="Fax History" /></h2>
    <asp:UpdatePanel ID="pnlUpdateBA" runat="server">
      <ContentTemplate>
        <asp:Panel ID="pnlFormContainer" runat="server">
          <asp:Panel ID="pnlGrid" runat="server">
            <telerik:RadTabStrip ID="RadTabStrip2" runat="server" MultiPageID="RadMultiPage2" OnTabClick="RadTabStrip2_TabClick">
              <Tabs>
                <telerik:RadTab Text="Inbound Fax History" />
                <telerik:RadTab Text="Outbound Fax History" />
              </Tabs>
            </telerik:RadTabStrip>
            <asp:Panel ID="pnlGridspacer" runat="server" Height="10px" />
            <asp:Panel ID="pnlGrid1" runat="server">
              <telerik:RadMultiPage ID="RadMultiPage2" runat="server" SelectedIndex="0">
                <telerik:RadPageView ID="RadPageView1" runat="server">
                  <asp:Panel ID="pnlHide" runat="server">
                    <table>
                      <tr><td>From</td><td><telerik:RadDatePicker ID="rdpMinDate" runat="server" />
                        <asp:DropDownList ID="ddlStartTimeHour" runat="server">
                        <asp:ListItem Value="00">00</asp:ListItem>
                        <asp:ListItem Value="01">01</asp:ListItem>
                        <asp:ListItem Value="02">02</asp:ListItem>
                        <asp:ListItem Value="03">03</asp:ListItem>
                        <asp:ListItem Value="04">04</asp:ListItem>
                        <asp:ListItem Value="05">05</asp:ListItem>
                        <asp:ListItem Value="06">06</asp:ListItem>
                        <asp:ListItem Value="07">07</asp:ListItem>
                        <asp:ListItem Value="08">08</asp:ListItem>
                        <asp:ListItem Value="09">09</asp:ListItem>
                        <asp:ListItem Value="10">10</asp:ListItem>
                        <asp:ListItem Value="11">11</asp:ListItem>
                        <asp:ListItem Value="12">12</asp:ListItem>
                        <asp:ListItem Value="13">13</asp:ListItem>
                        <asp:ListItem Value="14">14</asp:ListItem>
                        <asp:ListItem Value="15">15</asp:ListItem>
                        <asp:ListItem Value="16">16</asp:ListItem>
                        <asp:ListItem Value="17">17</asp:ListItem>
                        <asp:ListItem Value="18">18</asp:ListItem>
                        <asp:ListItem Value="19">19</asp:ListItem>
                        <asp:ListItem Value="20">20</asp:ListItem>
                        <asp:ListItem Value="21">21</asp:ListItem>
                        <asp:ListItem Value="22">22</asp:ListItem>
                        <asp:ListItem Value="23">23</asp:ListItem>
                        </asp:DropDownList> :
                        <asp:DropDownList ID="ddlStartTimeMin" runat="server" /></td></tr>
                      <tr><td>To</td><td><telerik:RadDatePicker ID="rdpMaxDate" runat="server" />
                        <asp:DropDownList ID="ddlEndTimeHour" runat="server">
                        <asp:ListItem Value="00">00</asp:ListItem>
                        <asp:ListItem Value="01">01</asp:ListItem>
                        <asp:ListItem Value="02">02</asp:ListItem>
                        <asp:ListItem Value="03">03</asp:ListItem>
                        <asp:ListItem Value="04">04</asp:ListItem>
                        <asp:ListItem Value="05">05</asp:ListItem>
                        <asp:ListItem Value="06">06</asp:ListItem>
                        <asp:ListItem Value="07">07</asp:ListItem>
                        <asp:ListItem Value="08">08</asp:ListItem>
                        <asp:ListItem Value="09">09</asp:ListItem>
                        <asp:ListItem Value="10">10</asp:ListItem>
                        <asp:ListItem Value="11">11</asp:ListItem>
                        <asp:ListItem Value="12">12</asp:ListItem>
                        <asp:ListItem Value="13">13</asp:ListItem>
                        <asp:ListItem Value="14">14</asp:ListItem>
                        <asp:ListItem Value="15">15</asp:ListItem>
                        <asp:ListItem Value="16">16</asp:ListItem>
                        <asp:ListItem Value="17">17</asp:ListItem>
                        <asp:ListItem Value="18">18</asp:ListItem>
                        <asp:ListItem Value="19">19</asp:ListItem>
                        <asp:ListItem Value="20">20</asp:ListItem>
                        <asp:ListItem Value="21">21</asp:ListItem>
                        <asp:ListItem Value="22">22</asp:ListItem>
                        <asp:ListItem Value="23" Selected="True">23</asp:ListItem>
                        </asp:DropDownList> :
                        <asp:DropDownList ID="ddlEndTimeMin" runat="server" /></td></tr>
                      <tr><td>DDI</td><td><asp:TextBox ID="txtDDI" runat="server" /></td></tr>
                      <tr><td>Extension</td><td><asp:TextBox ID="txtExt" runat="server" /></td></tr>
                      <tr><td>Email Address</td><td><asp:TextBox ID="txtEmail" runat="server" /></td></tr>
                      <tr><td>CSID</td><td><asp:TextBox ID="txtAC" runat="server" /></td></tr>
                      <tr><td>Rows</td><td><asp:DropDownList ID="ddlSQLLimit" runat="server">
                        <asp:ListItem Value="10">10</asp:ListItem>
                        <asp:ListItem Value="50">50</asp:ListItem>
                        <asp:ListItem Value="100" Selected="True">100</asp:ListItem>
                        <asp:ListItem Value="500">500</asp:ListItem>
                        <asp:ListItem Value="1000">1000</asp:ListItem>
                      </asp:DropDownList></td></tr>
                    </table>
                    <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="search" />
                  </asp:Panel>
                  <asp:Button ID="btnNew" runat="server" Text="New Search" OnClick="showsearch" />
                  Fax result:
                  <telerik:RadComboBox ID="FilterCombo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="FilterCombo_SelectedIndexChanged">
                    <Items>
                      <telerik:RadComboBoxItem Text="Success" Value="Success" />
                      <telerik:RadComboBoxItem Text="Fail" Value="Fail" />
                    </Items>
                  </telerik:RadComboBox>
                  <telerik:RadGrid ID="RadGrid1" runat="server" AllowPaging="true" AllowSorting="true" PageSize="10"
                      OnPageIndexChanged="RadGrid1_PageIndexChanged" OnPageSizeChanged="RadGrid1_PageSizeChanged"
                      OnSortCommand="RadGrid1_SortCommand" OnEditCommand="RadGrid1_EditItem">
                    <MasterTableView DataKeyNames="Transactions_RX_Fax_Reference_No,Transactions_RX_ServerName">
                      <Columns>
                        <telerik:GridEditCommandColumn UniqueName="EditCommandColumn" EditText="View" />
                        <telerik:GridBoundColumn DataField="Transactions_RX_DateTime_Received" HeaderText="Received" DataFormatString="{0:yyyy-MM-dd HH:mm:ss.fff}" />
                        <telerik:GridBoundColumn DataField="Transactions_RX_ServerName" HeaderText="Server" />
                        <telerik:GridBoundColumn DataField="Transactions_RX_DDI" HeaderText="DDI" />
                        <telerik:GridBoundColumn DataField="Transactions_RX_Customer_External_Number" HeaderText="Extension" />
                        <telerik:GridBoundColumn DataField="Transactions_RX_Senders_CSID" HeaderText="CSID" />
                        <telerik:GridBoundColumn DataField="Transactions_RX_pages_received" HeaderText="Pages" />
                        <telerik:GridBoundColumn DataField="Transactions_RX_Routed_to_EmailAddress1" HeaderText="Email Address" />
                        <telerik:GridBoundColumn DataField="Transactions_RX_Transmission_Result_filter" HeaderText="Fax Result" />
                        <telerik:GridBoundColumn DataField="Transactions_RX_SMTP_to_recipient_Result_filter" HeaderText="Email Result" />
                        <telerik:GridBoundColumn DataField="Transactions_RX_UNC_Copy_Result_filter" HeaderText="UNC Copy Result" />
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
