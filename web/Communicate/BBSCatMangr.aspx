<%@ Page Language="C#" AutoEventWireup="true" CodeFile="BBSCatMangr.aspx.cs" Inherits="Communicate_BBSAddCata" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>类别</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>类别名称</td><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
<tr><td>描述</td><td><asp:TextBox ID="txtDepict" runat="server" /></td></tr>
<tr><td></td><td><asp:Label ID="lblMsg" runat="server" />
<asp:ImageButton ID="imbSave" runat="server" ImageUrl="Images/save.gif" AlternateText="保存" OnClick="imbSave_Click" />
<asp:ImageButton ID="imbBack" runat="server" ImageUrl="Images/back.gif" AlternateText="返回" OnClick="imbBack_Click" /></td></tr>
</table>
</form>
</body>
</html>
