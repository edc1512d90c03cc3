<%@ Page Language="C#" AutoEventWireup="false" Inherits="aqjd.publicLogin" %>
<html>
<head><title>登录</title></head>
<body>
<form runat="server">
<asp:Label id="lb_project" runat="server" /><br />
用户名 <asp:TextBox id="TbUserName" runat="server" /><br />
密码 <asp:TextBox id="TbPass" runat="server" TextMode="Password" /><br />
<asp:Button id="Btn_Login" runat="server" Text="登录" />
<asp:Button id="Btn_Cancel" runat="server" Text="取消" />
<asp:Button id="Btn_Register" runat="server" Text="注册" />
</form>
</body>
</html>
