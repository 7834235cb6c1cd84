<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SysVersion.aspx.cs" Inherits="sysManage_SysVersion" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>版本信息</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>版本：</td><td><asp:Label ID="lblVer" runat="server" /></td></tr>
<tr><td>授权类型：</td><td><asp:Label ID="lblType" runat="server" /></td></tr>
<tr><td>授权单位：</td><td><asp:Label ID="lblCom" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
