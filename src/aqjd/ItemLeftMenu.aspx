<%@ Page Language="C#" AutoEventWireup="false" Inherits="aqjd.ItemLeftMenu" %>
<html>
<head><title>左菜单</title></head>
<body>
<form runat="server">
<% if (HasLeftMenu) { %>
<asp:Label id="Label1" runat="server" />
<asp:DataList id="DataList_LeftMenu" runat="server">
<ItemTemplate><asp:HyperLink id="HyperLink1" runat="server" /></ItemTemplate>
</asp:DataList>
<% } %>
</form>
</body>
</html>
