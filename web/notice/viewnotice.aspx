<%@ Page Language="C#" AutoEventWireup="true" CodeFile="viewnotice.aspx.cs" Inherits="notice_viewnotice" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>查看通知</title></head>
<body>
<form id="form1" runat="server">
<table width="100%">
<tr><td align="center"><b><%= title %></b></td></tr>
<tr><td align="center">发布人：<%= name %>（<%= username %>） 发布时间：<%= addtime %></td></tr>
<tr><td><%= content %></td></tr>
<tr><td><asp:Label ID="Label1" runat="server" Visible="false" /><br /><%= attContent %></td></tr>
</table>
</form>
</body>
</html>
