<%@ Page Language="C#" AutoEventWireup="true" CodeFile="MailRead.aspx.cs" Inherits="UserWork_MailRead" %>
<html>
<head><title>阅读邮件</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>主题</td><td><%= title %></td></tr>
<tr><td>发件人</td><td><%= sendname %></td></tr>
<tr><td>时间</td><td><%= pubdate %></td></tr>
<tr><td>类型</td><td><%= type %></td></tr>
<tr><td>附件</td><td><%= attShow %></td></tr>
<tr><td>正文</td><td><%= Contents %></td></tr>
<tr><td></td><td><asp:Button ID="btnReply" runat="server" Text="回复" OnClick="btnReply_Click" />
<asp:Button ID="btnToOther" runat="server" Text="转发" OnClick="btnToOther_Click" /></td></tr>
</table>
</form>
</body>
</html>
