<%@ Page Language="C#" AutoEventWireup="false" Inherits="aqjd.gsjjItem" %>
<html>
<head><title>公司简介</title></head>
<body>
<iframe name="Main" src="<%= virtualPath %><%= iframe_url %>" width="960" height="600"></iframe>
</body>
</html>
