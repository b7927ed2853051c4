<%@ Control Language="C#" Inherits="garbeLio.Footer" %>
<div class="footer">
  <asp:Label ID="txtloginName" runat="server" />
  <asp:Label ID="txtlogin" runat="server" />
</div>
