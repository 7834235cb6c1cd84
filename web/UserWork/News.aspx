<%@ Page Language="C#" AutoEventWireup="true" CodeFile="News.aspx.cs" Inherits="UserWork_News" %>
<html>
<head><title>新闻</title></head>
<body>
<form id="form1" runat="server">
类别 <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" />
<asp:Label ID="Label1" runat="server" />
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="NewsID" OnRowEditing="GridView1_RowEditing">
<Columns>
<asp:BoundField DataField="title" HeaderText="标题" />
<asp:BoundField DataField="Type" HeaderText="类别" />
<asp:BoundField DataField="pubdate" HeaderText="时间" />
<asp:CommandField ShowEditButton="true" EditText="查看" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
