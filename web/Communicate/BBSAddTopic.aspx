<%@ Page Language="C#" AutoEventWireup="true" Inherits="Communicate_BBSAddTopic" ValidateRequest="false" %>
<%@ Register Assembly="DotNetTextBox" Namespace="DotNetTextBox" TagPrefix="DNTB" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>发表主题</title></head>
<body>
<form id="form1" runat="server">
<input type="hidden" id="HtmlEditor1_HtmlEditorContent" runat="server" />
<img id="Img1" runat="server" src="Images/topic.gif" alt="" /> <asp:Label ID="lblTit" runat="server" Text="发表主题" />
<table>
<tr><td>标题</td><td><input type="text" id="txTitle" runat="server" /></td></tr>
<tr><td>内容</td><td><DNTB:WebEditor ID="WebEditor1" runat="server" /></td></tr>
<tr><td></td><td><asp:Label ID="lblErrorMsg" runat="server" />
<input type="submit" id="Submit1" runat="server" value="发表" onserverclick="Submit1_ServerClick" />
<asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" />
<asp:Button ID="btnReset" runat="server" Text="重写" OnClick="btnReset_Click" /></td></tr>
</table>
</form>
</body>
</html>
