<%@ Page Language="C#" AutoEventWireup="false" Inherits="melrafen.contentFrmae" %>
<html>
<head><title>内容</title></head>
<body>
<iframe name="Main" src="<%= iframe_url %>" width="960" height="600"></iframe>
</body>
</html>
