<%@ Page Language="C#" AutoEventWireup="true" CodeFile="top.aspx.cs" Inherits="top" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>top</title></head>
<body style="margin:0;background:#dfeaf7">
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<asp:Timer ID="Timer1" runat="server" Interval="60000" OnTick="Timer1_Tick" />
</ContentTemplate></asp:UpdatePanel>
<table width="100%"><tr>
<td><h2 style="margin:4px"><%= sysTitle %></h2></td>
<td align="right">欢迎您，<%= name %>&nbsp;
<a href="left.aspx" target="left">个人办公</a> |
<a href="../sysManage/sysMenu.aspx" target="left">系统管理</a> |
<a href="../Flow/FlowMnu.aspx" target="left">工作流程</a> |
<a href="../Communicate/left.aspx" target="left">论坛</a> |
<a href="logout.aspx?Action=2" target="_top" onclick="return confirm('确实要重新登陆吗？');">退出</a>
</td></tr></table>
</form>
</body>
</html>
