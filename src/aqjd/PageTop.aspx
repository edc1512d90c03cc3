<%@ Page Language="C#" AutoEventWireup="false" Inherits="aqjd.PageTop" %>
<html>
<head><title>页头</title></head>
<body>
<form runat="server">
<asp:DataList id="DataList_Menu" runat="server" RepeatDirection="Horizontal">
<ItemTemplate><asp:HyperLink id="HyperLink1" runat="server" /></ItemTemplate>
</asp:DataList>
用户：<%= userName %> <asp:LinkButton id="LB_Logout" runat="server" />
</form>
<form action="Item.aspx" method="post" target="_top">
<input name="KEYWORD" type="text" /><input type="submit" value="搜索" />
</form>
</body>
</html>
