<%@ Page Language="C#" AutoEventWireup="false" Inherits="aqjd.bgxz" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="SkySword.Web.UI" %>
<html>
<head><title>表格下载</title></head>
<body>
<form runat="server">
文件名 <asp:TextBox id="TB_FileName" runat="server" />
部门 <asp:DropDownList id="DL_SSDW" runat="server" />
<asp:ImageButton id="IB_Shearch" runat="server" AlternateText="查询" />
<sky:PowerDataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="FileName" HeaderText="文件名" />
<asp:BoundColumn DataField="DeptCode" HeaderText="部门" />
<asp:BoundColumn DataField="NewFileName" HeaderText="文件" />
<asp:HyperLinkColumn Text="下载" HeaderText="下载" />
</Columns>
</sky:PowerDataGrid>
</form>
</body>
</html>
