<%@ Page Language="C#" AutoEventWireup="true" Inherits="UserWork_OntutyWhys" %>
<html>
<head><title>考勤说明</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="Label1" runat="server" Text="说明" /> <asp:TextBox ID="TextBox1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="提交" OnClick="Button1_Click" />
</form>
</body>
</html>
