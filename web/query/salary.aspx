<%@ Page Language="C#" AutoEventWireup="true" Inherits="query_salary" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>工资查询</title></head>
<body>
<form id="form1" runat="server">
<asp:DropDownList ID="listFilename" runat="server" /><asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" />
<asp:GridView ID="GridView1" runat="server" />
</form>
</body>
</html>
