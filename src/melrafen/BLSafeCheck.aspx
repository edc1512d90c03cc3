<%@ Page Language="C#" AutoEventWireup="false" Inherits="aqjd.BLSafeCheck" %>
<html>
<head><title>安全检查</title></head>
<body>您的请求含有非法字符，已被记录。</body>
</html>
