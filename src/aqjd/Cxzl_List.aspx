<%@ Page Language="C#" AutoEventWireup="false" Inherits="aqjd.Cxzl_List" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="SkySword.Web.UI" %>
<html>
<head><title>诚信资料</title></head>
<body>
<form id="Form1" runat="server">
<sky:PowerDataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="False" ShowHeader="False">
<Columns>
<asp:BoundColumn DataField="infotype" />
<asp:HyperLinkColumn DataTextField="info" DataNavigateUrlField="Infourl" DataNavigateUrlFormatString="../{0}" />
<asp:BoundColumn DataField="infodate" />
</Columns>
</sky:PowerDataGrid>
</form>
</body>
</html>
