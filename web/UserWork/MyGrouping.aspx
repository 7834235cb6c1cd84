<%@ Page Language="C#" AutoEventWireup="true" CodeFile="MyGrouping.aspx.cs" Inherits="UserWork_MyGrouping" %>
<html>
<head><title>联系人分组</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="groupingid" OnRowDeleting="GridView1_RowDeleting1" OnRowDataBound="GridView1_RowDataBound">
<Columns>
<asp:BoundField DataField="Type" HeaderText="分组" />
<asp:CommandField ShowDeleteButton="true" />
</Columns>
</asp:GridView>
<asp:Button ID="Button1" runat="server" Text="新建分组" OnClick="Button1_Click" />
</form>
</body>
</html>
