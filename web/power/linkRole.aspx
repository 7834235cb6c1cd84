<%@ Page Language="C#" AutoEventWireup="true" CodeFile="linkRole.aspx.cs" Inherits="power_linkRole" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>绑定角色</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound">
<Columns>
<asp:BoundField DataField="id" HeaderText="编号" />
<asp:BoundField DataField="role" HeaderText="角色" />
<asp:BoundField DataField="power" HeaderText="权限管理" />
<asp:TemplateField HeaderText="绑定"><ItemTemplate><asp:CheckBox ID="chkIsHave" runat="server" /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
<asp:Button ID="btnBack" runat="server" Text="返回" OnClick="btnBack_Click" />
<asp:Button ID="btnShow" runat="server" Text="角色管理" OnCommand="btnShow_Command" />
</form>
</body>
</html>
