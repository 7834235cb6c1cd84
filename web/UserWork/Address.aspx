<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Address.aspx.cs" Inherits="UserWork_Address" %>
<html>
<head><title>内部通讯录</title></head>
<body>
<form id="form1" runat="server">
部门 <asp:DropDownList ID="DropDownList1" runat="server" /> 姓名 <asp:TextBox ID="TextBox1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click1" /> <asp:Label ID="Label1" runat="server" />
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="Employeeid"
 OnSelectedIndexChanging="GridView1_SelectedIndexChanging" OnRowEditing="GridView1_RowEditing">
<Columns>
<asp:BoundField DataField="name" HeaderText="姓名" />
<asp:BoundField DataField="branch" HeaderText="部门" />
<asp:BoundField DataField="workPhone" HeaderText="办公电话" />
<asp:BoundField DataField="movePhone" HeaderText="手机" />
<asp:BoundField DataField="Email" HeaderText="Email" />
<asp:CommandField ShowSelectButton="true" SelectText="查看" />
<asp:CommandField ShowEditButton="true" EditText="修改" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
