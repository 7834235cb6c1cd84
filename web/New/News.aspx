<%@ Page Language="C#" AutoEventWireup="true" Inherits="sysManage_News" ValidateRequest="false" %>
<%@ Register Assembly="DotNetTextBox" Namespace="DotNetTextBox" TagPrefix="DNTB" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>发布新闻</title></head>
<body>
<form id="form1" runat="server">
<input type="hidden" id="HtmlEditor1_HtmlEditorContent" runat="server" />
<table>
<tr><td>类型</td><td><asp:DropDownList ID="drpType" runat="server" /></td></tr>
<tr><td>标题</td><td><asp:TextBox ID="txtTitle" runat="server" Width="400px" /></td></tr>
<tr><td>内容</td><td><DNTB:WebEditor ID="WebEditor1" runat="server" /></td></tr>
<tr><td>评论</td><td><asp:DropDownList ID="drpRemark" runat="server">
<asp:ListItem Value="1" Text="可以评论" /><asp:ListItem Value="0" Text="不可评论" />
</asp:DropDownList></td></tr>
<tr><td></td><td><input type="submit" id="Submit1" runat="server" value="发布" onserverclick="Submit1_ServerClick" />
<asp:Button ID="btnReset" runat="server" Text="重填" OnClick="btnReset_Click" /></td></tr>
</table>
</form>
</body>
</html>
