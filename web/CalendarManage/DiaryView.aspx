<%@ Page Language="C#" AutoEventWireup="true" CodeFile="DiaryView.aspx.cs" Inherits="CalendarManage_DiaryView" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>查看日志</title></head>
<body>
<table>
<tr><td>标题</td><td><%= title %></td></tr>
<tr><td>日期</td><td><%= whichday %></td></tr>
<tr><td>写于</td><td><%= addtime %></td></tr>
<tr><td>内容</td><td><%= message %></td></tr>
<tr><td>附件</td><td><%= att %></td></tr>
<tr><td>批复</td><td><%= reply %> <%= whoRe %> <%= reTime %></td></tr>
<tr><td>审核</td><td><%= noteCheck %> <%= whoCheck %> <%= checkTime %></td></tr>
</table>
<a href="Notepad.aspx">返回</a>
</body>
</html>
