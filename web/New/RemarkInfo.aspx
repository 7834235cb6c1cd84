<%@ Page Language="C#" AutoEventWireup="true" Inherits="New_RemarkInfo" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>新闻评论</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateField HeaderText="评论人"><ItemTemplate><%# getUser(Eval("userID").ToString()) %></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="content" HeaderText="内容" />
<asp:BoundField DataField="pubdate" HeaderText="时间" />
</Columns>
</asp:GridView>
<asp:Label ID="lblCount" runat="server" />
<asp:Button ID="btnReturn" runat="server" Text="返回" OnClientClick="history.back();return false;" />
</form>
</body>
</html>
