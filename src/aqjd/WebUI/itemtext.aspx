<%@ Page Language="C#" AutoEventWireup="false" Inherits="aqjd.WebUI.itemtext" %>
<html>
<head><title>安全监督要点</title></head>
<body><%= neiRong %></body>
</html>
