<%@ Page Language="C#" AutoEventWireup="true" Inherits="UserWork_RemarkList" %>
<html>
<head><title>评论</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="name" HeaderText="评论人" />
<asp:BoundField DataField="content" HeaderText="内容" />
<asp:BoundField DataField="pubdate" HeaderText="时间" />
</Columns>
</asp:GridView>
<asp:LinkButton ID="LinkButton1" runat="server" Text="返回新闻" OnClick="LinkButton1_Click" />
</form>
</body>
</html>
