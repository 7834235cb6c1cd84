<%@ Page Language="C#" AutoEventWireup="true" CodeFile="wrdetail.aspx.cs" Inherits="CalendarManage_wrdetail" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>查看总结</title></head>
<body>
<table>
<tr><td>姓名</td><td><%= name %> <%= branch %></td></tr>
<tr><td>类型</td><td><%= reportYear %> <%= reportType %> <%= reportCircle %></td></tr>
<tr><td>标题</td><td><%= reportName %></td></tr>
<tr><td>总结</td><td><%= reportSum %></td></tr>
<tr><td>计划</td><td><%= reportPlan %></td></tr>
<tr><td>备注</td><td><%= reportNote %></td></tr>
</table>
</body>
</html>
