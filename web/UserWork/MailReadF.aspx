<%@ Page Language="C#" AutoEventWireup="true" CodeFile="MailReadF.aspx.cs" Inherits="UserWork_MailReadF" %>
<html>
<head><title>已发邮件</title></head>
<body>
<table>
<tr><td>主题</td><td><%= title %></td></tr>
<tr><td>收件人</td><td><%= nameList %></td></tr>
<tr><td>时间</td><td><%= pubdate %></td></tr>
<tr><td>类型</td><td><%= type %></td></tr>
<tr><td>附件</td><td><%= attShow %></td></tr>
<tr><td>正文</td><td><%= Contents %></td></tr>
</table>
</body>
</html>
