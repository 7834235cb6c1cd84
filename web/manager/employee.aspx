<%@ Page Language="C#" AutoEventWireup="true" CodeFile="employee.aspx.cs" Inherits="manager_employee" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>员工信息</title></head>
<body>
<form id="form1" runat="server">
<asp:Button ID="btnExcel" runat="server" Text="导出Excel" OnClick="btnExcel_Click" />
<asp:GridView ID="grdEmp" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" OnPageIndexChanging="grdEmp_PageIndexChanging">
<Columns>
<asp:BoundField DataField="name" HeaderText="姓名" />
<asp:BoundField DataField="branch" HeaderText="部门" />
<asp:BoundField DataField="username" HeaderText="用户名" />
<asp:BoundField DataField="sex" HeaderText="性别" />
<asp:BoundField DataField="workPhone" HeaderText="电话" />
<asp:BoundField DataField="movePhone" HeaderText="手机" />
<asp:BoundField DataField="Email" HeaderText="邮箱" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
