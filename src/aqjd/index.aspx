<%@ Page Language="C#" AutoEventWireup="false" Inherits="aqjd.index" %>
<html>
<head><title>首页</title></head>
<body>
<form runat="server">
<h3>通知</h3>
<asp:DataGrid id="badt" runat="server" AutoGenerateColumns="False" ShowHeader="False">
<Columns><asp:BoundColumn DataField="info_biaoti" /><asp:BoundColumn DataField="info_fabushijian" /></Columns>
</asp:DataGrid>
<h3>技术部</h3>
<asp:DataGrid id="abqc" runat="server" AutoGenerateColumns="False" ShowHeader="False">
<Columns><asp:BoundColumn DataField="info_biaoti" /><asp:BoundColumn DataField="info_fabushijian" /></Columns>
</asp:DataGrid>
</form>
</body>
</html>
