<%@ Page Language="C#" AutoEventWireup="true" Inherits="Info_importRest" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>导入员工</title></head>
<body>
<form id="form1" runat="server">
<asp:FileUpload ID="FileUpload1" runat="server" />
<asp:Button ID="btnImport" runat="server" Text="导入" OnClick="btnImport_Click" />
</form>
</body>
</html>
