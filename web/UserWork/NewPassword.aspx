<%@ Page Language="C#" AutoEventWireup="true" CodeFile="NewPassword.aspx.cs" Inherits="UserWork_NewPassword" %>
<html>
<head><title>修改密码</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>原密码</td><td><asp:TextBox ID="TextBox1" runat="server" TextMode="Password" /></td></tr>
<tr><td>新密码</td><td><asp:TextBox ID="TextBox2" runat="server" TextMode="Password" /></td></tr>
<tr><td>确认新密码</td><td><asp:TextBox ID="TextBox3" runat="server" TextMode="Password" />
<asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="TextBox3" ControlToCompare="TextBox2" ErrorMessage="两次密码不一致" EnableClientScript="false" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" /></td></tr>
</table>
</form>
</body>
</html>
