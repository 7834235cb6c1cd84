<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Reply.aspx.cs" Inherits="CalendarManage_DiaryView" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>批复日志</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>标题</td><td><%= title %></td></tr>
<tr><td>日期</td><td><%= whichDay %></td></tr>
<tr><td>写于</td><td><%= addtime %></td></tr>
<tr><td>内容</td><td><%= message %></td></tr>
<%= hideStart %><tr><td>附件</td><td><%= attContent %></td></tr><%= hideEnd %>
<tr><td>批复</td><td><asp:Label ID="txtNoteReply" runat="server" /><asp:TextBox ID="txtReply" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></td></tr>
<tr><td>审核</td><td><asp:Label ID="txtNoteCheck" runat="server" /><asp:TextBox ID="txtCheck" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></td></tr>
<tr><td colspan="2"><asp:Button ID="txtReplySubmit" runat="server" Text="提交" OnClick="txtReplySubmit_Click" />
<asp:Button ID="btnBack" runat="server" Text="返回" OnClick="btnBack_Click" /></td></tr>
</table>
</form>
</body>
</html>
