<%@ Page Language="C#" AutoEventWireup="true" Inherits="query_upothers" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>上传其他查询表</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>文件：</td><td><asp:FileUpload ID="FileUpload" runat="server" /><asp:Button ID="btnUp" runat="server" Text="上传" OnClick="btnUp_Click" /></td></tr>
<tr><td>已上传：</td><td><asp:DropDownList ID="listFilename" runat="server" /><asp:Button ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" /></td></tr>
</table>
</form>
</body>
</html>
