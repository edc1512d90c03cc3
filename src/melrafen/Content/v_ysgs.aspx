<%@ Page Language="C#" AutoEventWireup="false" Inherits="melrafen.Content.v_ysgs" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="SkySword.Web.UI" %>
<html>
<head><title>信息列表</title></head>
<body>
<form id="Form1" runat="server">
<asp:PlaceHolder id="PlaceHolder1" runat="server">
标题 <asp:TextBox id="TB_info_biaoti" runat="server" />
来源 <asp:TextBox id="TB_info_from" runat="server" />
</asp:PlaceHolder>
发布日期 <asp:TextBox id="TB_News_DateB" runat="server" /> 至 <asp:TextBox id="TB_News_DateE" runat="server" />
<asp:CompareValidator id="Comparevalidator1" runat="server" ControlToValidate="TB_News_DateB" Operator="DataTypeCheck" Type="Date" ErrorMessage="日期格式不对" />
<asp:CompareValidator id="Comparevalidator3" runat="server" ControlToValidate="TB_News_DateE" Operator="DataTypeCheck" Type="Date" ErrorMessage="日期格式不对" />
<asp:ImageButton id="IB_Submit" runat="server" AlternateText="查询" />
<sky:PowerDataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="info_level" HeaderText="级别" />
<asp:HyperLinkColumn DataTextField="info_biaoti" DataNavigateUrlField="ContentID" DataNavigateUrlFormatString="Content_View.aspx?ContentID={0}" HeaderText="标题" />
<asp:BoundColumn DataField="info_fabushijian" HeaderText="发布时间" />
</Columns>
</sky:PowerDataGrid>
</form>
</body>
</html>
