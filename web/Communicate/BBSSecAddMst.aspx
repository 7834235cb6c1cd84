<%@ Page Language="C#" AutoEventWireup="true" CodeFile="BBSSecAddMst.aspx.cs" Inherits="Communicate_BBSSecAddMst" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>设置版主</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td><asp:Label ID="lblSec" runat="server" Text="版块：" /></td></tr>
<tr><td>版主 <input type="text" id="txtOtherMan" runat="server" /></td></tr>
<tr><td><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="Images/save.gif" AlternateText="保存" OnClick="ImageButton1_Click" />
<asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="Images/back.gif" AlternateText="返回" OnClick="ImageButton2_Click1" /></td></tr>
</table>
</form>
</body>
</html>
