<%@ Page Language="C#" AutoEventWireup="true" CodeFile="scopelist.aspx.cs" Inherits="power_scopelist" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>管辖范围</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="lblRole" runat="server" />
<asp:CheckBox ID="chkMyDept" runat="server" Text="仅本部门" AutoPostBack="true" OnCheckedChanged="chkMyDept_CheckedChanged" />
<asp:TreeView ID="lstBranch" runat="server" ShowLines="true">
<Nodes><asp:TreeNode Text="所有部门" Value="1" Expanded="true" /></Nodes>
</asp:TreeView>
<asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
<asp:Button ID="btnBack" runat="server" Text="返回" OnClick="btnBack_Click" />
</form>
</body>
</html>
