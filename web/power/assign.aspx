<%@ Page Language="C#" AutoEventWireup="true" CodeFile="assign.aspx.cs" Inherits="power_assign" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>权限指派</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="username" HeaderText="用户名" />
<asp:BoundField DataField="name" HeaderText="姓名" />
<asp:BoundField DataField="Branch" HeaderText="部门" />
<asp:TemplateField><ItemTemplate>
<asp:LinkButton ID="lkbtnRole" runat="server" Text="绑定角色" OnCommand="lkbtnRole_Command" CommandArgument='<%# Eval("username") %>' />
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</form>
</body>
</html>
