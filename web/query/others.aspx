<%@ Page Language="C#" AutoEventWireup="true" Inherits="query_others" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>其他查询</title></head>
<body>
<form id="form1" runat="server">
<asp:DropDownList ID="listFilename" runat="server" /><asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" />
<asp:GridView ID="GridView1" runat="server" />
</form>
</body>
</html>
