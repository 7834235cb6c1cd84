<%@ Page Language="C#" AutoEventWireup="true" Inherits="Communicate_BBS" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>版块</title></head>
<body>
<form id="form1" runat="server">
<img id="Img1" runat="server" src="Images/topic.gif" alt="" /> <asp:Label ID="lblTit" runat="server" Text="版块" />
<table>
<tr><td>版块名称</td><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
<tr><td>所属类别</td><td><asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" />
<asp:Button ID="btnAddCat" runat="server" Text="添加类别" OnClick="btnAddCat_Click" /></td></tr>
<tr><td>描述</td><td><asp:TextBox ID="txtDepict" runat="server" /></td></tr>
<tr><td></td><td><asp:Label ID="lblMsg" runat="server" />
<asp:ImageButton ID="imbSave" runat="server" ImageUrl="Images/save.gif" AlternateText="保存" OnClick="imbSave_Click" />
<asp:ImageButton ID="imbBack" runat="server" ImageUrl="Images/back.gif" AlternateText="返回" OnClick="imbBack_Click" /></td></tr>
</table>
</form>
</body>
</html>
