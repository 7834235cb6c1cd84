<%@ Page Language="C#" AutoEventWireup="true" CodeFile="sysTitleChange.aspx.cs" Inherits="sysManage_sysTitleChange" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>系统参数</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>系统标题：</td><td><asp:TextBox ID="TextBox1" runat="server" /></td></tr>
<tr><td>首页新闻滚动：</td><td><asp:RadioButtonList ID="newsR" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>首页公告滚动：</td><td><asp:RadioButtonList ID="ntsR" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>借用需审批：</td><td><asp:RadioButtonList ID="lstOfibro" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>领用需审批：</td><td><asp:RadioButtonList ID="lstOfiuse" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>非回收品需审批：</td><td><asp:RadioButtonList ID="lstOfiunrec" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td colspan="2"><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /></td></tr>
</table>
</form>
</body>
</html>
