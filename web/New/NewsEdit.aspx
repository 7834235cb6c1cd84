<%@ Page Language="C#" AutoEventWireup="true" Inherits="New_NewsEdit" ValidateRequest="false" %>
<%@ Register Assembly="DotNetTextBox" Namespace="DotNetTextBox" TagPrefix="DNTB" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>编辑新闻</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>标题</td><td><asp:TextBox ID="txtTitle" runat="server" Width="400px" /></td></tr>
<tr><td>内容</td><td><DNTB:WebEditor ID="txtNewsContent" runat="server" /></td></tr>
<tr><td>评论</td><td><asp:DropDownList ID="drpRemark" runat="server">
<asp:ListItem Value="1" Text="可以评论" /><asp:ListItem Value="0" Text="不可评论" />
</asp:DropDownList></td></tr>
<tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /></td></tr>
</table>
</form>
</body>
</html>
