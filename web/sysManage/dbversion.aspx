<%@ Page Language="C#" AutoEventWireup="true" CodeFile="dbversion.aspx.cs" Inherits="sysManage_dbversion" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>数据库升级</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>程序版本：</td><td><asp:Label ID="lblProgramVer" runat="server" /></td></tr>
<tr><td>数据库版本：</td><td><asp:Label ID="lblDBVer" runat="server" /></td></tr>
<tr><td>操作：</td><td><asp:Label ID="lblOpr" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="btnUpgrade" runat="server" Text="升级" OnClick="btnUpgrade_Click" /></td></tr>
</table>
</form>
</body>
</html>
