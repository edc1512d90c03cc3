<%@ Page Language="C#" AutoEventWireup="false" Inherits="aqjd.Item" %>
<html>
<head><title>栏目</title></head>
<body>
<iframe name="LeftMenu" src="ItemLeftMenu.aspx?DO=<%= Menu_url %>" width="180" height="600"></iframe>
<iframe name="Main" src="<%= virtualPath %><%= iframe_url %>" width="780" height="600"></iframe>
</body>
</html>
