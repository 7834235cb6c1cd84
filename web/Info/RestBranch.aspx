<%@ Page Language="C#" AutoEventWireup="true" Inherits="Info_RestBranch" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server"><title>员工管理</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="Label2" runat="server" Text="员工管理" />
姓名：<asp:TextBox ID="TextBox1" runat="server" />
部门：<asp:DropDownList ID="DropDownList1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click1" />
<asp:Label ID="Label1" runat="server" />
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="Employeeid" AllowPaging="true"
 OnSelectedIndexChanging="GridView1_SelectedIndexChanging" OnRowEditing="GridView1_RowEditing" OnRowDeleting="GridView1_RowDeleting1"
 OnRowDataBound="GridView1_RowDataBound1" OnRowUpdating="GridView1_RowUpdating" OnPageIndexChanging="GridView1_PageIndexChanging">
<Columns>
<asp:BoundField DataField="username" HeaderText="用户名" />
<asp:BoundField DataField="name" HeaderText="姓名" />
<asp:BoundField DataField="sex" HeaderText="性别" />
<asp:BoundField DataField="branch" HeaderText="部门" />
<asp:BoundField DataField="workPhone" HeaderText="办公电话" />
<asp:BoundField DataField="movePhone" HeaderText="移动电话" />
<asp:CommandField ShowSelectButton="true" SelectText="查看" />
<asp:CommandField ShowEditButton="true" EditText="编辑" />
<asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
