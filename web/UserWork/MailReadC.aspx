<%@ Page Language="C#" AutoEventWireup="true" Inherits="UserWork_MailReadC" %>
<html>
<head><title>草稿</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>主题</td><td><%= title %></td></tr>
<tr><td>收件人</td><td><%= nameList %></td></tr>
<tr><td>时间</td><td><%= pubdate %></td></tr>
<tr><td>类型</td><td><%= type %></td></tr>
<tr><td>附件</td><td><%= attShow %></td></tr>
<tr><td>正文</td><td><%= Contents %></td></tr>
<tr><td></td><td><asp:Button ID="btnSend" runat="server" Text="编辑发送" OnClick="btnSend_Click" /></td></tr>
</table>
</form>
</body>
</html>
