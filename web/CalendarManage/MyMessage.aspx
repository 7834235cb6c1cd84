<%@ Page Language="C#" AutoEventWireup="true" CodeFile="MyMessage.aspx.cs" Inherits="CalendarManage_MyMessage" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>我的联系人</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowUpdating="GridView1_RowUpdating"
 OnRowDeleting="GridView1_RowDeleting" OnRowEditing="GridView1_RowEditing" OnRowDataBound="GridView1_RowDataBound" OnRowCancelingEdit="GridView1_RowCancelingEdit">
<Columns>
<asp:BoundField DataField="Name" HeaderText="姓名" />
<asp:BoundField DataField="Mobile" HeaderText="手机" />
<asp:BoundField DataField="Email" HeaderText="邮箱" />
<asp:BoundField DataField="OrgName" HeaderText="单位" />
</Columns>
</asp:GridView>
<asp:Label ID="Label1" runat="server" />
<asp:Button ID="cmdAdd" runat="server" Text="添加" OnClick="cmdAdd_Click" />
</form>
</body>
</html>
