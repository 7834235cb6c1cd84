<%@ Page Language="C#" AutoEventWireup="true" CodeFile="MyPlan.aspx.cs" Inherits="UserWork_MyPlan" ValidateRequest="false" %>
<%@ Register Assembly="DotNetTextBox" Namespace="DotNetTextBox" TagPrefix="DNTB" %>
<html>
<head><title>我的计划</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>主题</td><td><input type="text" id="txTitle" runat="server" size="50" /></td></tr>
<tr><td>内容</td><td><DNTB:WebEditor ID="WebEditor1" runat="server" /></td></tr>
<tr><td></td><td><input type="submit" id="Submit1" runat="server" value="保存" onserverclick="Submit1_ServerClick" />
<asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" /></td></tr>
</table>
</form>
</body>
</html>
