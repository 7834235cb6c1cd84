<%@ Page Language="C#" AutoEventWireup="true" Inherits="UserWork_MailSend" %>
<html>
<head><title>选择收件人</title></head>
<body>
<form id="Form1" runat="server">
<asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" />
<table>
<tr><td><asp:ListBox ID="ListBox1" runat="server" Rows="12" Width="130" /></td>
<td><asp:ImageButton ID="ImageButton1" runat="server" AlternateText="添加" OnClick="ImageButton1_Click" /><br />
<asp:ImageButton ID="ImageButton2" runat="server" AlternateText="移除" OnClick="ImageButton2_Click" /><br />
<asp:ImageButton ID="ImageButton3" runat="server" AlternateText="全部添加" OnClick="ImageButton3_Click" /><br />
<asp:ImageButton ID="ImageButton4" runat="server" AlternateText="全部移除" OnClick="ImageButton4_Click" /></td>
<td><asp:ListBox ID="ListBox2" runat="server" Rows="12" Width="130" SelectionMode="Multiple" /></td></tr>
</table>
<input type="button" value="确定" onclick="opener.document.getElementById('UserNames').value='<%= passValue() %>';opener.document.getElementById('txtOtherMan').value='<%= passText() %>';window.close();" />
<asp:Button ID="Button2" runat="server" Text="关闭" OnClick="Button2_Click" />
</form>
</body>
</html>
