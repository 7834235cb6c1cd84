<%@ Page Language="C#" AutoEventWireup="true" CodeFile="PlanInFo.aspx.cs" Inherits="UserWork_PlanInFo" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>计划详情</title></head>
<body>
<table>
<tr><td>主题</td><td><%= topic %></td></tr>
<tr><td>时间</td><td><%= AddTime %></td></tr>
<tr><td>内容</td><td><%= Contents %></td></tr>
<tr><td>进度</td><td><%= progress %></td></tr>
<tr><td>进展</td><td><%= progressContent %></td></tr>
</table>
<a href="allplan.aspx">返回</a>
</body>
</html>
