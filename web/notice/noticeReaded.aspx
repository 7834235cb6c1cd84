<%@ Page Language="C#" AutoEventWireup="true" CodeFile="noticeReaded.aspx.cs" Inherits="notice_noticeReaded" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>阅读情况</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="Branch" HeaderText="部门" />
<asp:BoundField DataField="Name" HeaderText="姓名" />
<asp:BoundField DataField="title" HeaderText="通知" />
<asp:BoundField DataField="readCount" HeaderText="阅读次数" />
<asp:BoundField DataField="lastReadTime" HeaderText="最后阅读时间" />
</Columns>
</asp:GridView>
<asp:Button ID="btnBack" runat="server" Text="返回" OnClick="btnBack_Click" />
</form>
</body>
</html>
