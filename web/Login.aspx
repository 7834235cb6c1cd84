<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Login.aspx.cs" Inherits="Login" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>用户登录</title></head>
<body>
<form id="form1" runat="server">
<table align="center" style="margin-top:120px">
<tr><td colspan="2" align="center"><h3>办公自动化系统 用户登录</h3></td></tr>
<tr><td>用户名：</td><td><asp:TextBox ID="txtUserName" runat="server" /></td></tr>
<tr><td>密　码：</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></td></tr>
<tr><td colspan="2" align="center"><asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" />
<asp:Label ID="lblMessage" runat="server" ForeColor="Red" /></td></tr>
</table>
</form>
</body>
</html>
