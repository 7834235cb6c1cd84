<%@ Page Language="C#" AutoEventWireup="true" CodeFile="main.aspx.cs" Inherits="Main" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>首页</title></head>
<body>
<form id="form1" runat="server">
<table width="100%" cellpadding="4">
<tr valign="top">
<td width="50%"><b>公告通知</b> <a href="../notice/allnotice.aspx">更多</a><div style="height:160px"><%= noticeContent %></div></td>
<td width="50%"><b>新闻</b> <a href="../UserWork/News.aspx">更多</a><div style="height:160px"><%= newsContent %></div></td>
</tr>
<tr valign="top">
<td><b>我的邮件</b> <a href="../UserWork/Bottom.aspx">更多</a><div><%= emailContent %></div></td>
<td><b>待办流程</b> <a href="../Flow/authoring.aspx">更多</a><div><%= flowContent %></div></td>
</tr>
<tr valign="top"><td colspan="2"><b>我的计划</b> <a href="../UserWork/PlanManage.aspx">更多</a>
<asp:DataList ID="DataList4" runat="server" Width="100%">
<ItemTemplate><a href='../UserWork/PlanInFo.aspx?planid=<%# Eval("planid") %>'><%# Eval("topic") %></a>
&nbsp;<%# Eval("AddTime") %>&nbsp;进度：<%# Eval("progress") %></ItemTemplate>
</asp:DataList></td></tr>
</table>
</form>
</body>
</html>
