<%@ Page Language="C#" AutoEventWireup="true" CodeFile="NewsView.aspx.cs" Inherits="UserWork_NewsView" %>
<html>
<head><title>新闻</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>标题</td><td><%= Titles %></td></tr>
<tr><td>类别</td><td><%= NewsTypeName %></td></tr>
<tr><td>发布人</td><td><%= names %></td></tr>
<tr><td>时间</td><td><%= Pubdate %></td></tr>
<tr><td>内容</td><td><%= Contents %></td></tr>
<tr><td>评论</td><td><textarea id="txContent" runat="server" rows="4" cols="50"></textarea><br />
<asp:CheckBox ID="CheckBox1" runat="server" Text="署名" />
<input type="submit" id="bnSave" runat="server" value="发表评论" onserverclick="bnSave_ServerClick" />
<asp:LinkButton ID="LinkButton1" runat="server" Text="查看评论" OnClick="LinkButton1_Click" /></td></tr>
</table>
</form>
</body>
</html>
