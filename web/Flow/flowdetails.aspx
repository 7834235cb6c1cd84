<%@ Page Language="C#" AutoEventWireup="true" CodeFile="flowdetails.aspx.cs" Inherits="Flow_flowdetails" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>流程详情</title></head>
<body>
<table>
<tr><td>标题：</td><td><%= title %></td></tr>
<tr><td>类型：</td><td><%= TypeDesc %></td></tr>
<tr><td>发起人：</td><td><%= name %></td></tr>
<tr><td>发起时间：</td><td><%= time %></td></tr>
<tr><td>紧急程度：</td><td><%= isUrgent %></td></tr>
<tr><td>时限：</td><td><%= timeLimit %></td></tr>
<tr><td>内容：</td><td><%= content %></td></tr>
<tr><td>附件：</td><td><%= att %></td></tr>
<tr><td>审批历史：</td><td><%= authorInfo %></td></tr>
</table>
</body>
</html>
