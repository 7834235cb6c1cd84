<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TopicView.aspx.cs" Inherits="Communicate_TopicView" ValidateRequest="false" %>
<%@ Register Assembly="DotNetTextBox" Namespace="DotNetTextBox" TagPrefix="DNTB" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>查看主题</title></head>
<body>
<form id="form1" runat="server">
<table border="1">
<tr><td><asp:Label ID="lblFloor" runat="server" /> <asp:Label ID="lblUser" runat="server" /></td>
<td><asp:Label ID="lblTitle" runat="server" /> <asp:Label ID="lblSendT" runat="server" />
点击 <asp:Label ID="lblCC" runat="server" /> 回复 <asp:Label ID="lblRC" runat="server" />
<asp:LinkButton ID="btnDelTopic" runat="server" Text="删除主题" Visible="false" OnClick="btnDelTopic_Click" /><br />
<asp:Label ID="lblContent" runat="server" EnableViewState="false" /></td></tr>
</table>
<asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" ShowHeader="false">
<Columns><asp:TemplateField><ItemTemplate>
<asp:Label ID="lblFloor" runat="server" /> <asp:Label ID="lblUser" runat="server" />
<asp:Label ID="lblTitle" runat="server" /> <asp:Label ID="lblSendT" runat="server" />
<asp:LinkButton ID="btnDelReply" runat="server" Text="删除" Visible="false" OnCommand="btnDelReply_Command" /><br />
<asp:Label ID="lblContent" runat="server" />
</ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
<table>
<tr><td>标题</td><td><input type="text" id="txTitle" runat="server" /></td></tr>
<tr><td>内容</td><td><DNTB:WebEditor ID="WebEditor1" runat="server" /></td></tr>
<tr><td></td><td><asp:Label ID="lblErrorMsg" runat="server" />
<input type="submit" id="Submit1" runat="server" value="回复" onserverclick="Submit1_ServerClick" />
<asp:Button ID="btnReset" runat="server" Text="返回" OnClick="btnReset_Click" /></td></tr>
</table>
</form>
</body>
</html>
